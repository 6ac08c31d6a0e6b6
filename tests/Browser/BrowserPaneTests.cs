/*
 * Opens panes either from a TestSkin's XML or from the full program started through DMXStart, and
 * points each pane's embedded browser at local HTML pages. Results are read back from the
 * AxWebBrowser: LocationName gives the loaded page's title, and the document body gives the scroll
 * position. The window.external test runs player events inline and waits on D3DApp's audio player.
 */
using System.Collections.Generic;
using System.IO;
using AxSHDocVw;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.HTML_SDK;
using CommonUIManaged.UIObjects;
using Program.Tests.Engine;
using Xunit;

namespace Program.Tests.Browser
{
	/// <summary>Browser.xml: a page opened in the program's browser pane, going back through its pages, and its window.external.</summary>
	[Collection("DMX engine")]
	public class BrowserPaneTests
	{
		/// <summary>
		/// Writes a page whose title and body both carry title, so a test can tell from
		/// LocationName which page is showing.
		/// </summary>
		private static string Page(string dir, string name, string title)
		{
			string path = Path.Combine(dir, name);
			File.WriteAllText(path, "<html><head><title>" + title + "</title></head><body><p>" + title + " text</p></body></html>");
			return path;
		}

		[Fact]
		public void LinkOpensItsPageInTheBrowserPaneAndBackReturnsToTheFormerPage()
		{
			using (TestSkin skin = new TestSkin(new Dictionary<string, string> { { "Browser.xml", InterActualTests.BrowserXml } }))
			{
				TestSkin.App app = skin.Start();
				BrowserPane pane = (BrowserPane)app.SetActivePane("Browser.xml");
				pane.BrowseTo(Page(skin.Dir, "update.htm", "Updates"));
				AxWebBrowser browser = (AxWebBrowser)pane.EmbeddedBrowser;
				Assert.Equal("Updates", browser.LocationName);

				pane.BrowseTo(Page(skin.Dir, "terms.htm", "Terms of use"));
				Assert.Equal("Terms of use", browser.LocationName);

				// The pane takes DMX_BACK, returns true and goes back through the browser's own
				// history, so the same pane stays current.
				Assert.True(pane.HandleChar((uint)ResourceManager.ButtonChar.DMX_BACK));
				Assert.Equal("Updates", browser.LocationName);
				Assert.Same(pane, app.View.CurrentPane);
			}
		}

		[Fact]
		public void HelpItemPageOpensInTheHelpBrowserPaneAndArrowsScrollIt()
		{
			using (TestSkin skin = new TestSkin(new Dictionary<string, string> {
				{ "HelpBrowserPane.xml", "<HelpBrowserPane id=\"help.browser\" width=\"640\" height=\"480\"/>" } }))
			{
				TestSkin.App app = skin.Start();
				HelpBrowserPane pane = (HelpBrowserPane)app.SetActivePane("HelpBrowserPane.xml");
				string page = Path.Combine(skin.Dir, "burn.htm");
				File.WriteAllText(page, "<html><head><title>Burning a disc</title></head><body>" +
					string.Concat(System.Linq.Enumerable.Repeat("<p>Put a blank disc in the drive and choose Burn.</p>", 200)) + "</body></html>");
				pane.BrowseTo(page);
				AxWebBrowser browser = (AxWebBrowser)pane.EmbeddedBrowser;
				Assert.Equal("Burning a disc", browser.LocationName);
				pane.Visible = false;	// the pane hides and shows its browser window (ShowWindow): the control's Visible follows
				Assert.False(browser.Visible);
				pane.Visible = true;
				Assert.True(browser.Visible);

				// The loaded document's body element, whose scrollTop shows how far the page has
				// moved.
				mshtml.IHTMLElement2 body = (mshtml.IHTMLElement2)((mshtml.IHTMLDocument2)browser.Document).body;
				Assert.Equal(0, body.scrollTop);
				pane.OnDownArrow(pane, new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Down));
				// One down arrow moves the page 20 pixels, and one up arrow brings it back to 0.
				Assert.Equal(20, body.scrollTop);
				pane.OnUpArrow(pane, new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Up));
				Assert.Equal(0, body.scrollTop);
			}
		}

		[Fact]
		public void HelpItemOnTheHelpScreenOpensItsShippedPage()
		{
			// Runs the full program rather than a test skin, so the help screen and its pages come
			// from the program's own folder.
			using (Shell.DMXStart dmx = new Shell.DMXStart())
			{
				((VelmeNix.App.DMXView)dmx.App.View).LaunchHelp();
				VelmeNix.Panes.HelpPane help = Assert.IsType<VelmeNix.Panes.HelpPane>(dmx.App.View.CurrentPane);
				UIObject general = help["help.category.list"], items = help["help.subcategory.list"];
				general.RaiseClickEvent(general["0"], System.EventArgs.Empty);	// General
				// Using the remote control: Help\remote.htm in the install folder (checked first: a missing page shows a box that waits)
				string link = ((VelmeNix.App.HelpSubCategory)((VelmeNix.Controls.HelpSubCategoryList)items).Items[0]).Link;
				Assert.True(File.Exists(link), link);
				items.RaiseClickEvent(items["0"], System.EventArgs.Empty);
				// Lets the program's window process its pending messages, so the navigation
				// started by the click completes before the pane is checked.
				dmx.Pump();

				HelpBrowserPane pane = (HelpBrowserPane)help["help.browser"];
				Assert.True(pane.Visible);
				Assert.Equal("Using the remote control", ((AxWebBrowser)pane.EmbeddedBrowser).LocationName);
			}
		}

		[Fact]
		public void PageCallingWindowExternalPlayMediaStartsPlayback()
		{
			using (TestSkin skin = new TestSkin(new Dictionary<string, string> { { "Browser.xml", InterActualTests.BrowserXml } }))
			using (new InterActualTests.InlineEvents())
			{
				TestSkin.App app = skin.Start();
				BrowserPane pane = (BrowserPane)app.SetActivePane("Browser.xml");
				string song = BurnEngineTests.MakeWav(skin.Dir, "song.wav", 2);
				string page = Path.Combine(skin.Dir, "app.htm");
				// The body's onload calls window.external.MediaCenter.PlayMedia with 1 and the
				// WAV's path, so playback starts as soon as the page has loaded.
				File.WriteAllText(page, "<html><head><title>HTML application</title></head><body onload=\"window.external.MediaCenter.PlayMedia(1, '" + song + "')\">Now playing</body></html>");
				pane.BrowseTo(page);

				// The pane that hosted the page becomes the owner of the play state, and that
				// state's experience is typed as audio.
				Assert.Same(pane, app.CurrentState.OwnerPane);
				Assert.Equal(DMX_Browser_MediaType.DMX_Browser_MediaType_Audio, app.CurrentState.DMXExperience.Type);
				Assert.True(InterActualTests.WaitFor(() => D3DApp.AudioPlayer != null && D3DApp.AudioPlayer.IsPlaying()));
				// Stopped so that later tests in the shared engine collection do not start with
				// audio still playing.
				D3DApp.AudioPlayer.Stop();
			}
		}
	}
}
