/*
 * Connects a BasicPlayer child pane to the app's transport buttons, keys, mouse wheel and
 * remote-control events. Loaded registers the pane with the view, finds its "video.player" and
 * "overlap.list" children and hooks the player's cleanup and init events. Play and PlayList then
 * pick the output rectangle and start the player. Stop goes through IsBlock, which uses the
 * bBlockStop flag and a posted window message so that a stop pressed while a dialog is open closes
 * the dialog first and stops on a later pass. Speed changes walk a RateInfoClass table through
 * PlaybackRate, and each render pass draws or removes the overlap overlay.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Text;
using System.IO;
using System.Drawing;
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

namespace CommonUIManaged.UIObjects
{
	public class VideoPlaybackPane : PlaybackPane, IDMXFollowMe
	{
		#region Import
		[System.Runtime.InteropServices.DllImport("User32", EntryPoint="PostMessage")]
		protected static extern bool PostMessage(IntPtr hWnd, uint msg, uint wParam, uint lParam);
		#endregion

		#region Variables
		/// <summary>
		/// Set in Loaded and cleared in Destroy; most handlers return early while it is null.
		/// </summary>
		protected BasicPlayer m_player;
		protected Text m_videoInfo;
		protected bool b_RenderInfo;
		protected bool b_RenderVR;
		/// <summary>
		/// One-shot flag for a deferred stop. IsBlock or OnEventBlockPaneAction clears it on its
		/// next pass.
		/// </summary>
		private bool bBlockStop = false;
		protected OverlapList m_nOverlapList	=	null;
		protected OverlapListHandler m_nOverlapListHandler;
		private bool b_RightClick;
		private StringCollection m_list;
		private bool mRemoveSurface = false;
		private bool m_bFollowMeEnabled = false;
		private bool m_bFollowMeMode = false;
		/// <summary>
		/// Only its Y is changed, by AdjustPosition; width, height and X keep their values.
		/// </summary>
		private Rectangle m_rectFollowMe;
		private Pane _caller;
		/// <summary>
		/// Records whether MakePause really paused the player, so MakePlay resumes only in that
		/// case.
		/// </summary>
		private bool m_bIsPlayingBeforePaused = false;
		#endregion
		public VideoPlaybackPane(UIObject parent, System.Xml.XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		~VideoPlaybackPane()
		{
			D3DApp.theApp.View.DMXVideoPane = null;
		}

		#region Properties
		public override string Path
		{
			get{
				String s = null;
				if (m_player != null)
				{
					s = m_player.Path;
				}
				return s;
			}
			set{
				// The getter tolerates a missing player, but the setter does not, so it must only
				// be used after Loaded.
				m_player.Path = value;
			}
		}
		#endregion

		#region Methods
		public override void Loaded()
		{
			base.Loaded();
			D3DApp.theApp.View.DMXVideoPane = this;
			m_player = this["video.player"] as BasicPlayer;
			m_player.OnCleanup += new EventHandler(OnCleanup);
			m_player.OnInitFinished += new EventHandler(OnInitFinished);
			// This is only the initial output rectangle; Play and PlayList replace OriginalRect
			// before they start the player.
			m_player.VideoPlaybackOutputRect = OriginalRect;

			m_videoInfo = D3DApp.theApp.VideoInfo;

			D3DApp.theApp.EventBlockPaneAction += new EventHandler(OnEventBlockPaneAction);
			m_nOverlapList = this["overlap.list"] as OverlapList;
		}

		protected virtual void InitOverlapList(){}

		public void PlayList(StringCollection pathlist)
		{
			if (m_player == null)
				return;

			if (pathlist == null || pathlist.Count <= 0)
				return;

			// The player takes a string array, so the collection is copied, while m_list keeps the
			// caller's collection.
			m_list = pathlist;
			String[] thelist = new String[pathlist.Count];
			pathlist.CopyTo(thelist, 0);

			IDMXFollowMe doThis = this;

			// IsFollowMeEnabled and IsFollowMeMode reset their fields and return false, so the
			// else branch runs: outside full screen fill mode is turned off, and the view's
			// playback rectangle is used.
			if (doThis != null && doThis.IsFollowMeEnabled() && doThis.IsFollowMeMode())
			{
				OriginalRect = m_rectFollowMe;
			}
			else
			{
				if (!D3DApp.theApp.View.IsVideoFullScreen())
					TurnOffFillScreen = true;
				OriginalRect = D3DApp.theApp.View.GetVideoPlaybackRect();
				m_bFollowMeMode = false;
			}

			m_player.PlayList(thelist);
		}

		public override void Play()
		{
			if (m_player == null)
				return;

			IDMXFollowMe doThis = this;

			if (doThis != null && doThis.IsFollowMeEnabled() && doThis.IsFollowMeMode())
			{
				OriginalRect = m_rectFollowMe;
			}
			else
			{
				if (!D3DApp.theApp.View.IsVideoFullScreen())
					TurnOffFillScreen = true;
				OriginalRect = D3DApp.theApp.View.GetVideoPlaybackRect();
				m_bFollowMeMode = false;
			}

			// The base pane is started before the player. A failed lookup of the "Play" resource
			// string is swallowed so that playback still continues.
			base.Play();
			m_player.Play();

			if (m_player != null)
			{
				try
				{
					ShowVideoInfo(CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(this.Assembly, "Play"));
				}
				catch(Exception e)
				{
					e.GetHashCode();	// suppress warning.
				}
			}

		}

		public override void OnPlay(object sender, EventArgs e)
		{
			if (m_player == null)
				return;
			base.OnPlay(sender, e);
		}

		public override void OnPause(object sender, EventArgs e)
		{
			if (m_player == null)
				return;
			// A failure in Pause or in the resource lookup is ignored, and the pane stays as it
			// was.
			try
			{
				m_player.Pause();
				ShowVideoInfo(CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(this.Assembly,"Pause"));
			}
			catch(Exception e1)
			{
				e1.GetHashCode();	// suppress warning.
			}
		}

		/// <summary>
		/// Call 1, with this pane current and a dialog or message box up: the message box is
		/// cancelled, a cancel handler is added, the flag is set and true is returned. The next
		/// call sees the flag, clears it and returns false, so that stop goes through.
		/// </summary>
		private bool IsBlock()
		{
			if (bBlockStop)
			{
				bBlockStop = false;
				return false;
			}
			//remote
			//when message box is active stop button  must cancell message box
			if (D3DApp.theApp.View.CurrentPane.Equals(this) &&
				(D3DApp.theApp.DialogActived || D3DApp.theApp.View.ShowMessageBoxPane))
			{
				// close messagebox, playback continued
				MessageBox.CancelMessage();
				MessageBox.CancelMessageEvent += new EventHandler(this.OnCancelMessageEvent);

				bBlockStop = true;// cancell message box
				return true;
			}

			// follow me use remote control
			IDMXFollowMe doThis = this;
			if (doThis != null && doThis.IsFollowMeEnabled() && doThis.IsFollowMeMode() && D3DApp.theApp.DialogActived)
			{
				bBlockStop = true;// cancell message box
				return true;
			}

			return false;
		}

		private void OnCancelMessageEvent(Object sender, EventArgs e)
		{
			// go to OnEventBlockPaneAction, to stop play
			PostMessage(D3DApp.theApp.Handle, 1026, 0, 0);
		}

		public override void OnStop(object sender, EventArgs e)
		{	
			if (m_player == null)
				return;

			// A blocked stop saves a bookmark and keeps playing. Otherwise the pane goes back via
			// Previous and ShowPreviousPane instead of calling the player's Stop.
			if (IsBlock())
			{
				m_player.SaveBookmark();
				return;
			}

			// wait event blocked operation, before call stop
			Previous();
			D3DApp.theApp.ShowPreviousPane(this);
		}

		public override void OnFF(object sender, EventArgs e)
		{
			if (m_player == null)
				return;

			// The parser decides whether fast-forward is allowed now; if so, the next forward rate
			// is applied.
			if (!m_player.m_parser.ff())
				return;
			
			PlaybackRate(m_player.RateInfo.GetForwardRate());

		}

		public override void OnRew(object sender, EventArgs e)
		{
			if (m_player == null)
				return;
			if (!m_player.m_parser.rr())
				return;

			PlaybackRate(m_player.RateInfo.GetBackRate());
		}

		public override void OnNextTrack(object send, EventArgs e)
		{
			if (m_player == null)
				return;

			// On a DVD the track buttons step chapters; otherwise they step clips. Next stops at
			// the last clip, and Prev obeys the player's PrevButtonEnable.
			if (m_player.IsDVDPlayBack)
			{
				ChangeChapter(1);
				return;
			}

			if (!m_player.IsLastClip)
				m_player.NextClip();
		}


		public override void OnPrevTrack(object send, EventArgs e)
		{
			if (m_player == null)
				return;

			if (m_player.IsDVDPlayBack)
			{
				ChangeChapter(-1);
				return;
			}

			if (m_player.PrevButtonEnable == true)
				m_player.PrevClip();
		}
		public override void OnLeftArrow(object sender, KeyEventArgs e)
		{
			if (m_player != null)
				m_player.Left();

			// Only the left arrow is marked handled before base runs; the other arrows leave
			// Handled as it was.
			e.Handled = true;
			base.OnLeftArrow(sender, e);
		}

		public override void OnRightArrow(object sender, KeyEventArgs e)
		{
			if (m_player != null)
				m_player.Right();

			base.OnRightArrow(sender,e);
		}

		public override void OnUpArrow(object sender, KeyEventArgs e)
		{
			if (m_player != null)
				m_player.Up();
			base.OnUpArrow(sender,e);
		}

		public override void OnDownArrow(object sender, KeyEventArgs e)
		{
			if (m_player != null)
				m_player.Down();
			base.OnDownArrow(sender,e);
		}

		public override void OnKeyDown(object sender, KeyEventArgs e)
		{
			// Escape is treated as the stop button, so the same blocking rules apply.
			if (e.KeyCode == Keys.Escape && m_player != null)
			{
				OnStop(sender, new EventArgs());
				return;
			}
			base.OnKeyDown(sender, e);
		}

		public override void OnKeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.Handled)
				return;
			// Backspace or character 166 fires the toolbar back button, unless an earlier handler
			// already marked the key handled.
			if (e.KeyChar == (char)8 || e.KeyChar == (char)166)//back
			{
				e.Handled = true;
				D3DApp.theApp.View.FireTransPaneButtonEvents("toolbar.back");
			}
		}

		public override void OnKeyUp(object sender, KeyEventArgs e)
		{
			if (e.Handled)
				return;
			if (e.KeyCode == Keys.BrowserBack)//back
			{
				e.Handled = true;
				D3DApp.theApp.View.FireTransPaneButtonEvents("toolbar.back");
			}
		}

		public override void HidePane()
		{
			base.HidePane();
		}

		public override void ShowPane()
		{
			// Audio is disabled before the pane shows. Without a player, the pane goes back
			// instead of showing.
			D3DApp.theApp.CanPlayAudio = false;

			if (m_player != null)
			{
				if (!IsFollowMeMode())
					DarkenPane(true);
									
				base.ShowPane();
			}
			else
				BackManager.theBackManager.Back();
		}

		override protected void Destroy()
		{
			// The player is stopped before it is disposed, then nulled so that later events return
			// early. The parent is notified only after base.Destroy.
			if (m_player != null)
			{
				m_player.Stop();
				m_player.Dispose();
				m_player = null;
			}
			D3DApp.theApp.View.RefreshControlPaneState();
			base.Destroy();
			// stop backgroundmusic if need
			if(UIParent != null)
				UIParent.OnNotify(this, NotifyEvent.DVDPlayerStop);
		}

		// internal event
		private void OnCleanup(object sender, EventArgs e)
		{
			// Only acts while the app state is Playing, and routes through OnStop so that dialog
			// blocking still applies.
			if (D3DApp.theApp.CurrentState.DMXExperience.PlayState == D3DApp.State.Playing)
			{
				IDMXFollowMe doThis = this;
				if (doThis != null)
				{
					OnStop(this, new EventArgs());
					return;
				}
				D3DApp.theApp.BackFromVideoPane();
			}
		}

		private void OnInitFinished(object sender, EventArgs e)
		{
			IDMXFollowMe doThis = this;
			if (!(doThis != null && doThis.IsFollowMeMode()))
				DarkenPane(true);
		}

		private void OnEventBlockPaneAction(object sender, EventArgs e)
		{
			if (bBlockStop)
			{
				// The flag is cleared before OnStop, so IsBlock re-checks the dialog state instead
				// of consuming the flag again.
				bBlockStop = false;
				OnStop(null, null);
				return;
			}
		}

		protected override void PreSetTooltipToText(string buttonID, ref string title, ref string tip)
		{
			// Hovering any button other than mute hides the info text and the volume icon. After
			// base fills the tooltip, the track buttons get video-specific titles and text.
			if (buttonID != "transport.muteon" && buttonID != "transport.muteoff")
			{
				if (m_videoInfo.Visible == true)
				{
					m_videoInfo.Visible = false;
				}
				if (D3DApp.theApp.VolumeIcon != null && D3DApp.theApp.VolumeIcon.Visible == true)
				{
					D3DApp.theApp.VolumeIcon.Visible = false;
				}
			}

			base.PreSetTooltipToText(buttonID, ref title,ref tip);

			switch (buttonID)
			{
				case "transport.trackback":
					var assembly = this.Assembly;
					string strLang = ResourceManager.theResourceManager.GetString(assembly, "tips.controlpane.previous.video.title");
					string strDes = ResourceManager.theResourceManager.GetString(assembly, "tips.controlpane.previous.video.text");
					title = strLang;
					tip = strDes;
					break;
				case "transport.trackfwd":
					assembly = this.Assembly;
					strLang = ResourceManager.theResourceManager.GetString(assembly, "tips.controlpane.next.video.title");
					strDes = ResourceManager.theResourceManager.GetString(assembly, "tips.controlpane.next.video.text");
					title = strLang;
					tip = strDes;
					break;				
			}
		}
		/// <summary>
		/// Returns true when the caller should skip further overlay work. VMR9 players return true
		/// without drawing. With no handler, the result is false. br holds the previous frame's
		/// state, so a change from true to false removes the overlay exactly once.
		/// </summary>
		private bool RenderVRInfo(PlayerBase player,Device device)
		{	
			bool isVR = false;
			bool br = this.b_RenderVR;
			
			if(player.VMR9 == true)
			{
				return true;
			}

			if ( m_nOverlapListHandler == null )
			{
				return isVR;
			}

			this.b_RenderVR = m_nOverlapListHandler.NeedOverlap();
			if (this.b_RenderVR)
			{
				m_nOverlapListHandler.DrawList(player,device);
				isVR = true;
			}
			else if (br)
			{
				RemoveOverlay(player);				
			}
			return isVR;
		}

		public override void RenderClient(Device device)
		{
			base.RenderClient(device);
			PlayerBase player = D3DApp.theApp.player;
			if (player != null)
			{
				// Follow-me mode always removes the overlay. Otherwise RenderVRInfo runs first,
				// and mRemoveSurface is checked only when it returned false.
				if(IsFollowMeMode())
				{
					RemoveOverlay(player);
					return;
				}
				if(RenderVRInfo(player,device))
					return;
				if (mRemoveSurface)
				{
					RemoveOverlay(player);
				}			
			}
		}

		private void RemoveOverlay(PlayerBase player)
		{
			// Dropping the handler makes RenderVRInfo return false until a new handler is
			// assigned. For VMR9 the method returns before player.RemoveOverlay, and
			// mRemoveSurface is left unchanged.
			if (m_nOverlapListHandler != null)
			{
				m_nOverlapListHandler.UnRegisterList();
				m_nOverlapListHandler = null;
			}

			if(player.VMR9 == true)
			{
				return;
			}
			player.RemoveOverlay();
			mRemoveSurface = false;
		}

		public override IAutoPlaybackDVD GetAutoPlaybackPane()
		{
			// Returns the pane stored by SetCallerPane; it is null until that is called.
			Pane caller = ((IDMXFollowMe)this).GetCallerPane();
			return caller;
		}

		public override void Pause()
		{
			// Unlike OnPause, this has no null check or try block, so it requires Loaded to have
			// run.
			m_player.Pause();
		}

		protected override void OnMouseWheel(object sender, MouseEventArgs e)
		{
			const int Left = 1;
			const int Right = 2;
			const int Volume = 3;
			const int Track	= 4;

			// Setting 1 or 2 steps the speed, with full-speed stepping only for 2, and is skipped
			// for protected DVDs. Setting 3 changes volume, and 4 changes track. For example, a
			// wheel-up delta of 120 under setting 1 calls GetNextRate(false).
			switch(SettingArgu.DVDSetting_General_Mouse_Wheel)
			{
				case Left:
					if(m_player != null && m_player.CurrentDiscType!=BelleNex.DISC_TYPE.DISC_TYPE_DVD_PROTECTED)
					{
						ChangeSpeedRate(e.Delta,false);
					}
					break;
				case Right:
					if(m_player != null && m_player.CurrentDiscType!=BelleNex.DISC_TYPE.DISC_TYPE_DVD_PROTECTED)
					{
						ChangeSpeedRate(e.Delta,true);
					}
					break;
				case Volume:
					ChangeVolume(e.Delta);
					break;
				case Track:
					if (e.Delta>0)
					{
						OnNextTrack(null,null);
					}
					else if(e.Delta<0) // not zero
					{
						OnPrevTrack(null,null);
					}
					break;
			}
		}

		private void ChangeVolume(int delta)
		{
			CommonUIManaged.UIObjects.View view = this.UIParent as CommonUIManaged.UIObjects.View;
			if(view == null)
				return;

			// A zero delta counts as volume up. Nothing happens unless the parent is a View.
			if (delta<0) // not zero
			{
				D3DApp.theApp.View.RaiseRemoteControlEvent(view, RemoteKeys.APPCOMMAND_VOLUME_DOWN);
			}
			else
			{
				D3DApp.theApp.View.RaiseRemoteControlEvent(view, RemoteKeys.APPCOMMAND_VOLUME_UP);
			}
		}

		public override void Shrink(System.Drawing.Rectangle rect)
		{
			base.Shrink (rect);
		}

		protected void ShowVideoInfo(String s)
		{
			if (m_videoInfo == null)
				return;

			IDMXFollowMe doThis = this;
			if (doThis != null && doThis.IsFollowMeEnabled() && doThis.IsFollowMeMode())
				return;

			// Returns early when no info text exists or in follow-me mode; otherwise only records
			// when the tooltip began showing.
			D3DApp.theApp.TooltipBeginShow = DateTime.Now;
		}

		private void PlaybackRate(RateInfoClass.RateInfo item)
		{
			try
			{
				// The sign picks the direction: a rate of -4 plays backwards at 4, and zero takes
				// the backwards branch with 0. If the player throws, the rate index rolls back to
				// the value saved by the Get call.
				if (item.rateValue > 0)
				{
					m_player.FastForward(item.rateValue);
				}
				else
				{
					m_player.PlayBackwards(Math.Abs(item.rateValue));
				}
				ShowVideoInfo(item.rateName);
			}
			catch
			{
				m_player.RateInfo.RollbackRateInfo();
			}
		}

		private void ChangeSpeedRate(int delta,bool fullSpeed)
		{
			RateInfoClass.RateInfo temp;
			// A positive delta steps up; zero or a negative delta steps down.
			if (delta>0)
			{
				temp = m_player.RateInfo.GetNextRate(fullSpeed);
			}
			else
			{
				temp = m_player.RateInfo.GetPrevRate(fullSpeed);
			}
			PlaybackRate(temp);
		}

		private void ChangeChapter(int delta)
		{
			try
			{
				bool apply = false;
				// The parser gates each move. After a move the chapter number is shown for every
				// disc type except MPEG. Errors are swallowed.
				if (delta < 0 && m_player.m_parser.prev())
				{
					m_player.PreviousChapter();
					apply = true;
				}
				else if (delta > 0 && m_player.m_parser.next())
				{
					m_player.NextChapter();
					apply = true;
				}

				if(apply && m_player.CurrentDiscType != BelleNex.DISC_TYPE.DISC_TYPE_MPEG)
				{
					string s = ResourceManager.theResourceManager.GetString(this.Assembly, "chapter.number");
					this.ShowVideoInfo(string.Format(s, m_player.Chapter()));
				}
			}
			catch (Exception e)
			{
				e.GetHashCode();	// suppress warning.
			}
		}


		public override void OnDoubleClick(object send, EventArgs e)
		{
			if (b_RightClick)
				return;
			IDMXFollowMe doThis = this;
			if (doThis != null)
			{
				if (doThis.IsFollowMeEnabled() && doThis.IsFollowMeMode())
				{
					D3DApp.theApp.View.DMXFollowMePane = null;
					doThis.SetCallerPane(D3DApp.theApp.View.CurrentPane);
					doThis.SetToNormal();
					
					// help pane
					if (D3DApp.theApp.CurrentState.CurrentBrowserPane != null)
					{
						HelpBrowserPane hp = D3DApp.theApp.CurrentState.CurrentBrowserPane as HelpBrowserPane;
						if (hp != null)
							hp.HelpTextCanBeSeen = hp.Visible;

						D3DApp.theApp.CurrentState.CurrentBrowserPane.Visible = false;	// hide
					}
					// mm player pane
					if (m_player != null)
						m_player.KeyboardSupport = true;
				}
				else if (D3DApp.theApp.WindowState == FormWindowState.Normal)
				{
					// The mouse position is converted from screen to client coordinates before it
					// is tested against the player's item rectangle, and the window maximizes only
					// if the position is inside.
					Point ptMouse = Control.MousePosition;
					ptMouse = D3DApp.theApp.PointToClient(ptMouse);
					if (m_player != null)
					{
						if (m_player.ItemRect.Contains(ptMouse))
							D3DApp.theApp.View.MaximizeMainWindow();
					}
				}
			}
		}

		public override Rectangle GetFollowRectangle()
		{
			return m_rectFollowMe;
		}
		#endregion

		#region Implement IDMXFollowMe
		public void DisableFollow()
		{
			m_bFollowMeEnabled = false;
		}

		public Pane GetAttachedPane()
		{
			return this;
		}

		public bool IsFollowMeEnabled()
		{
			// The field is reset before it is returned, so this always reports false;
			// IsFollowMeMode does the same.
			m_bFollowMeEnabled = false;
			return m_bFollowMeEnabled;
		}

		public bool IsFollowMeMode()
		{
			m_bFollowMeMode = false;
			return m_bFollowMeMode;
		}

		public void SetToFollowMe()
		{
			// Returns at once here because IsFollowMeEnabled is false. The later steps darken the
			// pane off, resize to the real video size, show the pane, notify listeners and drop
			// player keyboard input.
			if ( !IsFollowMeEnabled() )
				return;

			DarkenPane(false);
			m_bFollowMeMode = true;
			D3DApp.theApp.IgnoreAutorun = false;

			m_bFillHeight = m_bFillWidth = false;	// use actual video dimensions
			AdjustPosition( D3DApp.theApp.View.GetVideoPlaybackRect() );
			
			ShowPane();
			SetShade("background", 0);

			// notify listeners
			if (this.FollowMeMode != null)
				this.FollowMeMode(this, new EventArgs() );

			// de-activate keyboard support to mm player
			if (m_player != null)
			{
				D3DApp.theApp.SwitchFullScreenToNonExclusive();
				m_player.KeyboardSupport = false;
			}
		}

		public void SetToNormal()
		{
			// Also returns at once because of the same check. Past it, the pane becomes current,
			// listeners are notified, keyboard input and full-screen exclusive mode are restored,
			// and the rectangle is reset.
			if ( !IsFollowMeEnabled() )
				return;

			m_bFollowMeMode = false;
			D3DApp.theApp.IgnoreAutorun = true;

			D3DApp.theApp.View.CurrentPane = this;
			D3DApp.theApp.View.CurrentPane.OnActivate();
			D3DApp.theApp.View.CurrentPane.ShowPane();

			// notify listeners
			if (this.NormalMode != null)
				this.NormalMode(this, new EventArgs() );

			// activate keyboard support to mm player
			if (m_player != null)
			{
				m_player.KeyboardSupport = true;

				D3DApp.theApp.SwitchNonExclusiveToFSE();
			}

			OriginalRect = D3DApp.theApp.View.GetVideoPlaybackRect();
			ShowPane();
		}

		public virtual string GetID()
		{
			// it's for video from den, when perform an operation from remote control
			return CommonUIManaged.Engine.DMXFollowMeManager.theManager.GetPaneIDFromType(CommonUIManaged.Engine.DMXFollowMeManager.FollowMeType.Video);
		}

		public void SetCallerPane(Pane pane)
		{
			_caller = pane;
		}

		public Pane GetCallerPane()
		{
			return _caller;
		}

		public void AdjustPosition(Rectangle rect)
		{
			// Bottom-aligns the follow-me rectangle: with a height of 100 and a passed bottom of
			// 600, Y becomes 500. An empty or identical rectangle leaves Y unchanged, but
			// OriginalRect is still copied.
			if (!rect.IsEmpty && !rect.Equals(m_rectFollowMe))
			{
				m_rectFollowMe.Y = rect.Bottom - m_rectFollowMe.Height;
			}
			OriginalRect = m_rectFollowMe;
		}

		// pause playback only if currently in video playback
		public void MakePause()
		{
			// Pauses only when the parser allows pause, and records the outcome for MakePlay.
			if (m_player != null && m_player.m_parser.pause())
			{
				m_bIsPlayingBeforePaused = true;
				m_player.Pause();
			}
			else
				m_bIsPlayingBeforePaused = false;
		}

		// play playback only if you paused the playback before
		public void MakePlay()
		{
			if (m_bIsPlayingBeforePaused && m_player != null && m_player.m_parser.play())
			{
				// The flag stays true after resuming, so repeated MakePlay calls keep resuming
				// until the next MakePause.
				m_bIsPlayingBeforePaused = true;
				m_player.Play();
			}
		}

		#endregion

		#region IDMXFollowMe Event Handler

		public event EventHandler FollowMeMode;

		public event EventHandler NormalMode;

		#endregion
	}
}
