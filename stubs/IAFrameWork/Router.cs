// Stand-in for the InterActual router (IITXRouter COM object): the one player of the process that InterActual content and
// the host both drive. It plays over the Sonic player engine stand-in (BelleNex.SonicTexturePlayerClass, a disc is a folder)
// and passes the engine's events on to every subscribed receiver in the router's own numbers (IA_PLAY_STATE: 0 none,
// 1 play, 2 pause, 3 stop, 4 scan forward, 5 scan backward).
using System;
using System.Collections.Generic;
using BelleNex;

namespace IAFrameWork
{
	public interface IRouterSink
	{
		void State(int nPlayState);
		void UOPs(int nUops);
		void CurrentTime(int nElapsedTime, int nTotalTime);
		void Title(int nTitle);
		void Chapter(int nChapter);
		void Domain(int nDomain);
		void Error(int nError);
	}

	public class Router
	{
		public const int PLAY_NONE = 0, PLAY_PLAY = 1, PLAY_PAUSE = 2, PLAY_STOP = 3, PLAY_SCAN_FORWARD = 4, PLAY_SCAN_BACKWARD = 5;

		private static Router s_router;
		private readonly List<IRouterSink> m_sinks = new List<IRouterSink>();
		private readonly SonicTexturePlayerClass m_player = new SonicTexturePlayerClass();
		private int m_state = PLAY_NONE;
		private int m_audioLCID, m_subpictureLCID;

		public static Router Instance { get { return s_router ?? (s_router = new Router()); } }

		public Router()
		{
			m_player.event_state += OnEngineState;
			m_player.event_uops += n => Each(s => s.UOPs(n));
			m_player.event_time += (t, total) => Each(s => s.CurrentTime((int)t, (int)total));
			m_player.event_title += n => Each(s => s.Title(n));
			m_player.event_chapter += n => Each(s => s.Chapter(n));
			m_player.event_domain += n => Each(s => s.Domain(n));
			m_player.event_error += n => Each(s => s.Error(n));
		}

		public void Subscribe(IRouterSink sink) { lock (m_sinks) if (!m_sinks.Contains(sink)) m_sinks.Add(sink); }
		public void Unsubscribe(IRouterSink sink) { lock (m_sinks) m_sinks.Remove(sink); }

		private void Each(Action<IRouterSink> a)
		{
			IRouterSink[] sinks;
			lock (m_sinks) sinks = m_sinks.ToArray();
			foreach (IRouterSink s in sinks) a(s);
		}

		// The engine's graph state in the router's play states; a state change reaches every receiver.
		private void OnEngineState(GRAPH_STATE st)
		{
			int state;
			switch (st)
			{
				case GRAPH_STATE.Playing: state = PLAY_PLAY; break;
				case GRAPH_STATE.Graph_Paused: case GRAPH_STATE.Nav_Paused: state = PLAY_PAUSE; break;
				case GRAPH_STATE.ScanningFF: state = PLAY_SCAN_FORWARD; break;
				case GRAPH_STATE.ScanningRR: state = PLAY_SCAN_BACKWARD; break;
				case GRAPH_STATE.Graph_Stopped1: case GRAPH_STATE.Graph_Stopped2: case GRAPH_STATE.Nav_Stopped:
				case GRAPH_STATE.Playback_Complete: state = PLAY_STOP; break;
				default: return;
			}
			SetState(state);
		}

		public void SetState(int state)
		{
			m_state = state;
			Each(s => s.State(state));
		}

		public int PlayState { get { return m_state; } }
		public string Path { get { return m_player.Path; } }

		public void InitAndPlay(string path)
		{
			m_player.Path = path;
			m_player.Init();
			m_player.Play();
		}

		public void Play() { m_player.Play(); }
		public void Stop() { m_player.Stop(); }
		public void Pause() { m_player.Pause(); }
		public void Menu(int menu) { m_player.Menu(menu); }
		public void PrevPG() { m_player.PrevPGS(); }
		public void NextPG() { m_player.NextPGS(); }
		public void Rewind(int speed) { m_player.PlayBackwards(speed); }
		public void FastForward(int speed) { m_player.PlayForwards(speed); }
		public void Up() { m_player.Up(); }
		public void Down() { m_player.Down(); }
		public void Left() { m_player.left(); }
		public void Right() { m_player.right(); }
		public void ActivateButton() { m_player.ActivateButton(); }

		public int TotalNumAudio { get { return m_player.TotalNumAudio; } }
		public int TotalNumAngle { get { return m_player.TotalNumAngle; } }
		public int TotalNumSubpicture { get { return m_player.TotalNumSubpicture; } }
		public int TotalNumChaptersInTitle { get { return m_player.TotalEntryPointsInProgram(m_player.Title - 1); } }
		public int ChapterNumber { get { return m_player.Chapter; } }
		public int AngleNumber { get { return m_player.Angle; } set { m_player.Angle = value; } }
		public int AudioNumber { get { return m_player.Audio; } set { m_player.Audio = value; } }
		public int SubpictureNumber { get { return m_player.SubpictureLanguage; } set { m_player.SubpictureLanguage = value; } }
		public void EnableSubpicture(bool enable) { m_player.SubpictureState = enable; }
		public bool FullScreen { get; set; }
		public bool ClosedCaption { get; set; }
		public int AudioLanguage { get { return m_audioLCID; } set { m_audioLCID = value; } }
		public int SubpictureLanguage { get { return m_subpictureLCID; } set { m_subpictureLCID = value; } }

		// A stream's language as a two-letter code; empty when the engine knows none.
		public string AudioLanguageByIndex(int index) { return LanguageName(m_player.GetAudioLanguageID((uint)index)); }
		public string SubpictureLanguageByIndex(int index) { return LanguageName(m_player.GetSubpictureLanguageID((uint)index)); }

		private static string LanguageName(int lcid)
		{
			if (lcid == 0) return string.Empty;
			try { return System.Globalization.CultureInfo.GetCultureInfo(lcid).TwoLetterISOLanguageName; }
			catch (ArgumentException) { return string.Empty; }
		}
	}
}
