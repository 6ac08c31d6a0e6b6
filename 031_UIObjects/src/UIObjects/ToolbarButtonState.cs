/*
 * A lazily created singleton that holds enable flags for the playback toolbar buttons.
 * UpdateParser copies most flags from a uops_parser, and ResetToolbarButtonState recomputes them
 * from a newly constructed parser. Setters override single flags until the next UpdateParser.
 * Nothing shown here changes the loop flag after its initial true, and the language and subtitle
 * menu getters return true regardless of their fields.
 */
namespace CommonUIManaged.UIObjects
{
	public class ToolbarButtonState
	{
		private static ToolbarButtonState toolBarButtonState = null;
		private uops_parser m_parser;
		
		private bool bLoopButtonEnable = true;
		private bool bStopButtonEnable = false;
		private bool bPrevButtonEnable = false;
		private bool bRRButtonEnable = false;
		private bool bPlayButtonEnable = false;
		private bool bPauseButtonEnable = false;
		private bool bFFButtonEnable = false;
		private bool bNextButtonEnable = false;
		private bool bMenuButtonEnable = false;
		private bool bDVDMenuButtonEnable = false;
		private bool bLanguageMenuEnable = false;
		private bool bSubtitleStreamEnable = false;
		private bool bSubtitleMenuEnable = false;
		private bool bSeekButtonEnable = false;

		/// <summary>
		/// Private, so the only instance comes from theToolbarButtonState.
		/// </summary>
		private ToolbarButtonState()
		{
		}

		public void ResetToolbarButtonState()
		{
			this.UpdateParser( new uops_parser() );
		}

		/// <summary>
		/// Creates the instance on first access; every later access returns that same object.
		/// </summary>
		public static ToolbarButtonState theToolbarButtonState
		{
			get 
			{
				if(toolBarButtonState == null)
				{
					toolBarButtonState = new ToolbarButtonState();
				}

				return toolBarButtonState;
			}
		}

		public void UpdateParser(uops_parser parser)
		{
			m_parser = parser;

			bPlayButtonEnable = m_parser.play();
			bStopButtonEnable = m_parser.stop();
			bPrevButtonEnable = m_parser.prev();
			bRRButtonEnable = m_parser.rr();
			bPauseButtonEnable = m_parser.pause();
			bFFButtonEnable = m_parser.ff();
			bNextButtonEnable = m_parser.next();
			bLanguageMenuEnable = m_parser.audiomenu();
			bSubtitleStreamEnable = m_parser.subpictureStreamChange();
			bSubtitleMenuEnable = m_parser.subpicturesmenu();
			// The menu button is enabled when either the root menu or the title menu is available.
			bMenuButtonEnable = (m_parser.rootmenu() || m_parser.titlemenu());
			// Reads the properties, not the fields just set; both getters return true, so this
			// evaluates to true after every update.
			bDVDMenuButtonEnable = (LanguageMenuEnable || SubtitleMenuEnable);
			bSeekButtonEnable = m_parser.seek();

		}

		public bool LoopButtonEnable
		{
			get
			{
				return bLoopButtonEnable;
			}
		}

		public bool StopButtonEnable
		{
			get
			{
				return bStopButtonEnable;
			}
			set
			{
				bStopButtonEnable = value;
			}
		}
		
		public bool PrevButtonEnable
		{
			get
			{
				return bPrevButtonEnable;
			}
			set
			{
				bPrevButtonEnable = value;
			}
		}

		public bool RRButtonEnable
		{
			get
			{
				return bRRButtonEnable;
			}
			set
			{
				bRRButtonEnable = value;
			}
		}

		public bool PlayButtonEnable
		{
			get
			{
				return bPlayButtonEnable;
			}
			set
			{
				bPlayButtonEnable = value;
			}
		}
		
		public bool PauseButtonEnable
		{
			get
			{
				return bPauseButtonEnable;
			}
			set
			{
				bPauseButtonEnable = value;
			}
		}
		
		public bool FFButtonEnable
		{
			get
			{
				return bFFButtonEnable;
			}
			set
			{
				bFFButtonEnable = value;
			}
		}

		public bool NextButtonEnable
		{
			get
			{
				return bNextButtonEnable;
			}
			set
			{
				bNextButtonEnable = value;
			}
		}
		
		public bool MenuButtonEnable
		{
			get
			{
				return bMenuButtonEnable;
			}
			set
			{
				bMenuButtonEnable = value;
			}
		}
		
		public bool DVDMenuButtonEnable
		{
			get
			{
				return bDVDMenuButtonEnable;
			}
			set
			{
				bDVDMenuButtonEnable = false;
			}
		}

		/// <summary>
		/// Returns the constant true whatever the parser reported.
		/// </summary>
		public bool LanguageMenuEnable
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Read-only; it changes only through UpdateParser.
		/// </summary>
		public bool SubtitleStreamEnable
		{
			get
			{
				return bSubtitleStreamEnable;
			}
		}

		public bool SubtitleMenuEnable
		{
			get
			{
				return true;
			}
		}

		public bool SeekButtonEnable
		{
			get
			{
				return bSeekButtonEnable;
			}
			set
			{
				bSeekButtonEnable = value;
			}
		}

	}
}
