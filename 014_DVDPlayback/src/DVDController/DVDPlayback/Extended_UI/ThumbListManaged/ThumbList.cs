/*
 * A single-selection list of drive buttons. Refresh rebuilds the list from the app's drive list,
 * one button per drive, choosing the template by disc type. It then picks a default in order: the
 * last selected path, the plugin's saved DefaultButton, the configured default drive, each only if
 * it holds a known disc type, and finally the first button with a known type. SetSelectedButton
 * records the path and whether resume applies, and Destroy writes the selected path back to
 * DefaultButton so the next list starts on it.
 */
using System.Collections;
using System.Collections.Generic;

using System.Xml;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using static CommonUIManaged.Engine.DriverInfo;
using CommonUIManaged.Utility;

using BelleNex;

namespace DVDPlayback.Controls
{
    public class ThumbList : ListBoxWS
    {
        #region Variable and Property
        /// <summary>
        /// True only when the selected item is a DVD-Video disc; set to false when there are no
        /// drives.
        /// </summary>
        private bool m_bSupportResume = true;
        public bool bSupportResume
        {
            get
            {
                return m_bSupportResume;
            }
        }
        /// <summary>
        /// Keyed by drive path with DriveInformation values; LoadDriver replaces it with the app's
        /// list on each rebuild.
        /// </summary>
        private SortedList m_DriveList;
        private string m_nSelectedDVD;
        public string SelectedDVD
        {
            set
            {
                m_nSelectedDVD = value;
            }
            get
            {
                return m_nSelectedDVD;
            }
        }
        /// <summary>
        /// The first button with a known disc type from the last CreateList; used as the final
        /// fallback in GetDefaultDVD.
        /// </summary>
        private DVDButton m_nFirstValidButton = null;
        #endregion

        #region Constructor

        public ThumbList(UIObject parent, XmlNode node, int iAssembly)
            :base(parent, node, iAssembly)
        {
            // Tips come from ThumbListTips, which leaves the title and text empty.
            m_nTipsGenerator = new ThumbListTips();
            m_DriveList = new SortedList();
            EnableMultiSel(false); //not support batch selection
        }


        #endregion

        #region Private Function
        private void LoadDriver()
        {
            m_DriveList = D3DApp.theApp.DriverControl.DriverList;
        }

        private DVDButton CreateButton(DriveInformation info)
        {
           DVDButton button = null;            

           // Disc types not listed here get no button, so that drive is left out of the list.
           switch (info.videoType)
           {
               case DISC_TYPE.DVD:
               case DISC_TYPE.DVDVR:
                   button = CreateChild("dvd.button") as DVDButton;
                   break;
               case DISC_TYPE.BDAV:                   
                   button = CreateChild("bdav.button") as DVDButton;
                   break;
               case DISC_TYPE.VCD:
                   button = CreateChild("vcd.button") as DVDButton;
                   break;
               case DISC_TYPE.UNKNOWN:
                   button = CreateChild("normal.button") as DVDButton;
                   break;
           }

           if (button != null)
           {
               button.VideoType = info.videoType;
           }
           return button;
        }

        private void CreateList()
        {
            // Clears the existing items before reloading, so buttons do not pile up across
            // refreshes.
            Clear();
            LoadDriver();

            DVDButton button = null;
            m_nFirstValidButton = null;
            foreach (DictionaryEntry pair in m_DriveList)
            {
                DriveInformation info = pair.Value as DriveInformation;
                if (info != null)
                {
                    button = CreateButton(info);
                    if (button != null)
                    {
                        string label = "";
                        if (info.displayName.Length > 0)
                            label = "[" + info.displayName + "]";

                        // Unknown-type drives get a null FilePath, so ConvertPathToButton can
                        // never match them.
                        if (button.VideoType == DISC_TYPE.UNKNOWN)
                            button.FilePath = null;
                        else
                        {
                            if (m_nFirstValidButton == null)
                            {
                                m_nFirstValidButton = button;
                            }
                            button.FilePath = pair.Key.ToString();
                        }

                        // The label is the drive key plus the bracketed display name when the name
                        // is not empty; for example, key K with name MOVIE gives K[MOVIE].
                        button.Name = pair.Key.ToString() + label;
                    }
                }
            }
            CreateScrbar("List.scrollbar");
        }

        public void Refresh()
        {
            CreateList();

            // If there are drives but none has a known type, GetDefaultDVD returns null and
            // SetSelectedButton does nothing, so resume support stays as it was.
            if (m_DriveList.Count > 0)
            {
                DVDButton button = GetDefaultDVD();
                SetSelectedButton(button);
            }
            else
            {
                m_nSelectedDVD = null;
                m_bSupportResume = false;
            }
        }

        private DVDButton GetSelectedButton()
        {
            DVDButton button = null;
            UIObject item = GetFirstSelectedItem();
            if (item != null)
            {
                button = item as DVDButton;
            }
            return button;
        }

        private DVDButton GetDefaultDVD()
        {
            string path = null;
            DVDButton result = null;

            // A stale selection that no longer points to a known disc is forgotten here.
            if (m_nSelectedDVD != null)
            {
                if (IsValidPath(m_nSelectedDVD))
                {
                    path = m_nSelectedDVD;
                }
                else
                {
                    m_nSelectedDVD = null;
                }
            }

            if (path == null && IsValidPath(DVDPlaybackPlugin.DefaultButton))
            {
                path = DVDPlaybackPlugin.DefaultButton;
            }

            if (path == null && IsValidPath(SettingArgu.GeneralSetting_DVDPlayer_DefaultDriver))
            {
                path = SettingArgu.GeneralSetting_DVDPlayer_DefaultDriver;
            }

            if (path != null)
            {
                // A valid path can still fail to match a button, and then the first valid button
                // is used.
                result = ConvertPathToButton(path);
            }

            if (result == null)
            {
                result = m_nFirstValidButton;
            }

            return result;
        }

        private DVDButton ConvertPathToButton(string path)
        {
            DVDButton result = null;
            foreach (DictionaryEntry pair in m_children)
            {
                DVDButton button = pair.Value as DVDButton;
                // Compares FilePath by string equality; the first match wins.
                if (button != null && button.FilePath == path)
                {
                    result = button;
                    break;
                }
            }
            return result;
        }
        #endregion

        #region INTERFACE
        public void SetSelectedButton(DVDButton button)
        {
            if (button == null)
                return;

            // The previous selection is reset to normal before the new one is marked, so only one
            // item shows as selected.
            DVDButton oldButton = GetSelectedButton();
            if (oldButton != null)
            {
                SetItemNormalState(oldButton);
            }
            selectstring.Add(button.FilePath);
            SetItemSelectState(button);
            // The button's ID must parse as an integer, or Convert.ToInt32 throws.
            SwapSelection(System.Convert.ToInt32(button.ID));    // the list's current item (the one the keys start from)
            m_nSelectedDVD = button.FilePath;

            m_bSupportResume = (button.VideoType == DISC_TYPE.DVD);//the thumb list support resume only when the selected DVD item is VIDEO
        }

        public bool IsValidPath(string path)
        {
            bool result = false;
            if (path != null)
            {
                // The non-generic SortedList indexer returns null for a missing key, so an unknown
                // path counts as invalid instead of throwing.
                DriveInformation info = m_DriveList[path] as DriveInformation;
                if (info != null)
                {
                    result = info.videoType != DISC_TYPE.UNKNOWN;
                }
            }
            return result;
        }
        #endregion

        #region Override Function
        protected override void Destroy()
        {
            string path = null;
            DVDButton button = GetSelectedButton();
            if (button != null)
            {
                path = button.FilePath;
            }

            // Null when nothing is selected, which clears the saved default.
            DVDPlaybackPlugin.DefaultButton = path;
            base.Destroy();
        }
        #endregion
    }

    public class ThumbListTips : ITipsGenerator
    {
        public ThumbListTips()
        {
        }

        /// <summary>
        /// Leaves both tip strings empty for any button.
        /// </summary>
        public virtual void Generate(int assembly, Button button, out string title, out string contents)
        {
            title = "";
            contents = "";
        }
    }
}
