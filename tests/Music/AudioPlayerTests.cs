/*
 * These tests cover the music library and playback over D3DApp.AudioPlayer, using small MP3 files
 * written to a temp folder. Each test instance gets a new player and folder. Dispose stops
 * playback, removes every file's track from the media library, clears the static player and
 * deletes the folder. Playback events arrive through the message loop, so the tests pump it with
 * Pump or poll with WaitFor before they check states. Four of the tests go through AudioPlayer's
 * own methods; the first goes through MediaHandlerImpl.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using Xunit;

namespace Program.Tests.Music
{
	/// <summary>
	/// The music library and playback as My Music uses them: MediaHandlerImpl over D3DApp.AudioPlayer (over the audio player
	/// stand-in), on MP3 files made here with ID3 tags.
	/// </summary>
	[Collection("DMX engine")]	// D3DApp.AudioPlayer is the program's: not while a DMX job test uses it
	public class AudioPlayerTests : IDisposable
	{
		/// <summary>
		/// A unique folder per test instance, so tracks added by one test never collide with
		/// another's.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "music-" + Guid.NewGuid().ToString("N"));

		public AudioPlayerTests()
		{
			Directory.CreateDirectory(dir);
			// The player is static, so each test replaces it. Dispose sets it back to null.
			D3DApp.AudioPlayer = new AudioPlayer();
		}

		public void Dispose()
		{
			D3DApp.AudioPlayer.Stop();
			// Tracks are removed from the shared media library, so one test's albums and artists
			// never show up in another's.
			foreach (string f in Directory.GetFiles(dir))
				D3DApp.AudioPlayer.RemoveTrackFromMediaLibrary(D3DApp.AudioPlayer.NewMedia(f));
			D3DApp.AudioPlayer = null;
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// Passes this test's folder to MusicFiles and keeps its default genre number.
		/// </summary>
		string Mp3(string name, string title, string artist, string album, string genre, string track, int seconds)
		{
			return MusicFiles.Mp3(dir, name, title, artist, album, genre, track, seconds);
		}

		// the player's events reach its listeners through the window's message loop
		static void WaitFor(Func<bool> done)
		{
			// Polls for up to 100 rounds of 50 ms, about five seconds, pumping messages each
			// round. It returns quietly on timeout, so the caller asserts the condition
			// afterwards.
			for (int i = 0; i < 100 && !done(); i++)
			{
				Thread.Sleep(50);
				Application.DoEvents();
			}
		}

		static void Pump()
		{
			Application.DoEvents();
		}

		[Fact]
		public void LibraryListsAddedFilesByAlbumArtistAndGenre()
		{
			MediaHandlerImpl handler = new MediaHandlerImpl();
			// Two tracks share an artist, album and genre; the third differs in all three.
			handler.AddFileToMediaLibrary(Mp3("a1", "Song One", "Ann Arbor", "First Light", "Jazz", "1", 2));
			handler.AddFileToMediaLibrary(Mp3("a2", "Song Two", "Ann Arbor", "First Light", "Jazz", "2", 2));
			handler.AddFileToMediaLibrary(Mp3("b1", "Other", "Bo Brook", "Second Wind", "Folk", "1", 2));

			// Cast copies each StringCollection into an array, so the xUnit collection asserts can
			// read it.
			Assert.Contains("First Light", handler.GetAllAlbums().Cast());
			Assert.Contains("Second Wind", handler.GetAllAlbums().Cast());
			Assert.Contains("Ann Arbor", handler.GetAllArtists().Cast());
			Assert.Contains("Folk", handler.GetAllGenres().Cast());

			CDCollection album = handler.GetTracksForAlbum("First Light");
			Assert.Equal(2, album.Count);
			Assert.Equal("Ann Arbor", handler.GetArtistForAlbum("First Light"));
			Assert.Equal(new[] { "First Light" }, handler.GetAlbumsForArtist("Ann Arbor").Cast());
			Assert.Equal(new[] { "Bo Brook" }, handler.GetArtistsForGenre("Folk").Cast());
			// Each file holds 2 × 16000 bytes of audio at 128 kbps, so its length reads as 2
			// seconds, "00:02".
			Assert.Equal("00:02", handler.GetTracksForArtist("Bo Brook")[0].Duration);
		}

		[Fact]
		public void PlayingAdvancesTimeAndNextPreviousFollowTheListOrder()
		{
			CDCollection tracks = new CDCollection();
			foreach (string n in new[] { "t1", "t2", "t3" })
				tracks.AddTrack(D3DApp.AudioPlayer.NewMedia(Mp3(n, n, "X", "Y", "Z", n.Substring(1), 30)));
			List<AudioPlayer.AudioPlayerState> states = new List<AudioPlayer.AudioPlayerState>();
			// The list is locked on each add and each read, since the events reach it through the
			// message loop.
			D3DApp.AudioPlayer.OnAudioPlayerStateChanged += delegate(AudioPlayer.AudioPlayerState s) { lock (states) states.Add(s); };

			D3DApp.AudioPlayer.Shuffle = false;
			D3DApp.AudioPlayer.PlayCDCollection(tracks);
			Pump();
			Assert.True(D3DApp.AudioPlayer.IsPlaying());
			Assert.Equal("t1", D3DApp.AudioPlayer.CurrentTrack.Title);
			// Waits until at least one second has played, so the position string shows time
			// passing.
			WaitFor(() => D3DApp.AudioPlayer.MediaPosition >= 1);
			Assert.True(D3DApp.AudioPlayer.MediaPosition >= 1);
			Assert.StartsWith("00:0", D3DApp.AudioPlayer.CurrentPositionString);

			D3DApp.AudioPlayer.NextTrack();
			Assert.Equal("t2", D3DApp.AudioPlayer.CurrentTrack.Title);
			D3DApp.AudioPlayer.NextTrack();
			Assert.Equal("t3", D3DApp.AudioPlayer.CurrentTrack.Title);
			D3DApp.AudioPlayer.NextTrack();	// the end, repeat off: stays
			Assert.Equal("t3", D3DApp.AudioPlayer.CurrentTrack.Title);
			D3DApp.AudioPlayer.Repeat = true;
			D3DApp.AudioPlayer.NextTrack();	// repeat: round to the first
			Assert.Equal("t1", D3DApp.AudioPlayer.CurrentTrack.Title);
			D3DApp.AudioPlayer.PrevTrack();
			Assert.Equal("t3", D3DApp.AudioPlayer.CurrentTrack.Title);

			D3DApp.AudioPlayer.Pause();
			Pump();
			Assert.True(D3DApp.AudioPlayer.IsPaused());
			// The exact list, in order, must match, ending with Pause.
			lock (states)	// each track change while playing tells Play again (the mini player shows the new title)
				Assert.Equal(new[] { AudioPlayer.AudioPlayerState.Started, AudioPlayer.AudioPlayerState.Play, AudioPlayer.AudioPlayerState.Play,
					AudioPlayer.AudioPlayerState.Play, AudioPlayer.AudioPlayerState.Play, AudioPlayer.AudioPlayerState.Play, AudioPlayer.AudioPlayerState.Pause }, states.ToArray());
		}

		[Fact]
		public void ShuffleWithRepeatGoesOnceThroughEveryTrack()
		{
			CDCollection tracks = new CDCollection();
			for (int i = 1; i <= 6; i++)
				tracks.AddTrack(D3DApp.AudioPlayer.NewMedia(Mp3("s" + i, "s" + i, "X", "Y", "Z", i.ToString(), 30)));
			D3DApp.AudioPlayer.Shuffle = true;
			D3DApp.AudioPlayer.Repeat = true;
			D3DApp.AudioPlayer.PlayCDCollection(tracks);
			// Six NextTrack steps record the current title each time. Six distinct titles means
			// shuffle plays no track twice in one pass.
			HashSet<string> seen = new HashSet<string>();
			for (int i = 0; i < 6; i++)
			{
				seen.Add(D3DApp.AudioPlayer.CurrentTrack.Title);
				D3DApp.AudioPlayer.NextTrack();
			}
			Assert.Equal(6, seen.Count);
		}

		[Fact]
		public void TheListEndingIsFinishedNotStopped()
		{
			CDCollection tracks = new CDCollection();
			// A one-second track, so the end of the list comes within WaitFor's five seconds.
			tracks.AddTrack(D3DApp.AudioPlayer.NewMedia(Mp3("e1", "e1", "X", "Y", "Z", "1", 1)));
			List<AudioPlayer.AudioPlayerState> states = new List<AudioPlayer.AudioPlayerState>();
			D3DApp.AudioPlayer.OnAudioPlayerStateChanged += delegate(AudioPlayer.AudioPlayerState s) { lock (states) states.Add(s); };
			D3DApp.AudioPlayer.PlayCDCollection(tracks);
			WaitFor(() => { lock (states) return states.Contains(AudioPlayer.AudioPlayerState.Finished); });
			lock (states)
			{
				Assert.Contains(AudioPlayer.AudioPlayerState.Finished, states);
				Assert.DoesNotContain(AudioPlayer.AudioPlayerState.Stop, states);
			}
			Assert.False(D3DApp.AudioPlayer.IsPlaying());
		}

		[Fact]
		public void TracksSortByNumberWithUnnumberedLast()
		{
			MediaTrack[] tracks = {
				D3DApp.AudioPlayer.NewMedia(Mp3("n10", "Ten", "X", "Y", "Z", "10", 1)),
				D3DApp.AudioPlayer.NewMedia(Mp3("nx", "None", "X", "Y", "Z", "", 1)),
				D3DApp.AudioPlayer.NewMedia(Mp3("n2", "Two", "X", "Y", "Z", "2/12", 1)),
			};
			Array.Sort(tracks, new MediaTrackNumberComparer());
			Assert.Equal(new[] { "Two", "Ten", "None" }, Array.ConvertAll(tracks, t => t.Title));
		}
	}

	static class StringCollectionExtensions
	{
		/// <summary>
		/// Copies the strings into a new array in collection order.
		/// </summary>
		public static string[] Cast(this StringCollection c)
		{
			string[] a = new string[c.Count];
			c.CopyTo(a, 0);
			return a;
		}
	}
}
