// Stand-in for the Sonic audio player ActiveX's engine (AudioPlayerLib.SonicAudioPlayerClass). It keeps a media library and
// named play lists in files under the user's application data folder (AudioPlayerLib\MediaLibrary.txt, Playlists.txt), plays
// a list of tracks (the current play list, the one of no name) by advancing the position over time (no sound is decoded), and
// raises the events callers listen to (PlayStateChange, OpenStateChange, CurrentItemChange, TimeEvent, PositionChange,
// EndOfStream, collection changes) on the thread that made the player. Drive names a folder that stands for the audio CD, or
// a drive letter: the disc\ folder of the burn stand-in's drive folder of that letter (SIMPLEBURNENGINE_DEVICES, else
// <program folder>\Devices).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace AudioPlayerLib
{
	public class SonicAudioPlayerClass : ISonicAudioPlayer, SonicAudioPlayer, ISonicAudioPlayerEvents_Event
	{
		// Windows Media Player play states the events report
		public const int Stopped = 1, Paused = 2, Playing = 3, ScanForward = 4, ScanReverse = 5, MediaEnded = 8, Transitioning = 9, Ready = 10;
		static readonly string[] AudioExtensions = { ".mp3", ".wma", ".wav", ".m4a", ".aac", ".ogg", ".flac", ".cda" };

		public event ISonicAudioPlayerEvents_OpenStateChangeEventHandler OpenStateChange;
		public event ISonicAudioPlayerEvents_PlayStateChangeEventHandler PlayStateChange;
		public event ISonicAudioPlayerEvents_AudioLanguageChangeEventHandler AudioLanguageChange;
		public event ISonicAudioPlayerEvents_StatusChangeEventHandler StatusChange;
		public event ISonicAudioPlayerEvents_ScriptCommandEventHandler ScriptCommand;
		public event ISonicAudioPlayerEvents_NewStreamEventHandler NewStream;
		public event ISonicAudioPlayerEvents_DisconnectEventHandler Disconnect;
		public event ISonicAudioPlayerEvents_BufferingEventHandler Buffering;
		public event ISonicAudioPlayerEvents_ErrorEventHandler Error;
		public event ISonicAudioPlayerEvents_WarningEventHandler Warning;
		public event ISonicAudioPlayerEvents_EndOfStreamEventHandler EndOfStream;
		public event ISonicAudioPlayerEvents_PositionChangeEventHandler PositionChange;
		public event ISonicAudioPlayerEvents_MarkerHitEventHandler MarkerHit;
		public event ISonicAudioPlayerEvents_DurationUnitChangeEventHandler DurationUnitChange;
		public event ISonicAudioPlayerEvents_CdromMediaChangeEventHandler CdromMediaChange;
		public event ISonicAudioPlayerEvents_PlaylistChangeEventHandler PlaylistChange;
		public event ISonicAudioPlayerEvents_CurrentPlaylistChangeEventHandler CurrentPlaylistChange;
		public event ISonicAudioPlayerEvents_CurrentPlaylistItemAvailableEventHandler CurrentPlaylistItemAvailable;
		public event ISonicAudioPlayerEvents_MediaChangeEventHandler MediaChange;
		public event ISonicAudioPlayerEvents_CurrentMediaItemAvailableEventHandler CurrentMediaItemAvailable;
		public event ISonicAudioPlayerEvents_CurrentItemChangeEventHandler CurrentItemChange;
		public event ISonicAudioPlayerEvents_MediaCollectionChangeEventHandler MediaCollectionChange;
		public event ISonicAudioPlayerEvents_MediaCollectionAttributeStringAddedEventHandler MediaCollectionAttributeStringAdded;
		public event ISonicAudioPlayerEvents_MediaCollectionAttributeStringRemovedEventHandler MediaCollectionAttributeStringRemoved;
		public event ISonicAudioPlayerEvents_MediaCollectionAttributeStringChangedEventHandler MediaCollectionAttributeStringChanged;
		public event ISonicAudioPlayerEvents_PlaylistCollectionChangeEventHandler PlaylistCollectionChange;
		public event ISonicAudioPlayerEvents_PlaylistCollectionPlaylistAddedEventHandler PlaylistCollectionPlaylistAdded;
		public event ISonicAudioPlayerEvents_PlaylistCollectionPlaylistRemovedEventHandler PlaylistCollectionPlaylistRemoved;
		public event ISonicAudioPlayerEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler PlaylistCollectionPlaylistSetAsDeleted;
		public event ISonicAudioPlayerEvents_ModeChangeEventHandler ModeChange;
		public event ISonicAudioPlayerEvents_MediaErrorEventHandler MediaError;
		public event ISonicAudioPlayerEvents_OpenPlaylistSwitchEventHandler OpenPlaylistSwitch;
		public event ISonicAudioPlayerEvents_DomainChangeEventHandler DomainChange;
		public event ISonicAudioPlayerEvents_SwitchedToPlayerApplicationEventHandler SwitchedToPlayerApplication;
		public event ISonicAudioPlayerEvents_SwitchedToControlEventHandler SwitchedToControl;
		public event ISonicAudioPlayerEvents_PlayerDockedStateChangeEventHandler PlayerDockedStateChange;
		public event ISonicAudioPlayerEvents_PlayerReconnectEventHandler PlayerReconnect;
		public event ISonicAudioPlayerEvents_ClickEventHandler Click;
		public event ISonicAudioPlayerEvents_DoubleClickEventHandler DoubleClick;
		public event ISonicAudioPlayerEvents_KeyDownEventHandler KeyDown;
		public event ISonicAudioPlayerEvents_KeyPressEventHandler KeyPress;
		public event ISonicAudioPlayerEvents_KeyUpEventHandler KeyUp;
		public event ISonicAudioPlayerEvents_MouseDownEventHandler MouseDown;
		public event ISonicAudioPlayerEvents_MouseMoveEventHandler MouseMove;
		public event ISonicAudioPlayerEvents_MouseUpEventHandler MouseUp;
		public event ISonicAudioPlayerEvents_TimeEventEventHandler TimeEvent;

		readonly SynchronizationContext context = SynchronizationContext.Current;
		readonly object sync = new object();
		readonly Stopwatch since = new Stopwatch();
		List<IWMPMedia> list = new List<IWMPMedia>();
		List<int> order = new List<int>();
		int index = -1, state = Stopped, lastSecond = -1, shuffle, volume = 50, mute;
		double position, speed;
		Timer timer;
		Random random = new Random();

		public static string DataFolder
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AudioPlayerLib"); }
		}
		static string LibraryFile { get { return Path.Combine(DataFolder, "MediaLibrary.txt"); } }
		static string PlaylistFile { get { return Path.Combine(DataFolder, "Playlists.txt"); } }

		// events reach the listeners in the order raised: each post runs the oldest one waiting, as Mono's WinForms queue
		// can reorder posts when it grows (a full ring of 10 copied as it lies)
		readonly Queue<Action> raised = new Queue<Action>();
		void Raise(Action a)
		{
			if (context == null) { a(); return; }
			lock (raised) raised.Enqueue(a);
			context.Post(o => { Action next; lock (raised) next = raised.Dequeue(); next(); }, null);
		}

		// ---- library and play lists ----

		static List<MediaClass> Library()
		{
			List<MediaClass> all = new List<MediaClass>();
			if (File.Exists(LibraryFile))
				foreach (string line in File.ReadAllLines(LibraryFile)) { MediaClass m = MediaClass.Parse(line); if (m != null) all.Add(m); }
			return all;
		}

		static void Save(List<MediaClass> all)
		{
			Directory.CreateDirectory(DataFolder);
			File.WriteAllLines(LibraryFile, all.ConvertAll(m => m.Line()).ToArray());
		}

		static List<KeyValuePair<string, string>> Playlists()
		{
			List<KeyValuePair<string, string>> all = new List<KeyValuePair<string, string>>();
			if (File.Exists(PlaylistFile))
				foreach (string line in File.ReadAllLines(PlaylistFile)) { int i = line.IndexOf('\t'); if (i > 0) all.Add(new KeyValuePair<string, string>(line.Substring(0, i), line.Substring(i + 1))); }
			return all;
		}

		static void Save(List<KeyValuePair<string, string>> all)
		{
			Directory.CreateDirectory(DataFolder);
			File.WriteAllLines(PlaylistFile, all.ConvertAll(p => p.Key + "\t" + p.Value).ToArray());
		}

		public IWMPMedia NewMedia(string szFileName) { return MediaClass.FromFile(szFileName); }

		public IWMPMedia AddFileToMediaLibrary(string szFileName)
		{
			List<MediaClass> all = Library();
			MediaClass m = all.Find(x => string.Equals(x.sourceURL, szFileName, StringComparison.OrdinalIgnoreCase));
			if (m != null) return m;
			m = MediaClass.FromFile(szFileName);
			all.Add(m);
			Save(all);
			Raise(() => { if (MediaCollectionChange != null) MediaCollectionChange(); });
			return m;
		}

		public void RemoveTrackFromMediaLibrary(IWMPMedia spMedia)
		{
			List<MediaClass> all = Library();
			if (all.RemoveAll(x => x.get_isIdentical(spMedia)) == 0) return;
			Save(all);
			Raise(() => { if (MediaCollectionChange != null) MediaCollectionChange(); });
		}

		// drops from the library the tracks whose files are gone
		public void FlashDirectories()
		{
			List<MediaClass> all = Library();
			if (all.RemoveAll(x => !File.Exists(x.sourceURL)) == 0) return;
			Save(all);
			Raise(() => { if (MediaCollectionChange != null) MediaCollectionChange(); });
		}

		// the distinct values of one attribute over the library ("Playlist": the names of the play lists)
		public PlayList get_AudioCollection(string szColName)
		{
			PlayListClass names = new PlayListClass();
			if (szColName == "Playlist")
				foreach (KeyValuePair<string, string> p in Playlists()) { if (!names.Items.Contains(p.Key)) names.Items.Add(p.Key); }
			else
				foreach (MediaClass m in Library()) { string v = m.getItemInfo(szColName); if (v.Length > 0 && !names.Items.Contains(v)) names.Items.Add(v); }
			names.Items.Sort(StringComparer.CurrentCultureIgnoreCase);
			return names;
		}

		// the tracks of the library whose attribute pCategory is pColl ("Playlist": the tracks of that play list; "" : all)
		public MediaList get_Media(string pCategory, string pColl)
		{
			MediaListClass result = new MediaListClass();
			List<MediaClass> all = Library();
			if (pCategory == "Playlist")
			{
				foreach (KeyValuePair<string, string> p in Playlists())
					if (p.Key == pColl) result.Items.Add((IWMPMedia)all.Find(x => x.sourceURL == p.Value) ?? MediaClass.FromFile(p.Value));
			}
			else
				foreach (MediaClass m in all) if (string.IsNullOrEmpty(pCategory) || m.getItemInfo(pCategory) == pColl) result.Items.Add(m);
			return result;
		}

		public void NewPlaylist(string szName, PlayList pColl)
		{
			List<KeyValuePair<string, string>> all = Playlists();
			all.RemoveAll(p => p.Key == szName);
			if (pColl != null) foreach (string file in pColl) all.Add(new KeyValuePair<string, string>(szName, file));
			Save(all);
			Raise(() => { if (PlaylistCollectionPlaylistAdded != null) PlaylistCollectionPlaylistAdded(szName); });
		}

		// no name: the current play list, the one being played (tracks chosen while it plays are queued, as callers use it)
		public void AppendTrackToPlayList(string szName, IWMPMedia lpMedia)
		{
			if (szName.Length == 0)
			{
				list.Add(lpMedia);
				order.Add(list.Count - 1);
				Raise(() => { if (CurrentPlaylistChange != null) CurrentPlaylistChange(WMPPlaylistChangeEventType.wmplcAppend); });
				return;
			}
			List<KeyValuePair<string, string>> all = Playlists();
			all.Add(new KeyValuePair<string, string>(szName, lpMedia.sourceURL));
			Save(all);
			Raise(() => { if (PlaylistChange != null) PlaylistChange(szName, WMPPlaylistChangeEventType.wmplcAppend); });
		}

		public void RemoveTrackFromPlayList(string szName, IWMPMedia lpMedia)
		{
			if (szName.Length == 0)
			{
				int at = list.FindIndex(m => m.get_isIdentical(lpMedia));
				if (at < 0) return;
				int step = order.IndexOf(at);
				bool current = step == index, was = state == Playing;
				if (current) Stop();
				list.RemoveAt(at);
				order.RemoveAt(step);
				for (int j = 0; j < order.Count; j++) if (order[j] > at) order[j]--;
				if (step < index || index >= order.Count) index--;
				Raise(() => { if (CurrentPlaylistChange != null) CurrentPlaylistChange(WMPPlaylistChangeEventType.wmplcDelete); });
				if (current) { Changed(); if (was && index >= 0) Play(); }	// the next one plays on
				return;
			}
			List<KeyValuePair<string, string>> all = Playlists();
			int i = all.FindIndex(p => p.Key == szName && string.Equals(p.Value, lpMedia.sourceURL, StringComparison.OrdinalIgnoreCase));
			if (i < 0) return;
			all.RemoveAt(i);
			Save(all);
			Raise(() => { if (PlaylistChange != null) PlaylistChange(szName, WMPPlaylistChangeEventType.wmplcDelete); });
		}

		// ---- the audio CD: the audio files of the folder Drive names ----

		public string Drive { get; set; }

		public MediaList get_CDCollection()
		{
			MediaListClass cd = new MediaListClass();
			string drive = (Drive ?? "").TrimEnd('\\', '/'), devices = Environment.GetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES");
			if (drive.Length == 2 && drive[1] == ':')
				drive = Path.Combine(Path.Combine(string.IsNullOrEmpty(devices) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Devices") : devices, drive.Substring(0, 1)), "disc");
			else
				drive = Drive;
			if (!string.IsNullOrEmpty(drive) && Directory.Exists(drive))
			{
				List<string> files = new List<string>(Directory.GetFiles(drive));
				files.Sort(StringComparer.OrdinalIgnoreCase);
				foreach (string f in files) if (Array.IndexOf(AudioExtensions, Path.GetExtension(f).ToLowerInvariant()) >= 0) cd.Items.Add(MediaClass.FromFile(f));
			}
			return cd;
		}

		public void PlayCDCollection(MediaList pMedia) { Load(new List<IWMPMedia>(((MediaListClass)pMedia).Items), 0); Play(); }

		public void PlayCDFrom(IWMPMedia szMedia)
		{
			List<IWMPMedia> cd = ((MediaListClass)get_CDCollection()).Items;
			Load(cd, Math.Max(0, cd.FindIndex(m => m.get_isIdentical(szMedia))));
			Play();
		}

		// ---- what is played ----

		void Load(List<IWMPMedia> tracks, int first)
		{
			Stop();
			list = tracks;
			Order();
			index = order.Count == 0 ? -1 : order.IndexOf(Math.Min(first, list.Count - 1));
			Raise(() => { if (CurrentPlaylistChange != null) CurrentPlaylistChange(WMPPlaylistChangeEventType.wmplcMorph); });
			Changed();
		}

		void Order()
		{
			order = new List<int>();
			for (int i = 0; i < list.Count; i++) order.Add(i);
			if (shuffle != 0)
				for (int i = order.Count - 1; i > 0; i--) { int j = random.Next(i + 1); int t = order[i]; order[i] = order[j]; order[j] = t; }
		}

		public void SetMedia(IWMPMedia lpMedia) { Load(new List<IWMPMedia> { lpMedia }, 0); }
		public void PlayURL(string szUrl) { SetMedia(MediaClass.FromFile(szUrl)); Play(); }
		public void SetPlaylist(string szCategory, string szPlaylistName) { Load(((MediaListClass)get_Media(szCategory, szPlaylistName)).Items, 0); }
		public void MediaPlayer(ref object pMediaPlayer) { }

		public IWMPMedia CurrentTrack
		{
			get { return index < 0 ? null : list[order[index]]; }
			set
			{
				int i = list.FindIndex(m => m.get_isIdentical(value));
				if (i < 0) { list.Add(value); Order(); i = list.Count - 1; }
				bool was = state == Playing;
				Stop();
				index = order.IndexOf(i);
				Changed();
				if (was) Play();
			}
		}

		public int CurrentPlayListCount { get { return list.Count; } }

		void Changed()
		{
			IWMPMedia m = CurrentTrack;
			lock (sync) { position = 0; since.Restart(); }
			lastSecond = -1;
			Raise(() => { if (CurrentItemChange != null) CurrentItemChange(m); if (OpenStateChange != null) OpenStateChange(13); });
		}

		// ---- transport ----

		double Now { get { lock (sync) return position + speed * since.Elapsed.TotalSeconds; } }

		void Go(double s, int st)
		{
			lock (sync) { position = Math.Max(0, Now); speed = s; since.Restart(); }
			if (state != st) { state = st; Raise(() => { if (PlayStateChange != null) PlayStateChange(st); }); }
			if (s != 0 && timer == null) timer = new Timer(Tick, null, 0, 200);
		}

		public void Play()
		{
			if (index < 0 && list.Count > 0) { index = 0; Changed(); }
			if (index < 0) { Raise(() => { if (MediaError != null) MediaError(null); }); return; }
			if (!File.Exists(CurrentTrack.sourceURL)) { IWMPMedia m = CurrentTrack; Raise(() => { if (MediaError != null) MediaError(m); }); return; }
			Go(1, Playing);
		}

		public void Pause() { if (state == Playing || state == ScanForward || state == ScanReverse) Go(0, Paused); }

		public void Stop()
		{
			if (timer != null) { timer.Dispose(); timer = null; }
			if (index >= 0) Go(0, Stopped);
			lock (sync) { position = 0; since.Reset(); }
			lastSecond = -1;
			IWMPMedia m = CurrentTrack;	// back at the start: the time shown goes there too
			if (m != null) Raise(() => { if (TimeEvent != null) TimeEvent(0, (int)m.duration); });
		}

		public void FF() { if (index >= 0) Go(5, ScanForward); }
		public void Rew() { if (index >= 0) Go(-5, ScanReverse); }

		public void NextTrack() { Step(1); }
		public void PrevTrack() { Step(-1); }

		void Step(int by)
		{
			if (order.Count == 0) return;
			int next = index + by;
			if (next >= order.Count || next < 0)
			{
				if (RepeatMode == 0) return;
				next = (next + order.Count) % order.Count;
			}
			bool was = state == Playing;
			index = next;
			Changed();
			if (was) { Go(0, Transitioning); Go(1, Playing); }	// the next track plays: the state passes through Transitioning
		}

		void Tick(object o)
		{
			IWMPMedia m = CurrentTrack;
			if (m == null || speed == 0) return;
			double now = Now, total = m.duration;
			if (now < 0) { lock (sync) { position = 0; since.Restart(); } Go(1, Playing); now = 0; }
			if (now >= total)
			{
				Raise(() => { if (EndOfStream != null) EndOfStream(0); });
				Go(0, MediaEnded);
				if (index + 1 < order.Count || RepeatMode != 0) { index = (index + 1) % order.Count; Changed(); Go(1, Playing); }
				else { Stop(); index = 0; Changed(); }
				return;
			}
			int second = (int)now;
			if (second != lastSecond)
			{
				int old = lastSecond;
				lastSecond = second;
				Raise(() =>
				{
					if (TimeEvent != null) TimeEvent(second, (int)total);
					if (old >= 0 && Math.Abs(second - old) > 1 && PositionChange != null) PositionChange(old, second);
				});
			}
		}

		public int MediaPosition
		{
			get { return (int)Math.Max(0, Now); }
			set
			{
				int old = MediaPosition;
				lock (sync) { position = Math.Max(0, value); since.Restart(); }
				lastSecond = -1;
				Raise(() => { if (PositionChange != null) PositionChange(old, value); });
			}
		}

		public string CurrentPositionString { get { return MediaClass.Clock(MediaPosition); } }

		public int ShuffleMode
		{
			get { return shuffle; }
			set
			{
				int current = index < 0 ? -1 : order[index];
				shuffle = value;
				Order();
				if (current >= 0) index = order.IndexOf(current);
				Raise(() => { if (ModeChange != null) ModeChange("shuffle", value != 0); });
			}
		}

		int repeat;
		public int RepeatMode
		{
			get { return repeat; }
			set { repeat = value; Raise(() => { if (ModeChange != null) ModeChange("loop", value != 0); }); }
		}

		/// <summary>
		/// Volume and Mute only keep their values: Volume is clamped to 0 to 100 (150 becomes 100,
		/// -3 becomes 0), and Mute stores any number. Neither changes what is heard, since this
		/// stub plays no sound, whereas in a real player they set how loud the audio is.
		/// </summary>
		public int Volume { get { return volume; } set { volume = Math.Max(0, Math.Min(100, value)); } }
		public int Mute { get { return mute; } set { mute = value; } }

		// the effect (visualisation) and its preset are kept; nothing is drawn
		public string CurrentEffect { get; set; }
		public string CurrentEffectPreset { get; set; }
	}
}
