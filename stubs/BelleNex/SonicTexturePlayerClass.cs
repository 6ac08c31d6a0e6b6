// Stand-in for the Sonic player engine's SonicTexturePlayer COM server (BelleNex.SonicTexturePlayerClass). It plays a "disc"
// plainly: Path names a disc folder or a media file (see Disc.cs); Play/Pause/Stop/FF/RR/PlayForwards/PlayBackwards/NextPGS/
// PrevPGS/PlayMovie/MediaPosition move state and position over time, and the events callers listen to (state, time, title,
// chapter, domain, rate, uops, bookmark_restart, error) are raised when those change, on the thread that made the player.
// Time and MediaPosition are in milliseconds; the uops (permissions) event follows each state change.
// SaveBookmark/GetBookmarks keep bookmarks in BookmarkFile. A DVD's menu is its list of titles without a picture (see Menu). A disc rated above ParentalLevel (Disc.Level) plays only when
// the user_action event (error 273) answers USER_ACTION_YES; a DVD out of the drive's region raises error 4 and does not play. No video is decoded: the frame is blank.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

namespace BelleNex
{
	public class SonicTexturePlayerClass : ISonicTexturePlayer, SonicTexturePlayer, ISonicTexturePlayerEvents_Event,
		IPlayerBuilder, IDashVRPlayer, IBDAVPlayer, IScreenControl, IOverlayBitmap
	{
		// HRESULT_FROM_WIN32(ERROR_FILE_NOT_FOUND): what the engine reports when the path holds nothing it can play
		public const int E_FILE_NOT_FOUND = unchecked((int)0x80070002);
		// DVD_ERROR_InvalidDiscRegion: the disc does not play in the drive's region (reported once a path)
		public const int E_INVALID_DISC_REGION = 4;
		bool regionReported;

		public event ISonicTexturePlayerEvents_event_BDAV_PlayItemStartEventHandler event_BDAV_PlayItemStart;
		public event ISonicTexturePlayerEvents_event_BDAV_PlayListStartEventHandler event_BDAV_PlayListStart;
		public event ISonicTexturePlayerEvents_event_CPRMErrorEventHandler event_CPRMError;
		public event ISonicTexturePlayerEvents_event_RequestFrameBufferSizeEventHandler event_RequestFrameBufferSize;
		public event ISonicTexturePlayerEvents_event_EndActivationEventHandler event_EndActivation;
		public event ISonicTexturePlayerEvents_event_BeginActivationEventHandler event_BeginActivation;
		public event ISonicTexturePlayerEvents_event_SellarelErrorEventHandler event_SellarelError;
		public event ISonicTexturePlayerEvents_event_StopPresentingEventHandler event_StopPresenting;
		public event ISonicTexturePlayerEvents_event_StartPresentingEventHandler event_StartPresenting;
		public event ISonicTexturePlayerEvents_event_drm_doneEventHandler event_drm_done;
		public event ISonicTexturePlayerEvents_event_drm_individualizeEventHandler event_drm_individualize;
		public event ISonicTexturePlayerEvents_event_drm_acquire_licenseEventHandler event_drm_acquire_license;
		public event ISonicTexturePlayerEvents_event_drm_startEventHandler event_drm_start;
		public event ISonicTexturePlayerEvents_event_render_mode_determinedEventHandler event_render_mode_determined;
		public event ISonicTexturePlayerEvents_event_bookmark_restartEventHandler event_bookmark_restart;
		public event ISonicTexturePlayerEvents_event_bookmark_titleEventHandler event_bookmark_title;
		public event ISonicTexturePlayerEvents_event_rateEventHandler event_rate;
		public event ISonicTexturePlayerEvents_event_slide_changedEventHandler event_slide_changed;
		public event ISonicTexturePlayerEvents_event_keyEventHandler event_key;
		public event ISonicTexturePlayerEvents_event_domainEventHandler event_domain;
		public event ISonicTexturePlayerEvents_event_uopsEventHandler event_uops;
		public event ISonicTexturePlayerEvents_event_timeEventHandler event_time;
		public event ISonicTexturePlayerEvents_event_chapterEventHandler event_chapter;
		public event ISonicTexturePlayerEvents_event_titleEventHandler event_title;
		public event ISonicTexturePlayerEvents_event_warningEventHandler event_warning;
		public event ISonicTexturePlayerEvents_event_user_actionEventHandler event_user_action;
		public event ISonicTexturePlayerEvents_event_errorEventHandler event_error;
		public event ISonicTexturePlayerEvents_event_stateEventHandler event_state;
		public event ISonicTexturePlayerEvents_event_HandleDeviceChangeEventHandler event_HandleDeviceChange;
		public event ISonicTexturePlayerEvents_event_PresentImageEventHandler event_PresentImage;
		public event ISonicTexturePlayerEvents_event_GetMonitorInfoEventHandler event_GetMonitorInfo;
		public event ISonicTexturePlayerEvents_event_InitializeEventHandler event_Initialize;

		string path;
		Disc disc;
		int title, chapter;                  // current title and chapter (0-based)
		double position;                     // seconds into the current title at the time 'since' was read
		double speed;                        // 1 = play, 0 = paused or stopped
		readonly Stopwatch since = new Stopwatch();
		GRAPH_STATE state = GRAPH_STATE.Uninitialized;
		PLAY_RATE rate = PLAY_RATE.RateStop;
		int lastSecond = -1;
		bool inMenu, menuShown;              // in the DVD's title menu; the menu was shown (its titles end back in it)
		Timer timer;
		readonly SynchronizationContext context = SynchronizationContext.Current;
		readonly object sync = new object(), step = new object();
		uint volume = 100;
		int audio, subpicture;
		BookmarksClass bookmarks;
		internal string BookmarkFilePath;

		// ---- disc and position ----

		public string Path
		{
			get { return path; }
			set { Stop(); path = value; disc = null; bookmarks = null; parentalAllowed = regionReported = false; }
		}

		public DISC_TYPE DiskType(string szPath) { return Disc.TypeOf(szPath); }

		internal int TitleCount { get { return disc == null ? 0 : disc.Titles.Count; } }
		internal int CurrentTitleIndex { get { return title; } }
		internal DiscTitle TitleAt(int i) { return disc.Titles[i]; }
		DiscTitle Current { get { return disc == null || disc.Titles.Count == 0 ? null : disc.Titles[title]; } }

		double Now
		{
			get { lock (sync) return position + speed * since.Elapsed.TotalSeconds; }
		}

		void SetPosition(double seconds)
		{
			lock (sync) { position = seconds; since.Restart(); }
		}

		void SetSpeed(double s, PLAY_RATE r, GRAPH_STATE st)
		{
			lock (sync) { position = Now; speed = s; since.Restart(); }
			if (rate != r) { rate = r; Raise(() => { if (event_rate != null) event_rate(r); }); }
			SetState(st);
			if (s != 0 && timer == null) timer = new Timer(Tick, null, 0, 200);
		}

		void SetState(GRAPH_STATE st)
		{
			if (state == st) return;
			state = st;
			Raise(() => { if (event_state != null) event_state(st); });
			int uops = Uops(st);
			Raise(() => { if (event_uops != null) event_uops(uops); });
		}

		// the user operations each state prohibits: play (resume) while playing, pause while paused or stopped
		const int UOP_PLAY_DISABLE = 0x00010000, UOP_PAUSE_DISABLE = 0x00080000;
		static int Uops(GRAPH_STATE st)
		{
			switch (st)
			{
				case GRAPH_STATE.Playing: return UOP_PLAY_DISABLE;
				case GRAPH_STATE.Graph_Paused: case GRAPH_STATE.Graph_Stopped1: case GRAPH_STATE.Playback_Complete: return UOP_PAUSE_DISABLE;
				default: return 0;
			}
		}

		// events reach the listeners in the order raised: each post runs the oldest one waiting, as Mono's WinForms queue
		// can reorder posts when it grows (a full ring of 10 copied as it lies)
		readonly Queue<Action> raised = new Queue<Action>();
		void Raise(Action a)
		{
			if (context == null) { a(); return; }
			lock (raised) raised.Enqueue(a);
			context.Post(o => { Action next; lock (raised) next = raised.Dequeue(); next(); }, null);
		}

		// Opens the disc; false (and the error event) when the path holds nothing to play.
		bool Open()
		{
			if (disc != null) return disc.Titles.Count > 0 && !ParentalBlocks();
			disc = Disc.Open(path);
			title = chapter = 0;
			inMenu = menuShown = false;
			SetPosition(0);
			lastSecond = -1;
			if (disc.Titles.Count == 0)
			{
				Raise(() => { if (event_error != null) event_error(E_FILE_NOT_FOUND); });
				return false;
			}
			if (disc.Type == DISC_TYPE.DVD_Disc && Disc.OutOfRegion(path))
			{
				disc = null;
				if (!regionReported) Raise(() => { if (event_error != null) event_error(E_INVALID_DISC_REGION); });
				regionReported = true;
				return false;
			}
			if (ParentalBlocks()) { disc = null; return false; }
			Raise(() => { if (event_domain != null) event_domain((int)SMP_DVD_DOMAIN.DVD_DOMAIN_FIRSTPLAY); });
			Raise(() => { if (event_uops != null) event_uops(0); });   // a disc folder prohibits no user operation
			BookmarkClass resume = ResumeMark();
			if (resume != null && disc.Type != DISC_TYPE.BDAV_Disc)	// a BDAV directory resumes through IsResumeValid/Resume
			{
				USER_ACTION action = USER_ACTION.USER_ACTION_NO;
				if (event_bookmark_restart != null) event_bookmark_restart(out action);
				if (action == USER_ACTION.BOOKMARK_RESTORE) { title = resume.Title; SetPosition(resume.Seconds); }
				else if (action == USER_ACTION.BOOKMARK_CLEAR) ClearBookmark();
			}
			Raise(() => { if (event_domain != null) event_domain((int)SMP_DVD_DOMAIN.DVD_DOMAIN_TITLE); });
			Announce(true);
			return true;
		}

		// Raises title/chapter/time for where the player now is.
		void Announce(bool titleChanged)
		{
			DiscTitle t = Current;
			if (t == null) return;
			double now = Math.Max(0, Math.Min(Now, t.Length));
			int c = 0;
			while (c + 1 < t.Chapters.Count && now >= t.Chapters[c + 1].Start) c++;
			int ti = title + 1, ci = c + 1;
			if (titleChanged) Raise(() => { if (event_title != null) event_title(ti); });
			if (titleChanged || c != chapter) { chapter = c; Raise(() => { if (event_chapter != null) event_chapter(ci); }); }
			int second = (int)now;
			if (second != lastSecond)
			{
				lastSecond = second;
				long total = (long)(t.Length * 1000);   // milliseconds, as the callers read the time
				Raise(() => { if (event_time != null) event_time(second * 1000L, total); });
			}
		}

		void Tick(object o)
		{
			lock (step) Step();
		}

		// moves to the next title or ends the disc when the position passes the end of the title
		void Step()
		{
			DiscTitle t = Current;
			if (t == null || speed == 0) return;
			double now = Now;
			if (now >= t.Length)
			{
				if (menuShown && disc.Type == DISC_TYPE.DVD_Disc) { EnterMenu(); return; }
				if (title + 1 < disc.Titles.Count) { title++; SetPosition(0); Announce(true); return; }
				SetPosition(t.Length);
				Announce(false);
				SetSpeed(0, PLAY_RATE.RateStop, GRAPH_STATE.Playback_Complete);
				return;
			}
			if (now < 0)
			{
				SetPosition(0);
				SetSpeed(1, PLAY_RATE.RatePlay, GRAPH_STATE.Playing);
			}
			Announce(false);
		}

		internal void JumpTo(int titleIndex, double seconds)
		{
			lock (step) Jump(titleIndex, seconds);
		}

		void Jump(int titleIndex, double seconds)
		{
			if (!Open()) return;
			if (inMenu) { LeaveMenu(); SetSpeed(1, PLAY_RATE.RatePlay, GRAPH_STATE.Playing); }   // a title chosen from the menu plays
			bool changed = titleIndex != title;
			title = Math.Max(0, Math.Min(titleIndex, disc.Titles.Count - 1));
			SetPosition(Math.Max(0, Math.Min(seconds, Current.Length)));
			lastSecond = -1;
			Announce(changed);
		}

		// ---- transport ----

		// the texture player renders into the caller's Direct3D texture (renderless)
		public void Init()
		{
			Raise(() => { if (event_render_mode_determined != null) event_render_mode_determined(RENDER_MODE.RenderLess); });
			Open();
		}

		public void Play()
		{
			if (!Open()) return;
			LeaveMenu();                         // the menu's first button: its first title
			if (Now >= Current.Length && title + 1 >= disc.Titles.Count) { title = 0; SetPosition(0); }
			SetSpeed(1, PLAY_RATE.RatePlay, GRAPH_STATE.Playing);
		}

		public void Pause()
		{
			if (state == GRAPH_STATE.Graph_Paused) { Play(); return; }
			if (disc != null) SetSpeed(0, PLAY_RATE.RatePause, GRAPH_STATE.Graph_Paused);
		}

		public void Resume() { Play(); }

		// a disc stopped keeps where it stopped as its resume point (Open offers it through bookmark_restart), one played to its
		// end none; stopped, it stands at its start
		public void Stop()
		{
			if (disc == null) return;
			if (state == GRAPH_STATE.Playback_Complete) ClearBookmark(); else SaveBookmark();
			SetSpeed(0, PLAY_RATE.RateStop, GRAPH_STATE.Graph_Stopped1);
			title = 0;
			inMenu = false;
			SetPosition(0);
			lastSecond = -1;
			if (timer != null) { timer.Dispose(); timer = null; }
		}

		public void FF()
		{
			PLAY_RATE r = rate == PLAY_RATE.RateFF1 ? PLAY_RATE.RateFF2 : rate == PLAY_RATE.RateFF2 || rate == PLAY_RATE.RateFF3 ? PLAY_RATE.RateFF3 : PLAY_RATE.RateFF1;
			if (Open()) SetSpeed(Speed(r), r, GRAPH_STATE.ScanningFF);
		}

		public void RR()
		{
			PLAY_RATE r = rate == PLAY_RATE.RateRewind1 ? PLAY_RATE.RateRewind2 : rate == PLAY_RATE.RateRewind2 || rate == PLAY_RATE.RateRewind3 ? PLAY_RATE.RateRewind3 : PLAY_RATE.RateRewind1;
			if (Open()) SetSpeed(Speed(r), r, GRAPH_STATE.ScanningRR);
		}

		static double Speed(PLAY_RATE r)
		{
			switch (r)
			{
				case PLAY_RATE.RateFF1: return 2; case PLAY_RATE.RateFF2: return 4; case PLAY_RATE.RateFF3: return 8;
				case PLAY_RATE.RateRewind1: return -2; case PLAY_RATE.RateRewind2: return -4; case PLAY_RATE.RateRewind3: return -8;
				case PLAY_RATE.RateSlowMotion1: return 0.5; case PLAY_RATE.RateSlowMotion2: return 0.25; case PLAY_RATE.RateSlowMotion3: return 0.125;
				default: return 1;
			}
		}

		// rewind speeds are negative, from the fastest
		public double[] GetSpeeds() { return new double[] { -8, -4, -2, 0.125, 0.25, 0.5, 1, 2, 4, 8 }; }

		public void PlayForwards(double pVal)
		{
			PLAY_RATE r = pVal >= 8 ? PLAY_RATE.RateFF3 : pVal >= 4 ? PLAY_RATE.RateFF2 : pVal > 1 ? PLAY_RATE.RateFF1 : pVal == 1 ? PLAY_RATE.RatePlay
				: pVal >= 0.5 ? PLAY_RATE.RateSlowMotion1 : pVal >= 0.25 ? PLAY_RATE.RateSlowMotion2 : PLAY_RATE.RateSlowMotion3;
			if (Open()) SetSpeed(pVal, r, pVal > 1 ? GRAPH_STATE.ScanningFF : GRAPH_STATE.Playing);
		}

		public void PlayBackwards(double pVal)
		{
			PLAY_RATE r = pVal >= 8 ? PLAY_RATE.RateRewind3 : pVal >= 4 ? PLAY_RATE.RateRewind2 : PLAY_RATE.RateRewind1;
			if (Open()) SetSpeed(-pVal, r, GRAPH_STATE.ScanningRR);
		}

		public void NextPGS()
		{
			if (!Open()) return;
			if (chapter + 1 < Current.Chapters.Count) { SetState(GRAPH_STATE.ScanningNext); JumpTo(title, Current.Chapters[chapter + 1].Start); }
			else if (title + 1 < disc.Titles.Count) { SetState(GRAPH_STATE.ScanningNext); JumpTo(title + 1, 0); }
			else return;
			SetState(speed == 0 ? GRAPH_STATE.Graph_Paused : GRAPH_STATE.Playing);
		}

		public void PrevPGS()
		{
			if (!Open()) return;
			SetState(GRAPH_STATE.ScanningPrev);
			if (chapter > 0) JumpTo(title, Current.Chapters[chapter - 1].Start);
			else if (title > 0) JumpTo(title - 1, TitleAt(title - 1).Chapters[TitleAt(title - 1).Chapters.Count - 1].Start);
			else JumpTo(0, 0);
			SetState(speed == 0 ? GRAPH_STATE.Graph_Paused : GRAPH_STATE.Playing);
		}

		public void PlayMovie(ushort usTitle, ushort usChapter)
		{
			if (!Open() || usTitle < 1 || usTitle > disc.Titles.Count) return;
			DiscTitle t = TitleAt(usTitle - 1);
			JumpTo(usTitle - 1, usChapter >= 1 && usChapter <= t.Chapters.Count ? t.Chapters[usChapter - 1].Start : 0);
			Play();
		}

		public void RepeatChapter() { if (Open()) JumpTo(title, Current.Chapters[chapter].Start); }

		// The menu of a disc folder is its list of titles, with no picture: the disc waits in it at its first title until a title
		// is chosen (Play: the first; a jump: where it goes). Once shown, the disc comes back to it at the end of each title.
		public void Menu(int MenuID)
		{
			if (!Open()) return;
			menuShown = true;
			EnterMenu();
		}

		void EnterMenu()
		{
			inMenu = false;
			Raise(() => { if (event_domain != null) event_domain((int)SMP_DVD_DOMAIN.DVD_DOMAIN_VIDEOMANAGERMENU); });
			JumpTo(0, 0);
			inMenu = true;
			SetSpeed(0, PLAY_RATE.RatePause, GRAPH_STATE.Graph_Paused);
		}

		void LeaveMenu()
		{
			if (!inMenu) return;
			inMenu = false;
			Raise(() => { if (event_domain != null) event_domain((int)SMP_DVD_DOMAIN.DVD_DOMAIN_TITLE); });
		}

		// milliseconds into the title (the unit of the time event)
		public int MediaPosition
		{
			get { return (int)Math.Max(0, Now * 1000); }
			set { JumpTo(title, value / 1000.0); }
		}

		public int Duration { get { DiscTitle t = Open() ? Current : null; return t == null ? 0 : (int)t.Length; } }
		public int Title { get { return title + 1; } }
		public int Chapter { get { return chapter + 1; } }
		public string TitleName { get { DiscTitle t = Current; return t == null ? "" : t.Name; } }
		public string Rating { get { return ""; } }

		public void Eject(string szDrive) { Stop(); disc = null; }

		// ---- bookmarks ----

		public string BookmarkFile { set { BookmarkFilePath = value; bookmarks = null; } }

		internal BookmarkClass Here(string name)
		{
			Open();
			return new BookmarkClass { Player = this, Disc = path, Name = name, Title = title, Chapter = chapter, Seconds = Now };
		}

		internal BookmarkClass ResumeMark()
		{
			return BookmarksClass.All(this).Find(b => b.Disc == path && b.Name == BookmarksClass.Resume);
		}

		public void SaveBookmark()
		{
			if (disc == null || disc.Titles.Count == 0) return;
			var all = BookmarksClass.All(this);
			all.RemoveAll(b => b.Disc == path && b.Name == BookmarksClass.Resume);
			all.Add(Here(BookmarksClass.Resume));
			BookmarksClass.Write(this, all);
		}

		public void RestoreBookmark()
		{
			BookmarkClass b = ResumeMark();
			if (b != null) JumpTo(b.Title, b.Seconds);
		}

		public void ClearBookmark()
		{
			var all = BookmarksClass.All(this);
			if (all.RemoveAll(b => b.Disc == path && b.Name == BookmarksClass.Resume) > 0) BookmarksClass.Write(this, all);
		}

		public Bookmarks GetBookmarks() { return bookmarks ?? (bookmarks = new BookmarksClass(this)); }

		// ---- audio, sub-pictures, angles: one of each stream a plain stream file holds ----

		public int Angle { get { return 0; } set { } }
		public int TotalNumAngle { get { return 1; } }
		public void NextAngle() { }
		public int Audio { get { return audio; } set { audio = value; } }
		public int AudioLanguage { get { return audio; } set { audio = value; } }
		public int TotalNumAudio { get { return 1; } }
		public void NextAudio() { audio = (audio + 1) % TotalNumAudio; }
		public int GetAudioLanguageID(uint newVal) { return 0; }
		public bool GetAudioState(uint newVal) { return newVal < TotalNumAudio; }
		public DVDAudioAttributes CurrentAudioAttributes { get { return new DVDAudioAttributes { bNumberOfChannels = 2, format = DVD_AUDIOFORMAT.DVD_AUDIOFORMAT_MPEG1 }; } }
		public uint CurrentVCDAudioChannel { get; set; } = (uint)VCD_AUDIO_CHANNEL.VCD_BOTH_CHANNEL;
		public int SubPictures { get { return subpicture; } set { subpicture = value; } }
		public int SubpictureLanguage { get { return subpicture; } set { subpicture = value; } }
		public bool SubpictureState { get; set; }
		public int TotalNumSubpicture { get { return 0; } }
		public void NextSubpicture() { }
		public int GetSubpictureLanguageID(uint newVal) { return 0; }
		public bool GetSubpictureState(uint newVal) { return false; }
		public bool ClosedCaption { set { } }

		public uint Volume { get { return volume; } set { volume = Math.Min(value, 100); } }
		public bool IsMute { get; set; }
		public void Mute() { IsMute = !IsMute; }
		public void VolumeUp() { Volume = volume + 10; }
		public void VolumeDown() { Volume = volume < 10 ? 0 : volume - 10; }

		// audio decoder settings are kept; the stand-in renders no sound
		public bool DolbyDigitalExActive { get; set; }
		public bool DolbyPL2Active { get; set; }
		public bool DolbyPLActive { get; set; }
		public AUDIO_DECODER_DVS_MODE DolbyVirtualSpeakerActive { get; set; }
		public bool DTS9624Active { get; set; }
		public bool DTSESActive { get; set; }
		public void SelectAudioOutput(SMP_AUDIO_OUTPUT pVal) { }
		public void DisableAudioSwitching(bool pVal) { }
		public void SelectHeadphoneType(SMP_HEADPHONE_TYPE pVal) { }
		public void SelectRoomModeling(SMP_ROOM_MODELING pVal) { }
		public void SelectEnvironment(SMP_AUDIO_ENVIRONMENT pVal) { }
		public void SelectLFE(SMP_AUDIO_LFE pVal) { }
		public void SelectSPDIF(SMP_AUDIO_SPDIF pVal) { }
		// the highest parental level (1..8) the user may watch without the password; 0: no limit
		int parentalLevel;
		bool parentalAllowed;
		public int ParentalLevel { set { parentalLevel = value; parentalAllowed = false; } }

		// error 273 (the engine's "parental level too low"): the disc plays only if the handler answers yes
		public const int E_PARENTAL_LEVEL = 273;

		bool ParentalBlocks()
		{
			if (parentalAllowed || parentalLevel <= 0 || disc.Level <= parentalLevel) return false;
			USER_ACTION action = USER_ACTION.USER_ACTION_SELECT_NONE;
			if (event_user_action != null) event_user_action(E_PARENTAL_LEVEL, ref action);
			parentalAllowed = action == USER_ACTION.USER_ACTION_SELECT_YES;
			return !parentalAllowed;
		}
		public bool KeyboardSupport { set { } }
		public bool MouseSupport { set { } }
		public uint Monitor { set { } }
		// the renderer takes the five picture adjustments (the values given are kept; nothing is drawn, so they change no frame)
		public PICTURE_CONTROL PictureControl { get; set; } = new PICTURE_CONTROL { Flags = (int)(PICTURE_CONTROL_FLAG.eContrast | PICTURE_CONTROL_FLAG.eBrightness
			| PICTURE_CONTROL_FLAG.eHue | PICTURE_CONTROL_FLAG.eSaturation | PICTURE_CONTROL_FLAG.eGamma) };

		// IPlayerBuilder: the one audio renderer of the machine (analogue: no S/PDIF pass-through); the decoder decodes to PCM and
		// down-mixes to each speaker layout or headphones
		const int PcmOutputs = (int)(SMP_AUDIO_OUTPUT.TWO_CHANNEL_STEREO | SMP_AUDIO_OUTPUT.TWO_CHANNEL_SUBWOOFER | SMP_AUDIO_OUTPUT.FOUR_SPEAKER
			| SMP_AUDIO_OUTPUT.FOUR_SPEAKER_SUBWOOFER | SMP_AUDIO_OUTPUT.SIX_SPEAKER | SMP_AUDIO_OUTPUT.EIGHT_SPEAKER | SMP_AUDIO_OUTPUT.HEADPHONES);
		public string GetAudioRenderName(int index) { return "Default DirectSound Device"; }
		public int GetAudioCapabilities(SMP_AUDIO_DECODER_CAPABILITY capability)
		{
			return capability == SMP_AUDIO_DECODER_CAPABILITY.CAPABILITY_OUTPUT || capability == SMP_AUDIO_DECODER_CAPABILITY.CAPABILITY_VALID_OUTPUT ? PcmOutputs : (int)SMP_AUDIO_OUTPUT.TWO_CHANNEL_STEREO;
		}
		public int GetDecodeFormatOutput(SMP_AUDIO_DECODER_FORMAT audioFormat) { return (int)SMP_AUDIO_OUTPUT.TWO_CHANNEL_STEREO; }
		public int AvailableAudioRender { get { return 1; } }
		public int AudioRender { set { } }
		public bool UseDXVA { set { } }

		// ---- video surface: no frame is decoded, the rectangles are kept ----

		tagRECT videoRect;
		public void SetDirect3DProp(int lp3DDevice) { }
		public void ChangeDirect3DProp(int lp3DDevice) { }
		public void ReleaseDirect3DProp() { }
		public void ReConnectVideo(bool isPrimaryMonitor) { }
		public void SetCompatiblityMode(COMPATIBILITY_MODE_TYPE compatibilityType) { }
		public void Window(uint hParent, tagRECT rDst) { videoRect = rDst; }
		public void SetVideoRect(tagRECT lpRect) { videoRect = lpRect; }
		public tagRECT GetVideoRect() { return videoRect; }
		public tagRECT OutputRect { set { videoRect = value; } }
		public SMP_AspectRatio AspectRatio { get; set; }
		public SMP_AspectRatioType AspectRatioType { get; set; }
		public SMP_Size size { get; set; }
		public SMP_Alignment Alignment { get; set; }
		public void GetVideoNativeSize(out int width, out int height) { width = videoRect.right - videoRect.left; height = videoRect.bottom - videoRect.top; }
		public void OverlaySurface(uint lpSurface, uint dwColorKey, RECTF rSrc, float fDiffuse) { }
		public void RemoveOverlay() { }
		public void SetBitmap(int hBitmap) { }
		public void SetPosition(int nTop, int nLeft) { }
		public uint ColorKey { get; set; }
		public bool Display { set { } }

		// ---- menu navigation: a disc folder has no menu buttons ----

		public void Up() { }
		public void Down() { }
		public void left() { }
		public void right() { }
		public void Enter() { }
		public void SelectButton(uint button) { }
		public void ActivateButton() { }
		public void SelectAndActivateButton(uint button) { }

		// ---- BDAV and DVD-VR ----

		public BDAVDirectory SelectDirectory(uint index) { Open(); return new BDAVDirectoryClass(this); }
		public BDAVPlaybackStat CurrentStat { get { throw new NotSupportedException(); } }
		public DashVRProgram GetProgram(uint index) { throw new NotSupportedException(); }
		public DashVRPlayList GetPlayList(uint index) { throw new NotSupportedException(); }
		public uint DirectoryNumber { get { return (uint)(Open() && disc.Type == DISC_TYPE.BDAV_Disc ? 1 : 0); } }
		public int TotalPlaylist { get { return Open() ? disc.Titles.Count : 0; } }
		public int TotalProgram { get { return TotalPlaylist; } }
		// programs, play lists and their entry points are numbered from 1 (as the callers' lists number them)
		public int TotalEntryPointsInProgram(int inProgram) { return Open() && inProgram >= 1 && inProgram <= disc.Titles.Count ? TitleAt(inProgram - 1).Chapters.Count : 0; }
		public int TotalEntryPointsInPlaylist(int inPlaylist) { return TotalEntryPointsInProgram(inPlaylist); }
		public string GetVRProgramName(int inProgram) { return Open() ? TitleAt(inProgram - 1).Name : ""; }
		public string GetVRPlaylistName(int inPlaylist) { return GetVRProgramName(inPlaylist); }
		public void PlayProgram(int inProgram) { JumpTo(inProgram - 1, 0); Play(); }
		public void PlayEntryPointInProgram(int inProgram, int inEntryPoint) { JumpTo(inProgram - 1, TitleAt(inProgram - 1).Chapters[inEntryPoint - 1].Start); Play(); }
		public void PlayPlaylist(int inPlaylist) { PlayProgram(inPlaylist); }
		public void PlayEntryPointInPlaylist(int inPlaylist, int inEntryPoint) { PlayEntryPointInProgram(inPlaylist, inEntryPoint); }

		public int CaptureScreen(int fileType, int dataFormat) { throw new NotSupportedException(); }
	}
}
