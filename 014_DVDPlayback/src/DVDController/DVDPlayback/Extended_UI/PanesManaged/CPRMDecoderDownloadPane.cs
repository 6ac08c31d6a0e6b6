/*
 * A decoder download pane. On load it sets the app to ignore autorun, wires OK and Cancel to the
 * view's toolbar back event and finds its embedded browser pane. BrowerToDownLoad builds a query
 * string from the install, registry, language and product settings and points the browser at it.
 * Previous turns autorun back on. EjectDisc cuts a path down to its drive part and ejects that
 * drive through a player object, ignoring any error.
 */
using System;
using System.Xml;

using BelleNex;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;

using CommonUIManaged.Utility;

using Microsoft.Win32;

namespace DVDPlayback
{
    public class CPRMDecoderDownloadPane : PaneWithTips
    {
        private const string REG_APP_KEY_Path = @"Software\Sonic\Registration\CinePlayer";
        private const string REG_APP_SURROUND_KEY_Path = @"Software\Sonic\Registration\CinePlayerSurround";

        private CPRMBrowserPane browserPane = null;

        public CPRMDecoderDownloadPane(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
        }

        public override void Loaded()
        {
            base.Loaded();
            // Autorun stays ignored until Previous resets it.
            D3DApp.theApp.IgnoreAutorun = true;

            Button buttonOk = this["ok.button"] as Button;
            if (buttonOk != null)
            {
                buttonOk.Click += new EventHandler(okButton_Click);
            }
            Button buttonCancel = this["cancel.button"] as Button;
            if (buttonCancel != null)
            {
                buttonCancel.Click += new EventHandler(cancelButton_Click);
            }
           
            // Stays null if the child is missing or is not a CPRMBrowserPane, and then
            // BrowerToDownLoad does nothing.
            browserPane = this["browser.pane"] as CPRMBrowserPane;
        }

        /// <summary>
        /// Browse to the web site to download the decoder.
        /// </summary>
        public void BrowerToDownLoad()
        {
            if (browserPane == null)
                return;
            string url = @"http://downloads.example/redirect/redirect.aspx?linkid=0067";
            // The parameters are appended without encoding, and the install directory is joined to
            // the file name with no separator added here.
            url += "&in=";
            url += SettingArgu.BuildSetting_InstallDir;
            url += "SonicMPEGVideo.dll";
            url += "&reg=";
            url += SettingArgu.RegistryLocalMachinePath;
            url += "\\Preference";
            url += "&lang=";
            url += SettingArgu.BuildSetting_BuildLang;
            url += "&id=";
            url += SettingArgu.BuildSetting_BuildProductID;

            browserPane.BrowseTo(url);
        }
        public void EjectDisc(string path)
        {
            try
            {
                if (path == null)
                {
                    return;
                }
                // Keeps only the text before the first backslash, so "D:\VIDEO_TS" becomes "D:"; a
                // path with no backslash is used whole.
                int p = path.IndexOf("\\");
                if (p != -1)
                {
                    path = path.Substring(0, p);
                }

                // Any failure while creating the player or ejecting is swallowed by the empty
                // catch, so the caller gets no sign of it.
                SonicTexturePlayer player = new SonicTexturePlayerClass();
                player.Eject(path);
            }
            catch (Exception)
            { }

        }

        #region Event Handler
        /// <summary>
        /// OK and Cancel do the same thing: both fire the toolbar back event.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            D3DApp.theApp.View.FireTransPaneButtonEvents("toolbar.back");
        }
        private void cancelButton_Click(object sender, EventArgs e)
        {
            D3DApp.theApp.View.FireTransPaneButtonEvents("toolbar.back");
        }

        public override bool Previous()
        {
            D3DApp.theApp.IgnoreAutorun = false;
            return base.Previous();
        }

        #endregion

    }
}
