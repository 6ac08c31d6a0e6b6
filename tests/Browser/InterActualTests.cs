using System.Collections.Generic;
using System.IO;
using CommonUIManaged;
using CommonUIManaged.UIObjects;
using Program.Tests.Engine;
using Xunit;

namespace Program.Tests.Browser
{
	/// <summary>InterActual: the player router's events reach the browser pane's play state through IABrowserImpl.</summary>
	[Collection("DMX engine")]
	public class InterActualTests
	{
		/// <summary>
		/// Also used by BrowserPaneTests.
		/// </summary>
		internal const string BrowserXml = "<BrowserPane id=\"browser\" width=\"640\" height=\"480\"/>";

		// A DVD folder whose one title plays 40 s (an MPEG sequence header of 400 bit/s).
		internal static string DiscFolder(string dir)
		{
			string videoTs = Path.Combine(dir, "disc", "VIDEO_TS");
			Directory.CreateDirectory(videoTs);
			byte[] vob = new byte[2000];
			vob[2] = 1; vob[3] = 0xB3; vob[10] = 0x40;
			File.WriteAllBytes(Path.Combine(videoTs, "VTS_01_1.VOB"), vob);
			return Path.Combine(dir, "disc");
		}

		// The player engine raises its events through the context of the thread that made it. Mono's WinForms context posts
		// to the thread of the first window of the process, which xunit may have left: here they run where they are raised.
		internal sealed class InlineEvents : System.Threading.SynchronizationContext, System.IDisposable
		{
			/// <summary>
			/// As a field initializer this runs before the constructor body, so it captures the
			/// context that was current before this one was set.
			/// </summary>
			private readonly System.Threading.SynchronizationContext m_former = Current;

			public InlineEvents()
			{
				// With AutoInstall on, creating a WinForms control installs a
				// WindowsFormsSynchronizationContext in place of this one.
				System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;
				SetSynchronizationContext(this);
			}

			/// <summary>
			/// Runs the callback at once on the posting thread instead of queuing it.
			/// </summary>
			public override void Post(System.Threading.SendOrPostCallback d, object state) { d(state); }

			public void Dispose()
			{
				// This sets AutoInstall back to true whatever its value was before.
				System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = true;
				SetSynchronizationContext(m_former);
			}
		}

		// The player engine raises its events through the thread's synchronization context: let the window run until done.
		internal static bool WaitFor(System.Func<bool> done)
		{
			// Waits at most 250 rounds of 20 ms, about 5 s. done is asked once more after the
			// loop, so the last round still counts.
			for (int i = 0; i < 250 && !done(); i++)
			{
				D3DApp.GoEvents();
				System.Threading.Thread.Sleep(20);
			}
			return done();
		}

		[Fact]
		public void RouterPlayStateReachesThePanesPlayState()
		{
			using (TestSkin skin = new TestSkin(new Dictionary<string, string> { { "Browser.xml", BrowserXml } }))
			using (new InlineEvents())
			{
				TestSkin.App app = skin.Start();
				// Without this the pane makes no InterActual parser, which the NotNull below
				// checks.
				app.IsIAInstalled = true;
				BrowserPane pane = (BrowserPane)app.SetActivePane("Browser.xml");
				string page = Path.Combine(skin.Dir, "index.htm");
				File.WriteAllText(page, "<html><head><title>Enhanced</title></head><body>menu</body></html>");
				pane.BrowseTo(page);
				Assert.NotNull(pane.EvreDex.Parser);

				pane.EvreDex.play(DiscFolder(skin.Dir));
				Assert.True(WaitFor(() => app.CurrentState.DMXExperience.PlayState == 2), "playing");
				Assert.Equal((int)EvreDex.RouterFrameWorkHandler.IA_PLAY_STATE.IA_PLAY_PLAY, pane.EvreDex.PlayState);

				pane.EvreDex.pause();
				Assert.True(WaitFor(() => app.CurrentState.DMXExperience.PlayState == 1), "paused");

				pane.EvreDex.stop();
				Assert.True(WaitFor(() => app.CurrentState.DMXExperience.PlayState == 0), "stopped");
			}
		}

		[Fact]
		public void EnhancedPageCommandReachesThePaneAndIsNotShownAsAPage()
		{
			using (TestSkin skin = new TestSkin(new Dictionary<string, string> { { "Browser.xml", BrowserXml } }))
			{
				TestSkin.App app = skin.Start();
				app.IsIAInstalled = true;
				BrowserPane pane = (BrowserPane)app.SetActivePane("Browser.xml");
				string page = Path.Combine(skin.Dir, "index.htm");
				File.WriteAllText(page, "<html><head><title>Enhanced</title></head><body>menu</body></html>");
				pane.BrowseTo(page);
				// Cleared first so the assert below shows that the stoppcf command turned it back
				// on.
				pane.Redraw = false;

				// the enhanced content ends its intro (PCF) through the InterActual parser: the pane draws again
				pane.BrowseTo("interactual:stoppcf");
				Assert.True(pane.Redraw);
				// The command was taken as a command: the page shown is still the one from before
				// it.
				Assert.Equal("Enhanced", ((AxSHDocVw.AxWebBrowser)pane.EmbeddedBrowser).LocationName);

				// it asks for its next page: the pane shows it once the program's window has handled the deferred navigation
				string movie = Path.Combine(skin.Dir, "movie.htm");
				File.WriteAllText(movie, "<html><head><title>Movie extras</title></head><body>extras</body></html>");
				pane.BrowseTo("interactual:navigate " + movie);
				Assert.True(WaitFor(() => ((AxSHDocVw.AxWebBrowser)pane.EmbeddedBrowser).LocationName == "Movie extras"));
			}
		}
	}
}
