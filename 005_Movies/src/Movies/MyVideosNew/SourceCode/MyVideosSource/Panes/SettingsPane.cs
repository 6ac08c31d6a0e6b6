/*
 * Settings page for the video home folder. Loaded finds the path text, wires the select button and
 * then loads the saved folder, falling back to a default under the user's Personal folder when the
 * setting is empty. HomePath keeps the value and mirrors it into the path text. The folder browser
 * can change HomePath, and OnOK writes it back to the movie setting before the base OK handling.
 */
using System;
using System.Xml;
using System.Windows.Forms;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

using VelmeNix.Panes;
using VelmeNix.App;
using Button = CommonUIManaged.UIObjects.Button;

namespace MyVideos.Panes
{
    public class VideosSettingPane : SettingItemPane
    {
        Text m_txtFolder = null;
        string m_szHomePath = "";

        public VideosSettingPane(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
        }


        public override void Loaded()
        {
            // The path text is found before InitRegister runs, because the HomePath setter writes
            // to the text only once it exists.
            m_txtFolder = m_children["pathinfo"] as Text;
            RegisterButton();
            InitRegister();

            base.Loaded();
        }

        protected void RegisterButton()
        {
            Button button = this["select.button"] as Button;

            if (button != null)
            {
                button.Click += new System.EventHandler(OnSelectFolder);
            }
        }

        protected void OnSelectFolder(object o, System.EventArgs e)
        {
            // The process working directory is saved and restored around the folder browser, so
            // the dialog leaves no lasting change to it.
            string currentDir = System.Environment.CurrentDirectory;
            string szPath = ResourceManager.theResourceManager.GetString(0, "selectfolder.string");

            FileFolderSelector10.FileSelectorSetting.DefaultDirectory = this.HomePath;
            FileFolderSelector10.FileSelectorSetting.SelectorTitle = szPath;
            DMXApp.theDMXApp.DialogActived = true;
            FileSelectorResult result = default(FileSelectorResult);
            FileFolderSelector10.BrowseForFolder(D3DApp.theApp, out result);
            // Only a result of 1 takes the chosen folder. Any other result keeps the old path.
            if (result.Result == 1)
            {
                this.HomePath = result.CurrentFolder;
            }
            DMXApp.theDMXApp.DialogActived = false;
            System.Environment.CurrentDirectory = currentDir;          
        }

        public void InitRegister()
        {
            HomePath = CommonUIManaged.Utility.SettingArgu.MovieSetting_General_HomeDirectory;
            if (HomePath.Length == 0)
            {
                // For example, a Personal folder of C:\Docs and a resource value of Videos give
                // C:\Docs\Videos.
                HomePath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + ResourceManager.theResourceManager.GetString(Assembly, "myvideos.home.default");
            }
        }
        protected override void OnOK(object o, System.EventArgs e)
        {
            CommonUIManaged.Utility.SettingArgu.MovieSetting_General_HomeDirectory = this.HomePath;
            base.OnOK(o, e);
        }

        protected string HomePath
        {
            get { return m_szHomePath; }
            set
            {
                // Null and unchanged values are ignored, so the path text is rewritten only on a
                // real change.
                if (value == null) return;
                if (m_szHomePath.Equals(value)) return;

                m_szHomePath = value;

                if (m_txtFolder == null) return;

                m_txtFolder.Name = m_szHomePath;
            }
        }
    }
}
