/*
 * Builds the picture slideshow disc-format page. On it the user picks DVD or VCD output, with or
 * without archived originals, chooses whether a soundtrack plays, and picks the soundtrack file.
 * Loaded fetches the controls and fills the transition-name and background-colour tables. Update
 * reads the picture options, fills the combo boxes and wires their handlers, and Next copies the
 * choices into the shared burner and options. Soundtrack changes go through the SoundTrackFilePath
 * property, which passes the path to the burner and recomputes the bit budget. AddAssets turns the
 * stored picture options into burner slide options and adds the slides, so it depends on Loaded
 * and Update having run first.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Collections;
using System.Collections.Specialized;

using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using UIObjects = CommonUIManaged.UIObjects;

namespace BurnWizard.Pictures
{
	/// <summary>
	/// Summary description for PictureDiscFormatPage.
	/// </summary>
	public class PictureDiscFormatPage : global::BurnWizard.Controls.DiscFormatPage
	{
		/// <summary>
		/// Set by casting Options in Update, so it is null until Update runs. While it is null,
		/// AddAssets returns without adding anything.
		/// </summary>
		private global::BurnWizard.Controls.MyPicturesBurnOptions theSlideOptions;
        private UIObjects.ComboBox  m_cbSound = null;
        private UIObjects.Button    m_btnSelect = null;

        /// <summary>
        /// AddAssets hands the burner each transition's position in this list, not its text, so the
        /// order of the entries matters.
        /// </summary>
        private StringCollection    m_transNameList = null;
        /// <summary>
        /// AddAssets matches these colours against the ARGB value stored in the options.
        /// </summary>
        private ArrayList           m_listColor     = null;

        /// <summary>
        /// The path currently in effect. It is an empty string while the soundtrack is switched
        /// off.
        /// </summary>
        private string              m_strSoundTrackPath = "";
        /// <summary>
        /// The last file chosen or loaded from the options. It is kept while the soundtrack is off,
        /// so switching the soundtrack back on restores it.
        /// </summary>
        private string              m_strLastSoundTrackPath = "";

		public PictureDiscFormatPage(UIObjects.UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly) 
		{
		}

        /// <summary>
        /// overwrite loaded to init components
        /// </summary>
        public override void Loaded()
		{
            base.Loaded();

            m_btnSelect = (this["button.select.track"]) as UIObjects.Button;
            m_cbSound = (this["sound.combobox"]) as UIObjects.ComboBox;

            SetInstruction("pictures.discformat.instruction");
            SetSubTitle("pictures.discformat.subtitle");
            
            // allocate the transition name string collection
            m_transNameList = new StringCollection();
            // The list is rebuilt on every Loaded call. Index 0 is also what AddAssets falls back
            // to when the stored transition name matches no entry.
            m_transNameList.Add("transition.none");
            m_transNameList.Add("transition.random");
            m_transNameList.Add("transition.cross.fade");
            m_transNameList.Add("transition.fade.out.then.in");
            m_transNameList.Add("transition.iris.circle.in");
            m_transNameList.Add("transition.iris.circle.out");
            m_transNameList.Add("transition.iris.diamond.in");
            m_transNameList.Add("transition.iris.diamond.out");
            m_transNameList.Add("transition.slide.on.left");
            m_transNameList.Add("transition.slide.on.right");
            m_transNameList.Add("transition.slide.on.top");
            m_transNameList.Add("transition.slide.on.bottom");
            m_transNameList.Add("transition.wipe.left");
            m_transNameList.Add("transition.wipe.right");
            m_transNameList.Add("transition.wipe.top");
            m_transNameList.Add("transition.wipe.bottom");
            m_transNameList.Add("transition.diagonal.wipe.top.left");
            m_transNameList.Add("transition.diagonal.wipe.top.right");
            m_transNameList.Add("transition.diagonal.wipe.bottom.left");
            m_transNameList.Add("transition.diagonal.wipe.bottom.right");
            m_transNameList.Add("transition.clock");

            // allocate the background color array
            if( m_listColor == null )
            {
                // The colours are filled only once. A stored colour that is not in this list falls
                // back to black in AddAssets.
                m_listColor = new ArrayList();
                m_listColor.Add( System.Drawing.Color.Black   );
                m_listColor.Add( System.Drawing.Color.White   );
                m_listColor.Add( System.Drawing.Color.Red     );
                m_listColor.Add( System.Drawing.Color.Green   );
                m_listColor.Add( System.Drawing.Color.Blue    );
                m_listColor.Add( System.Drawing.Color.Yellow  );
                m_listColor.Add( System.Drawing.Color.Magenta );
                m_listColor.Add( System.Drawing.Color.Cyan    );
            }
		}

        /// <summary>
        /// Overwrite update for add elements
        /// </summary>
        public override void Update()
        {
            // The sound and select-button blocks below read theSlideOptions without a null check.
            // So Options must be a MyPicturesBurnOptions whenever either control exists.
            theSlideOptions = Options as Controls.MyPicturesBurnOptions;

            if( m_cbOptions != null )
            {
                // The formats, and their initial selection, are added before the change handler is
                // attached, so restoring the selection does not run OnDiscFormatChanged.
                AddDiscFormats();
                m_cbOptions.SelectionChanged    += new EventHandler(OnDiscFormatChanged);
            }
            
            if( m_cbSound != null )
            {
                m_cbSound.AddElement(ResourceManager.theResourceManager.GetString( Assembly, "sound.track.play.text" ) );
                m_cbSound.AddElement(ResourceManager.theResourceManager.GetString( Assembly, "sound.track.dont.play.text" ) );
                // Index 0 means play and index 1 means don't play. OnPlaySoundChanged depends on
                // this order.
                m_cbSound.SelectedIndex         = theSlideOptions.PlaySoundTrack ? 0 : 1;
                m_cbSound.SelectionChanged      += new EventHandler(OnPlaySoundChanged);
            }

            if (m_btnSelect != null )
            {
                m_btnSelect.Click       += new EventHandler(OnSelectSoundtrack);

                // A stored path is restored through the property, so the burner gets the audio
                // file and the bit budget counts it. The button caption then shows the track's
                // title and artist, or its file name.
                if( theSlideOptions.SoundTrackPath.Length > 0 )
                {
                    m_strLastSoundTrackPath = theSlideOptions.SoundTrackPath;

                    SoundTrackFilePath              = m_strLastSoundTrackPath;
                    m_btnSelect.Name                = ExtractFileName(SoundTrackFilePath);
                }
            }

            base.Update();            
        }

		// on next
		public override bool Next()
		{
            if (m_cbOptions != null)
            {
                // Even combo positions are the "with archive" entries: 0 and 2 when DVD is
                // available, only 0 without it. For example, index 3 gives 3 % 2 = 1, so
                // ArchiveSlideOriginals is false.
                theBurner.ArchiveSlideOriginals = (m_cbOptions.SelectedIndex % 2) == 0;
            }

            if ( m_cbDevices != null )
            {
                // A selection of -1 (nothing chosen) falls back to the first device. Styles below
                // follow the same rule.
                theBurner.SelectedDeviceIndex = m_cbDevices.SelectedIndex < 0 ? 0 : m_cbDevices.SelectedIndex;
            }

			if (m_cbStyles != null)
			{
				theBurner.StyleIndex = m_cbStyles.SelectedIndex < 0 ? 0 : m_cbStyles.SelectedIndex;
			}
	
            // The current path is copied back to the options, so an empty string is stored when
            // the soundtrack is off.
            theSlideOptions.SoundTrackPath = SoundTrackFilePath;

            return base.Next();
		}

        /// <summary>
        /// Add disc format elements dependent on the resources
        /// </summary>
        protected void AddDiscFormats()
        {
            // cdwrite is always true, so the two CD entries are always added. The DVD pair is
            // added ahead of them only when the drive can write DVD.
            bool dvdwrite = Burner.CanDVD;
            bool cdwrite = true;

            // dvd & dvd
            if (dvdwrite)
            {
                m_cbOptions.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "disktype.picture.dvdwitharch"));
                m_cbOptions.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "disktype.picture.dvd"));
            }
            
            // vcd & vcd
            if (cdwrite)
            {
                m_cbOptions.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "disktype.picture.vcdwitharch"));
                m_cbOptions.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "disktype.picture.vcd"));
            }
            
            // select
            int index = (int)Options.DiscType - (int)BurnOptions.DISC_TYPE.DVD_WITH_SLIDES - (dvdwrite ? 0 : 2);
			// if we change the discformat page more than once select the right one
            if( index < m_cbOptions.ElementCount && index >= 0 )
            {
                // The index is the disc type's offset from DVD_WITH_SLIDES, minus 2 when the DVD
                // pair is missing. A result outside the filled range leaves the combo's default
                // selection.
                m_cbOptions.SelectedIndex = index;
            }
		}

        /// <summary>
        /// On selecting sound track
        /// </summary>        
        protected void OnPlaySoundChanged(object sender, EventArgs e)
        {
            // Any index other than 0 (play) disables the picker and clears the active path.
            // m_strLastSoundTrackPath is kept, so choosing play again restores the earlier file.
            if( m_cbSound.SelectedIndex != 0 )
            {
                m_btnSelect.Enabled = false;
                SoundTrackFilePath = "";
            }
            else
            {
                m_btnSelect.Enabled = true;
                SoundTrackFilePath = m_strLastSoundTrackPath;
            }           
        }

        /// <summary>
        /// On selecting sound track
        /// </summary>        
        protected void OnSelectSoundtrack(object sender, EventArgs e)
        {
            // The current directory is saved here and restored at the end of the method, whether
            // or not a file was chosen.
            string current_folder = System.Environment.CurrentDirectory;
            string folder_name = ResourceManager.theResourceManager.GetString("selectfolder.string");

            FileFolderSelector10.FileSelectorSetting.DefaultDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
            FileFolderSelector10.FileSelectorSetting.SelectorTitle = folder_name;

			string filters = ResourceManager.theResourceManager.GetString(Assembly, "selectfolder.filter");

			// The filter resource is read as description|pattern pairs, two parts per loop step.
			// An odd number of parts makes filterArray[i + 1] index past the end, and a repeated
			// description makes Hashtable.Add throw.
			string[] filterArray = filters.Split('|');

            //Combine to hashtable
            System.Collections.Hashtable fileFilterArray = new System.Collections.Hashtable(10);
            
			for (int i=0; i<filterArray.Length; i+=2)
			{
                fileFilterArray.Add(filterArray[i], filterArray[i + 1]);
            }

            FileFolderSelector10.FileSelectorSetting.set_FileExtension_Custom(fileFilterArray);
            // The first description becomes the default filter.
            FileFolderSelector10.FileSelectorSetting.DefaultFilterIndex = filterArray[0];

            FileFolderSelector10.FileSelectorSetting.OKButtonText = ResourceManager.theResourceManager.GetString(Assembly, "select.sound.track.selector.ok.text");   

			FileSelectorResult selectorResult;
			FileFolderSelector10.OpenFileDialog(CommonUIManaged.D3DApp.theApp, out selectorResult);

            if (1 == selectorResult.Result) //DialogResult.OK
            {
                // Only an OK result updates the path and the button caption. Cancelling keeps the
                // previous track.
                m_strLastSoundTrackPath = selectorResult.SelectedFile;

                SoundTrackFilePath              = m_strLastSoundTrackPath;
                m_btnSelect.Name                = ExtractFileName(SoundTrackFilePath); 
            }

            // Reset
            System.Environment.CurrentDirectory = current_folder;
        }
        
		/// <summary>
		///  On Select disc format
		/// </summary>
		protected void OnDiscFormatChanged(object sender, EventArgs e)
		{
            // Captured before the switch so that a change between DVD and CD projects can be
            // detected afterwards.
            bool preDVDProject = Options.IsDVDProject;
			switch (m_cbOptions.SelectedIndex)
			{
				// Without DVD support only the two CD entries exist, so positions 0 and 1 map to
				// the CD types. Positions 2 and 3 occur only when the DVD pair comes first.
				case 0:
                    if ( Burner.CanDVD )
                    {
                        Options.DiscType = BurnOptions.DISC_TYPE.DVD_WITH_SLIDES;
                    }
                    else
                    {
                        Options.DiscType = BurnOptions.DISC_TYPE.SVCD_WITH_SLIDE;
                    }                    
                    break;

				case 1:
					if ( Burner.CanDVD )
                    {
					    Options.DiscType = BurnOptions.DISC_TYPE.DVD_SLIDES;
                    }
                    else
                    {
					    Options.DiscType = BurnOptions.DISC_TYPE.SVCD;
                    }   
					break;

                case 2:
                    Options.DiscType = BurnOptions.DISC_TYPE.SVCD_WITH_SLIDE;
                    break;

                case 3:
                    Options.DiscType = BurnOptions.DISC_TYPE.SVCD;
                    break;
			}
            if (preDVDProject != Options.IsDVDProject)
            {
                // Crossing between DVD and CD projects needs a new Burner built from the updated
                // options. UpdateOptions then carries the remaining settings, such as the style,
                // over to it.
                theBurner = null;                
                theBurner = new Burner(Options);
				UpdateOptions(); //when switching formats i need to also copy the style               
            }
            else
            {
                if (m_cbOptions != null)
                {
                    // Within the same project type, only the archive flag (the even-index rule
                    // from Next) and the bit budget need refreshing.
                    theBurner.ArchiveSlideOriginals = (m_cbOptions.SelectedIndex % 2) == 0;
                }
                UpdateBitBudget();
            }
		}

		#region support

        /// <summary>
        /// Extract the file name from the track
        /// </summary>    
        private string ExtractFileName(string filePath)
        {
            // The shared AudioPlayer is created on first use and reused after that.
            if( CommonUIManaged.D3DApp.AudioPlayer == null )
            {
                CommonUIManaged.D3DApp.AudioPlayer = new CommonUIManaged.UIObjects.AudioPlayer();
            }

			// extract title and name
			CommonUIManaged.Engine.MediaTrack track = CommonUIManaged.D3DApp.AudioPlayer.NewMedia(filePath);

            // check title and artist
            if( track != null && track.Title != "" && track.Artist != "" )
			{
                // The template is used only when both the title and the artist are non-empty.
                // [title] is replaced with the title in quotes and [artist] with the artist.
                string strCompose = ResourceManager.theResourceManager.GetString( Assembly, "sound.track.text" );
                if( strCompose != null )
				{
                    strCompose = strCompose.Replace("[title]", "\"" + track.Title + "\"" );
                    strCompose = strCompose.Replace("[artist]", track.Artist );
				}
                else
	                strCompose = "Who Moved My Cheese?";
                
                return strCompose;
			}
			else
			{
				//-- get the last "\\"
				int lastpos = filePath.LastIndexOf("\\");

				// Otherwise the caption is the text after the last backslash: "C:\Music\song.mp3"
				// gives "song.mp3". A path without a backslash is returned whole, and a path
				// ending in a backslash gives an empty caption.
				if( lastpos < 0 )
				{
					return filePath;
				}
				else if( (lastpos + 1) == filePath.Length )
				{
					return "";
				}
				else
				{
					return filePath.Substring(lastpos + 1);
				}
			}
        }

        /// <summary>
        /// overwrite the UpdateBitBudget
        /// </summary>
        override protected bool UpdateBitBudget()
        {
            // update the required bit budget
            return UpdateRequiredBitBudget();
        }

        /// <summary>
        /// MP3 file path
        /// </summary>    
        string SoundTrackFilePath
        {
            get{ return m_strSoundTrackPath; }
            set{ 
                // A null value is ignored, leaving the path, burner and budget unchanged. An empty
                // string is accepted and clears the burner's audio file. The setter needs
                // theBurner to exist.
                if( value == null ) return; 
            
                m_strSoundTrackPath = value;
                theBurner.SlideBackgroundAudioFile = m_strSoundTrackPath;
                UpdateBitBudget(); 
            }
        }

        /// <summary>
        /// Add asset to the burner
        /// </summary>    
        override protected void AddAssets( StringCollection pathlist )
        {   
            if( theSlideOptions == null ) 
                return;
            
            // if add folder from plugin, pathlist may be NULL.
            if( pathlist == null || pathlist.Count == 0 )
                return;
            
            // Duration is the slide Interval
            int iSlideDuration = (theSlideOptions.Duration <= 0 ? 2 : theSlideOptions.Duration);
            // Duration also serves as the music flag, with 2 used as the interval for any value of
            // 0 or less. For example, -5 gives interval 2 with music, 0 gives interval 2 without
            // music, and 4 gives interval 4 without music.
            bool playMusic = theSlideOptions.Duration < 0;

            bool repeatMusic = false;   //-- to set play music once unless we set it in user interface.
            
            // now start parsing the trans name list
            int transNameIndex  = 0;
                                        
			// pass the transition information
            for (int i = 0; i < m_transNameList.Count; ++i)
            {                   
                // When several entries match, the last match wins. No match leaves index 0.
                if (m_transNameList[i].Equals(theSlideOptions.TransitionName))
                {
                    transNameIndex = i;
                }
            }
          
            //-- Get Transition effect hashcode ID
            long theUniqueID    = theBurner.TransitionIndexToID(transNameIndex);
            System.Drawing.Color backgroundColor = System.Drawing.Color.Black;

            //-- set the background color
			int cc = theSlideOptions.BackgroundColor;
            // Colours are compared by their ARGB integer, so the stored value must equal one of
            // these eight exactly. Otherwise black is kept.
            for( int i = 0; i < m_listColor.Count; i++ )
            {
                System.Drawing.Color cc1 = (System.Drawing.Color)m_listColor[i];

                if( cc1.ToArgb() == cc )
                    backgroundColor = (System.Drawing.Color)m_listColor[i];
            }

            // prepare the options
            //-- in order to play midi file we need to pass it in here - Slideshow option.

            Burner.SlideOptions slideOptions = new Burner.SlideOptions(
                theUniqueID,
                iSlideDuration,
                repeatMusic,
                playMusic,
                backgroundColor,
                SoundTrackFilePath
                );

            // random iff the option is "random"
            string strRand = "transition.random";
            // The random flag is decided from the transition name itself, separately from
            // transNameIndex.
            slideOptions.IsRandomEffect = theSlideOptions.TransitionName.Equals(strRand);

            // pass and archive the slides
            theBurner.SlideShowOptions = slideOptions;

            if (m_cbOptions != null)
            {
                // Uses the same even-index archive rule as Next and OnDiscFormatChanged.
                theBurner.ArchiveSlideOriginals = (m_cbOptions.SelectedIndex % 2) == 0;
            }

            // convert collection to string[]
            string[] pathArray = new string[pathlist.Count];
            pathlist.CopyTo(pathArray,0);

            theBurner.AddSlides(pathArray);
		}
		#endregion

	}
}
