// Stand-in for the Sonic player engine's slideshow player and slide COM objects (BelleNex.SlideshowPlayerClass, a Slide):
// it shows the added pictures one after another, each for its slide duration (or, fitted to the background audio, for an
// equal share of the audio's length), and raises state and slide_changed as it goes. Nothing is drawn: the frame is blank.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace BelleNex
{
	public class SlideClass : ISlide, Slide
	{
		internal string Path;
		public void SetDefault(string path) { Path = path; TransitionName = "NoTransition"; SlideDuration = 5; }
		public string TransitionName { get; set; }
		public double TransitionDuration { get; set; }
		public int SlideDuration { get; set; }
		public uint BackColor { get; set; }
	}

	public class SlideshowPlayerClass : ISlideshowPlayer, SlideshowPlayer, ISonicTexturePlayerEvents_Event
	{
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

		readonly List<Slide> slides = new List<Slide>();
		readonly SynchronizationContext context = SynchronizationContext.Current;
		int current;
		bool playing;
		Timer timer;

		public void AddSlide(Slide pSlide) { slides.Add(pSlide); }
		public void RemoveSlide(string szPath) { slides.RemoveAll(s => s is SlideClass && ((SlideClass)s).Path == szPath); }
		public void RemoveAll() { Stop(); slides.Clear(); }
		public int GetCount() { return slides.Count; }

		public string BkgrnAudio { get; set; }
		public bool CanFitSlidesToAudio { get { return BkgrnAudio != null && File.Exists(Disc.Local(BkgrnAudio)) && slides.Count > 0; } }
		public bool FitSlidesToAudio { get; set; }

		double Seconds(Slide s)
		{
			if (FitSlidesToAudio && CanFitSlidesToAudio) return Disc.StreamSeconds(Disc.Local(BkgrnAudio)) / slides.Count;
			return Math.Max(1, s.SlideDuration) + Math.Max(0, s.TransitionDuration);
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

		void State(GRAPH_STATE st) { Raise(() => { if (event_state != null) event_state(st); }); }

		void Show(int index)
		{
			current = index;
			int num = index, total = slides.Count;	// numbered from 0: SlidePlayer shows (num + 1) / total and seeks to count * progress - 1
			string caption = slides[index] is SlideClass ? System.IO.Path.GetFileNameWithoutExtension(((SlideClass)slides[index]).Path) : "";
			Raise(() => { if (event_slide_changed != null) event_slide_changed(caption, num, total); });
			if (timer != null) timer.Dispose();
			timer = playing ? new Timer(o => Advance(), null, (int)(Seconds(slides[index]) * 1000), Timeout.Infinite) : null;
		}

		void Advance()
		{
			if (!playing) return;
			if (current + 1 < slides.Count) { Show(current + 1); return; }
			playing = false;
			State(GRAPH_STATE.STATE_DEACTIVATED);
		}

		public void Play()
		{
			if (slides.Count == 0) return;
			playing = true;
			State(GRAPH_STATE.STATE_ACTIVATED);
			Show(current < slides.Count ? current : 0);
		}

		public void Pause()
		{
			if (!playing) { Play(); return; }
			playing = false;
			if (timer != null) { timer.Dispose(); timer = null; }
			State(GRAPH_STATE.STAET_PLAY_PAUSE);
		}

		public void Stop()
		{
			bool was = playing || timer != null;
			playing = false;
			if (timer != null) { timer.Dispose(); timer = null; }
			current = 0;
			if (was) State(GRAPH_STATE.STATE_STOP_PRESSED);
		}

		public void Next() { if (current + 1 < slides.Count) Show(current + 1); }
		public void Prev() { if (current > 0) Show(current - 1); }
		public void SeekToSlide(int inSlide) { if (inSlide >= 0 && inSlide < slides.Count) Show(inSlide); }
		public void right() { Next(); }
		public void left() { Prev(); }
		public void Up() { }
		public void Down() { }
		public void Enter() { Pause(); }

		public void Window(uint hParent, tagRECT rDst) { }
		public void SetVideoRect(tagRECT lpRect) { }
		public void OverlaySurface(uint lpSurface, uint dwColorKey, RECTF rSrc, float fDiffuse) { }
		public void RemoveOverlay() { }
		public void SetDirect3DProp(int lp3DDevice) { }
		public void ChangeDirect3DProp(int lp3DDevice) { }
	}

	// Stand-in for the InterActual player COM object (BelleNex.IAPlayerClass): it keeps the window it is given.
	public class IAPlayerClass : IIAPlayerExt, IAPlayer
	{
		public int IAParentWindow { set { ParentWindow = value; } }
		internal int ParentWindow;
		public void SetCompatiblityMode(COMPATIBILITY_MODE_TYPE compatibilityType) { }
	}
}
