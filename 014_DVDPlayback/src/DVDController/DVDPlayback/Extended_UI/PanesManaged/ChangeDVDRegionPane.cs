/*
 * Changes a DVD drive's region. Init keeps the caller, trims the path to its drive part and
 * queries the drive. The disc's region mask fills the combo with the regions whose bits are clear,
 * the reset count fills the warning text and the drive's current region fills its label; with no
 * resets left, OK and the combo are disabled. On success OK writes the chosen region, returns to
 * the previous pane and asks the caller to start playback; on failure it shows an error box.
 * Loaded must run before Init, because Init uses the controls that Loaded looks up.
 */
using System;
using System.Xml;
using System.Collections;

using System.Runtime.InteropServices;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using BelleNex;
using DVDDriveControlLib;

using CommonUIManaged.Engine;
namespace DVDPlayback
{
    public class ChangeDVDRegionPane : PaneWithTips
    {
        /// <summary>
        /// Set by Init; OnOK uses it to start playback after a successful change.
        /// </summary>
        private IAutoPlaybackDVD m_callerPane = null;
        private string m_path = null;
        private ComboBoxWithTips m_nRegionComb = null;
        private Text m_nWaring = null;
        private Text m_nCurrentDriveRegion = null;
        /// <summary>
        /// Holds region numbers in the same order as the combo entries, so a combo index maps
        /// straight to a region number.
        /// </summary>
        private ArrayList m_nValidRegionArray = null;
        /// <summary>
        /// Stays 0 if the drive query fails, which shows the not-available label.
        /// </summary>
        private uint currentDriveRegion = 0;

        /// <summary>
        /// Write-only: true disables OK and the combo, and any control that was not found is
        /// skipped.
        /// </summary>
        private bool RegionLock
        {
            set
            {
                if (m_OK != null)
                {
                    m_OK.Enabled = !value;
                }
                if (m_nRegionComb != null)
                {
                    m_nRegionComb.Enabled = !value;
                }
            }
        }
        private Button m_OK = null;
        private Button m_Cancel = null;

        public ChangeDVDRegionPane(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
            m_nValidRegionArray = new ArrayList();
        }

        #region Public Function
        public void Init(IAutoPlaybackDVD callerPane, string path)
        {
            m_callerPane = callerPane;
            m_path = path;

            // Keeps only the drive part before the first backslash; a null path throws here.
            int p = path.IndexOf("\\");
            if (p != -1)
            {
                m_path = m_path.Substring(0, p);
            }

            InitDVDRegion();
        }
        #endregion

        #region Override Function
        public override void Loaded()
        {
            base.Loaded();

            m_OK = this["ok.button"] as Button;
            if (m_OK != null)
            {
                m_OK.Click += new EventHandler(OnOK);
            }

            m_Cancel = this["cancel.button"] as Button;
            if (m_Cancel != null)
            {
                m_Cancel.Click += new EventHandler(OnCancel);
            }

            m_nRegionComb = this["dvd.region.code.combo"] as ComboBoxWithTips;
            m_nWaring = this["dvd.region.code.caution"] as Text;
            m_nCurrentDriveRegion = this["dvd.region.current.drive.code"] as Text;
        }
        #endregion

        private void LoadValidDiscRegion(uint discRegionCode)
        {
            // Cleared first so that entries from an earlier call do not remain in the array.
            m_nValidRegionArray.Clear();
            if (m_nRegionComb != null)
            {
                // A set bit excludes that region, with bit n-1 standing for region n; no entry is
                // produced for bit 0x40. Example: mask 0xFE leaves only region 1.
                if ((discRegionCode & 0x00000001) == 0)
                {
                    m_nValidRegionArray.Add(1);
                }
                if ((discRegionCode & 0x00000002) == 0)
                {
                    m_nValidRegionArray.Add(2);
                }
                if ((discRegionCode & 0x00000004) == 0)
                {
                    m_nValidRegionArray.Add(3);
                }
                if ((discRegionCode & 0x00000008) == 0)
                {
                    m_nValidRegionArray.Add(4);
                }
                if ((discRegionCode & 0x00000010) == 0)
                {
                    m_nValidRegionArray.Add(5);
                }
                if ((discRegionCode & 0x00000020) == 0)
                {
                    m_nValidRegionArray.Add(6);
                }
                if ((discRegionCode & 0x00000080) == 0)
                {
                    m_nValidRegionArray.Add(8);
                }
            }
            // Each region number becomes a resource key such as region.1.title. If the combo is
            // missing, the array stays empty and the loop adds nothing.
            string format = "region.{0}.title";

            for (int i = 0; i < m_nValidRegionArray.Count; i++)
            {
                string key = String.Format(format, m_nValidRegionArray[i]);
                m_nRegionComb.AddElement(ResourceManager.theResourceManager.GetString(Assembly, key));
            }
        }
        
        private void InitDVDRegion()
        {
            uint ChangedCount = 0;
            DriveControlClass drive = null;
            try
            {
                drive = new DriveControlClass();
                // Any failure in the query or in LoadValidDiscRegion is swallowed, which leaves
                // ChangedCount at 0 and locks the controls below.
                DVDDriveControlLib.DVDRegion region = drive.GetDVDDriveRegion(m_path);
                LoadValidDiscRegion(region.RegionData);
                ChangedCount = region.ResetCount;
                currentDriveRegion = region.SystemRegion;
            }
            catch (Exception)
            {
            }
            finally
            {
                if (drive != null)
                {
                    // Releases the COM object right away instead of waiting for the garbage
                    // collector.
                    if (Marshal.IsComObject(drive)) Marshal.ReleaseComObject(drive);
                }
            }
            if (currentDriveRegion == 0)
            {
                // The label's Name is used as a format pattern and is overwritten by the formatted
                // result.
                m_nCurrentDriveRegion.Name = String.Format(m_nCurrentDriveRegion.Name, ResourceManager.theResourceManager.GetString(Assembly, "region.not.avaliable"));
            }
            else
            {
                m_nCurrentDriveRegion.Name = String.Format(m_nCurrentDriveRegion.Name, currentDriveRegion);
            }

            m_nWaring.Name = String.Format(m_nWaring.Name, ChangedCount);


            // With a reset count of 0, the OK button and the combo are locked.
            RegionLock = (ChangedCount == 0);
        }

        #region Event Handler
        private void OnOK(object o, EventArgs e)
        {
            // Maps the combo index to a region number through the parallel array; the selected
            // index must point to an entry of that array.
            int InRegion = (int)m_nValidRegionArray[m_nRegionComb.SelectedIndex];

            bool ischanged = true;

            DriveControlClass drive = null;
            try
            {
                drive = new DriveControlClass();
                
                // Any exception from the set call marks the change as failed.
                drive.SetDVDDriveRegion(m_path, InRegion);
                
            }
            catch
            {
                ischanged = false;
            }
            finally
            {
                if (drive != null)
                {
                    if (Marshal.IsComObject(drive)) Marshal.ReleaseComObject(drive);
                }
            }// END try
            
            if (ischanged)
            { 
                // The pane is closed before the caller starts playback, and the trailing backslash
                // is added back to the drive path.
                D3DApp.theApp.ShowPreviousPane();
                
                m_callerPane.AutoPlaybackDVD(m_path + "\\", PlayType.START);

            }
            else
            {
                string title = ResourceManager.theResourceManager.GetString(Assembly, "region.change.failed.title");
                string caption = ResourceManager.theResourceManager.GetString(Assembly, "region.change.failed.text");

                MessageBox.Show(caption, title, MessageBox.DMXMessageBoxButtons.OK, 0);
            }
        }

        private void OnCancel(object o, EventArgs e)
        {
            D3DApp.theApp.ShowPreviousPane();
        }
        #endregion
    }
}
