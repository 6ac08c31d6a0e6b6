/*
 * Runs the slideshow options page for a pictures disc: transition, slide duration and background
 * color combo boxes whose choices are stored as indexes in MyPicturesBurnOptions and applied to
 * every slide in the burner at once. Update fills the boxes, restores saved indexes (deriving them
 * from the stored transition name, duration or color while an index is still negative), then wires
 * change handlers that push each change to the burner and recheck the bit budget. The duration and
 * transition boxes interact: the shortest duration forces "no transition" and disables that box
 * until a longer duration or fit-to-music is chosen. Next fills in a default slideshow title, and
 * BurnPictureFinalPage fills placeholders in the final instruction text.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;

using System.Xml;

using BurnWizard.Controls;
using CommonUIManaged;
using CommonUIManaged.Engine;
using static CommonUIManaged.Engine.Burner;
using CommonUIManaged.UIObjects;

namespace BurnWizard.Pictures
{
	public class BurnOptionsPage : global::BurnWizard.Controls.BurnWizardPage
	{
		#region declaration
		
		/// <summary>
		/// Duration box index 0 stands for 2 seconds, so seconds = index + DurationStart.
		/// </summary>
		private const int DurationStart = 2;
		
		private ComboBox m_transitionBox = null;
		private ComboBox m_durationBox   = null;
		private ComboBox m_colorBox      = null;
		
		/// <summary>
		/// Choices kept across visits, read from Options on each Update; a negative index means it
		/// has not yet been derived.
		/// </summary>
		private MyPicturesBurnOptions    theSlideOptions = null;
		/// <summary>
		/// Built only when the random transition is chosen.
		/// </summary>
		private SlideOptions       m_burnOptions   = null;
		private StringCollection m_transNameList = null;//the sorted names list

		/// <summary>
		/// Colors in the same order as the color box entries, so a box index picks its color here.
		/// </summary>
		private ArrayList		   m_listColor    = null;
		/// <summary>
		/// Transition index saved when a 2-second duration disables the transition box, and
		/// restored when the box is enabled again.
		/// </summary>
		private int PreTransitionIndex;
		#endregion declaration
		
		public BurnOptionsPage( UIObject parent, XmlNode node, int iAssembly) : base( parent, node, iAssembly )
        {
			if (m_listColor == null)
			{
				m_listColor = new ArrayList();
				m_listColor.Add(Color.Black);
				m_listColor.Add(Color.White);
				m_listColor.Add(Color.Red);
				m_listColor.Add(Color.Green);
				m_listColor.Add(Color.Blue);
				m_listColor.Add(Color.Yellow);
				m_listColor.Add(Color.Magenta);
				m_listColor.Add(Color.Cyan);
			}
        }
		
		protected override void Destroy()
        {
			if (m_listColor != null)
			{
				m_listColor.Clear();
			}
			base.Destroy();
        }
		
		public override void Update()
		{
			theSlideOptions = Options as MyPicturesBurnOptions;
			
			m_transitionBox = this["transitions.combobox"] as ComboBox;
			if (m_transitionBox != null)
			{
				AddElementForTransitions();
				
				m_transitionBox.SelectionChanged += new System.EventHandler(TransitionBox_SelectionChanged);
			}
			
			m_durationBox = this["duration.combobox"] as ComboBox;
			if (m_durationBox != null)
			{
				string elem = ResourceManager.theResourceManager.GetString(base.Assembly, "slide.duration.seconds");
				int i = DurationStart;
				
				// Adds entries for 2 to 10 seconds (indexes 0 to 8); a saved Duration of 5 with no
				// index yet gives DurationIndex 3.
				for(int elem2 = i; elem2 <= 10; ++elem2)
				{
					m_durationBox.AddElement(string.Format(elem, (object)elem2.ToString()));
					if (theSlideOptions.DurationIndex < 0 && theSlideOptions.Duration == elem2)
					{
						theSlideOptions.DurationIndex = elem2 - i;
					}
				}

				// With a soundtrack set, a "fit to music" entry is appended as the last index.
				if (theSlideOptions.PlaySoundTrack && theSlideOptions.SoundTrackPath.Length>0)
				{
					string equalMusicLenString = ResourceManager.theResourceManager.GetString(base.Assembly, "slide.duration.fit.music");
					m_durationBox.AddElement(equalMusicLenString);
				}
				// Duration -1 maps to the last entry.
				if (theSlideOptions.DurationIndex < 0 && theSlideOptions.Duration == -1)
				{
					theSlideOptions.DurationIndex = m_durationBox.ElementCount - 1;
				}
				// A saved index past the end is clamped; e.g. index 9 saved with fit-to-music when
				// the soundtrack is now gone becomes 8, that is 10 seconds.
				if (theSlideOptions.DurationIndex >= m_durationBox.ElementCount)
				{
					theSlideOptions.DurationIndex = m_durationBox.ElementCount - 1;
				}

				//set to the saved slide option
				m_durationBox.SelectedIndex = theSlideOptions.DurationIndex;
				m_durationBox.SelectionChanged += new System.EventHandler(DurationBox_SelectionChanged);
			}
			
			m_colorBox = this["backgroundcolor.combobox"] as ComboBox;
			if (m_colorBox != null)
			{
				// Entries come from resource assembly 0 and must stay in the order of m_listColor.
				m_colorBox.AddElement(ResourceManager.theResourceManager.GetString(0, "black.color"));
				m_colorBox.AddElement(ResourceManager.theResourceManager.GetString(0, "white.color"));
				m_colorBox.AddElement(ResourceManager.theResourceManager.GetString(0, "red.color"));
				m_colorBox.AddElement(ResourceManager.theResourceManager.GetString(0, "green.color"));
				m_colorBox.AddElement(ResourceManager.theResourceManager.GetString(0, "blue.color"));
				m_colorBox.AddElement(ResourceManager.theResourceManager.GetString(0, "yellow.color"));
				m_colorBox.AddElement(ResourceManager.theResourceManager.GetString(0, "magenta.color"));
				m_colorBox.AddElement(ResourceManager.theResourceManager.GetString(0, "cyan.color"));

				//set to saved color
				if (theSlideOptions.BackgroundColorIndex<0)
				{
					// The stored ARGB value is matched against m_listColor; an unmatched color
					// leaves index 0, black.
					int argb = theSlideOptions.BackgroundColor;
					
					theSlideOptions.BackgroundColorIndex = 0;
					for (int i = 0; i<m_listColor.Count; i++)
					{
						Color color = (Color)m_listColor[i];
						if (color.ToArgb() == argb)
						{
							theSlideOptions.BackgroundColorIndex = i;
						}
					}
				}
				m_colorBox.SelectedIndex = theSlideOptions.BackgroundColorIndex;
				m_colorBox.SelectionChanged += new System.EventHandler(ColorBox_SelectionChanged);
			}

			string text;
			// The "[]" placeholder takes the full DVD or VCD name in the instruction and the short
			// VCD name in the subtitle; for DVD both use the same text.
			if (IsDVDProject)
			{
				text = ResourceManager.theResourceManager.GetString(base.Assembly, "text.dvd");
			}
			else
			{
				text = ResourceManager.theResourceManager.GetString(base.Assembly, "type.vcd.full");
			}
			SetInstruction("pictures.options.instruction");
			m_strInstruction = m_strInstruction.Replace("[]", text);

			if (!IsDVDProject)
			{
				text = ResourceManager.theResourceManager.GetString(base.Assembly, "type.vcd");
			}
			SetSubTitle("pictures.options.subtitle");
			m_strSubTitle = m_strSubTitle.Replace("[]", text);
			
			UpdateBitBudget();
			base.Update();
		}
		
		private void AddElementForTransitions()
		{
			//init the transitions list and sort it
			m_transNameList = new StringCollection();
			// Keys are resource names; a key's position here is the combo index stored in
			// TransIndex and passed to TransitionIndexToID, with 0 none and 1 random.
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

			int defaultTransIndex = 0;
			for (int i=0; i<m_transNameList.Count; i++)
			{
				string szTrans = ResourceManager.theResourceManager.GetString(base.Assembly, m_transNameList[i]);
				// With no saved index, the stored TransitionName is matched by key; no match
				// leaves index 0, none.
				if (theSlideOptions.TransIndex<0 && m_transNameList[i].Equals(theSlideOptions.TransitionName))
				{
					defaultTransIndex = i;
				}
				
				m_transitionBox.AddElement(szTrans);
			}
			
			if (theSlideOptions.TransIndex<0)
			{
				theSlideOptions.TransIndex = defaultTransIndex;
			}

            //set transitionbox to previous transition index
			m_transitionBox.SelectedIndex = theSlideOptions.TransIndex; 
		}

		public override bool Next()
		{
			bool bReturn = base.Next();	
			if (bReturn)
			{
				// The title is set only after base.Next accepts the page.
				PrepareBurn();
			}

			return bReturn;
		}

        protected override bool UpdateBitBudget()
        {
            return UpdateRequiredBitBudget();
        }
        
		public override bool PreviousPane()
		{
			return base.PreviousPane();
		}

		private Color GetColorFromIndex(int colorIdx)
		{
			// Indexes past the end of the list fall back to black.
			Color color = (Color)m_listColor[0];
			if (colorIdx <= m_listColor.Count - 1)
			{
				color = (Color)m_listColor[colorIdx];
			}
			
			return color;
		}
		
		protected void PrepareBurn()
		{
			//check the theslideshow title.
			if (theSlideOptions.SlideshowTitle == null || theSlideOptions.SlideshowTitle.Length == 0)
			{
				// A missing or empty title gets the localized default before being copied to the
				// burner.
				theSlideOptions.SlideshowTitle = ResourceManager.theResourceManager.GetString(base.Assembly, "slideshow.title.default");
				
			}
				theBurner.SlideshowTitle = theSlideOptions.SlideshowTitle;
		}		
		
		private void TransitionBox_SelectionChanged(object sender, EventArgs e)
		{
			theSlideOptions.TransIndex = m_transitionBox.SelectedIndex;
				
			int selIndex = 0;
			long SelectedTransitionID = 0;
			bool bIsRandomEffect = false;
			
			selIndex = m_transitionBox.SelectedIndex;
			// Index 1 is the random transition.
			if (selIndex == 1)
			{
				bIsRandomEffect = true;
			}
			
			if (!bIsRandomEffect)
			{
				// Any other index is mapped to a burner transition ID and applied to all slides,
				// clearing random mode.
				SelectedTransitionID = theBurner.TransitionIndexToID(selIndex);
				theBurner.SetTransitionIDForAll(SelectedTransitionID);
				theBurner.SlideShowOptions.IsRandomEffect = false;
			}
			else
			{
				// Random mode is set up only once: fresh slide options are built with transition
				// ID 0 and the current duration, color and fit-to-music choice, then the burner's
				// assets are cleared and the selected pictures re-added under them. With
				// fit-to-music at index 9, Duration is 11 but the fit flag is set.
				if (!theBurner.SlideShowOptions.IsRandomEffect)
				{
					int Duration		= m_durationBox.SelectedIndex + DurationStart;
					Color    BackgroundColor = GetColorFromIndex(m_colorBox.SelectedIndex);
					
					bool theFitDurationToMusic = ((m_durationBox.SelectedIndex == (m_durationBox.ElementCount - 1)) && theSlideOptions.PlaySoundTrack && theSlideOptions.SoundTrackPath.Length > 0);
					
					m_burnOptions = new SlideOptions(SelectedTransitionID,
													 Duration,
													 false/*RandomizePics*/,
													 theFitDurationToMusic,
													 BackgroundColor,
													 theSlideOptions.SoundTrackPath);
					m_burnOptions.IsRandomEffect = true;
					theBurner.RemoveAllAssets();
					theBurner.SlideShowOptions   = m_burnOptions;
					StringCollection tempList   = theSelectedList;
					string[] tempFiles = new string[tempList.Count];
					tempList.CopyTo(tempFiles,0);
					theBurner.AddSlides(tempFiles);
					theBurner.SlideShowOptions.IsRandomEffect = true;
				}
			}
			UpdateBitBudget();
		}
		
		private void DurationBox_SelectionChanged(object sender, EventArgs e)
		{
			theSlideOptions.DurationIndex = m_durationBox.SelectedIndex;
				
			bool bExitTrans = m_transitionBox != null;

			//for CDDA Project, the slide duration can be changed within project
			bool bMatchWithMusic = false;
			// Fit to music applies only when a soundtrack is set and the last entry is chosen.
			if (theSlideOptions.PlaySoundTrack && theSlideOptions.SoundTrackPath.Length > 0)
			{
				bMatchWithMusic = (m_durationBox.SelectedIndex == (m_durationBox.ElementCount - 1));
			}
			if (bMatchWithMusic)
			{
				// Both the options flag and the burner flag are set, and a transition box disabled
				// by a 2-second duration is re-enabled with its saved index.
				if (theBurner.SlideShowOptions!=null)
				{
					theBurner.SlideShowOptions.FitDurationToMusic = true;
				}
				
				theBurner.FitSlidesToAudio = true;
                if (bExitTrans && !m_transitionBox.Enabled)
				{
					m_transitionBox.Enabled = true;
					m_transitionBox.SelectedIndex = PreTransitionIndex;

				}
			}
			else
			{
				if (theBurner.SlideShowOptions!=null)
				{
					theBurner.SlideShowOptions.FitDurationToMusic = false;
					
				}
				theBurner.FitSlidesToAudio = false;
				
				// E.g. index 3 applies 5 seconds to every slide.
				int Duration =  m_durationBox.SelectedIndex + DurationStart;
				
				theBurner.SetSlideDurationForAll(Duration);

				// At 2 seconds the current transition is saved, forced to none and its box
				// disabled; a longer duration re-enables it with the saved index.
				if (bExitTrans && Duration <= DurationStart)
				{
					PreTransitionIndex = m_transitionBox.SelectedIndex;
					m_transitionBox.SelectedIndex = 0;
					m_transitionBox.Enabled = false;
				}
				else if (bExitTrans && !m_transitionBox.Enabled)
				{
					m_transitionBox.SelectedIndex = PreTransitionIndex;
					m_transitionBox.Enabled = true;
				}
			}

			UpdateBitBudget();
		}

		private void ColorBox_SelectionChanged(object sender, EventArgs e)
		{
			// The index is saved for the next Update, then the matching color is applied to every
			// slide.
			theSlideOptions.BackgroundColorIndex = m_colorBox.SelectedIndex;

			Color color = GetColorFromIndex(m_colorBox.SelectedIndex);
			theBurner.SetBKColorForAll(color);
			UpdateBitBudget();
		}
	}
	
	/// <summary>
	/// Final page of the pictures flow, supplying pictures-specific instruction text.
	/// </summary>
	public class BurnPictureFinalPage : BurnFinalPage
    {
		public BurnPictureFinalPage(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
        }
		
		public override void Loaded()
		{
			base.Loaded();
			
			// Set after base.Loaded so it replaces whatever instruction the base set.
			SetInstruction("pictures.inprogress.instruction");
		}
		
		protected override void ChangeToFinalUI()
        {
			// Placeholders [type], [disc] and [plugin] are filled from pictures resources before
			// base.ChangeToFinalUI runs, so the base sees completed strings; the reminder gets no
			// [plugin] replacement.
			m_strFinalInstructionReminder = m_strFinalInstructionReminder.Replace("[type]", ResourceManager.theResourceManager.GetString(base.Assembly, "type.pictures"));
			m_strFinalInstructionReminder = m_strFinalInstructionReminder.Replace("[disc]", ResourceManager.theResourceManager.GetString(base.Assembly, "pictures.disc"));
			
			m_strFinalInstruction = m_strFinalInstruction.Replace("[type]", ResourceManager.theResourceManager.GetString(base.Assembly, "type.pictures"));
			m_strFinalInstruction = m_strFinalInstruction.Replace("[disc]", ResourceManager.theResourceManager.GetString(base.Assembly, "pictures.disc"));
            m_strFinalInstruction = m_strFinalInstruction.Replace("[plugin]", ResourceManager.theResourceManager.GetString(base.Assembly, "pictures.plugin"));
			
            base.ChangeToFinalUI();
        }
    }
}
