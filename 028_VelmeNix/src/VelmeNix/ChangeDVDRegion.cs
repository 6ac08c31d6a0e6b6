/*
 * Lets the user choose a new DVD drive region, and shows the drive's current region and how many
 * changes are left. Init cuts the path down to its drive part and asks a COM drive-control object
 * for the region data. It fills the combo with the regions whose bit is clear and locks the
 * controls when no changes remain. OK writes the chosen region through a new control object, then
 * returns to the previous pane and asks the caller to play the drive. If the write fails, it shows
 * a message box instead. Loaded must run before Init, because Init formats the text objects that
 * Loaded looks up.
 */
namespace VelmeNix
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;

    using CommonUIManaged;
    using CommonUIManaged.Engine;
    using CommonUIManaged.UIObjects;

    using DVDDriveControlLib;
    using System.Xml;

    public class ChangeDVDRegionPane : PaneWithTips
    {
        /// <summary>
        /// Write-only switch: true disables both OK and the region combo, so no region change can
        /// be submitted.
        /// </summary>
        private bool RegionLock {
                set {
                    if (m_OK != null) m_OK.Enabled = !value;
                    if (m_nRegionComb != null) m_nRegionComb.Enabled = !value; 
                }
            }

        /// <summary>
        /// Pane that is asked to start protected playback once a region change succeeds.
        /// </summary>
        private IAutoPlaybackDVD                m_callerPane = null;
        private string                      m_path = null;
        private ComboBoxWithTips            m_nRegionComb = null;
        private Text                        m_nWaring = null;
        private Text                        m_nCurrentDriveRegion = null;
        /// <summary>
        /// Region numbers in the same order as the combo entries, so OnOK can turn the combo's
        /// SelectedIndex into a region number.
        /// </summary>
        private ArrayList                   m_nValidRegionArray = null;
        private Button                      m_OK = null;
        private Button                      m_Cancel = null;
        /// <summary>
        /// Stays 0 if the drive query throws, and 0 is then shown as the "not available" text.
        /// </summary>
        private uint                        currentDriveRegion = 0;

        public ChangeDVDRegionPane(UIObject parent, XmlNode node, int iAssembly) : base (parent, node, iAssembly) 
        {
            m_nValidRegionArray = new ArrayList();
        }

        public void Init(IAutoPlaybackDVD callerPane, string path)
        {
            m_callerPane = callerPane;
            m_path = path;
            // Keeps only the part before the first backslash, so "D:\VIDEO_TS" becomes "D:"; a
            // path without a backslash is kept whole.
            int index = path.IndexOf("\\");
            if (index != -1) m_path = m_path.Substring(0, index);
            InitDVDRegion();
        }

        public override void Loaded()
        {
            base.Loaded();
            m_OK = this["ok.button"] as Button;
            if (m_OK != null) m_OK.Click += OnOK;
            m_Cancel = this["cancel.button"] as Button;
            if(m_Cancel != null) m_Cancel.Click += OnCancel;

            m_nRegionComb = this["dvd.region.code.combo"] as ComboBoxWithTips;
            m_nWaring = this["dvd.region.code.caution"] as Text;
            m_nCurrentDriveRegion = this["dvd.region.current.drive.code"] as Text;
        }

        /// <summary>
        /// Bit n-1 of the mask stands for region n, and a region is offered only when its bit is
        /// clear; for example 0xFE leaves only region 1. Region 7 (bit 64) is never checked, so it
        /// is never offered. If the combo is missing, the list stays empty and the loop below adds
        /// nothing.
        /// </summary>
        private void LoadValidDiscRegion(uint discRegionCode)
        {
            m_nValidRegionArray.Clear();
            if (m_nRegionComb != null)
            {
                if ((discRegionCode & 1) == 0) m_nValidRegionArray.Add(1);
                if ((discRegionCode & 2) == 0) m_nValidRegionArray.Add(2);
                if ((discRegionCode & 4) == 0) m_nValidRegionArray.Add(3);
                if ((discRegionCode & 8) == 0) m_nValidRegionArray.Add(4);
                if ((discRegionCode & 16) == 0) m_nValidRegionArray.Add(5);
                if ((discRegionCode & 32) == 0) m_nValidRegionArray.Add(6);
                if ((discRegionCode & 128) == 0) m_nValidRegionArray.Add(8);
            }

            string keyHanle = "region.{0}.title";
            for (int i = 0; i < m_nValidRegionArray.Count; i++)
            {
                string key = string.Format(keyHanle, m_nValidRegionArray[i]);
                m_nRegionComb.AddElement(ResourceManager.theResourceManager.GetString(Assembly, key));
            }

        }

        private void InitDVDRegion()
        {
            // Stays 0 when the query fails, which later locks the controls.
            uint Reset = 0;
            DriveControlClass DVDDriveControl = null;
            try
            {
                DVDDriveControl = new DriveControlClass();
                DVDRegion region = DVDDriveControl.GetDVDDriveRegion(m_path);
                LoadValidDiscRegion(region.RegionData);
                Reset = region.ResetCount;
                currentDriveRegion = region.SystemRegion;
            }
#pragma warning disable 168
            catch (Exception e)
#pragma warning restore 168
            {
            }
            finally
            {
                // The COM object is released whether or not the query threw.
                if (DVDDriveControl != null)
                    Marshal.ReleaseComObject(DVDDriveControl);
            }

            if (currentDriveRegion == 0)
            {
                // Name is used as a format string, and its placeholder is filled with either the
                // "not available" text or the region number.
                m_nCurrentDriveRegion.Name = string.Format(m_nCurrentDriveRegion.Name, ResourceManager.theResourceManager.GetString(Assembly, "region.not.avaliable"));
            }
            else
            {
                m_nCurrentDriveRegion.Name = string.Format(m_nCurrentDriveRegion.Name, currentDriveRegion);
            }
            m_nWaring.Name = string.Format(m_nWaring.Name, Reset);
            // With zero changes left, the user can only cancel.
            RegionLock = (Reset == 0);
        }

        private void OnOK(object o, EventArgs e)
        {
            // Assumes a combo entry is selected and that the list and the combo were filled in the
            // same order.
            int region = (int)m_nValidRegionArray[m_nRegionComb.SelectedIndex];
            DriveControlClass DVDDriveControl = null;
            bool success = true;
            try
            {
                DVDDriveControl = new DriveControlClass();
                DVDDriveControl.SetDVDDriveRegion(m_path, region);
            }
            catch
            {
                success = false;
            }
            finally
            {
                if (DVDDriveControl != null)
                    Marshal.ReleaseComObject(DVDDriveControl);
            }
            // The previous pane is shown first, then playback is started on the drive root with
            // the trailing backslash added back.
            if (success)
            {
                D3DApp.theApp.ShowPreviousPane();
                m_callerPane.AutoPlaybackDVD(m_path + "\\", PlayType.PT_PROTECT);
            }
            else
            {
                string caption = ResourceManager.theResourceManager.GetString(Assembly, "region.change.failed.title");
                string text = ResourceManager.theResourceManager.GetString(Assembly, "region.change.failed.text");
                MessageBox.Show(text, caption, MessageBox.DMXMessageBoxButtons.mbOK, 0);
            }
        }

        private void OnCancel(object o, EventArgs e)
        {
            D3DApp.theApp.ShowPreviousPane();
        }

    }
}
