/*
 * Shows the CD-ripping preferences, output format, bitrate and a yes/no licence choice, taken from
 * and saved to SettingArgu. The constructor builds the option lists, and Loaded looks up the three
 * combos and fills them. Choosing a format refills the quality combo with that format's bitrates
 * and reselects the saved rate. OnOK stores the chosen format name and the bitrate of that format
 * only, leaving the other format's saved bitrate unchanged.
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
    using System.Collections.Specialized;

	/// <summary>
	/// Summary description for MusicSettingAcquire.
	/// </summary>
	public class MusicSettingAcquire : SettingItemPane
	{ 
        /// <summary>
        /// Format names; index 0 (MP3) and 1 (WMA) select the bitrate list in OnFormatChanged and
        /// OnOK.
        /// </summary>
        StringCollection FormatString;
        StringCollection LevelString;
        StringCollection LicenseString;
        /// <summary>
        /// Bitrates in kbps kept as strings, so saved integers are found by their text and
        /// converted back on save; each list has five entries, one per quality tip.
        /// </summary>
        StringCollection MP3QualityString;
        StringCollection WMAQualityString;

		ComboBoxWithTips formatcombo = null;
		ComboBoxWithTips qualitycombo = null;   
		ComboBoxWithTips licencecombo = null;

        public MusicSettingAcquire(UIObject parent, System.Xml.XmlNode node, int iAssembly) : base(parent, node, iAssembly) 		
		{
			// Initial Combo
			InitialComboBox();
		}         
		
		public override void Loaded()
		{
			// The combos are looked up here, after construction, and must be found before
			// RegisterButton uses them.
			formatcombo = m_children["setting.music.formatcombo"]as ComboBoxWithTips;
			qualitycombo = m_children["setting.music.qualitycombo"]as ComboBoxWithTips;
			licencecombo = m_children["setting.music.licencecombo"]as ComboBoxWithTips;
			RegisterButton();
			base.Loaded();
		}

		protected void InitialComboBox()
		{
            FormatString = new StringCollection();            
            FormatString.Add("MP3");
			FormatString.Add("WMA");
			LevelString = new StringCollection();
			LicenseString = new StringCollection();
            LicenseString.Add("settings.general.generalapp.display.yes");
			LicenseString.Add("settings.general.generalapp.display.no");
			MP3QualityString = new StringCollection();
            MP3QualityString.Add("64");
            MP3QualityString.Add("96");
            MP3QualityString.Add("128");
            MP3QualityString.Add("160");
            MP3QualityString.Add("320");
			WMAQualityString = new StringCollection();
            WMAQualityString.Add("64");
            WMAQualityString.Add("96");
            WMAQualityString.Add("128");
            WMAQualityString.Add("160");
			WMAQualityString.Add("192");
		}	
		
		protected void RegisterButton()
		{
			if (formatcombo!=null)
			{
				for(int i=0; i<FormatString.Count; i++)
				{
                    formatcombo.AddElement(FormatString[i]);
				}
				formatcombo.AddTipsTitleItem("tips.setting.music.acquisition.rip.format.mp3.contents");
				formatcombo.AddTipsTitleItem("tips.setting.music.acquisition.rip.format.wma.contents");
                // The handler is attached before the saved format is selected; the quality combo
                // gets its elements only from OnFormatChanged.
                formatcombo.SelectionChanged += new EventHandler(this.OnFormatChanged);
				string saveformat = SettingArgu.MusicSetting_Acquisition_CDRippingFormat;
				int index;
				// The saved format is matched by name, falling back to MP3 when it is not in the
				// list.
				index = FormatString.IndexOf(saveformat);
				index = (index<0)?0:index;
				formatcombo.SelectedIndex = index;
			}
			if (licencecombo!=null)
			{
				for(int i=0; i<LicenseString.Count; i++)
				{
					string str = ResourceManager.theResourceManager.GetString(this.Assembly,LicenseString[i]);
					licencecombo.AddElement(str);
				}
			}
			// Five tips, from low to highest, line up with the five bitrates of either format.
			qualitycombo.AddTipsTitleItem("tips.setting.music.acquisition.rip.quality.low.contents");
			qualitycombo.AddTipsTitleItem("tips.setting.music.acquisition.rip.quality.moderate.contents");
			qualitycombo.AddTipsTitleItem("tips.setting.music.acquisition.rip.quality.nearcd.contents");
			qualitycombo.AddTipsTitleItem("tips.setting.music.acquisition.rip.quality.superior.contents");
			qualitycombo.AddTipsTitleItem("tips.setting.music.acquisition.rip.quality.highest.contents");
		}
		
		private void OnFormatChanged(object sender, EventArgs e)
		{
			if (qualitycombo!=null)
			{
				if (formatcombo.SelectedIndex == 0)
				{
					// Clears first so switching formats replaces the previous bitrates rather than
					// appending to them.
					qualitycombo.ClearElements();
					int count = this.MP3QualityString.Count;
					for(int i=0; i<count; i++ )
					{
						string strRate = this.MP3QualityString[i];
						qualitycombo.AddElement( strRate + " kbps" );
					}
					string strSave = SettingArgu.MusicSetting_Acquisition_MP3Quality.ToString();
					// Example: a saved 128 matches entry 2; a value not in the list, such as 192
					// for MP3, falls back to 64 kbps at index 0.
					int index = this.MP3QualityString.IndexOf( strSave );
					index = (index<0) ? 0 : index;
					qualitycombo.SelectedIndex = index;
				}
				if (formatcombo.SelectedIndex == 1)
				{
					qualitycombo.ClearElements();
					int count = this.WMAQualityString.Count;
					for(int i=0;i<count;i++)
					{
						string strRate = this.WMAQualityString[i];
						qualitycombo.AddElement( strRate + " kbps" );
					}
					string strSave = SettingArgu.MusicSetting_Acquisition_WMAQuality.ToString();
					int index = this.WMAQualityString.IndexOf( strSave );
					index = (index<0) ? 0 : index;
					qualitycombo.SelectedIndex = index;
				}
			}
		}

		protected override void OnOK(object o,EventArgs e)
		{
			//Used Save
			int tempvalue = formatcombo.SelectedIndex;
			SettingArgu.MusicSetting_Acquisition_CDRippingFormat = FormatString[tempvalue];

			// The quality index is read against the chosen format's list, which matches the
			// combo's contents as filled by OnFormatChanged.
			int qualityindex = qualitycombo.SelectedIndex;
            if (tempvalue == 0)
            {
                int rate = Convert.ToInt32(MP3QualityString[qualityindex]);
                SettingArgu.MusicSetting_Acquisition_MP3Quality = rate;
            }
            if (tempvalue == 1)
            {
                int rate = Convert.ToInt32(WMAQualityString[qualityindex]);
                SettingArgu.MusicSetting_Acquisition_WMAQuality = rate;
            }
			base.OnOK(o,e);
		}
	}
}
