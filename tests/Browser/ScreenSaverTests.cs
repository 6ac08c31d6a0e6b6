using System.Collections.Generic;
using System.Runtime.InteropServices;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using Program.Tests.Engine;
using Xunit;

namespace Program.Tests.Browser
{
	/// <summary>The screen saver is off while a playback pane is open and back on after it (SystemInfo.ScreenSaver behind D3DApp).</summary>
	[Collection("DMX engine")]
	public class ScreenSaverTests
	{
		// the system's screen-saver setting, read where the program's user32 calls land here
		[DllImport("libwinstub.so")]
		private static extern bool SystemParametersInfo(uint uiAction, uint uiParam, ref int pvParam, uint fWinIni);

		private static bool ScreenSaverActive()
		{
			int active = 0;
			Assert.True(SystemParametersInfo(0x0010, 0, ref active, 0));	// SPI_GETSCREENSAVEACTIVE
			return active != 0;
		}

		[Fact]
		public void PlaybackTurnsTheScreenSaverOffUntilItEnds()
		{
			using (TestSkin skin = new TestSkin(new Dictionary<string, string> {
				{ "Home.xml", "<Pane id=\"home\" width=\"640\" height=\"480\"/>" },
				{ "Playback.xml", "<PlaybackPane id=\"playback\" width=\"640\" height=\"480\"/>" } }))
			{
				TestSkin.App app = skin.Start();
				app.SetActivePane("Home.xml");
				// The setting is checked as on first, so seeing it on after Back shows it was
				// restored.
				Assert.True(ScreenSaverActive());

				app.SetActivePane("Playback.xml");
				Assert.False(ScreenSaverActive());

				// Back leaves the playback pane, and the screen saver has to come back on with it.
				Assert.True(BackManager.theBackManager.Back());
				Assert.IsNotType<PlaybackPane>(app.View.CurrentPane);
				Assert.True(ScreenSaverActive());
			}
		}
	}
}
