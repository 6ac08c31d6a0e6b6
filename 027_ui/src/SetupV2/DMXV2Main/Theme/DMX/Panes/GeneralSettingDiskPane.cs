/*
 * Fills the combo boxes of a disc-burning settings pane with fixed choices. The constructor builds
 * four lists of resource keys, and Loaded calls RegisterButton. RegisterButton looks up each combo
 * by name, resolves each key through the ResourceManager for the pane's assembly and adds the text
 * in list order. The track-gap combo gets literal values and the device combo a single empty
 * entry. No selection is read or saved here, so element order is the only link between a combo
 * index and its meaning.
 */
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using System.Xml;
using CommonUIManaged.Utility;
using VelmeNix.Panes;
using VelmeNix.Controls;
using System.Collections.Specialized;


namespace DMX.Panes
{
	/// <summary>
	/// GeneralSettingDisk
	/// </summary>
	public class GeneralSettingDisk : SettingItemPane
	{
		/// <summary>
		/// Resource keys, not display text; the position of each key is the index its resolved text
		/// gets in the combo.
		/// </summary>
		StringCollection ProjectTypeString = null;
		StringCollection PictureStyleString = null;
		StringCollection MusicStyleString = null;
		StringCollection VideoStyleString = null;

		#region Constructor/Desctructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent.</param>
		/// <param name="node">Node.</param>
		/// <param name="iAssembly">Assembly.</param>
		public GeneralSettingDisk(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{	
			InitialComboBox();
		}
		#endregion
		#region Public Methods
		public override void Loaded()
		{
			RegisterButton();
			base.Loaded();
		}
		#endregion
		#region Private Methods
		/// <summary>
		/// Initial the array of string
		/// </summary>
		protected void InitialComboBox()
		{
			ProjectTypeString = new StringCollection();
			ProjectTypeString.Add("settings.general.diskburn.type.ntsc");
			ProjectTypeString.Add("settings.general.diskburn.type.pal");

			PictureStyleString = new StringCollection();
			PictureStyleString.Add("disktype.picture.vcd");
			PictureStyleString.Add("disktype.picture.dvd");

			MusicStyleString = new StringCollection();
			MusicStyleString.Add("disktype.music.cd");
			MusicStyleString.Add("disktype.music.mp3");
			MusicStyleString.Add("disktype.music.wma");
			MusicStyleString.Add("disktype.music.both");

			VideoStyleString = new StringCollection();
			VideoStyleString.Add("disktype.video.vcd");
			VideoStyleString.Add("disktype.video.dvd");
		}
		
		/// <summary>
		/// Register button.
		/// </summary>
		protected void RegisterButton()
		{
			// Each lookup reuses cb; a combo missing from the layout is skipped without affecting
			// the others.
			ComboBox cb = m_children["setting.disk.typecombo"] as ComboBox;
			if(cb!= null)
			{
				for(int i = 0;i<ProjectTypeString.Count;i++)
				{
					string szProjectType = ResourceManager.theResourceManager.GetString(Assembly,ProjectTypeString[i]);
					cb.AddElement(szProjectType);
				}
			}	

			cb = m_children["setting.disk.disktype.videocombo"] as ComboBox;
			if(cb!= null)
			{
				for(int i = 0;i<VideoStyleString.Count;i++)
				{
					string szPictureStyle = ResourceManager.theResourceManager.GetString(Assembly,VideoStyleString[i]);
					cb.AddElement(szPictureStyle);
				}
			}	

			cb = m_children["setting.disk.devicecombo"] as ComboBox;
			if(cb!= null)
			{
				// The device combo gets one empty element and no drive names, so it has a single
				// selectable entry.
				cb.AddElement("");
			}		

			cb = m_children["setting.disk.disktype.picturecombo"] as ComboBox;
			if(cb!= null)
			{
				for(int i = 0;i<PictureStyleString.Count;i++)
				{
					string szPictureStyle = ResourceManager.theResourceManager.GetString(Assembly,PictureStyleString[i]);
					cb.AddElement(szPictureStyle);
				}
			}

			cb = m_children["setting.disk.disktype.musiccombo"] as ComboBox;
			if(cb!= null)
			{
				for(int i = 0;i<MusicStyleString.Count;i++)
				{
					string szAspect = ResourceManager.theResourceManager.GetString(Assembly,MusicStyleString[i]);
					cb.AddElement(szAspect);
				}
			}

			cb = m_children["setting.disk.trackgapcombo"] as ComboBox;
			if(cb!= null)
			{
				// Added as literal strings rather than resource keys, so they are not localized;
				// index 0 is 1 and index 3 is 2.5.
				cb.AddElement("1");
				cb.AddElement("1.5");
				cb.AddElement("2");
				cb.AddElement("2.5");
			}
		}
		#endregion
	}
}
