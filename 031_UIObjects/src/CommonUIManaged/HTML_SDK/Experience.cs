/*
 * Exposes the current media session to the HTML layer: one object routes playback rate, position,
 * skip, metadata and progress calls to either the audio player or the video player, chosen by the
 * experience type field. Progress setters store a value per media kind and may promote the play
 * state to Playing. Each play state change raises StateChanged and, unless the value is VideoUOPS,
 * tells the application's current state object to redraw. CurrentProcess merges the three progress
 * values by a fixed priority. The type must be set before media calls reach a player, and setting
 * PlayRate to 0 resets it to Unknown.
 */
using System;
using CommonUIManaged.UIObjects;

namespace CommonUIManaged
{
	namespace HTML_SDK
	{
		/// <summary>
		/// Carries the state raised by PlayState and SlidePlayState; it may hold VideoUOPS, which
		/// those setters never store.
		/// </summary>
		public class StateChangedEventArgs : EventArgs
		{
			protected Experience.State m_state;

			public Experience.State State
			{
				get
				{
					return m_state;
				}
			}


			public StateChangedEventArgs(Experience.State nState) : base()
			{
				m_state = nState;
			}
		}

		/// <summary>
		/// Carries the merged CurrentProcess value, not necessarily the progress value whose change
		/// raised the event.
		/// </summary>
		public class ProgressChangedEventArgs : EventArgs
		{
			protected double mProgress;

			public double Progress
			{
				get
				{
					return mProgress;
				}
			}

			public ProgressChangedEventArgs(double progress) : base()
			{
				mProgress = progress;
			}
		}
		
		public class Experience
		{
			/// <summary>
			/// Array sizes for MediaProperties; each must equal the number of slots filled, 0-3 for
			/// video and 0-8 for audio.
			/// </summary>
			private const int VIDEO_PROPERTIES_COUNT = 4;
			private const int AUDIO_PROPERTIES_COUNT = 9;

			/// <summary>
			/// May be null, in which case GoToFullScreen does nothing.
			/// </summary>
			private DMXState m_dmxState = null;
			
			public delegate void StateChangedHandler(object sender, StateChangedEventArgs e);
			// Each use this experience object needs a separate event declaration.
			public event StateChangedHandler StateChanged = null;

			public delegate void ProgressChangedHandler(object sender, ProgressChangedEventArgs e);
			// Each use this experience object needs a separate event declaration.
			public event ProgressChangedHandler ProgressChanged = null;

			/// <summary>
			/// Many names are aliases of one number (Ready, STOP_STATE and STOP are all 0), so
			/// state checks compare numbers and every alias passes the same test.
			/// </summary>
			public enum State : int 
			{
				Unknown = -1,
				Stopped = 0,
				Paused = 1,
				Playing = 2,
				Buffering = 3,
				Finished = 4,
				Undefined = 5,
				FastForward = 6,
				Rewind = 7,
				MediaChanged = 100,
				/// <summary>
				/// Raised through StateChanged but never stored by the play state setters.
				/// </summary>
				VideoUOPS = 200,
				// the names the shell's control pane and the IA pane use
				Ready = Stopped,
				Ended = Finished,
				OpeningView = Buffering,
				PlayingView = Playing,
				PlayingFullScreen = 10,
				ProcessingMedia = MediaChanged,
				Ejecting = 11,
				NoDisc = 12,
				// the InterActual player's names
				DEFAULT_STATE = Unknown,
				STOP_STATE = Stopped,
				PAUSE_STATE = Paused,
				IA_EXE_STATE = Playing,
				EJECT_STATE = Ejecting,
				READY_TO_PLAY = Ready,
				PLAY = Playing, PAUSE = Paused, STOP = Stopped, TITLEMENU = 13, ROOT = 14,
			};

			private int m_mediaPosition = 0;
			private int m_playRate = 0;
			private int m_playState = (int)State.Unknown;
			private int m_slidePlayState = (int)State.Unknown;
			/// <summary>
			/// Holds a value of the outer CommonUIManaged.Experience.Type enum rather than this
			/// class; media members pick the audio or video player from it, and any other value
			/// makes them fall back to cached fields or do nothing.
			/// </summary>
			private int m_experienceType = (int) CommonUIManaged.Experience.Type.Unknown;
	
			public Experience (DMXState dmxState) : base()
			{
				m_dmxState = dmxState;
			}

			/// <summary>
			/// -1 means no progress reported; CurrentProcess skips negative values.
			/// </summary>
			private double mAudioProcess = -1;
			public double AudioProcess
			{
				get
				{
					return mAudioProcess;
				}
				set
				{
					mAudioProcess = value;
					// Only a value above zero promotes the state, and Paused is kept so progress
					// updates while paused don't resume it. Promotion runs the PlayState setter,
					// so StateChanged fires before ProgressChanged.
					if (IsProcessInfoValid(value) && PlayState != (int)State.Playing && PlayState != (int)State.Paused)
					{
						PlayState = (int)Experience.State.Playing;
					}
					if (ProgressChanged != null)
					{
						// Reports the merged progress, so with video progress at 0.3, setting
						// audio progress to 0.8 still reports 0.3.
						ProgressChanged(this, new ProgressChangedEventArgs(CurrentProcess));
					}
				}
			}

			private double mSlideShowProcess = -1;
			public double SlideShowProcess
			{
				get
				{
					return mSlideShowProcess;
				}
				set
				{
					mSlideShowProcess = value;
					// Uses the separate slide state, so slideshow progress never changes
					// PlayState.
					if (IsProcessInfoValid(value) && SlidePlayState != (int)State.Playing && SlidePlayState != (int)State.Paused)
					{
						SlidePlayState = (int)Experience.State.Playing;
					}
					if (ProgressChanged != null)
					{
						ProgressChanged(this, new ProgressChangedEventArgs(CurrentProcess));
					}
				}
			}

			private double mVideoProcess = -1;
			public double VideoProcess
			{
				get
				{
					return mVideoProcess;
				}
				set
				{
					mVideoProcess = value;
					// Also keeps FastForward and Rewind, so incoming progress does not overwrite
					// trick play with Playing.
					if (IsProcessInfoValid(value) && PlayState != (int)State.Playing && PlayState != (int)State.Paused && PlayState != (int)State.FastForward && PlayState != (int)State.Rewind)
					{
						PlayState = (int)Experience.State.Playing;
					}
					if (ProgressChanged != null)
					{
						ProgressChanged(this, new ProgressChangedEventArgs(CurrentProcess));
					}
				}
			}

			private bool IsProcessInfoValid(double process)
			{
				// Zero counts as no progress, so a 0 update still raises ProgressChanged but never
				// changes a state.
				return process>0;
			}

			public double CurrentProcess
			{
				get
				{
					double cp = 0.0;

					// Priority is video, then slideshow, then audio, taking the first that is not
					// negative; e.g. video -1, slide 0.4, audio 0.7 gives 0.4, and all three at -1
					// give 0.0.
					if (mVideoProcess >= 0)
						cp = mVideoProcess;
					else if (mSlideShowProcess >= 0)
						cp = mSlideShowProcess;
					else if (mAudioProcess >= 0)
						cp = mAudioProcess;

					return cp;
				}
			}

			public int MediaPosition
			{
				// Refreshes the cache from the active player when one exists; otherwise returns
				// the last value set or read.
				get
				{
					if (m_experienceType == (int)CommonUIManaged.Experience.Type.Audio)
					{
						if (D3DApp.AudioPlayer != null)
							m_mediaPosition = D3DApp.AudioPlayer.MediaPosition;
					}
					else if (m_experienceType == (int)CommonUIManaged.Experience.Type.Video)
					{
						if (D3DApp.theApp.player != null)
							m_mediaPosition = D3DApp.theApp.player.MediaPosition;
					}
						
					return m_mediaPosition;
				}
				set
				{
					if (m_experienceType == (int)CommonUIManaged.Experience.Type.Audio)
					{
						if (D3DApp.AudioPlayer != null)
							D3DApp.AudioPlayer.MediaPosition = value;
					}
					else if (m_experienceType == (int)CommonUIManaged.Experience.Type.Video)
					{
						if (D3DApp.theApp.player != null)
							D3DApp.theApp.player.MediaPosition = value;
					}
					
					// Cached even when no player took the value, so the getter returns it while
					// the type is neither audio nor video.
					m_mediaPosition = value;
				}
			}

			public HTMLArray MediaProperties
			{
				get
				{
					// Returns null when the audio player has no current track, and also when the
					// type is neither audio nor video.
					if (m_experienceType == (int)CommonUIManaged.Experience.Type.Audio)
					{
						//May happen when finish to play second content
						if(D3DApp.AudioPlayer.CurrentTrack != null)
						{							
							ExProperty [] audioProperties= new ExProperty[AUDIO_PROPERTIES_COUNT];
							ExProperty albumArtist = new ExProperty("AlbumArtist", D3DApp.AudioPlayer.CurrentTrack.AlbumArtist);
							ExProperty albumTitle = new ExProperty("AlbumTitle", D3DApp.AudioPlayer.CurrentTrack.AlbumTitle);
							ExProperty label = new ExProperty("Label", D3DApp.AudioPlayer.CurrentTrack.Title);
							ExProperty releaseDate = new ExProperty("ReleaseDate", D3DApp.AudioPlayer.CurrentTrack.ReleaseDate);
							ExProperty trackArtist = new ExProperty("TrackArtist", D3DApp.AudioPlayer.CurrentTrack.Artist);
							ExProperty trackComposer = new ExProperty("TrackComposer", D3DApp.AudioPlayer.CurrentTrack.Composer);
							ExProperty trackDuration = new ExProperty("TrackDuration", D3DApp.AudioPlayer.CurrentTrack.DurationTime.ToString());
							ExProperty trackNumber = new ExProperty("TrackNumber", D3DApp.AudioPlayer.CurrentTrack.TrackNumber);
							ExProperty trackTitle = new ExProperty("TrackTitle", D3DApp.AudioPlayer.CurrentTrack.Title);

							audioProperties.SetValue(albumArtist,0);
							audioProperties.SetValue(albumTitle,1);
							audioProperties.SetValue(label,2);
							audioProperties.SetValue(releaseDate,3);
							audioProperties.SetValue(trackArtist,4);
							audioProperties.SetValue(trackComposer,5);
							audioProperties.SetValue(trackDuration,6);
							audioProperties.SetValue(trackNumber,7);
							audioProperties.SetValue(trackTitle,8);

							// Capacity is only a starting size; AddRange grows the list to hold
							// all nine audio entries.
							HTMLArray html = new HTMLArray(8);
							html.AddRange((System.Collections.ICollection) audioProperties);
							return html;
						}
													
					}
					else if (m_experienceType == (int)CommonUIManaged.Experience.Type.Video)
					{
						ExProperty [] videoProperties= new ExProperty[VIDEO_PROPERTIES_COUNT];

						string chapterTitle = "";
						// Any exception from the resource lookup, the BasicPlayer cast or the
						// chapter read leaves the chapter title empty instead of failing the whole
						// list.
						try
						{
							chapterTitle = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString((int)CommonUIManaged.Resource.ResourceFile.Chapter_Resource,"string.Chapter") + " " + ((BasicPlayer)D3DApp.theApp.player).Chapter().ToString();
						}
						catch
						{
						}

						ExProperty chapterTitleEx = new ExProperty("ChaperTitle", chapterTitle);

						// Unlike the chapter title, these reads run outside the try block, so any
						// exception from the player reaches the caller.
						ExProperty duration = new ExProperty("Duration", D3DApp.theApp.player.Duration().ToString());
						ExProperty MPAARating = new ExProperty("MPAARating", D3DApp.theApp.player.Ratings());
						ExProperty title = new ExProperty("Title", D3DApp.theApp.player.Title());

						videoProperties.SetValue(chapterTitleEx,0);
						videoProperties.SetValue(duration,1);
						videoProperties.SetValue(MPAARating,2);
						videoProperties.SetValue(title,3);

						HTMLArray html = new HTMLArray(8);
						html.AddRange((System.Collections.ICollection) videoProperties);
						return html;
					}
					return null;
				}
			}

			public int PlayRate
			{
				get 
				{
					// Only video refreshes the rate from the player; audio returns the last value
					// set. If the player is not a BasicPlayer the as-cast yields null, and the
					// resulting exception turns into -1.
					if (this.Type == (int) CommonUIManaged.Experience.Type.Video)
					{
						try
						{
							m_playRate = (D3DApp.theApp.player as BasicPlayer).PlayRate;
						}
						catch (Exception)
						{
							m_playRate = -1;
						}
					}

					return m_playRate;
				}
				
				set
				{
					// Stored before dispatch, so even codes the switch ignores are what the getter
					// returns for audio.
					m_playRate = value;

					if (this.Type == (int) CommonUIManaged.Experience.Type.Audio && D3DApp.AudioPlayer != null)
					{
						// Codes: 0 stops, 1 pauses, 2 plays, 3-5 play then fast-forward one to
						// three times, 6-8 play then rewind one to three times; e.g. 4 issues
						// Play, FF, FF.
						switch (value)
						{
							case 0 :
								D3DApp.AudioPlayer.Stop();
								// Stopping ends the experience, so later media calls skip both
								// players until the type is set again.
								this.Type = (int) CommonUIManaged.Experience.Type.Unknown;
								break;
							case 1:
								D3DApp.AudioPlayer.Pause();
								break;
							case 2:
								D3DApp.AudioPlayer.Play();
								break;
							case 3:
								D3DApp.AudioPlayer.Play();
								D3DApp.AudioPlayer.FF();
								break;
							case 4:
								D3DApp.AudioPlayer.Play();
								D3DApp.AudioPlayer.FF();
								D3DApp.AudioPlayer.FF();
								break;
							case 5:
								D3DApp.AudioPlayer.Play();
								D3DApp.AudioPlayer.FF();
								D3DApp.AudioPlayer.FF();
								D3DApp.AudioPlayer.FF();
								break;
							case 6:
								D3DApp.AudioPlayer.Play();
								D3DApp.AudioPlayer.Rew();
								break;
							case 7:
								D3DApp.AudioPlayer.Play();
								D3DApp.AudioPlayer.Rew();
								D3DApp.AudioPlayer.Rew();
								break;
							case 8:
								D3DApp.AudioPlayer.Play();
								D3DApp.AudioPlayer.Rew();
								D3DApp.AudioPlayer.Rew();
								D3DApp.AudioPlayer.Rew();
								break;
							default :
								break;
						}

					}
					else if (this.Type == (int) CommonUIManaged.Experience.Type.Video && D3DApp.theApp.player != null)
					{
						// Zero resets the application's current state instead of handing a zero
						// rate to the player.
						if (value == 0)
						{
							D3DApp.theApp.CurrentState.ResetState();
							this.Type = (int) CommonUIManaged.Experience.Type.Unknown;
						}
						else
						{
							(D3DApp.theApp.player as BasicPlayer).PlayRate = value;
						}
					}
				}
			}

			public int PlayState
			{
				get 
				{ 
					return m_playState; 
				}
				
				set
				{
					int st = value;

					// Handlers run before the field changes, so reading PlayState inside a handler
					// still gives the previous state.
					if (StateChanged != null)
					{
						StateChangedEventArgs e = new StateChangedEventArgs((Experience.State)st);
						StateChanged(this, e);
					}

					if (st != (int)State.VideoUOPS) //Video UOP is only notified to DMX, object states do not change
					{
						// Stored before OnPlayStateChange is called, so that call sees the new
						// state.
						m_playState = st;
						//Notify state machine plugin so that animation can redraw properly
						D3DApp.theApp.CurrentState.OnPlayStateChange();
					}
				}
			}

			public int SlidePlayState
			{
				get 
				{ 
					return m_slidePlayState; 
				}
				
				// Same order as PlayState: event first, then store and redraw unless the value is
				// VideoUOPS.
				set
				{
					int st = value;

					if (StateChanged != null)
					{
						StateChangedEventArgs e = new StateChangedEventArgs((Experience.State)st);
						StateChanged(this, e);
					}

					if (st != (int)State.VideoUOPS) //Video UOP is only notified to DMX, object states do not change
					{
						m_slidePlayState = st;
						//Notify state machine plugin so that animation can redraw properly
						D3DApp.theApp.CurrentState.OnPlayStateChange();
					}
				}
			}

			/// <summary>
			/// No validation; any integer is accepted, and values other than Audio or Video leave
			/// the media members without a player.
			/// </summary>
			public int Type
			{
				get
				{
					return m_experienceType;
				}
				set
				{
					m_experienceType = value;
				}
			}

			public string MediaProperty(string propertyName)
			{
				// Unmatched names, a type other than audio or video, a missing track or a failed
				// chapter lookup all return this empty string.
				string propertyValue = "";

				if (m_experienceType == (int)CommonUIManaged.Experience.Type.Audio)
				{
					// CompareTo is case-sensitive, so a name such as "albumartist" matches nothing
					// and yields the empty string.
					if (propertyName.CompareTo("AlbumArtist") == 0)
					{
						if(D3DApp.AudioPlayer.CurrentTrack != null)
							propertyValue = D3DApp.AudioPlayer.CurrentTrack.AlbumArtist;
					}
					else if (propertyName.CompareTo("AlbumTitle") == 0)
					{
						if(D3DApp.AudioPlayer.CurrentTrack != null)
							propertyValue = D3DApp.AudioPlayer.CurrentTrack.AlbumTitle;
					}
					else if (propertyName.CompareTo("Label") == 0)
					{
						if(D3DApp.AudioPlayer.CurrentTrack != null)
							propertyValue = D3DApp.AudioPlayer.CurrentTrack.Title;
					}
					else if (propertyName.CompareTo("ReleaseDate") == 0)
					{
						if(D3DApp.AudioPlayer.CurrentTrack != null)
							propertyValue = D3DApp.AudioPlayer.CurrentTrack.ReleaseDate;
					}
					else if (propertyName.CompareTo("TrackArtist") == 0)
					{
						if(D3DApp.AudioPlayer.CurrentTrack != null)
							propertyValue = D3DApp.AudioPlayer.CurrentTrack.Artist;
					}
					else if (propertyName.CompareTo("TrackComposer") == 0)
					{
						if(D3DApp.AudioPlayer.CurrentTrack != null)
							propertyValue = D3DApp.AudioPlayer.CurrentTrack.Composer;
					}
					else if (propertyName.CompareTo("TrackDuration") == 0)
					{
						// Reads Duration directly, whereas MediaProperties formats DurationTime
						// for the same key.
						if(D3DApp.AudioPlayer.CurrentTrack != null)
							propertyValue = D3DApp.AudioPlayer.CurrentTrack.Duration;
					}
					else if (propertyName.CompareTo("TrackNumber") == 0)
					{
						if(D3DApp.AudioPlayer.CurrentTrack != null)
							propertyValue = D3DApp.AudioPlayer.CurrentTrack.TrackNumber;
					}
					else if (propertyName.CompareTo("TrackTitle") == 0) 
					{
						if(D3DApp.AudioPlayer.CurrentTrack != null)
							propertyValue = D3DApp.AudioPlayer.CurrentTrack.Title;
					}
				}
				else if (m_experienceType == (int)CommonUIManaged.Experience.Type.Video)
				{
					if (propertyName.CompareTo("ChapterTitle") == 0)
					{
						try
						{
							propertyValue = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString((int)CommonUIManaged.Resource.ResourceFile.Chapter_Resource,"string.Chapter") + " " + ((BasicPlayer)D3DApp.theApp.player).Chapter().ToString();
						}
						catch
						{
						}
					}
					else if (propertyName.CompareTo("Duration") == 0) 
					{
						if (D3DApp.theApp.player != null)
							propertyValue = D3DApp.theApp.player.Duration().ToString();
					}
					else if (propertyName.CompareTo("MPAARating") == 0)
					{
						if (D3DApp.theApp.player != null)
							propertyValue = D3DApp.theApp.player.Ratings();
					}
					else if (propertyName.CompareTo("Title") == 0)
					{
						if (D3DApp.theApp.player != null)
							propertyValue = D3DApp.theApp.player.Title();
					}
				}

				return propertyValue;
			}

			/// <summary>
			/// Moves to the previous audio track or video chapter; any other type does nothing.
			/// </summary>
			public void SkipBack()
			{
				if (m_experienceType == (int)CommonUIManaged.Experience.Type.Audio)
				{
					D3DApp.AudioPlayer.PrevTrack();
				}
				else if (m_experienceType == (int)CommonUIManaged.Experience.Type.Video)
				{
					D3DApp.theApp.player.PreviousChapter();
				}
			}

			public void SkipForward()
			{
				if (m_experienceType == (int)CommonUIManaged.Experience.Type.Audio)
				{
					D3DApp.AudioPlayer.NextTrack();
				}
				else if (m_experienceType == (int)CommonUIManaged.Experience.Type.Video)
				{
					D3DApp.theApp.player.NextChapter();
				}
			}

			/// <summary>
			/// Delegates to the DMX state with no check of the experience type.
			/// </summary>
			public void GoToFullScreen()
			{
				if (m_dmxState != null)
				{
					m_dmxState.GoToFullScreen();
				}
			}

		}
	}
}
