/*
 * Shows the music-disc burning preferences, a recorder chooser and a disc-type chooser, read from
 * and written back to the shared SettingArgu store. The constructor resets SettingArgu, creates a
 * burner that is used to list recorders, and builds both lists before Loaded runs. Loaded then
 * fills and preselects the combos, or hides them and shows an error when no recorder was found.
 * OnOK turns the combo choices back into stored values, and Destroy releases the burner.
 */
namespace MyMusic
{
	using System;
	using VelmeNix.Panes;
	using CommonUIManaged.UIObjects;
	using System.Xml;
	using Microsoft.DirectX.Direct3D;
	using VelmeNix;
	using CommonUIManaged;
	using CommonUIManaged.Utility;
	using CommonUIManaged.Engine;
	using SimpleBurnEngineManaged;
    using System.Collections.Specialized;

	/// <summary>
	/// Summary description for GeneralSettingMusicDisk.
	/// </summary>
	public class GeneralSettingMusicDisk : SettingItemPane
	{
        /// <summary>
        /// Resource keys of the disc types in display order; the MP3 entry is present only when MP3
        /// CD burning is enabled, which shifts the later entries down by one.
        /// </summary>
        StringCollection MusicStyleString;
        /// <summary>
        /// Recorder names from SettingArgu.GetRecorders; an empty list puts the pane into its
        /// no-device mode in both Loaded and OnOK.
        /// </summary>
        StringCollection DiscDriverString;
        VideoAndSlideshowBurner burner = null;

        public GeneralSettingMusicDisk(UIObject parent, System.Xml.XmlNode node ,int iAssembly) : base(parent,node,iAssembly) 	
		{		
			SettingArgu.ResetParameter();

            // Must exist before InitialComboBox runs, since that method passes it to GetRecorders.
            burner = new VideoAndSlideshowBurner(VideoAndSlideshowBurner.DiscType.BurnOnTheFly,
                VideoAndSlideshowBurner.VideoStandard.PAL);        

			// Initial Combo
			InitialComboBox();

		}

        public override int GetTypeIndex()
        {
            return 0;
        }

        public override void Loaded()
		{
            // With at least one recorder the combos are filled and preselected; otherwise the
            // choosers and their labels are hidden and only the error text is shown, so
            // InitRegister never indexes an empty device list.
            if ( DiscDriverString.Count > 0)
			{
				RegisterButton();
				InitRegister();
			}
			else
			{
				UIObject childObject = m_children["setting.musicdisk.device"] as UIObject;
                if (childObject != null)
                {
                    childObject.Visible = false;
                }                
                childObject = m_children["setting.musicdisk.devicecombo"] as UIObject;
                if (childObject != null)
                {
                    childObject.Visible = false;
                }                
                childObject = m_children["setting.musicdisk.disktype.music"] as UIObject;
                if (childObject != null)
                {
                    childObject.Visible = false;
                }                
                childObject = m_children["setting.musicdisk.disktype.musiccombo"] as UIObject;
                if (childObject != null)
                {
                    childObject.Visible = false;
                }
                childObject = m_children["nodevice.error"] as UIObject;
                if (childObject != null)
                {
                    childObject.Visible = true;
                }                
			}			
			base.Loaded();
		}

        protected override void Destroy()
        {
            (burner as IDisposable).Dispose();
            
            base.Destroy();
        }

        protected void InitialComboBox()
		{
			MusicStyleString = new StringCollection();
			MusicStyleString.Add("disktype.music.cd");
            if (D3DApp.theApp.IsMP3CDBurningEnabled == true)
            {
				MusicStyleString.Add("disktype.music.mp3");
			}
			MusicStyleString.Add("disktype.music.both");
			MusicStyleString.Add("disktype.music.wma");
			DiscDriverString = new StringCollection();
			DiscDriverString = SettingArgu.GetRecorders(burner);
		}

		protected void RegisterButton()
		{
			ComboBoxWithTips Device = m_children["setting.musicdisk.devicecombo"] as ComboBoxWithTips;
			if (Device != null)
			{
				string strformat = ResourceManager.theResourceManager.GetString(this.Assembly,"tips.setting.music.burn.preferred.device.contents");
				// Each recorder gets one element and one tip at the same index, with its name
				// inserted into the localized tip format.
				for(int i=0; i<DiscDriverString.Count;i++)
				{
					Device.AddElement(DiscDriverString[i]);
					Device.AddTipsTitleItem(string.Format(strformat, DiscDriverString[i]));
				}
				Device.SelectionChanged += new EventHandler(this.OnDiscDeviceSelectionChanged);
			}
			ComboBoxWithTips type = m_children["setting.musicdisk.disktype.musiccombo"] as ComboBoxWithTips;
			if (type!=null)
			{
				for(int i=0; i<MusicStyleString.Count; i++)
				{
					string str = ResourceManager.theResourceManager.GetString(this.Assembly,MusicStyleString[i]);
					type.AddElement(str);
				}
				// Tips follow the order of MusicStyleString, with the MP3 tip under the same
				// condition, so each element's tip stays at its index.
				type.AddTipsTitleItem("tips.setting.music.burn.preferred.type.audio");
                if (D3DApp.theApp.IsMP3CDBurningEnabled == true)
                {
					type.AddTipsTitleItem("tips.setting.music.burn.preferred.type.mp3.contents");
				}
				type.AddTipsTitleItem("tips.setting.music.burn.preferred.type.mp3.wma.contents");
				type.AddTipsTitleItem("tips.setting.music.burn.preferred.type.wma.contents");
				type.SelectionChanged += new EventHandler(this.OnDiscTypeSelectionChanged);
			}
		}

		public void InitRegister()
		{
			ComboBox typecombo = m_children["setting.musicdisk.disktype.musiccombo"] as ComboBox;
			int index;
			// Stored types start at 2 and follow the full list cd, mp3, both, wma. Without MP3 the
			// list is cd, both, wma, so entries after cd move down one: a stored 4 gives 2, then
			// 1, which is both; a stored 3 (mp3) gives 1, then 0, cd.
			index = SettingArgu.GeneralSetting_MusicDisc_DiscType - 2;
			if (D3DApp.theApp.IsMP3CDBurningEnabled == false && index > 0)
				index--;
			if (D3DApp.theApp.IsMP3CDBurningEnabled == false && index > typecombo.ElementCount-1)
                index = typecombo.ElementCount - 1;
			index = (index<0) ? 0 : index;
			typecombo.SelectedIndex = index;

			ComboBox driver = m_children["setting.musicdisk.devicecombo"] as ComboBox;
			string record = SettingArgu.GeneralSetting_MusicDisc_DiscDriver;
			// The recorder is matched by name; a saved name no longer present falls back to the
			// first recorder.
			index = DiscDriverString.IndexOf(record);
			index = (index<0) ? 0 : index;
			driver.SelectedIndex = index;
		}

		public void OnDiscTypeSelectionChanged(object sender,EventArgs e)
		{

		}

		public void OnDiscDeviceSelectionChanged(object sender,EventArgs e)
		{

		}

		protected override void OnOK(object o,EventArgs e)
		{
			//Used Save
			if (DiscDriverString.Count > 0)
			{
				ComboBox typecombo = (m_children["setting.musicdisk.disktype.musiccombo"] ) as ComboBox;
				int index = typecombo.SelectedIndex;
                // Reverses the mapping in InitRegister: with MP3 disabled, selection 1 (both)
                // becomes 2 and is stored as 4, while selection 0 stays cd, stored as 2.
                if (D3DApp.theApp.IsMP3CDBurningEnabled == false && typecombo.SelectedIndex > 0)
					index++;
				SettingArgu.GeneralSetting_MusicDisc_DiscType = index + 2;

				ComboBox driver = m_children["setting.musicdisk.devicecombo"] as ComboBox;
				index = driver.SelectedIndex;
				// Saves the recorder by name, so a different recorder order on the next load still
				// finds the same drive.
				SettingArgu.GeneralSetting_MusicDisc_DiscDriver = DiscDriverString[index];
			}
			base.OnOK(o,e);
		}
	}
}
