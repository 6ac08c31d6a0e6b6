/*
 * Exercises My Videos inside the running shell. Each test makes a movies folder with
 * VideoPlugins.Folder, starts DMXStart and opens the pane on that folder through
 * VideoPlugins.OpenMyVideos. It then acts on thumbs, buttons, menus and dialogs as a user would,
 * and checks both the list the pane shows and the files on disk. dmx.Pump follows actions that
 * change panes or lists, and dmx.Until polls up to a timeout where the effect is asynchronous.
 * Dialogs are answered by VideoPlugins.Answer or by a timer that polls the open forms.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using CommonUIManaged.Utility;
using VelmeNix.Plugin;
using CommonUIManaged.UIObjects;
using MyVideos.Panes;
using Program.Tests.Shell;
using Xunit;

namespace Program.Tests.Videos
{
	/// <summary>
	/// My Videos jobs in the running DMX (tests/Shell DMXStart): the plug-in added just behind the descriptor's licence check,
	/// as DMXPluginApp.CreatePluginFromDMXFile makes it from Plugins\MyVideos.dmx, and opened through DMXView.LaunchMovies.
	/// </summary>
	[Collection("DMX engine")]
	public class MyVideosJobTests
	{
		/// <summary>
		/// Runs VideoPlugins.Resolve once, before any test of this class.
		/// </summary>
		static MyVideosJobTests() { VideoPlugins.Resolve(); }

		[Fact]
		public void ListsTheVideosOfTheMoviesFolderByName()
		{
			// notes.txt is not a video, so only a.mpg and b.avi show, sorted by name.
			string movies = VideoPlugins.Folder("b.avi", "a.mpg", "notes.txt");
			using (DMXStart dmx = new DMXStart())
			{
				MyVideosPane pane = VideoPlugins.OpenMyVideos(dmx, movies);
				Assert.Equal(new[] { "a.mpg", "b.avi" }, VideoPlugins.Shown(pane.VideoList));
			}
		}

		[Fact]
		public void SortByDateShowsTheNewestFirst()
		{
			string movies = VideoPlugins.Folder("a.avi", "b.avi", "c.avi");
			// Write times of 1, 3 and 2 days ago make the newest-first order a, c, b.
			File.SetLastWriteTime(Path.Combine(movies, "a.avi"), DateTime.Now.AddDays(-1));
			File.SetLastWriteTime(Path.Combine(movies, "b.avi"), DateTime.Now.AddDays(-3));
			File.SetLastWriteTime(Path.Combine(movies, "c.avi"), DateTime.Now.AddDays(-2));
			using (DMXStart dmx = new DMXStart())
			{
				MyVideosPane pane = VideoPlugins.OpenMyVideos(dmx, movies);
				ButtonGroup sort = (ButtonGroup)pane["top.sort"];
				sort.SetBtnCheck("date");
				dmx.Pump();
				Assert.Equal(new[] { "a.avi", "c.avi", "b.avi" }, VideoPlugins.Shown(pane.VideoList));
			}
		}

		[Fact]
		public void RenameRenamesTheFileOnDisk()
		{
			string movies = VideoPlugins.Folder("a.avi", "b.avi");
			using (DMXStart dmx = new DMXStart())
			{
				MyVideosPane pane = VideoPlugins.OpenMyVideos(dmx, movies);
				VideoPlugins.ClickThumb(pane.VideoList, "a.avi");
				pane["rename.file"].RaiseClickEvent(pane["rename.file"], EventArgs.Empty);
				// The rename pane takes the screen; setting the edit's Name enters the new name
				// without the extension.
				RenameVideoPane rename = Assert.IsType<RenameVideoPane>(D3DApp.theApp.CurrentPane);
				((Edit)rename["new.name"]).Name = "c";
				rename["ok.button"].RaiseClickEvent(rename["ok.button"], EventArgs.Empty);
				dmx.Pump();

				Assert.Same(pane, D3DApp.theApp.CurrentPane);
				// a.avi is now c.avi on disk and in the list.
				Assert.Equal(new[] { "b.avi", "c.avi" }, Directory.GetFiles(movies).Select(Path.GetFileName).OrderBy(n => n));
				Assert.Equal(new[] { "b.avi", "c.avi" }, VideoPlugins.Shown(pane.VideoList));
			}
		}

		[Fact]
		public void DeleteAsksAndRemovesTheFile()
		{
			string movies = VideoPlugins.Folder("a.avi", "b.avi");
			using (DMXStart dmx = new DMXStart())
			{
				MyVideosPane pane = VideoPlugins.OpenMyVideos(dmx, movies);
				VideoPlugins.ClickThumb(pane.VideoList, "a.avi");
				// Registers a Yes answer before the click; the Func returns the text the dialog
				// showed.
				Func<string> shown = VideoPlugins.Answer(DialogResult.Yes);
				pane["delete.file"].RaiseClickEvent(pane["delete.file"], EventArgs.Empty);
				dmx.Pump();

				Assert.Contains("Delete the video " + Path.Combine(movies, "a.avi") + "?", shown());
				Assert.Equal(new[] { "b.avi" }, Directory.GetFiles(movies).Select(Path.GetFileName));
				Assert.Equal(new[] { "b.avi" }, VideoPlugins.Shown(pane.VideoList));
			}
		}

		[Fact]
		public void ImportCopiesTheVideosIntoMyVideosAndPlaysThem()
		{
			// movies already holds a.avi, and src holds two videos and a text file; importing both
			// videos makes "Copy of a.avi" and b.avi.
			string movies = VideoPlugins.Folder("a.avi"), src = VideoPlugins.Folder("a.avi", "b.avi", "notes.txt");
			using (DMXStart dmx = new DMXStart())
			{
				MyVideosPane pane = VideoPlugins.OpenMyVideos(dmx, movies);
				// the import noun the pane's toolbar lists (EventList: the category's plug-ins for no verb), clicked
				DMXStart.ClickItem(pane["noun.toolbar"]["event.list"], "Import video files");
				dmx.Pump();

				Wizard wizard = Assert.IsType<Wizard>(D3DApp.theApp.CurrentPane);
				FileBrowser browser = (FileBrowser)wizard.TestCurrentPage["file.browser"];
				browser.CurrentPath = src;
				browser.SelecteAllFilesinFolder();
				wizard["next.button"].RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
				// Pumps messages for up to 10 seconds until the copy's last step sets ExtraAction.
				for (DateTime end = DateTime.Now.AddSeconds(10); !wizard.TestCurrentPage.ExtraAction && DateTime.Now < end; )
					Application.DoEvents();	// the copy runs on the session's thread; its last step offers to play, checked
				// the copy thread ends just after (a Finish while it lives cancels the copy, as the user's would)
				((System.Threading.Thread)typeof(FileImport.CopyFromOtherSession).GetField("mThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wizard.Session)).Join(5000);
				wizard["next.button"].RaiseClickEvent(wizard["next.button"], EventArgs.Empty);	// Finish, "Play" as it stands
				Assert.True(dmx.Until(() => D3DApp.theApp.CurrentPane is VideoPlaybackPane, 8000));

				// Ordinal order puts "Copy of a.avi" before "a.avi", since 'C' sorts before 'a'.
				Assert.Equal(new[] { "Copy of a.avi", "a.avi", "b.avi" }, Directory.GetFiles(movies).Select(Path.GetFileName).OrderBy(n => n, System.StringComparer.Ordinal));
				BasicPlayer player = (BasicPlayer)D3DApp.theApp.CurrentPane["video.player"];
				// Backslashes are turned into slashes so the copy's path can be compared with the
				// one Path.Combine makes.
				Assert.Equal(Path.Combine(movies, "Copy of a.avi"), player.Path.Replace('\\', '/'));	// the imported videos, the first playing (the copy names its folder Windows' way)
			}
		}

		[Fact]
		public void UpFromAFolderComesBackToTheTopWithoutAParentButton()
		{
			string movies = VideoPlugins.Folder("a.avi");
			Directory.CreateDirectory(Path.Combine(movies, "clips"));
			using (DMXStart dmx = new DMXStart())
			{
				// the folder named Windows' way, as the program's own default makes it (Personal + "\\" + "My Videos")
				MyVideosPane pane = VideoPlugins.OpenMyVideos(dmx, Path.GetDirectoryName(movies) + "\\" + Path.GetFileName(movies));
				// Finds the first thumb of a given type: "parent" is the button that goes up,
				// "direct" a subfolder.
				Func<string, ThumbButton> item = type => Enumerable.Range(0, pane.VideoList.Count).Select(i => pane.VideoList[i] as ThumbButton).FirstOrDefault(b => b != null && b.Type == type);
				// At the top of the videos folder the list offers no parent button.
				Assert.Null(item("parent"));
				item("direct").RaiseClickEvent(item("direct"), EventArgs.Empty);	// into clips
				item("parent").RaiseClickEvent(item("parent"), EventArgs.Empty);	// and up again
				dmx.Pump();

				// Back at the top, the parent button is gone again and only a.avi is listed.
				Assert.Null(item("parent"));
				Assert.Equal(new[] { "a.avi" }, VideoPlugins.Shown(pane.VideoList));
			}
		}

		[Fact]
		public void SettingsListTheVideosFolderPage()
		{
			string movies = VideoPlugins.Folder("a.avi");
			// The videos folder setting is set before the shell starts, so the settings page shows
			// it.
			SettingArgu.MovieSetting_General_HomeDirectory = movies;
			using (DMXStart dmx = new DMXStart())
			{
				// My Videos from its descriptor (Plugins\MyVideos.dmx: its settings load before the plug-in), behind the licence check
				bool added = false;
				// The added flag is not checked; the plug-in is put behind the licence check for
				// the Movies category and the View verb.
				DMXPlugInDll plugIn = (DMXPlugInDll)dmx.Plugins.CreatePluginFromDMXFile(dmx.InstallDir + "Plugins\\MyVideos.dmx", "MyVideos.dmx", ref added);
				dmx.AddPluginBehindLicenceCheck(plugIn, Category.CategoryID.Movies, LocationKey.Verb.View);
				((VelmeNix.App.DMXView)dmx.App.View).LaunchSettings();
				VelmeNix.Panes.SettingsPane settings = Assert.IsType<VelmeNix.Panes.SettingsPane>(D3DApp.theApp.CurrentPane);
				// Single requires exactly one "My Videos" entry in the settings category list.
				UIObject videos = settings.SettingCatList.Children.Values.OfType<CommonUIManaged.UIObjects.Button>().Single(b => b.Name == "My Videos");
				settings.SettingCatList.RaiseClickEvent(videos, EventArgs.Empty);
				// Row "0" of the My Videos settings list opens the videos folder page.
				settings.SettingsList.RaiseClickEvent(settings.SettingsList["0"], EventArgs.Empty);

				VideosSettingPane page = Assert.IsType<VideosSettingPane>(D3DApp.theApp.CurrentPane);
				Assert.Equal(movies, ((Text)page["pathinfo"]).Name);
			}
		}

		[Fact]
		public void DoubleClickPlaysTheVideo()
		{
			string movies = VideoPlugins.Folder("a.avi", "b.avi");
			using (DMXStart dmx = new DMXStart())
			{
				MyVideosPane pane = VideoPlugins.OpenMyVideos(dmx, movies);
				// With true the click is a double click, which must open playback of b.avi.
				VideoPlugins.ClickThumb(pane.VideoList, "b.avi", true);
				dmx.Pump();

				VideoPlaybackPane player = Assert.IsAssignableFrom<VideoPlaybackPane>(D3DApp.theApp.CurrentPane);
				Assert.Equal(Path.Combine(movies, "b.avi"), ((BasicPlayer)player["video.player"]).Path);
			}
		}

		[Fact]
		public void AFolderWithNoMovieOffersNoPlay()
		{
			string movies = VideoPlugins.Folder("notes.txt");
			using (DMXStart dmx = new DMXStart())
			{
				MyVideosPane pane = VideoPlugins.OpenMyVideos(dmx, movies);
				Assert.Empty(VideoPlugins.Shown(pane.VideoList));
				Assert.False(pane["play.button"].Enabled);
				// With no video, both the pane's play button and the control pane's play button
				// are disabled.
				Assert.Equal(CommonUIManaged.UIObjects.ButtonState.Disable, pane.GetControlPanePlayButtonState());
			}
		}

		[Fact]
		public void RenameRefusesTheNameOfAnotherVideo()
		{
			string movies = VideoPlugins.Folder("a.avi", "b.avi");
			using (DMXStart dmx = new DMXStart())
			{
				MyVideosPane pane = VideoPlugins.OpenMyVideos(dmx, movies);
				VideoPlugins.ClickThumb(pane.VideoList, "a.avi");
				pane["rename.file"].RaiseClickEvent(pane["rename.file"], EventArgs.Empty);
				RenameVideoPane rename = Assert.IsType<RenameVideoPane>(D3DApp.theApp.CurrentPane);
				((Edit)rename["new.name"]).Name = "b";
				// the move's error comes in a WinForms box (ErrorMessageBox): OK it as the user does
				string shown = null;
				// A WinForms timer on the UI thread checks every 50 ms for the error box, records
				// its title and clicks its first button.
				Timer press = new Timer();
				press.Interval = 50;
				press.Tick += delegate
				{
					Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
					if (box == null)
						return;
					press.Stop();
					shown = box.Text;
					box.Controls.OfType<System.Windows.Forms.Button>().First().PerformClick();
				};
				press.Start();
				rename["ok.button"].RaiseClickEvent(rename["ok.button"], EventArgs.Empty);
				// Stops the timer in case no box appeared.
				press.Stop();

				// The box carries the title "DMX"; the rename pane stays open.
				Assert.Equal("DMX", shown);
				Assert.Same(rename, D3DApp.theApp.CurrentPane);
				// These checks rely on Folder writing each file's name as its content: both files
				// are left as they were.
				Assert.Equal("a.avi", File.ReadAllText(Path.Combine(movies, "a.avi")));
				Assert.Equal("b.avi", File.ReadAllText(Path.Combine(movies, "b.avi")));
			}
		}
	}
}
