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

		[Fact]
		public void RouterPlayStateReachesThePanesPlayState()
		{
			using (TestSkin skin = new TestSkin(new Dictionary<string, string> { { "Browser.xml", BrowserXml } }))
			{
				TestSkin.App app = skin.Start();
				app.IsIAInstalled = true;
				BrowserPane pane = (BrowserPane)app.SetActivePane("Browser.xml");
				string page = Path.Combine(skin.Dir, "index.htm");
				File.WriteAllText(page, "<html><head><title>Enhanced</title></head><body>menu</body></html>");
				pane.BrowseTo(page);
				Assert.NotNull(pane.EvreDex.Parser);

				pane.EvreDex.play(DiscFolder(skin.Dir));
				D3DApp.GoEvents();
				Assert.Equal((int)EvreDex.RouterFrameWorkHandler.IA_PLAY_STATE.IA_PLAY_PLAY, pane.EvreDex.PlayState);
				Assert.Equal(2, app.CurrentState.DMXExperience.PlayState);

				pane.EvreDex.pause();
				D3DApp.GoEvents();
				Assert.Equal(1, app.CurrentState.DMXExperience.PlayState);

				pane.EvreDex.stop();
				D3DApp.GoEvents();
				Assert.Equal(0, app.CurrentState.DMXExperience.PlayState);
			}
		}
	}
}
