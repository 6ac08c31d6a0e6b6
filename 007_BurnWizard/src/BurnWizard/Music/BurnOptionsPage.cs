/*
 * Options page of the music burn wizard. A two-entry combo box lets the user include or leave out
 * the playlist. Index 0 means include and index 1 means don't include, and this maps straight to
 * theBurner.IncludePlaylist. Update also puts the disc type name into the "[]" placeholder of the
 * instruction and subtitle, then recomputes the bit budget before the base update. Loaded must run
 * first, because it looks up the combo box that Update fills.
 */
using System;
using System.Xml;

using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using BurnWizard.Controls;


namespace BurnWizard.Music
{
	/// <summary>
	/// The second page of burn music wizard is the burn music options page
	/// </summary>
	public class BurnOptionsPage : global::BurnWizard.Controls.BurnWizardPage
	{
		private ComboBox m_cbOptions = null;
		public BurnOptionsPage(UIObject parent, XmlNode node, int iAssembly) : base( parent, node, iAssembly)
		{			
		}

		public override void Loaded() 
		{
			base.Loaded ();
			SetInstruction("music.options.instruction");

			SetSubTitle("music.options.subtitle");
			UIObject text = this["playlist.title.text"];
		
			// The cast gives null if the child is missing or is not a ComboBox. Update and
			// OnSelectionChanged rely on this field.
			m_cbOptions = this["options.combobox"] as ComboBox;
		}

		public override void Update()
		{					
			if ( m_cbOptions != null )
			{
				string strYes = ResourceManager.theResourceManager.GetString(Assembly, "include.playlist.button.text");
				string strNo = ResourceManager.theResourceManager.GetString(Assembly, "dont.include.playlist.button.text");
				
				m_cbOptions.AddElement( strYes);
				m_cbOptions.AddElement( strNo);
				// The entry order above fixes the mapping: include (true) selects index 0, and
				// leaving it out selects index 1.
				m_cbOptions.SelectedIndex = theBurner.IncludePlaylist ? 0 : 1;
				m_cbOptions.SelectionChanged += new EventHandler(OnSelectionChanged);
			}
			
			// The MP3 name is the default for every type except MIX, so AUDIO and WMA also show
			// it.
			string strDiscType = ResourceManager.theResourceManager.GetString(Assembly, "disctype.mp3");
			// if the disc type is MIX
			if ( Options.DiscType == BurnOptions.DISC_TYPE.MIX)
			{
				strDiscType = ResourceManager.theResourceManager.GetString(Assembly, "disctype.mix");
			}
			else if ( Options.DiscType == BurnOptions.DISC_TYPE.MP3) 
			{

			}
			
			// The instruction gets three leading spaces before the name, and the subtitle gets the
			// bare name.
			m_strInstruction = m_strInstruction.Replace("[]", "   " + strDiscType);
			m_strSubTitle = m_strSubTitle.Replace("[]", strDiscType);
			
			UpdateBitBudget();
			base.Update ();						
		}
		
		protected override void Destroy()
		{						
			base.Destroy();	
		}

		public override bool Next()
		{
			bool bResult = base.Next();
			
			return bResult;
		}

		private void OnSelectionChanged(object sender, EventArgs e)
		{
			// Only index 0 counts as including the playlist. Index 1, or any other value, stores
			// false.
			bool bIncludePlaylist = (m_cbOptions.SelectedIndex == 0) ? true : false;
			theBurner.IncludePlaylist = bIncludePlaylist;		
		}
	}
}
