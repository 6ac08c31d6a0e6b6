/*
 * First page of the music burn wizard. It fills the disc-format combo box, maps the selection to
 * Options.DiscType, and rebuilds theBurner for each new format. Update turns each entry of
 * theSelectedList into the file path that follows the last "||". The unparsed entries are kept in
 * theMusicList. AddAssets adds AUDIO discs as tracks from the given paths. For the other formats
 * it builds MP3 entries from the unparsed theMusicList strings.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Specialized;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using BurnWizard.Controls;


namespace BurnWizard.Music
{
	public class MusicDiscFormatPage : global::BurnWizard.Controls.DiscFormatPage
	{
		/// <summary>
		/// Set by each constructor, so it refers to the most recently built instance.
		/// </summary>
		public static MusicDiscFormatPage theFirstPage;
		
		public StringCollection theMusicList = null;
		public ArrayList theSelectedMusicList = null;

		public StringCollection thePreviousList = null;

		public MusicDiscFormatPage(UIObject parent , XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			theFirstPage = this;

		}

		protected override void Destroy()
		{
			// Until GetMusicList replaces theSelectedList, theMusicList refers to that same
			// collection, so clearing one also clears the other.
			if ( theMusicList != null )
			{
				theMusicList.Clear();
			}

			if ( theSelectedMusicList != null )
			{
				theSelectedMusicList.Clear();
			}

			base.Destroy();
		}
		
		public override void Update()
		{			
			if ( m_cbOptions != null )
			{
				AddDiscFormats();
				m_cbOptions.SelectionChanged += new EventHandler(OnDiscFormatChanged);
			}

			SetInstruction("music.discformat.instruction");
			SetSubTitle("music.discformat.subtitle");
						
			GetMusicList();	
						
			base.Update();
		}

		public override bool Next()
		{			
			bool bResult = base.Next();
			
			if ( bResult )
			{
				// A negative device index, meaning no selection, falls back to device 0.
				theBurner.SelectedDeviceIndex = (m_cbDevices.SelectedIndex < 0) ? 0 : m_cbDevices.SelectedIndex;
			}
			
			return bResult;
		}

		// add disc formats to the combobox
		private void AddDiscFormats()
		{			
			bool bDeviceCanDVD = Burner.CanDVD;
			bool bCanDrawDVD = true;
			bool bEncoderEnabled = D3DApp.theApp.IsMP3CDBurningEnabled;
			if ( bCanDrawDVD)			
			{
				// The order of insertion defines the indexes: 0 MIX, 1 AUDIO, 2 WMA, and 3 MP3
				// only when the encoder is enabled. OnDiscFormatChanged depends on this order.
				m_cbOptions.AddElement( ResourceManager.theResourceManager.GetString(Assembly, "disctype.mix") + ResourceManager.theResourceManager.GetString(Assembly, "disctype.mix.postfix"));
				m_cbOptions.AddElement( ResourceManager.theResourceManager.GetString(Assembly, "disctype.audio"));
				m_cbOptions.AddElement( ResourceManager.theResourceManager.GetString(Assembly, "disctype.wma"));

				if( bEncoderEnabled)
				{
					m_cbOptions.AddElement( ResourceManager.theResourceManager.GetString(Assembly, "disctype.mp3"));
				}
			}

			switch (Options.DiscType)
			{
				case BurnOptions.DISC_TYPE.MIX		:	m_cbOptions.SelectedIndex = 0; 
															break;
				case BurnOptions.DISC_TYPE.AUDIO	:	m_cbOptions.SelectedIndex = 1; 
															break;
				// If the stored type is MP3 but the encoder is off, there is no index 3, so the
				// selection is left as it is.
				case BurnOptions.DISC_TYPE.MP3		:	if ( bEncoderEnabled)
															m_cbOptions.SelectedIndex = 3; 
															break;
				case BurnOptions.DISC_TYPE.WMA		:	m_cbOptions.SelectedIndex = 2; 															
															break;

			}
					
		}
		
		protected void OnDiscFormatChanged(object sender, EventArgs e)
		{
			int nIndex = m_cbOptions.SelectedIndex;

			// This mirrors the order in AddDiscFormats. Any other index, such as -1, falls back to
			// MIX.
			switch (nIndex)
			{
				case 0 : Options.DiscType = BurnOptions.DISC_TYPE.MIX; 
						break;

				case 1 : Options.DiscType = BurnOptions.DISC_TYPE.AUDIO; 
						break;

				case 2 : Options.DiscType = BurnOptions.DISC_TYPE.WMA; 
						break;

				case 3 : Options.DiscType = BurnOptions.DISC_TYPE.MP3;
						break;

				default: Options.DiscType = BurnOptions.DISC_TYPE.MIX; 
						break;
			}

            thePreviousList = null;
            theBurner = null;
			// A new Burner is built from the updated Options, so later asset and budget calls use
			// the new format. The options and the view are then refreshed.
			theBurner = new Burner(Options);
			UpdateOptions();

			if(RefreshNotify != null)
				RefreshNotify(this, null);
		}

		//  get the filenames of the selected music files from listbrowser
		private void GetMusicList( )
		{
			
			if ( theSelectedList == null ) return;
			
			// Only the first call captures the original list. Later calls keep it, even though
			// theSelectedList is replaced each time.
			if (theMusicList == null)
			{
				theMusicList = theSelectedList;
			}

			StringCollection temp = new StringCollection();

			for ( int i = 0; i < theSelectedList.Count; i++ )
			{
				string strtrackInfo = theSelectedList[i];
				strtrackInfo = ParseStringForMusic(strtrackInfo);
				temp.Add(strtrackInfo);
			}

			// The path-only copy replaces theSelectedList, leaving theMusicList holding the full
			// track strings.
			theSelectedList = temp;
		}

		/// <summary>
		/// For example, "Song||C:\a.mp3" has "||" at offset 4, and Substring(6) returns "C:\a.mp3".
		/// Text without "||" is returned unchanged.
		/// </summary>
		private string ParseStringForMusic(string trackInfo)
		{			
			// the full path of the music is appended after the ||
			int nMusicPathOffSet = trackInfo.LastIndexOf("||");
			if ( nMusicPathOffSet >= 0 )
			{
				return trackInfo.Substring(nMusicPathOffSet + 2);
			}

			return trackInfo;
		}
		
		protected override bool UpdateBitBudget()
		{
			if ( Options.DiscType == BurnOptions.DISC_TYPE.AUDIO)
			{
				// Audio CDs are budgeted by playing time, and the other formats by the base
				// calculation.
				return base.UpdateTimeBitBudget();
			}

			return base.UpdateBitBudget();
		}
		

		protected override void AddAssets(StringCollection pathlist)
		{
			// A null or empty path list adds nothing, even for formats that read from theMusicList
			// instead.
			if ( pathlist == null || pathlist.Count == 0 ) return;

			if ( Options.DiscType == BurnOptions.DISC_TYPE.AUDIO)
			{
				foreach ( string strPath in pathlist)
				{
					theBurner.AddTrack(strPath);
				}
			}
			else
			{
				if ( theMusicList == null ) return;

				for (int i = 0; i < theMusicList.Count; i++)
				{
					// The full unparsed track string from theMusicList is wrapped as a TrackName,
					// not the parsed path.
					Burner.TrackString ts = new Burner.TrackString(theMusicList[i], Burner.TrackString.StringType.TrackName);
					if ( ts != null )
					{
						theBurner.AddMP3(ts);				
					}
				}
			}
		}				
	}
}
