/*
 * Wraps a COM texture player object behind the PlayerBase interface. UI commands become player
 * calls, and player events become application play state, toolbar updates and posted window
 * messages. Play does the full setup on a first run: it places the player window, initializes the
 * player, starts playback and then applies stretch and size; later calls only resume. A file list
 * is walked by PlayNextMovie through m_nNextMovie and m_bFinished: OnState marks a clip as ended,
 * PostPlayerStateChange stops it and starts the next, and m_bFinished decides whether StopInternal
 * releases the COM object. Short text messages are drawn into a bitmap, shown through the player's
 * overlay interface and hidden again by a two-second timer.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;
using System.Media;

using Microsoft.DirectX.Direct3D;
using Font = System.Drawing.Font;
using System.Windows.Forms;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;

namespace CommonUIManaged.UIObjects
{
	public class BasicPlayer : PlayerBase
	{
		public enum DECODER_TYPE
		{
			Any = 0,
			CinePlayer,
			PowerDVD,
			WinDVD,
		}

		/// <summary>
		/// Domain value that OnDomain may report; Domain exposes the last one received.
		/// </summary>
		public const int DVD_DOMAIN_Title = 3;
		/// <summary>
		/// Error numbers compared against the value passed to OnPlayerError.
		/// </summary>
		private const int DVD_ERROR_InvalidDiscRegion = 4;
		private const int DVD_ERROR_MacrovisionFail = 6;
		/// <summary>
		/// HRESULTs compared against COMException.ErrorCode in Play; CLASS_E_CLASSNOTAVAILABLE and
		/// VFW_E_CERTIFICATION_FAILURE only stop the pane, while VFW_E_BAD_KEY shows a dialog
		/// first.
		/// </summary>
		private const int CLASS_E_CLASSNOTAVAILABLE = -2147221231;
		private const int VFW_E_CERTIFICATION_FAILURE = -2147220843;
		private const int VFW_E_BAD_KEY = -2147220494;
		/// <summary>
		/// Inclusive range of HRESULTs that Play treats as DRM failures and answers with
		/// DRMErrorDialog.
		/// </summary>
		private const int NS_E_DRM_HRESULT_BEGIN = -1072879856;
		private const int NS_E_DRM_HRESULT_END = -1072878857;
		private const int NS_E_DVRMS = -1072886847;
		/// <summary>
		/// Running counter shared by all instances, incremented before each debug texture dump on
		/// pause so every dump gets a new number.
		/// </summary>
		private static int pauseMod = 0;
		/// <summary>
		/// ErrorCode that NextChapter and PreviousChapter answer with the unsupported-file dialog.
		/// </summary>
		public const int BDAV_FILETYPE_UNSUPPORT = -2147156000;

		/// <summary>
		/// COM player that every control and query forwards to; StopInternal and Destroy release it
		/// and set it to null, which most members check before use.
		/// </summary>
		protected BelleNex.SonicTexturePlayer axTexturePlayer;

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
		public static extern int GetLocaleInfo(int Locale, int LCType, [In, MarshalAs(UnmanagedType.LPWStr)] String lpLCData, int cchData);
		static int LOCALE_SLANGUAGE = 0x00000002;
		[DllImport("gdi32.dll", CharSet = CharSet.Auto)]
		private static extern int GetBkColor([MarshalAs(UnmanagedType.SysInt)] IntPtr hdc);

		private bool mDVDPlayBack = false;

		/// <summary>
		/// True once Prepare has given the player its window; Ratings, Title, DVDTitle, Chapter and
		/// Duration return defaults while it is false, and StopInternal does nothing while it is
		/// false.
		/// </summary>
		private bool bPrepared;
		private BelleNex.PLAY_RATE m_nRate;
		/// <summary>
		/// True when no further clip of a list remains to be played; StopInternal then releases the
		/// COM object, and OnState treats completion as the end of playback rather than a move to
		/// the next clip.
		/// </summary>
		private bool m_bFinished;
		private string[] m_filelist;
		/// <summary>
		/// Index into m_filelist of the clip now playing; -1 means none, so the next PlayNextMovie
		/// starts at entry 0.
		/// </summary>
		private int m_nNextMovie;
		private int m_lastDomain = 0;
		protected RateInfoClass rateInfoClass = null;
		protected bool bReloadFile = false;
		public event System.EventHandler OnError;
		/// <summary>
		/// Holds the last user-operation mask from the player; toolbar state, menu choice and
		/// Next/Prev enabling are read from it.
		/// </summary>
		public uops_parser m_parser = new uops_parser();
		/// <summary>
		/// Total time from the latest OnTime event; SetProgress multiplies it by a fraction to
		/// seek.
		/// </summary>
		protected long m_nVideoDuration = 0;
		public delegate void TimeHandler(object o, FireTimeArgs e);
		public System.EventHandler OnInitFinished;
		public event TimeHandler OnTimeChange;
		protected BelleNex.DISC_TYPE m_nCurrentDiscType = BelleNex.DISC_TYPE.DISC_INVALID;
		/// <summary>
		/// Guards Stop against running twice at once and makes OnUOPS skip toolbar updates during a
		/// stop.
		/// </summary>
		private bool m_bStopping = false;
		/// <summary>
		/// When true, the next Play prepares and initializes the player before playing instead of
		/// only resuming.
		/// </summary>
		protected bool m_bFirstRun;
		private Rectangle m_nVideoPlaybackOutputRect;
		/// <summary>
		/// Set by AttemptRecovery so the next UpdateVideoOutputRect pushes the output rectangle
		/// even when it has not changed.
		/// </summary>
		private bool bAttempRecovery = false;
		/// <summary>
		/// Last scaled rectangle sent to the player, used to skip redundant updates.
		/// </summary>
		private Rectangle m_nScaledOutputRect;
		protected bool m_Menu = false;
		private bool bBusy = false;
		/// <summary>
		/// One-shot timer that hides the text overlay; ShowOverlay starts it and its Tick stops it.
		/// </summary>
		private Timer m_nOverlayTimer;

		/// <summary>
		/// Sets the state Stop would leave, creates the COM player and subscribes to its events;
		/// both bookmark events share OnBookmark.
		/// </summary>
		public BasicPlayer(UIObject parent, System.Xml.XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			m_bFirstRun = true;
			m_bFinished = true;		// as Stop leaves it: nothing of a list is left to play
			// -1 so the first PlayNextMovie increments to entry 0.
			m_nNextMovie = -1;
			rateInfoClass = new RateInfoClass();
			m_nOverlayTimer = new Timer();
			// Overlay text stays visible for 2000 ms after the last ShowOverlay before the tick
			// hides it.
			m_nOverlayTimer.Interval = 2000;
			m_nOverlayTimer.Tick += new EventHandler(m_nOverlayTimer_Tick);

			axTexturePlayer = new BelleNex.SonicTexturePlayerClass();
			axTexturePlayer.event_state += new BelleNex.ISonicTexturePlayerEvents_event_stateEventHandler(OnState);
			axTexturePlayer.event_error += new BelleNex.ISonicTexturePlayerEvents_event_errorEventHandler(OnPlayerError);
			axTexturePlayer.event_render_mode_determined += new BelleNex.ISonicTexturePlayerEvents_event_render_mode_determinedEventHandler(OnRenderModeDetermined);
			axTexturePlayer.event_BeginActivation += new BelleNex.ISonicTexturePlayerEvents_event_BeginActivationEventHandler(OnBeginActivation);
			axTexturePlayer.event_EndActivation += new BelleNex.ISonicTexturePlayerEvents_event_EndActivationEventHandler(OnEndActivation);
			axTexturePlayer.event_uops += new BelleNex.ISonicTexturePlayerEvents_event_uopsEventHandler(OnUOPS);
			axTexturePlayer.event_rate += new BelleNex.ISonicTexturePlayerEvents_event_rateEventHandler(OnRate);
			axTexturePlayer.event_time += new BelleNex.ISonicTexturePlayerEvents_event_timeEventHandler(OnTime);
			axTexturePlayer.event_key += new BelleNex.ISonicTexturePlayerEvents_event_keyEventHandler(axTexturePlayer_key);
			axTexturePlayer.event_bookmark_restart += new BelleNex.ISonicTexturePlayerEvents_event_bookmark_restartEventHandler(OnBookmark);
			axTexturePlayer.event_bookmark_title += new BelleNex.ISonicTexturePlayerEvents_event_bookmark_titleEventHandler(OnBookmark);
			axTexturePlayer.event_GetMonitorInfo += new BelleNex.ISonicTexturePlayerEvents_event_GetMonitorInfoEventHandler(Event_GetMonitorInfo);
			axTexturePlayer.event_domain += new BelleNex.ISonicTexturePlayerEvents_event_domainEventHandler(OnDomain);
			axTexturePlayer.event_user_action += new BelleNex.ISonicTexturePlayerEvents_event_user_actionEventHandler(OnUSER_ACTION);
		}

		public BelleNex.DISC_TYPE CurrentDiscType
		{
			get { return m_nCurrentDiscType; }
		}

		public bool ReloadFile
		{
			get { return bReloadFile; }
		}

		/// <summary>
		/// Seeks to a fraction of the known duration, e.g. 0.5 with m_nVideoDuration 6000 sets
		/// MediaPosition to 3000; before any OnTime event the duration is 0, so every value seeks
		/// to 0. Failures are swallowed.
		/// </summary>
		public double SetProgress
		{
			set
			{
				try
				{
					this.MediaPosition = (int)(m_nVideoDuration * value);
				}
				catch
				{
				}
			}
		}

		public RateInfoClass RateInfo
		{
			get { return rateInfoClass; }
		}

		/// <summary>
		/// After the base work, a maximized main window that is not yet full screen is switched to
		/// full screen.
		/// </summary>
		public override void Loaded()
		{
			base.Loaded();
			if (D3DApp.theApp.WindowState == FormWindowState.Maximized &&
				!D3DApp.theApp.View.IsFullScreenMode())
			{
				D3DApp.theApp.View.SwitchFullScreenMode();
			}
		}

		public Rectangle VideoPlaybackOutputRect
		{
			get { return this.m_nVideoPlaybackOutputRect; }
			set { this.m_nVideoPlaybackOutputRect = value; }
		}

		/// <summary>
		/// Only sets a flag; the recovery happens in the next UpdateVideoOutputRect.
		/// </summary>
		public override void AttemptRecovery()
		{
			bAttempRecovery = true;
		}

		/// <summary>
		/// Device release and hand-over are done only in VMR9 render mode, which
		/// OnRenderModeDetermined records.
		/// </summary>
		public override void ReleaseDevice()
		{
			if (VMR9)
			{
				this.DisposeTexture();
				axTexturePlayer.ReleaseDirect3DProp();
			}
		}
		public override void SetDevice()
		{
			if (axTexturePlayer != null && VMR9)
			{
				axTexturePlayer.SetDirect3DProp(DeviceReference);
			}
		}

		/// <summary>
		/// Each audio decoder mode property here forwards to the player and swallows exceptions: a
		/// failed read returns the default (normal mode or false) and a failed write leaves the
		/// player unchanged.
		/// </summary>
		protected BelleNex.AUDIO_DECODER_DVS_MODE DolbyVirtualSpeakerActive
		{
			get
			{
				BelleNex.AUDIO_DECODER_DVS_MODE rv = BelleNex.AUDIO_DECODER_DVS_MODE.AUDIO_DECODER_DVS_MODE_NORAML;

				try
				{
					rv = axTexturePlayer.DolbyVirtualSpeakerActive;
				}
				catch (System.Exception)
				{

				}

				return rv;
			}
			set
			{
				try
				{
					axTexturePlayer.DolbyVirtualSpeakerActive = value;

				}
				catch (System.Exception)
				{
				}


			}
		}
		protected bool DolbyDigitalExActive
		{
			get
			{
				bool rv = false;

				try
				{
					rv = axTexturePlayer.DolbyDigitalExActive;
				}
				catch (System.Exception)
				{

				}
				return rv;
			}
			set
			{
				try
				{
					axTexturePlayer.DolbyDigitalExActive = value;

				}
				catch (System.Exception)
				{
				}
			}
		}
		protected bool DolbyProLogicActive
		{
			get
			{
				bool rv = false;

				try
				{
					rv = axTexturePlayer.DolbyPLActive;
				}
				catch (System.Exception)
				{

				}
				return rv;
			}
			set
			{
				try
				{
					axTexturePlayer.DolbyPLActive = value;

				}
				catch (System.Exception)
				{
				}
			}
		}
		protected bool DolbyProLogic2Active
		{
			get
			{
				bool rv = false;

				try
				{
					rv = axTexturePlayer.DolbyPL2Active;
				}
				catch (System.Exception)
				{

				}
				return rv;
			}
			set
			{
				try
				{
					axTexturePlayer.DolbyPL2Active = value;
				}
				catch (System.Exception)
				{
				}
			}
		}
		protected bool DTSEsActive
		{
			get
			{
				bool rv = false;

				try
				{
					rv = axTexturePlayer.DTSESActive;
				}
				catch (System.Exception)
				{

				}
				return rv;
			}
			set
			{
				try
				{
					axTexturePlayer.DTSESActive = value;
				}
				catch (System.Exception)
				{
				}
			}
		}

		protected bool DTS9624DecodeActive
		{
			get
			{
				bool rv = false;

				try
				{
					rv = axTexturePlayer.DTS9624Active;
				}
				catch (System.Exception)
				{

				}
				return rv;
			}
			set
			{
				try
				{
					axTexturePlayer.DTS9624Active = value;
				}
				catch (System.Exception)
				{
				}
			}
		}

		/// <summary>
		/// Runs once per preparation: gives the player the main window handle and the view's video
		/// rectangle. bPrepared is set before the null check, so it becomes true even without a
		/// player.
		/// </summary>
		protected void Prepare()
		{
			if (!bPrepared)
			{
				bPrepared = true;
				Rectangle r = D3DApp.theApp.View.GetVideoPlaybackRect();
				BelleNex.tagRECT rc;
				rc.left = r.Left;
				rc.top = r.Top;
				rc.right = r.Right;
				rc.bottom = r.Bottom;
				if (axTexturePlayer != null)
				{
					axTexturePlayer.Window((uint) D3DApp.theApp.Handle, rc);
					bPrepared = true;
				}
			}
		}
		/// <summary>
		/// Reads "" without a player. Setting a path first hands over the Direct3D device in
		/// compatibility modes 0 and 4, then clears bPrepared so the next first-run Play places the
		/// window again; if setting the path throws, bPrepared keeps its old value.
		/// </summary>
		public string Path
		{
			get { return axTexturePlayer == null ? "" : axTexturePlayer.Path; }
			set
			{
				try
				{
					int nCompatibilityMode = D3DApp.theApp.ForceCompatibilityMode;
					if (nCompatibilityMode == 0 || nCompatibilityMode == 4)
					{
						axTexturePlayer.SetDirect3DProp(this.DeviceReference);
					}
					axTexturePlayer.Path = value;
					bPrepared = false;
				}
				catch (System.Exception)
				{
				}
			}
		}
		public int Domain
		{
			get { return m_lastDomain; }
		}
		/// <summary>
		/// The overlay timer is stopped first so a pending tick does not touch the overlay during
		/// the stop.
		/// </summary>
		public override void Stop()
		{
			if (m_nOverlayTimer != null)
			{
				m_nOverlayTimer.Enabled = false;
			}


			// m_bFinished is set before StopInternal so the COM object is released; m_nNextMovie
			// -1 makes a later PlayList start from its first entry.
			if (!m_bStopping)
			{
				m_bFinished = true;
				m_bStopping = true;
				m_bFirstRun = true;// to resolve title menu jump directly to 1st chaper issue
				StopInternal();
				bPrepared = false;
				m_nNextMovie = -1;
				m_bStopping = false;
			}
		}
		/// <summary>
		/// Stops the player without resetting the list state, so NextClip, PrevClip and
		/// PostPlayerStateChange can use it between clips. The COM object is released only when
		/// m_bFinished is true; otherwise it is kept for the next clip.
		/// </summary>
		void StopInternal()
		{
			if (axTexturePlayer != null && bPrepared)
			{
				try
				{
					axTexturePlayer.Stop();
					// Clears the stopping flag once the player has stopped, so OnUOPS handles
					// events raised from here on.
					m_bStopping = false;
				}
				catch (System.Exception)
				{
				}
				// release COM object when the movie playback completed
				if (m_bFinished)
				{
					if (Marshal.IsComObject(axTexturePlayer)) Marshal.ReleaseComObject(axTexturePlayer);
					axTexturePlayer = null;
				}
				// Cleanup runs even when the player's Stop threw: rendering stops, the application
				// no longer points at this player, and the temporary texture is removed before
				// message 1049 is posted.
				StopRender();
				D3DApp.theApp.player = null;
				DeleteTempTexture();
				PostMessage(D3DApp.theApp.Handle, 1049, 0, 0);
			}
		}

		/// <summary>
		/// Builds a fixed table of three rates (1.0, 1.5 and 2.0) with range (0, 0), instead of the
		/// table InitPlaybackSpeeds reads from the player.
		/// </summary>
		protected virtual void SetFullSpeedRate()
		{
			RateInfo.Clear();
			string strRateDesc = ResourceManager.theResourceManager.GetString(this.Assembly, "video.playback.play.speed");
			RateInfo.AddRateInfo(1.0, string.Format(strRateDesc, 1));

			strRateDesc = ResourceManager.theResourceManager.GetString(this.Assembly, "video.playback.info.fastf");
			RateInfo.AddRateInfo(1.5, string.Format(strRateDesc, 1.5));
			RateInfo.AddRateInfo(2.0, string.Format(strRateDesc, 2));

			RateInfo.SetRange(0, 0);

		}

		/// <summary>
		/// Order matters: the monitor index is set before Init, the video is reconnected for a
		/// secondary screen, and the overlay and rate table are set up only once the player is
		/// initialized. OnInitFinished is raised last, with null sender and arguments.
		/// </summary>
		protected virtual void InitPlayer()
		{
			if (D3DApp.theApp.View.CurrentPane is PlaybackPane)
			{
				(D3DApp.theApp.View.CurrentPane as PlaybackPane).DarkenBackground(true);
			}
			axTexturePlayer.Monitor = (uint)D3DApp.theApp.ScreenIndex;
			axTexturePlayer.Init();

			if (!D3DApp.theApp.IsCurrentScreenPrimary())
			{
				axTexturePlayer.ReConnectVideo( /*bPrimaryMonitor*/ false);
			}

			InitOverlay();


			InitPlaybackSpeeds();

			if (OnInitFinished != null)
			{
				EventArgs e = new EventArgs();
				OnInitFinished(null, null);
			}

		}

		public override Rectangle OriginalRect
		{
			get
			{
				return base.OriginalRect;
			}
			set
			{
				base.OriginalRect = value;
			}
		}

		public override void UpdateVideoOutputRect(ResizeEngine scaler)
		{
			if (axTexturePlayer == null)
				return;
			// The unscaled target is always the view's original rectangle; only the scaled result
			// is compared with the last one sent.
			this.VideoPlaybackOutputRect = D3DApp.theApp.View.OriginalRect;
			Rectangle newSR = scaler.WindowScaleRect(this.VideoPlaybackOutputRect);

			// Skips the COM call when nothing changed, unless AttemptRecovery asked for a forced
			// update; the flag is cleared once used.
			if (newSR != this.m_nScaledOutputRect || bAttempRecovery)
			{
				bAttempRecovery = false;
				this.m_nScaledOutputRect = newSR;
				BelleNex.tagRECT rc;
				rc.left = m_nScaledOutputRect.Left;
				rc.top = m_nScaledOutputRect.Top;
				rc.right = m_nScaledOutputRect.Right;
				rc.bottom = m_nScaledOutputRect.Bottom;

				(axTexturePlayer as BelleNex.IScreenControl).OutputRect = rc;
			}
		}

		/// <summary>
		/// Applies the stretch mode setting: 0 uses the wide aspect ratio taken from the input, 1
		/// and 2 keep the original ratio judged by output or strictly; all three center a
		/// wide-sized picture. Other values leave the player unchanged, and a player without
		/// IScreenControl is skipped.
		/// </summary>
		public void InitializeStretchMode()
		{
			BelleNex.IScreenControl control =
				axTexturePlayer as BelleNex.IScreenControl;
			if (control == null)
				return;

			switch (SettingArgu.DVDSetting_Video_Stretch_Mode)
			{
				case 0:
					control.AspectRatio = BelleNex.SMP_AspectRatio.SMP_AR_WIDE;
					control.size = BelleNex.SMP_Size.SMP_SZ_WIDE; // [11/5/2003]change it for fill stretch mode 
					control.AspectRatioType = BelleNex.SMP_AspectRatioType.SMP_AR_TYPE_INPUT;
					control.Alignment = BelleNex.SMP_Alignment.SMP_ALIGN_CENTER;
					break;
				case 1:
					control.AspectRatio = BelleNex.SMP_AspectRatio.SMP_AR_ORIG1;
					control.size = BelleNex.SMP_Size.SMP_SZ_WIDE;
					control.AspectRatioType = BelleNex.SMP_AspectRatioType.SMP_AR_TYPE_OUTPUT;
					control.Alignment = BelleNex.SMP_Alignment.SMP_ALIGN_CENTER;
					break;
				case 2:
					control.AspectRatio = BelleNex.SMP_AspectRatio.SMP_AR_ORIG1;
					control.size = BelleNex.SMP_Size.SMP_SZ_WIDE;
					control.AspectRatioType = BelleNex.SMP_AspectRatioType.SMP_AR_TYPE_STRICT;
					control.Alignment = BelleNex.SMP_Alignment.SMP_ALIGN_CENTER;
					break;
			}

		}

		/// <summary>
		/// Runs after DoPlay on a first run; ResizeRelative does nothing unless the player is
		/// prepared.
		/// </summary>
		protected virtual void PostInitialize()
		{
			ResizeEngine scaler = ResourceManager.theResourceManager.ResizeEngine;

			InitializeStretchMode();

			ResizeRelative(scaler);

			Resize();
		}

		/// <summary>
		/// Returns true, meaning playback should not start, when the mixer value is 0 or less or
		/// when reading it throws; in the latter case the exception is shown first.
		/// </summary>
		bool InValidAudioCard()
		{
			bool bResult = true;
			try
			{
				bResult = D3DApp.theApp.Volume.Mixer <= 0;
			}
			catch (Exception e)
			{
				ErrorMessageBox.ShowError(e);
			}
			return bResult;
		}



		public virtual void PreInit()
		{
		}
		/// <summary>
		/// Two disc types always qualify; the third qualifies only when the BDAV_FSE_OK setting is
		/// 1. CurrentDiscType is the invalid type until something assigns it.
		/// </summary>
		bool OkToUseFSE()
		{
			return CurrentDiscType == BelleNex.DISC_TYPE.DISC_AV_FSE_HDVC || CurrentDiscType == BelleNex.DISC_TYPE.DISC_AV_FSE_MPEG ||
				(GetSettingValue.BDAV_FSE_OK == 1 && CurrentDiscType == BelleNex.DISC_TYPE.DISC_AV_FSE_BDAV);
		}
		public override bool IsMoviePlayer()
		{
			return OkToUseFSE();
		}
		public virtual void DoPlay()
		{

			axTexturePlayer.Play();

		}
		/// <summary>
		/// Entry point for starting or resuming. On any exception bPrepared is cleared, so queries
		/// return defaults until the next successful preparation.
		/// </summary>
		public override void Play()
		{
			try
			{
				// Each Play drops the cached texture and resets the rate selection to normal.
				DeleteTempTexture();
				rateInfoClass.Reset();

				// Without a usable audio mixer the user is warned and the pane is stopped instead
				// of playing.
				if (InValidAudioCard())
				{
					string strAudioCardDisableWarning = ResourceManager.theResourceManager.GetString(this.Assembly,
						"audiocard.disable.waring.text");
					MessageBox.Show(strAudioCardDisableWarning, null, MessageBox.DMXMessageBoxButtons.OK, (long) 0);
					D3DApp.theApp.View.CurrentPane.OnStop(null, null);
					return;
				}

				// Playback counts as list-file playback only when Path equals the list entry at
				// the current index; anything else, including a disc path, is treated as DVD
				// playback. A listed file that no longer exists stops with a dialog and sets
				// bReloadFile.
				if (m_filelist != null && m_nNextMovie >= 0 && m_nNextMovie < m_filelist.Length &&
					this.Path == m_filelist[m_nNextMovie])
				{
					IsDVDPlayBack = false;
					if (!System.IO.File.Exists(this.Path))
					{
						NoFileErrorDialog();
						return;
					}
				}
				else
				{
					IsDVDPlayBack = true;
				}

				// First run: window placement, optional full-screen suspension, PreInit,
				// InitPlayer, DoPlay and PostInitialize, in that order. Later runs only resume and
				// show the localized play text.
				if (m_bFirstRun)
				{
					m_bFirstRun = false;
					Prepare();
					// When full-screen use is allowed for this disc type and the application asks
					// for it, the shared PlayerBase flags force full screen and mark playback as
					// suspended by the application.
					if (OkToUseFSE() && D3DApp.theApp.SuspendPlayUntilFSE())
					{
						PlayerBase.c_bForceFSE = true;
						PlayerBase.c_bPlaySuspendedByApp = true;
					}
					PreInit();
					InitPlayer();
					DoPlay();
					PostInitialize();
				}
				else
				{
					DoPlay();
					ShowOverlay(ResourceManager.theResourceManager.GetString(this.Assembly, "Play"));
				}

				// On becoming the application's player, the last stored operation mask is replayed
				// so the toolbar matches this player at once.
				if (D3DApp.theApp.player != this)
				{
					D3DApp.theApp.player = this;
					OnUOPS(m_parser.uops);
				}
			}
			catch (COMException e)
			{
				bPrepared = false;
				// DRM codes get their own dialog. Codec-key failure gets the corrupt-codec dialog;
				// the other two codes just stop the pane. Any other COM error shows the decoder
				// dialog if the file exists, otherwise it just stops.
				if (e.ErrorCode >= NS_E_DRM_HRESULT_BEGIN &&
					e.ErrorCode <= NS_E_DRM_HRESULT_END)
				{
					DRMErrorDialog(this.Path);
				}
				else if (
					e.ErrorCode == CLASS_E_CLASSNOTAVAILABLE ||
					e.ErrorCode == VFW_E_CERTIFICATION_FAILURE ||
					e.ErrorCode == VFW_E_BAD_KEY)
				{
					if (e.ErrorCode == VFW_E_BAD_KEY)
						ShowCodecCorruptDialog();
					else
						D3DApp.theApp.View.CurrentPane.OnStop(null, null);
				}
				else
				{
					if (File.Exists(Path))
					{
						ShowErrorDialog();
					}
					else
					{
						D3DApp.theApp.View.CurrentPane.OnStop(null, null);
					}
				}

			}
			catch (Exception e)
			{
				bPrepared = false;
				if (File.Exists(Path))
				{
					ShowErrorDialog();
				}
				else
				{
					D3DApp.theApp.View.CurrentPane.OnStop(null, null);
				}

				e.ToString();
			}
		}
		void DVRmsErrorDialog(string path)
		{
			string strText = ResourceManager.theResourceManager.GetString(this.Assembly, "drm.dialog.message.text");
			string strTitle = ResourceManager.theResourceManager.GetString(this.Assembly, "drm.dialog.message.title");
			MessageBox.Show(string.Format(strText, path), strTitle, MessageBox.DMXMessageBoxButtons.OK, (long) 0);
		}
		void DRMErrorDialog(string path)
		{
			string strText = ResourceManager.theResourceManager.GetString(this.Assembly, "drm.dialog.message.text");
			string strTitle = ResourceManager.theResourceManager.GetString(this.Assembly, "drm.dialog.message.title");
			MessageBox.Show(string.Format(strText, path), strTitle, MessageBox.DMXMessageBoxButtons.OK, (long) 0);
			D3DApp.theApp.View.CurrentPane.OnStop(null, null);
		}
		/// <summary>
		/// Besides the dialog, sets bReloadFile so callers can see through ReloadFile that the file
		/// was missing.
		/// </summary>
		void NoFileErrorDialog()
		{
			string strText = string.Format(ResourceManager.theResourceManager.GetString(0, "title.no.file.exist"),
				this.Path);

			MessageBox.Show(strText, null, MessageBox.DMXMessageBoxButtons.OK, (long) 0);
			bReloadFile = true;
			D3DApp.theApp.View.CurrentPane.OnStop(null, null);
		}
		void ShowCodecCorruptDialog()
		{
			string strText = ResourceManager.theResourceManager.GetString(this.Assembly, "text.bad.key");
			MessageBox.Show(strText, "", MessageBox.DMXMessageBoxButtons.OK, (long) 0);
			D3DApp.theApp.View.CurrentPane.OnStop(null, null);
		}
		protected virtual void ShowErrorDialog()
		{
			string strText = ResourceManager.theResourceManager.GetString(this.Assembly, "decode.require.text");
			MessageBox.Show(strText, null, MessageBox.DMXMessageBoxButtons.OK, (long) 0);
			D3DApp.theApp.View.CurrentPane.OnStop(null, null);
		}
		/// <summary>
		/// Starts a new list at its first entry; m_nNextMovie must be -1 (as after construction or
		/// Stop) for that. m_bFinished is cleared so the COM object survives the moves between
		/// clips.
		/// </summary>
		public void PlayList(string[] filelist)
		{
			m_filelist = filelist;
			m_bFinished = false;
			PlayNextMovie();
		}
		public override void Eject(string szDrive)
		{
			if (axTexturePlayer != null)
			{
				axTexturePlayer.Eject(szDrive);
			}
		}
		/// <summary>
		/// Advances to the next entry. With no list, the same path is played again from a fresh
		/// first run. Past the end it returns without playing. The last entry sets m_bFinished, so
		/// completion ends playback or triggers auto-repeat. Message 1056 carries the new index.
		/// </summary>
		protected virtual void PlayNextMovie()
		{
			m_nNextMovie++;
			if (m_filelist == null)		// a disc (or file) played by its path is its own list: Loop plays it again
			{
				m_bFinished = true;
				m_bFirstRun = true;
				Play();
				return;
			}
			if (m_nNextMovie >= m_filelist.Length)
				return;
			this.Path = m_filelist[m_nNextMovie];
			if (m_nNextMovie == m_filelist.Length - 1)
			{
				m_bFinished = true;
			}
			m_bFirstRun = true;
			Play();
			PostMessage(D3DApp.theApp.Handle, 1056, (uint) m_nNextMovie, 0);
		}

		/// <summary>
		/// These clip-position checks hold only for list playback; during DVD playback they are
		/// false.
		/// </summary>
		public bool IsLastClip
		{
			get
			{
				return (m_filelist != null && m_nNextMovie == m_filelist.Length - 1 && !IsDVDPlayBack);
			}
		}
		bool IsFirstClip
		{
			get
			{
				return (m_filelist != null && m_nNextMovie == 0 && !IsDVDPlayBack);
			}
		}

		public bool IsSingleClip
		{
			get
			{
				return (m_filelist != null && m_filelist.Length == 1 && !IsDVDPlayBack);
			}
		}

		/// <summary>
		/// For DVD playback the disc's operation mask decides; for a list, Next is disabled on a
		/// single clip or the last clip.
		/// </summary>
		public bool NextButtonEnable
		{
			get
			{
				bool bResult = false;
				if (IsDVDPlayBack)
					bResult = m_parser.next();
				else
					bResult = !(IsSingleClip || IsLastClip);
				return bResult;

			}
		}

		public bool PrevButtonEnable
		{
			get
			{
				bool bResult = false;
				if (IsDVDPlayBack)
					bResult = m_parser.prev();
				else
					bResult = !(IsSingleClip || IsFirstClip);

				return bResult;

			}
		}

		/// <summary>
		/// On a disc path IsLastClip is false, so NextClip replays the disc from the start through
		/// PlayNextMovie.
		/// </summary>
		public virtual void Next()
		{
			if (!IsLastClip)
				NextClip();
		}

		public virtual void Prev()
		{
			if (m_filelist != null && !IsFirstClip)	// a disc (or file) played by its path has no clip before it
				PrevClip();
		}

		/// <summary>
		/// Stops the current clip while keeping the COM object unless m_bFinished is set, marks the
		/// state as Waiting, pauses 50 ms and starts the next entry.
		/// </summary>
		public void NextClip()
		{
			StopInternal();
			D3DApp.theApp.CurrentState.DMXExperience.PlayState = DMXPlayState.Waiting;
			System.Threading.Thread.Sleep(50);
			PlayNextMovie();
		}
		public void PrevClip()
		{
			// Clearing m_bFinished before StopInternal keeps the COM object alive, even when
			// moving back from the last clip.
			if (m_filelist.Length > 0)
				m_bFinished = false;
			StopInternal();
			// The index never goes below 0, so PrevClip on the first entry replays it.
			if (m_nNextMovie > 0)
				m_nNextMovie--;
			D3DApp.theApp.CurrentState.DMXExperience.PlayState = DMXPlayState.Waiting;
			System.Threading.Thread.Sleep(50);
			Path = m_filelist[m_nNextMovie];
			m_bFirstRun = true;
			Play();
			PostMessage(D3DApp.theApp.Handle, 1056, (uint) m_nNextMovie, 0);
		}

		~BasicPlayer()
		{
			Dispose();
		}

		/// <summary>
		/// Releases the COM player if it still exists (finalization is suppressed only in that
		/// case), then restores the background, toolbars and toolbar button state and posts message
		/// 1046 before the base teardown.
		/// </summary>
		protected override void Destroy()
		{
			if (axTexturePlayer != null)
			{
				System.GC.SuppressFinalize(this);

				axTexturePlayer.Stop();
				if (Marshal.IsComObject(axTexturePlayer)) Marshal.ReleaseComObject(axTexturePlayer);
				axTexturePlayer = null;
				bPrepared = false;
			}


			if (D3DApp.theApp.View.CurrentPane is PlaybackPane)
			{
				(D3DApp.theApp.View.CurrentPane as PlaybackPane).DarkenBackground(false);
			}


			bBusy = false;
			D3DApp.theApp.View.ShowToolbars();
			ToolbarButtonState.theToolbarButtonState.ResetToolbarButtonState();
			PostMessage(D3DApp.theApp.Handle, 1046, 0, 0);
			base.Destroy();
		}

		/// <summary>
		/// Ratings, Title, DVDTitle, Chapter and Duration query the player only after Prepare;
		/// otherwise they return "", "", -1, -1 and 0.
		/// </summary>
		public override string Ratings()
		{
			string s = "";
			if (bPrepared)
			{
				s = axTexturePlayer.Rating;
			}
			return s;
		}

		public override string Title()
		{
			string s = "";
			try
			{
				if (bPrepared)
				{
					s = axTexturePlayer.TitleName;
				}
			}
			catch
			{
			}
			return s;
		}

		public BelleNex.DISC_TYPE DiskType(string szPath)
		{
			BelleNex.DISC_TYPE nType = BelleNex.DISC_TYPE.DISC_UNKNOWN;
			nType =
				axTexturePlayer.DiskType(szPath);

			return nType;
		}


		/// <summary>
		/// True only for the three disc types listed; every other type, including unknown, is
		/// rejected.
		/// </summary>
		public bool IsValidDVDDisc(string path)
		{
			bool valid = false;

			BelleNex.DISC_TYPE discType = DiskType(path);

			if (discType == BelleNex.DISC_TYPE.DISC_AV_FSE_BDAV ||
				discType == BelleNex.DISC_TYPE.DISC_AV_FSE_HDVC ||
				discType == BelleNex.DISC_TYPE.DISC_SVCD)
			{
				valid = true;
			}

			return valid;
		}


		public int DVDTitle()
		{
			int rv = -1;
			if (bPrepared)
			{
				rv = axTexturePlayer.Title;
			}
			return rv;
		}

		public int Chapter()
		{
			int rv = -1;
			if (bPrepared)
			{
				rv = axTexturePlayer.Chapter;
			}
			return rv;
		}

		public override long Duration()
		{
			long l = 0;
			if (bPrepared)
			{
				l = axTexturePlayer.Duration;
			}
			return l;
		}

		/// <summary>
		/// The getter returns the last rate reported by OnRate, not the last value set.
		/// </summary>
		public int PlayRate
		{
			get { return (int) m_nRate; }
			set
			{
				// Each fast mode starts from normal play and then steps the player once per level,
				// e.g. PR_FASTREVERSE2 calls Play and then Rewind twice. Values outside these
				// cases are ignored.
				switch (value)
				{
					case (int) BelleNex.PLAY_RATE.PR_STOP:
						Stop();
						break;
					case (int) BelleNex.PLAY_RATE.PR_PAUSE:
						Pause();
						break;
					case (int) BelleNex.PLAY_RATE.PR_PLAY:
						Play();
						break;
					case (int) BelleNex.PLAY_RATE.PR_FASTFORWARD1:
						Play();
						FF();
						break;
					case (int) BelleNex.PLAY_RATE.PR_FASTFORWARD2:
						Play();
						FF();
						FF();
						break;
					case (int) BelleNex.PLAY_RATE.PR_FASTFORWARD3:
						Play();
						FF();
						FF();
						FF();
						break;
					case (int) BelleNex.PLAY_RATE.PR_FASTREVERSE1:
						Play();
						Rewind();
						break;
					case (int) BelleNex.PLAY_RATE.PR_FASTREVERSE2:
						Play();
						Rewind();
						Rewind();
						break;
					case (int) BelleNex.PLAY_RATE.PR_FASTREVERSE3:
						Play();
						Rewind();
						Rewind();
						Rewind();
						break;
				}
			}
		}

		public override void Left()
		{
			try
			{
				if (axTexturePlayer != null && bPrepared)
				{
					axTexturePlayer.left();
				}
			}
			catch (System.Exception)
			{
			}
		}

		public override void Right()
		{
			try
			{
				if (axTexturePlayer != null)
				{
					axTexturePlayer.right();
				}
			}
			catch (System.Exception)
			{
			}
		}

		public override void Up()
		{
			try
			{
				if (axTexturePlayer != null)
				{
					axTexturePlayer.Up();
				}
			}
			catch (System.Exception)
			{
			}
		}

		public override void Down()
		{
			try
			{
				if (axTexturePlayer != null)
				{
					axTexturePlayer.Down();
				}
			}
			catch (System.Exception)
			{
			}
		}

		public override void Selection()
		{
			try
			{
				if (axTexturePlayer != null)
				{
					axTexturePlayer.Enter();
				}
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// A rectangle with zero width or height is not sent to the player, but the base still
		/// receives it.
		/// </summary>
		public override void SetVideoWindow(Rectangle lpRect)
		{
			if (axTexturePlayer != null && lpRect.Width != 0 && lpRect.Height != 0)
			{
				BelleNex.tagRECT rc;
				rc.left = lpRect.Left;
				rc.top = lpRect.Top;
				rc.right = lpRect.Right;
				rc.bottom = lpRect.Bottom;
				try
				{
					axTexturePlayer.SetVideoRect(rc);
				}
				catch
				{
				}
			}
			base.SetVideoWindow(lpRect);
		}
		/// <summary>
		/// Resizing is skipped until the player has been prepared.
		/// </summary>
		public override void ResizeRelative(ResizeEngine scaler)
		{
			if (!bPrepared)
			{
				return;
			}
			base.ResizeRelative(scaler);
		}
		public void FastForward(double rate)
		{
			if (axTexturePlayer != null)
			{
				axTexturePlayer.PlayForwards(rate);
			}
		}

		public void PlayBackwards(double rate)
		{
			if (axTexturePlayer != null)
			{
				axTexturePlayer.PlayBackwards(rate);
			}
		}

		public override void FF()
		{
			try
			{
				if (axTexturePlayer != null)
				{
					axTexturePlayer.FF();
				}
			}
			catch (System.Exception)
			{
			}
		}

		public override void VolumeUp()
		{
			try
			{
				if (axTexturePlayer != null)
				{
					axTexturePlayer.VolumeUp();
				}
			}
			catch (System.Exception)
			{
			}
		}

		public override void VolumeDown()
		{
			try
			{
				if (axTexturePlayer != null)
				{
					axTexturePlayer.VolumeDown();
				}
			}
			catch (System.Exception)
			{
			}
		}

		public override void Rewind()
		{
			try
			{
				if (axTexturePlayer != null)
				{
					axTexturePlayer.RR();
				}
			}
			catch (System.Exception)
			{
			}
		}
		/// <summary>
		/// The pause text is shown first, and after a 50 ms wait the player is paused. When the
		/// debug video mode is the pause mode, the texture is dumped with a new counter value. The
		/// current texture is then backed up.
		/// </summary>
		public override void Pause()
		{
			try
			{
				if (axTexturePlayer != null)
				{
					string strPause = ResourceManager.theResourceManager.GetString(this.Assembly, "Pause");
					ShowOverlay(strPause);

					System.Threading.Thread.Sleep(50);
					axTexturePlayer.Pause();
					if (GetSettingValue.DebugVideoMode == (int)JPEGDebugType.PauseMod)
						DumpDbgTex(++pauseMod);

					BackupCurTextrue();
				}
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// After a chapter step the rate selection returns to normal, and the new chapter number is
		/// shown except on SVCD. The unsupported-file COM code gets a dialog; other errors are
		/// swallowed.
		/// </summary>
		public override void NextChapter()
		{
			try
			{
				if (axTexturePlayer != null)
				{
					axTexturePlayer.NextPGS();
					rateInfoClass.Reset();
					if (CurrentDiscType != BelleNex.DISC_TYPE.DISC_SVCD)
					{
						string strText = ResourceManager.theResourceManager.GetString(this.Assembly, "chapter.number");
						ShowOverlay(string.Format(strText, Chapter()));
					}
				}
			}
			catch (COMException cex)
			{
				if (cex.ErrorCode == BDAV_FILETYPE_UNSUPPORT)
					ShowUnSupportedDialog();
			}
			catch
			{
			}
		}
		public override void PreviousChapter()
		{
			try
			{
				if (axTexturePlayer != null)
				{
					axTexturePlayer.PrevPGS();
					rateInfoClass.Reset();
					if (CurrentDiscType != BelleNex.DISC_TYPE.DISC_SVCD)
					{
						string strText = ResourceManager.theResourceManager.GetString(this.Assembly, "chapter.number");
						ShowOverlay(string.Format(strText, Chapter()));
					}
				}
			}
			catch (COMException cex)
			{
				if (cex.ErrorCode == BDAV_FILETYPE_UNSUPPORT)
					ShowUnSupportedDialog();
			}
			catch
			{
			}
		}

		public void LanguageMenu()
		{
			try
			{
				if (axTexturePlayer != null)
				{
					axTexturePlayer.Menu(5);
				}
			}
			catch (System.Exception e)
			{
				Console.WriteLine(e.ToString());
			}
		}

		public void SubtitleMenu()
		{
			try
			{
				if (axTexturePlayer != null)
				{
					axTexturePlayer.Menu(4);
				}
			}
			catch (System.Exception e)
			{
				Console.WriteLine(e.ToString());
			}
		}

		/// <summary>
		/// Opens the first menu the operation mask allows, in the order title, root, subpicture,
		/// audio, angle, chapter. m_Menu is set even when none is allowed.
		/// </summary>
		public override void Menu()
		{
			try
			{
				if (axTexturePlayer != null)
				{
					m_Menu = true;
					if (m_parser.titlemenu())
					{
						axTexturePlayer.Menu(2);
					}
					else if (m_parser.rootmenu())
					{
						axTexturePlayer.Menu(3);
					}
					else if (m_parser.subpicturesmenu())
					{
						axTexturePlayer.Menu(4);
					}
					else if (m_parser.audiomenu())
					{
						axTexturePlayer.Menu(5);
					}
					else if (m_parser.anglemenu())
					{
						axTexturePlayer.Menu(6);
					}
					else if (m_parser.chaptermenu())
					{
						axTexturePlayer.Menu(7);
					}
				}
			}
			catch (System.Exception)
			{
			}
		}
		public int TotalNumSubpicture()
		{
			int rv = 0;

			try
			{
				if (axTexturePlayer != null)
				{
					rv = axTexturePlayer.TotalNumSubpicture;
				}
			}
			catch (System.Exception)
			{
			}
			return rv;
		}
		/// <summary>
		/// If the player cannot step to the next subtitle, SkiptoValidSubtitle searches for one it
		/// accepts.
		/// </summary>
		public void NextSubpicture()
		{
			try
			{
				if (axTexturePlayer != null)
				{
					axTexturePlayer.NextSubpicture();
				}
			}
			catch (System.Exception)
			{
				SkiptoValidSubtitle();
			}
		}

		/// <summary>
		/// -1 means subtitles are off or the query failed; GetLanguageName turns that into null.
		/// </summary>
		public int CurrentSubPicture()
		{
			int nValue = -1;
			try
			{
				if (axTexturePlayer != null && axTexturePlayer.SubpictureState)
				{
					nValue = axTexturePlayer.SubpictureLanguage;
				}
			}
			catch (System.Exception)
			{

			}
			return nValue;
		}
		public int TotalNumAudio()
		{
			int rv = 0;

			try
			{
				if (axTexturePlayer != null)
				{
					rv = axTexturePlayer.TotalNumAudio;
				}
			}
			catch (System.Exception)
			{
			}

			return rv;
		}
		public void NextAudio()
		{
			try
			{
				if (axTexturePlayer != null)
				{
					axTexturePlayer.NextAudio();
				}
			}
			catch (System.Exception)
			{
				SkiptoValidAudio();
			}
		}

		public BelleNex.DVDAudioAttributes CurrentAudioAttributes()
		{
			BelleNex.DVDAudioAttributes cAudioAttributes =
				axTexturePlayer.CurrentAudioAttributes;
			return cAudioAttributes;
		}

		/// <summary>
		/// Shows the localized channel name; an unrecognized channel value shows nothing.
		/// </summary>
		private void ShowVCDAudioInfo()
		{
			string strAudioInfo = null;
			switch (axTexturePlayer.CurrentVCDAudioChannel)
			{
				case (int) BelleNex.StereoCode.Left:
					strAudioInfo = ResourceManager.theResourceManager.GetString(this.Assembly, "vcd.left.channel.text");
					break;
				case (int) BelleNex.StereoCode.Right:
					strAudioInfo = ResourceManager.theResourceManager.GetString(this.Assembly, "vcd.right.channel.text");
					break;
				case (int) BelleNex.StereoCode.LeftRight:
					strAudioInfo = ResourceManager.theResourceManager.GetString(this.Assembly, "vcd.left.right.channel.text");
					break;
				default:
					return;
			}
			string strAudio = ResourceManager.theResourceManager.GetString(this.Assembly, "Audio") +
				" : ";
			ShowOverlay(strAudio + strAudioInfo);
		}
		public int CurrentVCDAudioChannel
		{
			get
			{
				int nValue = -1;
				try
				{
					nValue = (int) axTexturePlayer.CurrentVCDAudioChannel;
				}
				catch (System.Exception)
				{
				}
				return nValue;
			}
			set
			{
				try
				{
					axTexturePlayer.CurrentVCDAudioChannel = (uint) value;
				}
				catch (System.Exception)
				{

				}
				finally
				{
					// Runs in finally, so the channel is shown even when setting it failed.
					ShowVCDAudioInfo();
				}
			}
		}
		public int TotalNumAngle()
		{
			int nValue = 0;
			try
			{
				if (axTexturePlayer != null)
				{
					nValue = axTexturePlayer.TotalNumAngle;
				}
			}
			catch (System.Exception)
			{
			}
			return nValue;
		}

		/// <summary>
		/// Defaults to 1 when there is no player or the query fails.
		/// </summary>
		public int CurrentAngle()
		{
			int nValue = 1;
			try
			{
				if (axTexturePlayer != null)
				{
					nValue = axTexturePlayer.Angle;
				}
			}
			catch (System.Exception)
			{

			}
			return nValue;
		}
		public void NextAngle()
		{
			try
			{
				if (axTexturePlayer != null)
				{
					axTexturePlayer.NextAngle();
				}
			}
			catch (System.Exception)
			{
			}
		}
		/// <summary>
		/// Hands a GDI device context of the surface to the player, with the target rectangle
		/// converted to a float rectangle. Nothing is done in VMR9 mode, or during DVD playback
		/// when the preferred decoder setting matches the DECODER_TYPE member checked. Errors are
		/// swallowed.
		/// </summary>
		public override void OverlaySurface(Surface sf, Color transparencyColor, Rectangle r, float fDiffuse)
		{
			if (this.m_bVMR9)
				return;
			try
			{
				if (IsDVDPlayBack &&
					SettingArgu.BuildSetting_PreferredDVDDecoder == Convert.ToInt32(DECODER_TYPE.PowerDVD))
				{
					return;
				}
				if (sf != null)
				{
					System.Drawing.Graphics graphics = sf.GetGraphics();
					IntPtr hdcOffscreen = graphics.GetHdc();
					try
					{
					if (hdcOffscreen != IntPtr.Zero)
					{
						BelleNex.RECTF rect;
						rect = new BelleNex.RECTF();
						rect.left = r.Left;
						rect.top = r.Top;
						rect.right = r.Right;
						rect.bottom = r.Bottom;

						Color ck = transparencyColor;
						if (ck == System.Drawing.Color.Empty)
						{
							UInt32 col = (UInt32) GetBkColor(hdcOffscreen);
							ck = System.Drawing.Color.FromArgb((Int32) col);
						}
						System.Console.WriteLine("overlay rect " + rect.left + " " + rect.bottom + " " + rect.right + " " +
							rect.top);

						axTexturePlayer.OverlaySurface((UInt32) hdcOffscreen,
							(UInt32) transparencyColor.ToArgb(),
							rect,
							fDiffuse);
					}
					}
					finally
					{
					// The HDC and the surface graphics are released in finally, so a failing
					// player call does not leave the surface locked.
					graphics.ReleaseHdc(hdcOffscreen);
					sf.ReleaseGraphics();
					graphics.Dispose();
					}
				}
			}
			catch (System.Exception e)
			{
				string s = e.Message;
			}
		}

		/// <summary>
		/// Skipped under the same VMR9 and preferred-decoder conditions as OverlaySurface.
		/// </summary>
		public override void RemoveOverlay()
		{
			if (this.m_bVMR9)
				return;
			if (axTexturePlayer != null)
			{
				if (IsDVDPlayBack &&
					SettingArgu.BuildSetting_PreferredDVDDecoder == Convert.ToInt32(DECODER_TYPE.PowerDVD))
				{
					return;
				}

				try
				{
					axTexturePlayer.RemoveOverlay();
				}
				catch (System.Exception e)
				{
					string s = e.Message;
				}
			}
		}

		//---------------------------------------------
		// Event Handler
		//---------------------------------------------
		private void OnRenderModeDetermined(BelleNex.RENDER_MODE mode)
		{
			m_bVMR9 = (mode == BelleNex.RENDER_MODE.RENDER_MODE_VMR9);
		}

		/// <summary>
		/// Subscribers to OnError hear of every error before it is handled. The region and
		/// copy-protection cases go to virtual hooks that do nothing here; every other code ends in
		/// Notify.
		/// </summary>
		private void OnPlayerError(int error)
		{
			if (OnError != null)
			{
				OnError(this, new EventArgs());
			}

			switch (error)
			{
				case NS_E_DVRMS:
					// Reset bStop to false to show dialog.
					m_bFinished = false;
					DVRmsErrorDialog(this.Path);
					// Put bStop back to indicate playback completed
					m_bFinished = true;
					Notify();
					break;
				case DVD_ERROR_InvalidDiscRegion:
					InvalidDiscRegion();
					break;
				case DVD_ERROR_MacrovisionFail:
					MacrovisionFail();
					break;
				default:
					Notify();
					break;
			}
		}

		protected virtual void InvalidDiscRegion()
		{
		}

		protected virtual void MacrovisionFail()
		{
		}

		/// <summary>
		/// Moves a list on once OnState has marked a clip Ended: the clip is stopped, the state is
		/// set to Waiting, there is a 50 ms pause, then the next entry starts. An Idle state with
		/// m_bFinished set means playback is over, and Notify is called instead.
		/// </summary>
		public void PostPlayerStateChange()
		{
			if (D3DApp.theApp.CurrentState.DMXExperience.PlayState ==
				DMXPlayState.Ended)
			{
				StopInternal();
				D3DApp.theApp.CurrentState.DMXExperience.PlayState =
					DMXPlayState.Waiting;
				System.Threading.Thread.Sleep(50);
				PlayNextMovie();
			}
			else
			{
				if (D3DApp.theApp.CurrentState.DMXExperience.PlayState ==
					DMXPlayState.Idle &&
					m_bFinished)
				{
					Notify();
				}
			}

		}
		void OnBeginActivation()
		{
			D3DApp.theApp.DialogActived = true;
		}

		void OnEndActivation(bool activated)
		{
			D3DApp.theApp.DialogActived = false;
		}

		/// <summary>
		/// Translates player graph states into the application's play state and posts message 5123
		/// after each one, except for RUNNING, which returns early.
		/// </summary>
		private void OnState(BelleNex.GRAPH_STATE new_state)
		{
			switch (new_state)
			{
				case BelleNex.GRAPH_STATE.GRAPH_STATE_PAUSED:
					D3DApp.theApp.CurrentState.DMXExperience.PlayState = DMXPlayState.Paused;
					break;
				case BelleNex.GRAPH_STATE.GRAPH_STATE_PLAYING:
					D3DApp.theApp.CurrentState.DMXExperience.PlayState = DMXPlayState.Playing;
					break;
				case BelleNex.GRAPH_STATE.GRAPH_STATE_COMPLETE:
					{
						// Configuration for auto repeat mode.
						if (!m_bFinished)
						{
							// More clips remain, so the state is set to Ended, which
							// PostPlayerStateChange turns into the next clip.
							D3DApp.theApp.CurrentState.DMXExperience.PlayState = DMXPlayState.Ended;
						}
						else if (SettingArgu.bDVDAutoRepeatEnable)
						{
							// Auto-repeat rewinds the list: index -1 and m_bFinished false make
							// the next PlayNextMovie start at entry 0.
							m_nNextMovie = -1;
							m_bFinished = false;
							D3DApp.theApp.CurrentState.DMXExperience.PlayState = DMXPlayState.Ended;
						}
						else
						{
							// Playback is over: the state becomes Idle and progress is reset to
							// -1, only if it is not Idle already.
							if (D3DApp.theApp.CurrentState.DMXExperience.PlayState != DMXPlayState.Idle)
							{
								D3DApp.theApp.CurrentState.DMXExperience.PlayState = DMXPlayState.Idle;
								D3DApp.theApp.CurrentState.DMXExperience.VideoProcess = -1;
							}
						}
					}
					break;
				case BelleNex.GRAPH_STATE.GRAPH_STATE_STOPPED:
					{
						if (D3DApp.theApp.CurrentState.DMXExperience.PlayState != DMXPlayState.Idle)
						{
							D3DApp.theApp.CurrentState.DMXExperience.PlayState = DMXPlayState.Idle;
							D3DApp.theApp.CurrentState.DMXExperience.VideoProcess = -1;
						}
						break;
					}
				case BelleNex.GRAPH_STATE.GRAPH_STATE_RUNNING:
					if (D3DApp.theApp.CurrentState.DMXExperience.PlayState != DMXPlayState.Idle)
					{
						D3DApp.theApp.CurrentState.DMXExperience.PlayState = DMXPlayState.Idle;
						D3DApp.theApp.CurrentState.DMXExperience.VideoProcess = -1;
					}
					return;
				case BelleNex.GRAPH_STATE.GRAPH_STATE_GOTOPREVPG:
					D3DApp.theApp.CurrentState.DMXExperience.PlayState = DMXPlayState.GotoPrevPG;
					break;
				case BelleNex.GRAPH_STATE.GRAPH_STATE_GOTONEXTPG:
					D3DApp.theApp.CurrentState.DMXExperience.PlayState = DMXPlayState.GotoNextPG;
					break;
			}
			PostMessage(D3DApp.theApp.Handle, 5123, 0, 0);
		}

		/// <summary>
		/// Tells the parser to disable Next on a single or last clip and Prev on a single or first
		/// clip; subclasses may override this.
		/// </summary>
		protected virtual void UpdateUOPS(ref uops_parser parser)
		{
			parser.next(IsSingleClip || IsLastClip);
			parser.prev(IsSingleClip || IsFirstClip);
		}

		/// <summary>
		/// The mask is always stored, and when play is not permitted the rate selection is reset.
		/// During a stop the toolbar is not updated.
		/// </summary>
		private void OnUOPS(int uops)
		{
			m_parser.uops = uops;
			if (!m_parser.play() && rateInfoClass != null)
			{
				rateInfoClass.Reset();
			}

			if (m_bStopping)
				return;

			UpdateUOPS(ref m_parser);

			ToolbarButtonState.theToolbarButtonState.UpdateParser(m_parser);
			PostMessage(D3DApp.theApp.Handle, 1046, 0, 0);
		}

		private void OnRate(BelleNex.PLAY_RATE newRate)
		{
			m_nRate = newRate;
		}

		/// <summary>
		/// Events are ignored while State is 1 and a player exists. Otherwise progress is time over
		/// total, e.g. 1500 of 6000 gives 0.25; the total is kept for SetProgress, both values go
		/// out in message 1047, and OnTimeChange is raised.
		/// </summary>
		private void OnTime(long time, long nTotalTime)
		{
			if (axTexturePlayer != null && State == 1)
			{
				return;
			}
			else
			{
				D3DApp.theApp.CurrentState.DMXExperience.VideoProcess = (double) time / (double) nTotalTime;
				m_nVideoDuration = nTotalTime;
			}
			PostMessage(D3DApp.theApp.Handle, 1047, (uint) time, (uint) nTotalTime);
			if (OnTimeChange != null)
			{
				OnTimeChange(this, new FireTimeArgs(time, nTotalTime));
			}
		}

		/// <summary>
		/// Reports every key as not handled (0).
		/// </summary>
		private void axTexturePlayer_key(int keyValue, out int bHandled)
		{
			bHandled = 0;
		}

		/// <summary>
		/// Decides whether to resume from a bookmark. Without auto-resume, playback continues from
		/// the start without asking. Otherwise Yes resumes and any other answer continues. If the
		/// dialog's check box is ticked, Yes stores resume option 1 and No stores 2.
		/// </summary>
		protected virtual void OnBookmark(out BelleNex.USER_ACTION pAction)
		{
			pAction = BelleNex.USER_ACTION.USER_ACTION_STOP;
			bool bAutoResume = SettingArgu.GeneralSetting_DVDPlayer_IsAutoResume;
			if (!bAutoResume)
			{
				pAction = BelleNex.USER_ACTION.USER_ACTION_CONTINUE;
				return;
			}
			string strText = ResourceManager.theResourceManager.GetString(0, "bookmark.message");
			string strCaption = ResourceManager.theResourceManager.GetString(0, "bookmark.caption");
			string strTextYes = ResourceManager.theResourceManager.GetString(0, "bookmark.yes");
			string strTextNo = ResourceManager.theResourceManager.GetString(0, "bookmark.no");
			string strTextCheck = ResourceManager.theResourceManager.GetString(this.Assembly, "check.no.ask");
			MessageBox msgBox = new MessageBox(strText, strCaption, MessageBox.DMXMessageBoxButtons.YesNoCheck, null, (long) 0);
			msgBox.SetButtonText(MessageBox.DMXMessageBoxButtons.Yes, strTextYes);
			msgBox.SetButtonText(MessageBox.DMXMessageBoxButtons.No, strTextNo);
			msgBox.SetButtonText(MessageBox.DMXMessageBoxButtons.Check, strTextCheck);
			pAction = BelleNex.USER_ACTION.USER_ACTION_BOOKMARK;
			DialogResult nResult = msgBox.Show();
			if (nResult == DialogResult.Yes)
				pAction = BelleNex.USER_ACTION.USER_ACTION_BOOKMARK;
			else
				pAction = BelleNex.USER_ACTION.USER_ACTION_CONTINUE;
			if (msgBox.CheckEnable())
			{
				if (nResult == DialogResult.Yes)
				{
					SettingArgu.DVDSetting_Option_Resume = 1;
				}
				else if (nResult == DialogResult.No)
				{
					SettingArgu.DVDSetting_Option_Resume = 2;
				}
			}

		}

		/// <summary>
		/// Always answers with the monitor of the default Direct3D adapter, whatever screen the
		/// application is on.
		/// </summary>
		private void Event_GetMonitorInfo(ref IntPtr hMonitor)
		{
			AdapterInformation ai = Microsoft.DirectX.Direct3D.Manager.Adapters.Default;
			hMonitor = Microsoft.DirectX.Direct3D.Manager.GetAdapterMonitor(ai.Adapter);
		}
		/// <summary>
		/// Use to check whether current playback disc are DVD disc
		/// Used to check for PowerDVD overlaysurface function.
		/// </summary>
		public bool IsDVDPlayBack
		{
			get { return mDVDPlayBack; }
			set { mDVDPlayBack = value; }
		}

		public virtual void SetClosedCaption(bool bShow)
		{
		}

		private void OnDomain(int domain)
		{
			m_lastDomain = domain;
		}
		protected virtual void OnUSER_ACTION(int error, ref BelleNex.USER_ACTION pAction)
		{
		}

		/// <summary>
		/// Reads 0 when there is no player or the query fails; writes are ignored in the same
		/// cases.
		/// </summary>
		public override int MediaPosition
		{
			get
			{
				int position = 0;
				if (axTexturePlayer != null)
				{
					try
					{
						position = axTexturePlayer.MediaPosition;
					}
					catch (System.Exception)
					{
					}
				}
				return position;
			}
			set
			{
				if (axTexturePlayer != null)
				{
					try
					{
						axTexturePlayer.MediaPosition = value;
					}
					catch (System.Exception)
					{
					}
				}
			}
		}
		public bool KeyboardSupport
		{
			set
			{
				if (axTexturePlayer != null)
				{
					axTexturePlayer.KeyboardSupport = value;
				}
			}
		}

		/// <summary>
		/// Tries the following subtitle streams in turn, wrapping around by modulo, and stops at
		/// the first call the player accepts. The stream whose successor would wrap to 0 turns
		/// subtitles off instead. E.g. with 3 streams and current 0 it selects 1; with current 1 it
		/// turns subtitles off.
		/// </summary>
		private void SkiptoValidSubtitle()
		{
			int nTotalSubP = TotalNumSubpicture();
			int nCurrentSubP = axTexturePlayer.SubPictures;

			for (int i = 0; i <= nTotalSubP; i++)
			{
				nCurrentSubP++;
				try
				{
					if ((nCurrentSubP + 1) % nTotalSubP == 0)
						axTexturePlayer.SubpictureState = false;
					else
						axTexturePlayer.SubPictures = (nCurrentSubP) % nTotalSubP;
				}
				catch (System.Exception)
				{
					// A rejected stream moves on to the next candidate; at most total + 1
					// candidates are tried.
					continue;
				}
				break;
			}
		}

		/// <summary>
		/// Like SkiptoValidSubtitle but without the off case: with 4 streams and current 3 it tries
		/// stream 0 first, and each rejected stream moves on to the next.
		/// </summary>
		private void SkiptoValidAudio()
		{
			int nTotalAudio = TotalNumAudio();
			int nCurrentAudio = axTexturePlayer.Audio;

			for (int i = 0; i <= nTotalAudio; i++)
			{
				nCurrentAudio++;
				try
				{
					axTexturePlayer.Audio = (nCurrentAudio) % nTotalAudio;
				}
				catch (System.Exception)
				{
					continue;
				}
				break;
			}
		}

		public void SaveBookmark()
		{
			try
			{
				axTexturePlayer.SaveBookmark();
			}
			catch
			{
			}
		}

		public override void ReConnectVideo()
		{
			try
			{
				axTexturePlayer.ReConnectVideo(D3DApp.theApp.IsCurrentScreenPrimary());
			}
			catch
			{
			}
		}

		public override void ChangeDirect3DProp()
		{
		}

		public void ShowUnSupportedDialog()
		{
			string strText = ResourceManager.theResourceManager.GetString(0, "error.filetype.not.supported");
			MessageBox.Show(strText, null, MessageBox.DMXMessageBoxButtons.OK, (long) 0);
			D3DApp.theApp.View.CurrentPane.OnStop(null, null);
		}

		public bool MouseSupport
		{
			set
			{

				if (axTexturePlayer != null)
				{
					axTexturePlayer.MouseSupport = value;
				}
			}
		}

		/// <summary>
		/// Builds the rate table from the speeds the player reports and sets the selectable range.
		/// Each rate of -1.0 or below increments nMin, and each nonzero rate up to 1.0 increments
		/// nMax. A rate of exactly 0.0 matches no branch and is skipped.
		/// </summary>
		void InitPlaybackSpeeds()
		{
			RateInfo.Clear();

			double[] rates = axTexturePlayer.GetSpeeds();

			string strRateDesc = null;
			int nMin = 0;
			int nMax = 0;


			for (int i = 0; i < rates.Length; i++)
			{
				double dValue = rates[i];
				if (dValue < -1.0)
				{
					strRateDesc = ResourceManager.theResourceManager.GetString(this.Assembly,
						"video.playback.info.fastr");
					RateInfo.AddRateInfo(dValue, string.Format(strRateDesc, dValue));
					nMin++;
					nMax++;
				}
				else if (dValue == -1.0)
				{
					strRateDesc = ResourceManager.theResourceManager.GetString(this.Assembly,
						"video.playback.info.reverse");
					RateInfo.AddRateInfo(-1.0, strRateDesc);
					nMin++;
					nMax++;
				}
				else if (dValue > -1.0 && dValue < 0.0)
				{
					strRateDesc = ResourceManager.theResourceManager.GetString(this.Assembly,
						"video.playback.info.slowr");
					RateInfo.AddRateInfo(dValue, string.Format(strRateDesc, dValue));
					nMax++;
				}
				else if (dValue > 0.0 && dValue < 1.0)
				{
					strRateDesc = ResourceManager.theResourceManager.GetString(this.Assembly,
						"video.playback.info.slowf");
					RateInfo.AddRateInfo(dValue, string.Format(strRateDesc, dValue));
					nMax++;
				}
				else if (dValue == 1.0)
				{
					strRateDesc = ResourceManager.theResourceManager.GetString(this.Assembly,
						"video.playback.play.speed");
					RateInfo.AddRateInfo(1.0, string.Format(strRateDesc, 1));
					nMax++;
				}
				else if (dValue > 1.0)
				{
					strRateDesc = ResourceManager.theResourceManager.GetString(this.Assembly,
						"video.playback.info.fastf");
					// Forward speeds above 1.0 are listed but counted in neither bound.
					RateInfo.AddRateInfo(dValue, string.Format(strRateDesc, dValue));
				}
			}

			// Turns the counts into indices: for the ascending speeds -2, -1, -0.5, 0.5, 1, 2,
			// nMin is 2 and nMax is 5, giving range (1, 4), the entries for -1 and 1.
			if (nMin > 0)
				nMin--;
			if (nMax > 0)
				nMax--;
			RateInfo.SetRange(nMin, nMax);
		}

		public virtual bool Mute
		{
			get
			{
				return axTexturePlayer.IsMute;
			}
			set
			{
				try
				{
					axTexturePlayer.IsMute = value;
				}
				catch { }
			}
		}

		public virtual uint Volume
		{
			get
			{
				return axTexturePlayer.Volume;
			}
			set
			{
				try
				{
					axTexturePlayer.Volume = value;
				}
				catch { }
			}
		}

		/// <summary>
		/// Positive rates play forward at that rate; zero or negative rates play backwards at the
		/// absolute value. If the player throws, the rate selection is rolled back and no text is
		/// shown.
		/// </summary>
		public void PlayBackwards(RateInfoClass.RateInfo item)
		{
			try
			{
				if (item.rateValue > 0)
				{
					this.FastForward(item.rateValue);
				}
				else
				{
					this.PlayBackwards(Math.Abs(item.rateValue));
				}

				ShowOverlay(item.rateName);
			}
			catch
			{
				RateInfo.RollbackRateInfo();
			}
		}
		public bool Busy
		{
			get { return bBusy; }
		}

		public void ResetSMP()
		{
			ReConnectVideo();
		}

		public void SelectButtonAndActivate(int buttonNum)
		{
			try
			{
				if (axTexturePlayer != null)
				{
					axTexturePlayer.SelectAndActivateButton((uint) buttonNum);
				}
			}
			catch (System.Exception)
			{
			}
		}

		#region DVD Subtitle Menu Support
		public int SubpictureLanguage
		{
			get
			{
				int nValue = 0;
				try
				{
					nValue = axTexturePlayer.SubpictureLanguage;
				}
				catch
				{
				}
				return nValue;

			}
			set
			{
				try
				{
					axTexturePlayer.SubpictureLanguage = value;
				}
				catch
				{
				}

			}
		}


		/// <summary>
		/// The language ID is -1 when subtitles are off, which gives a null name, so only the label
		/// is shown.
		/// </summary>
		public void ShowSubpictureInfo()
		{
			int nValue = CurrentSubPicture();

			string strSubPictureInfo = BasicPlayer.GetLanguageName(nValue);
			string strSubtitle = ResourceManager.theResourceManager.GetString(this.Assembly, "Subtitle") +
				" : ";
			ShowOverlay(strSubtitle + strSubPictureInfo);

		}

		public int CurrentSubpictureIndex
		{
			get
			{
				int nIndex = 0;
				try
				{
					nIndex = axTexturePlayer.SubPictures;
				}
				catch
				{
				}
				return nIndex;
			}
			// The new subtitle is shown in finally, even when the player rejected the index.
			set
			{
				try
				{
					axTexturePlayer.SubPictures = value;
				}
				catch
				{
				}
				finally
				{
					ShowSubpictureInfo();
				}
			}
		}

		public bool SubpictureState
		{
			get
			{
				bool bState = false;
				try
				{
					bState = axTexturePlayer.SubpictureState;
				}
				catch
				{
				}
				return bState;
			}
			set
			{
				try
				{
					axTexturePlayer.SubpictureState = value;
				}
				catch
				{
				}
			}
		}

		public bool GetSubpictureState(int index)
		{
			if (axTexturePlayer == null)
				return false;
			return axTexturePlayer.GetSubpictureState((uint) index);
		}

		public int GetSubpictureIDByIndex(int index)
		{
			if (axTexturePlayer == null)
				return 0;
			return axTexturePlayer.GetSubpictureLanguageID((uint) index);
		}

		public bool GetAudioState(int index)
		{
			if (axTexturePlayer == null)
				return false;
			return axTexturePlayer.GetAudioState((uint) index);
		}

		public int GetAudioIDByIndex(int index)
		{
			if (axTexturePlayer == null)
				return 0;
			return axTexturePlayer.GetAudioLanguageID((uint) index);
		}

		#endregion

		#region DVD Audio Menu Support
		public int CurrenAudioLanguageIndex
		{
			get
			{
				int nIndex = 0;
				try
				{
					nIndex = axTexturePlayer.Audio;
				}
				catch (System.Exception)
				{

				}
				return nIndex;
			}
			set
			{
				try
				{
					axTexturePlayer.Audio = value;
				}
				catch
				{
				}
				finally
				{
					ShowAudioInfo();
				}
			}
		}

		/// <summary>
		/// Builds text as language, channel layout and format, e.g. a language name + " [5.1]" + "
		/// - " + the localized format name. An unknown channel count or format adds nothing,
		/// because concatenating null yields "".
		/// </summary>
		public void ShowAudioInfo()
		{
			BelleNex.DVDAudioAttributes info = CurrentAudioAttributes();

			int nValue = info.Language;
			string strAudioInfo = GetLanguageName(nValue);
			string strChannel = GetChannel(info.bNumberOfChannels);
			string strFormat = null;
			strAudioInfo += strChannel;

			switch (info.format)
			{
				case BelleNex.DVD_AUDIOFORMAT.DVD_AUDIOFORMAT_AC3:
					strFormat = " - " + ResourceManager.theResourceManager.GetString(this.Assembly, "title.Dolby");
					break;
				case BelleNex.DVD_AUDIOFORMAT.DVD_AUDIOFORMAT_DTS:
					strFormat = " - " + ResourceManager.theResourceManager.GetString(this.Assembly, "title.DTS");
					break;
				case BelleNex.DVD_AUDIOFORMAT.DVD_AUDIOFORMAT_MPEG1:
					strFormat = " - " + ResourceManager.theResourceManager.GetString(this.Assembly, "title.Mpeg1Audio");
					break;
				case BelleNex.DVD_AUDIOFORMAT.DVD_AUDIOFORMAT_MPEG2:
					strFormat = " - " + ResourceManager.theResourceManager.GetString(this.Assembly, "title.Mpeg2Audio");
					break;
				case BelleNex.DVD_AUDIOFORMAT.DVD_AUDIOFORMAT_LPCM:
					strFormat = " - " + ResourceManager.theResourceManager.GetString(this.Assembly, "title.LPCM");
					break;
			}
			strAudioInfo += strFormat;

			if (strAudioInfo != null)
			{
				string strAudio = ResourceManager.theResourceManager.GetString(this.Assembly, "Audio") +
					" : ";
				ShowOverlay(strAudio + strAudioInfo);
			}

		}


		public int AudioLanguage
		{
			get
			{
				return axTexturePlayer.AudioLanguage;
			}
			set
			{
				axTexturePlayer.AudioLanguage = value;
			}
		}

		#endregion

		#region DVD Angle Menu Support
		void ShowAngleInfo()
		{
			string strAngle = ResourceManager.theResourceManager.GetString(this.Assembly, "Angle") +
				" : ";
			string strIndex = strAngle + this.CurrentAngle().ToString();
		}
		public int CurrentAngleIndex
		{
			get
			{
				int nIndex = 0;
				try
				{
					nIndex = axTexturePlayer.Angle;
				}
				catch
				{
				}
				return nIndex;
			}
			set
			{
				try
				{
					axTexturePlayer.Angle = value;
				}
				catch
				{
				}
				finally
				{
					ShowAngleInfo();
				}
			}
		}


		#endregion

		#region Language Name and channel name
		/// <summary>
		/// -1 (no selection) gives null and 0 gives the localized unknown text. Otherwise the Win32
		/// locale name is read in two calls: the first, with a null buffer and size 0, returns the
		/// needed length; the second fills a buffer of that length, and the text is cut at its
		/// first NUL. If the second call fails, null is returned.
		/// </summary>
		public static string GetLanguageName(int LangID)
		{
			if (LangID == -1)
				return null;
			if (LangID == 0)
				return ResourceManager.theResourceManager.GetString(0, "string.Unknown");

			int size = GetLocaleInfo(LangID, LOCALE_SLANGUAGE, null, 0);

			String sb = new string(' ', size);
			int ret = GetLocaleInfo(LangID, LOCALE_SLANGUAGE, sb, size);

			if (ret != 0)
			{
				int index = sb.IndexOf('\0');
				if (index != -1)
				{
					sb = sb.Substring(0, index);
				}


				return sb;
			}

			return null;
		}

		/// <summary>
		/// Maps channel counts 2, 6 and 8 to labels; any other count yields null, which adds
		/// nothing to the text.
		/// </summary>
		private string GetChannel(int channel)
		{
			string strChannel = null;
			switch (channel)
			{
				case 2:
					strChannel = " [2]";
					break;
				case 6:
					strChannel = " [5.1]";
					break;
				case 8:
					strChannel = " [7.1]";
					break;
			}
			return strChannel;
		}
		#endregion
		// the OSD's chapter stops after minimising (XP): for chroma key
		// call this function to set chroma key
		void InitOverlay()
		{
			try
			{
				BelleNex.IOverlayBitmap overlayBitmap = axTexturePlayer as BelleNex.IOverlayBitmap;
				overlayBitmap.ColorKey = overlayBitmap.ColorKey;
			}
			catch
			{
			}
		}
		/// <summary>
		/// Draws the text on a bitmap filled with the overlay's color key, as wide as the video's
		/// native width (capped at the window width minus 10) and 50 pixels high. It hands the
		/// bitmap to the player at (0, 20) and shows it. Nothing is shown when the OSD setting is
		/// off, or in GDI+ compatibility mode while State is 1.
		/// </summary>
		public void ShowOverlay(string s)
		{
			try
			{
				if (!SettingArgu.DVDSetting_General_ShowOSD)
					return;
				if (D3DApp.theApp.ForceCompatibilityMode == (int)DMXPlayerCompatibilityMode.GDIPLUSIMAGE
					&& this.State == 1)
					return;
				BelleNex.IOverlayBitmap overlayBitmap =
					axTexturePlayer as BelleNex.IOverlayBitmap;

				int videoHeight = 0;
				int videoWidth = 300;
				axTexturePlayer.GetVideoNativeSize(out videoWidth, out videoHeight);
				if (videoWidth > D3DApp.theApp.Width)
					videoWidth = D3DApp.theApp.Width - 10;
				Rectangle r = new Rectangle(0, 0, videoWidth, 50);
				System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(r.Width, r.Height);
				Graphics g = Graphics.FromImage(bitmap);
				UInt32 colorKey = overlayBitmap.ColorKey;
				// Swaps the low and high color bytes of the key and adds full alpha to make an
				// ARGB fill color, e.g. key 0x00FF0010 gives 0xFF1000FF.
				UInt32 dColor = colorKey & 0xff00; // G
				dColor += (colorKey & 0xff0000) >> 16; // R
				dColor += (colorKey & 0xff) << 16; //B
				dColor += 0xff000000; // alpha
				Color constColor = Color.FromArgb((int)dColor);
				g.Clear(constColor);

				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
				SolidBrush brush = new SolidBrush(Color.FromArgb((int)overlayBitmap.ColorKey));
				using (Font font = new Font("Arial", 18, FontStyle.Regular, GraphicsUnit.Pixel))
				{
					StringFormat stringFormat = new StringFormat();
					stringFormat.Alignment = StringAlignment.Near;
					stringFormat.LineAlignment = StringAlignment.Near;

					g.DrawString(s, font, brush, 0, 0, stringFormat);
				}

				overlayBitmap.SetBitmap(bitmap.GetHbitmap().ToInt32());


				overlayBitmap.SetPosition(0, 20);
				overlayBitmap.Display = true;
				brush.Dispose();
				bitmap.Dispose();
				g.Dispose();
			}
			catch
			{

			}
			finally
			{
				// The hide timer is started in finally, so it runs even when drawing failed or the
				// method returned early.
				m_nOverlayTimer.Enabled = true;
			}
		}

		/// <summary>
		/// Turns the timer off so it fires once per ShowOverlay, then hides the overlay; errors,
		/// such as a player that has been released, are swallowed.
		/// </summary>
		private void m_nOverlayTimer_Tick(object sender, System.EventArgs e)
		{
			try
			{
				m_nOverlayTimer.Enabled = false;
				BelleNex.IOverlayBitmap overlayBitmap =
					axTexturePlayer as BelleNex.IOverlayBitmap;

				overlayBitmap.Display = false;
			}
			catch
			{
			}
		}
	}
}
