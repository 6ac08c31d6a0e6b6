using System.Drawing;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using VelmeNix.Panes;
using Xunit;
using Bitmap = CommonUIManaged.UIObjects.Bitmap;

namespace Program.Tests.Shell
{
	/// <summary>The plug-ins' own skins carry the control styles their screens ask for (styles are looked up in the control's skin)
	/// and lay the screens out where the shell leaves room for panes, between its toolbar and its control pane.</summary>
	[Collection("DMX engine")]
	public class PluginScreenTests
	{
		/// <summary>
		/// Runs once, before any test of this class.
		/// </summary>
		static PluginScreenTests() { Videos.VideoPlugins.Resolve(); }

		static void AssertButtonsDrawnInPaneArea(UIObject o, bool shown)
		{
			// A hidden parent hides its children. They are still walked, but with their button
			// checks off.
			shown = shown && o.Visible;
			if (shown && o is Button)
			{
				// The pane area is x 0 to 800 and y 60 to 520. The whole button must lie inside
				// it.
				Assert.True(new Rectangle(0, 60, 800, 460).Contains(o.OriginalRect), o.XMLFileName + " " + o.ID + " at " + o.OriginalRect);
				Bitmap normal = o["normal"] as Bitmap;
				Assert.True(normal != null && normal.Texture != null, o.ID + " has no art");
				// A null name counts as empty.
				Assert.NotEqual("", ((Button)o).Name ?? "");
			}
			if (!(o is ListBoxWS))	// a list places its own items
				foreach (UIObject child in o.Children.Values)
					AssertButtonsDrawnInPaneArea(child, shown);
		}

		// a browse screen and its verb buttons' plug-in menu, opened as the program opens them; its skin's number
		static int AssertScreen(DMXStart dmx, Category.CategoryID page)
		{
			Pane home = dmx.App.View.CurrentPane;
			AssertButtonsDrawnInPaneArea(home, true);
			// The location is set before the plug-in menu loads, because the menu is filled for
			// it.
			D3DApp.theApp.CurrentLocation = new LocationKey(page, LocationKey.Verb.View);	// as VerbButton.LoadPlugins with two answers
			AssertButtonsDrawnInPaneArea(dmx.App.SetActivePanePlugin("PluginMenu.xml", home.Assembly), true);
			// Back to the browse screen, so the next screen opens from there.
			D3DApp.theApp.ShowPreviousPane();
			// The pane's Assembly is the skin number, which the settings pages need below.
			return home.Assembly;
		}

		[Fact]
		public void MyPicturesMyVideosAndMyMusicScreensShowEveryButtonInThePaneArea()
		{
			string pictures = SettingArgu.PictureSetting_General_HomeDirectory;
			string folder = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "screens-" + System.Guid.NewGuid().ToString("N"))).FullName;
			// The try is the using's body, so finally runs while the program still runs. The
			// setting is restored and the folder deleted before dmx is disposed.
			using (DMXStart dmx = new DMXStart())
			try
			{
				SettingArgu.PictureSetting_General_HomeDirectory = folder;	// a folder of its own: the whole temp folder changes under other jobs
				dmx.AddPluginBehindLicenceCheck(Pictures.MyPicturesJobTests.Descriptor(dmx, "MyPictures", "MyPictures.MyPicturesPlugIn"), Category.CategoryID.Pictures, LocationKey.Verb.Services);
				dmx.Plugins.LoadPluginDllOfType("MyPictures.MyPicturesPlugIn", "");
				dmx.Pump();
				int picturesSkin = AssertScreen(dmx, Category.CategoryID.Pictures);
				Videos.VideoPlugins.OpenMyVideos(dmx, Videos.VideoPlugins.Folder("a.avi"));
				int videosSkin = AssertScreen(dmx, Category.CategoryID.MyVideos);
				Pane music = Music.MusicPluginJobTests.OpenMyMusic(dmx);
				int musicSkin = AssertScreen(dmx, Category.CategoryID.Music);

				// the settings pages, as the Settings list opens them
				music.RaiseClickEvent(music["settings.button"], System.EventArgs.Empty);
				SettingsPane settings = Assert.IsType<SettingsPane>(dmx.App.View.CurrentPane);
				foreach (object[] item in new[] { new object[] { picturesSkin, "PictureSettingGeneral.xml" }, new object[] { picturesSkin, "SlideShowSettingPane.xml" },
					new object[] { picturesSkin, "PictureSettingPicDisk.xml" }, new object[] { videosSkin, "VideosSettingPane.xml" }, new object[] { videosSkin, "VideoSettingVideoDisk.xml" },
					new object[] { musicSkin, "MyMusicSettingGeneral.xml" }, new object[] { musicSkin, "MyMusicSettingMusicDisk.xml" } })
				{
					// Each page gets the skin number of the plug-in that owns it, because styles
					// are looked up in the control's own skin.
					settings.switchsettingpane(new SettingItem((int)item[0], (string)item[1], (string)item[1], null, "folder.jpg", Category.CategoryID.General));
					dmx.Pump();
					AssertButtonsDrawnInPaneArea(Assert.IsAssignableFrom<SettingItemPane>(dmx.App.View.CurrentPane), true);
					// Back to the settings list before the next page opens.
					D3DApp.theApp.ShowPreviousPane();
				}
			}
			finally
			{
				SettingArgu.PictureSetting_General_HomeDirectory = pictures;
				System.IO.Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void SettingsOnAScreenTheRemoteOpenedShowsThatScreensSettings()
		{
			using (DMXStart dmx = new DMXStart())
			{
				dmx.AddPluginBehindLicenceCheck(Pictures.MyPicturesJobTests.Descriptor(dmx, "MyPictures", "MyPictures.MyPicturesPlugIn"), Category.CategoryID.Pictures, LocationKey.Verb.Services);
				((VelmeNix.App.DMXView)dmx.App.View).LaunchPictures();	// the remote's My Pictures button: a location without a category name
				dmx.Pump();
				Pane pictures = dmx.App.View.CurrentPane;
				pictures.RaiseClickEvent(pictures["settings.button"], System.EventArgs.Empty);
				SettingsPane settings = Assert.IsType<SettingsPane>(dmx.App.View.CurrentPane);
				// The title must name the screen even when the remote opened it, with no category
				// name in the location.
				Assert.Equal("Settings > My Pictures", settings.SettingsText.Name);
			}
		}
	}
}
