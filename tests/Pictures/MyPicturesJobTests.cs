using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using CommonUIManaged.Utility;
using Program.Tests.Shell;
using SlideShowPane = CommonUIManaged.UIObjects.SlideShowPane;
using SlidePlayer = CommonUIManaged.UIObjects.SlidePlayer;
using Edit = CommonUIManaged.UIObjects.Edit;
using MessageBoxEx = CommonUIManaged.UIObjects.MessageBoxEx;
using VelmeNix.Plugin;
using Xunit;

namespace Program.Tests.Pictures
{
	/// <summary>My Pictures as the running DMX loads it (from just behind the descriptor's licence check).</summary>
	/// <summary>A pictures home folder with three JPEGs for a test; the setting it replaces comes back afterwards.</summary>
	public abstract class PicturesHomeFolder : IDisposable
	{
		protected readonly string m_home;
		/// <summary>
		/// A field initializer runs before the constructor body, so this is the setting as it was
		/// before the test changed it.
		/// </summary>
		private readonly string m_oldHome = SettingArgu.PictureSetting_General_HomeDirectory;

		protected PicturesHomeFolder(string name)
		{
			m_home = Path.Combine(Path.GetTempPath(), name + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(m_home);
			// The widths are 64, 128 and 192 by 48 high. The rotation test expects 48 x 128 for
			// photo2, and the print test tells photo1 and photo3 apart by 64 and 192.
			for (int i = 1; i <= 3; i++)
				using (Bitmap b = new Bitmap(64 * i, 48))
					b.Save(Path.Combine(m_home, "photo" + i + ".jpg"), ImageFormat.Jpeg);
		}

		public void Dispose()
		{
			SettingArgu.PictureSetting_General_HomeDirectory = m_oldHome;
			foreach (string f in Directory.GetFiles(m_home)) File.Delete(f); // the folder stays: the running program remembers it
		}
	}

	/// <summary>Closes any modal box a job shows (but the expected one) so that the test fails on it instead of waiting.</summary>
	internal sealed class BoxGuard : IDisposable
	{
		/// <summary>
		/// This is a Windows Forms timer. It ticks on the UI thread, and only while messages are
		/// pumped, as in a modal box's own loop or in dmx.Pump.
		/// </summary>
		private readonly Timer m_timer = new Timer { Interval = 100 };
		public string Shown;	// what the boxes said

		public BoxGuard(string expected = null)
		{
			m_timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
				{
					MessageBoxEx box = f as MessageBoxEx;	// a DMX message box waits for its Result
					// A DMX box counts while its Result is still None; any other form counts while
					// it is modal. The form named as expected is always left alone.
					if ((box != null ? box.Result == DialogResult.None : f.Modal) && f.Name != expected)
					{
						// Text is gathered from the form's controls and their direct children
						// only, two levels deep.
						Shown += f.Text + ": " + string.Join(" ", f.Controls.Cast<Control>().Concat(f.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>())).Select(c => c.Text)) + "\n";
						// Cancelling lets the job go on, so the test ends on the Shown check
						// rather than waiting forever.
						if (box != null)
							box.Result = DialogResult.Cancel;
						else
							f.DialogResult = DialogResult.Cancel;
					}
				}
			};
			m_timer.Start();
		}

		public void Dispose() { m_timer.Dispose(); }
	}

	[Collection("DMX engine")]
	public class MyPicturesJobTests : PicturesHomeFolder
	{
		public MyPicturesJobTests() : base("mypictures")
		{
		}

		// the plug-in as its descriptor (Plugins\MyPictures.dmx) describes it
		internal static DMXPlugInDll Descriptor(DMXStart dmx, string name, string type)
		{
			DMXPlugInDll plugIn = new DMXPlugInDll();
			plugIn.FileName = name + ".dmx";
			plugIn.IsPathRelative = true;
			plugIn.Location = Directory.GetCurrentDirectory() + "\\Plugins\\" + name + "\\" + name + ".dll";
			plugIn.MenuItem = name;
			plugIn.Type = type;
			return plugIn;
		}

		// My Pictures opened on the home folder, with the given pictures of it chosen
		private MyPictures.MyPicturesPane Open(DMXStart dmx, params string[] chosen)
		{
			// Set before the plug-in loads so that the pane opens on this test's folder.
			SettingArgu.PictureSetting_General_HomeDirectory = m_home;
			dmx.AddPluginBehindLicenceCheck(Descriptor(dmx, "MyPictures", "MyPictures.MyPicturesPlugIn"), Category.CategoryID.Pictures, LocationKey.Verb.Services);
			dmx.Plugins.LoadPluginDllOfType("MyPictures.MyPicturesPlugIn", "");
			dmx.Pump();
			// The cast holds only once the pump has let the load make My Pictures the current
			// pane.
			MyPictures.MyPicturesPane pane = (MyPictures.MyPicturesPane)D3DApp.theApp.CurrentPane;
			StringCollection selected = new StringCollection();
			foreach (string name in chosen)
				selected.Add(Path.Combine(m_home, name));
			pane.SelectedThumbList = selected;
			pane.SetupSelectedFileList();
			return pane;
		}

		/// <summary>
		/// The loop pumps every 20 ms. done() is asked once more at the end, so a condition met
		/// just at the timeout still passes.
		/// </summary>
		private static bool Until(DMXStart dmx, Func<bool> done, int ms)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done() && watch.ElapsedMilliseconds < ms)
			{
				dmx.Pump();
				System.Threading.Thread.Sleep(20);
			}
			return done();
		}

		[Fact]
		public void BrowsingShowsThePicturesOfTheHomeFolder()
		{
			using (BoxGuard boxes = new BoxGuard())
			using (DMXStart dmx = new DMXStart())
			{
				MyPictures.MyPicturesPane pane = Open(dmx);
				VelmeNix.Controls.DMXThumbList list = (VelmeNix.Controls.DMXThumbList)pane["file.list"];
				Assert.Equal(3, list.GetAllThumbInFolder().Count);
				Assert.Null(boxes.Shown);
			}
		}

		[Fact]
		public void FolderChosenOnThePicturesSettingsPageIsTheOneMyPicturesShows()
		{
			// Trip holds one copy of photo1, so after the change the list must show that one file
			// and none of the home folder's.
			string trip = Path.Combine(m_home, "Trip");
			Directory.CreateDirectory(trip);
			File.Copy(Path.Combine(m_home, "photo1.jpg"), Path.Combine(trip, "beach.jpg"), true);
			System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 100 };
			using (BoxGuard boxes = new BoxGuard())
			using (DMXStart dmx = new DMXStart())
			{
				MyPictures.MyPicturesPane pane = Open(dmx);
				pane.RaiseClickEvent(pane["settings.button"], EventArgs.Empty);	// Settings: the plug-in's settings category
				VelmeNix.Panes.SettingsPane settings = Assert.IsType<VelmeNix.Panes.SettingsPane>(D3DApp.theApp.CurrentPane);
				settings.SettingsList.RaiseClickEvent(settings.SettingsList["0"], EventArgs.Empty);	// its folder page
				MyPictures.PictureSettingGeneral page = Assert.IsType<MyPictures.PictureSettingGeneral>(D3DApp.theApp.CurrentPane);
				Assert.Equal(m_home, ((CommonUIManaged.UIObjects.Text)page["pathinfo"]).Name);

				// Browse: the folder picker (its own message loop) on the home folder; the user opens Trip, then OK
				user.Tick += delegate
				{
					CommonUIManaged.UIObjects.UIObject picker = D3DApp.theApp.CurrentPane;
					if (picker == null || picker.ID != "file.selector")
						return;
					CommonUIManaged.UIObjects.UIObject browser = picker["file.browser"];
					CommonUIManaged.UIObjects.ThumbButton folder = browser.Children.Values.OfType<CommonUIManaged.UIObjects.ThumbButton>().FirstOrDefault(b => b.Name == "Trip");
					if (folder == null)
						return;	// listed once drawn
					user.Stop();
					browser.RaiseClickEvent(folder, EventArgs.Empty);
					picker.RaiseClickEvent(picker["ok.button"], EventArgs.Empty);
				};
				user.Start();
				// This returns only after the picker has closed, so the OK below reads the folder
				// chosen in it.
				page.RaiseClickEvent(page["select.button"], EventArgs.Empty);
				page.RaiseClickEvent(page["ok.button"], EventArgs.Empty);
				Assert.Equal(trip, SettingArgu.PictureSetting_General_HomeDirectory);

				// Home (whose menu reads the descriptors again: the plug-in comes back from behind the check), then My Pictures
				dmx.App.View.FireTransPaneButtonEvents("toolbar.home");
				// The same load as in Open, since the home menu's reading of the descriptors takes
				// the plug-in back behind the check.
				dmx.AddPluginBehindLicenceCheck(Descriptor(dmx, "MyPictures", "MyPictures.MyPicturesPlugIn"), Category.CategoryID.Pictures, LocationKey.Verb.Services);
				dmx.Plugins.LoadPluginDllOfType("MyPictures.MyPicturesPlugIn", "");
				dmx.Pump();
				VelmeNix.Controls.DMXThumbList list = (VelmeNix.Controls.DMXThumbList)D3DApp.theApp.CurrentPane["file.list"];
				Assert.Equal(new[] { Path.Combine(trip, "beach.jpg") }, list.GetAllThumbInFolder().Cast<string>());
				Assert.Null(boxes.Shown);
			}
			user.Dispose();
		}

		[Fact]
		public void RotateRightResavesThePictureTurned()
		{
			using (BoxGuard boxes = new BoxGuard())
			using (DMXStart dmx = new DMXStart())
			{
				MyPictures.MyPicturesPane pane = Open(dmx, "photo2.jpg");
				pane.OnEdit(null, EventArgs.Empty);	// the Edit verb: My Pictures' own edit pane
				dmx.Pump();
				MyPictures.ModifyPicturePane edit = (MyPictures.ModifyPicturePane)D3DApp.theApp.CurrentPane;
				edit.RaiseClickEvent(edit["rotate.right.button"], EventArgs.Empty);
				edit.RaiseClickEvent(edit["done.edit.button"], EventArgs.Empty);
				dmx.Pump();

				Assert.Same(pane, D3DApp.theApp.CurrentPane);
				using (Bitmap b = new Bitmap(Path.Combine(m_home, "photo2.jpg")))
					Assert.Equal(new Size(48, 128), b.Size);
				Assert.Null(boxes.Shown);
			}
		}

		// photo1.jpg chosen, Edit, then its Rename: the rename pane, over the edit pane
		private MyPictures.RenamePicturePane OpenRename(DMXStart dmx, out MyPictures.ModifyPicturePane edit)
		{
			Open(dmx, "photo1.jpg").OnEdit(null, EventArgs.Empty);
			dmx.Pump();
			edit = (MyPictures.ModifyPicturePane)D3DApp.theApp.CurrentPane;
			edit.RaiseClickEvent(edit["rename.file"], EventArgs.Empty);
			dmx.Pump();
			return (MyPictures.RenamePicturePane)D3DApp.theApp.CurrentPane;
		}

		[Fact]
		public void RenameGivesThePictureTheNewName()
		{
			using (BoxGuard boxes = new BoxGuard())
			using (DMXStart dmx = new DMXStart())
			{
				MyPictures.ModifyPicturePane edit;
				MyPictures.RenamePicturePane rename = OpenRename(dmx, out edit);
				((Edit)rename["new.name"]).Name = "holiday";
				rename.RaiseClickEvent(rename["ok.button"], EventArgs.Empty);
				dmx.Pump();

				Assert.Same(edit, D3DApp.theApp.CurrentPane);
				Assert.False(File.Exists(Path.Combine(m_home, "photo1.jpg")));
				Assert.True(File.Exists(Path.Combine(m_home, "holiday.jpg")));
				Assert.Equal("holiday.jpg", Path.GetFileName(((CommonUIManaged.UIObjects.Text)edit["thumb.name"]).Name));	// the edit pane goes on with it
				Assert.Null(boxes.Shown);
			}
		}

		// an empty name: the box says so, Enter answers it, and the keys come back to the window: the new name is typed
		[Fact]
		public void AfterTheBoxOfAnEmptyNameTheNewNameIsTyped()
		{
			// There is no BoxGuard here: the empty-name box is expected, and Enter is what answers
			// it.
			using (DMXStart dmx = new DMXStart())
			using (Timer enter = new Timer { Interval = 100 })
			{
				MyPictures.RenamePicturePane rename = OpenRename(dmx, out _);
				Edit name = (Edit)rename["new.name"];
				DMXStart.Xdotool("mousemove 400 300");	// over the window, and the box centred on it, on no button
				name.Name = "";
				enter.Tick += delegate
				{
					if (!Application.OpenForms.OfType<MessageBoxEx>().Any(b => b.Visible))
						return;
					enter.Stop();
					// The key goes through xdotool to the real window, as a user's would, not
					// through the box's Result.
					DMXStart.Xdotool("key Return");
				};
				enter.Start();
				try
				{
					// The box is modal, so the click returns only after Enter has answered it.
					rename.RaiseClickEvent(rename["ok.button"], EventArgs.Empty);
					Assert.Equal("photo1", name.Name);	// the box was answered: the name is given back
					dmx.Pump();	// the box's windows leave the screen
					DMXStart.Xdotool("type x");
					Assert.True(Until(dmx, () => name.Name == "photo1x", 3000), "typed after the box: " + name.Name);
					rename.RaiseClickEvent(rename["ok.button"], EventArgs.Empty);
					Assert.True(File.Exists(Path.Combine(m_home, "photo1x.jpg")));
				}
				finally
				{
					// This is in finally so that the pointer leaves even when an assertion fails.
					DMXStart.Xdotool("mousemove 1023 767");	// off the windows of later tests
				}
			}
		}

		// the thumb of My Pictures' list that shows the picture, double-clicked as the user does (its first click chooses it)
		private static void DoubleClick(MyPictures.MyPicturesPane pane, string name)
		{
			MyPictures.Controls.ThumbList list = (MyPictures.Controls.ThumbList)pane["file.list"];
			list.WaiteForRefreshEnd();	// the thumbs are listed on a thread of the list's own (as the user sees them come)
			for (int i = 0; i < list.Count; i++)
			{
				CommonUIManaged.UIObjects.ThumbButton thumb = list[i] as CommonUIManaged.UIObjects.ThumbButton;
				// Every thumb with that file name gets both clicks. The first chooses it, as it
				// would for a user.
				if (thumb != null && thumb.FileInfo != null && thumb.FileInfo.Name == name)
				{
					thumb.RaiseClickEvent(thumb, EventArgs.Empty);
					thumb.RaiseDoubleClickEvent(thumb, EventArgs.Empty);
				}
			}
		}

		[Fact]
		public void DoubleClickShowsThatPicturePausedTheArrowsTurnAndBackOrEscapeLeave()
		{
			using (BoxGuard boxes = new BoxGuard())
			using (DMXStart dmx = new DMXStart())
			{
				MyPictures.MyPicturesPane pane = Open(dmx);
				VelmeNix.App.DMXView view = (VelmeNix.App.DMXView)D3DApp.theApp.View;
				var experience = D3DApp.theApp.CurrentState.DMXExperience;
				DoubleClick(pane, "photo2.jpg");
				Assert.IsAssignableFrom<SlideShowPane>(D3DApp.theApp.CurrentPane);
				// the slides from the clicked one on (photo2, photo3, photo1), held on the first: Play, Stop and the skips answer
				Assert.True(Until(dmx, () => view.ControlPane["transport.stop"].Enabled, 2000));
				// Progress is slides shown over slides: photo2 first of three gives 1/3 = 0.333.
				Assert.Equal(1 / 3.0, experience.SlideShowProcess, 3);
				Assert.True(view.ControlPane["transport.play"].Visible && view.ControlPane["transport.trackfwd"].Enabled);
				view.OnFormsKeyDown(D3DApp.theApp, new KeyEventArgs(Keys.Right));
				// Right moves to the second slide (2/3 > 0.5), and Back returns to the first (1/3
				// < 0.5).
				Assert.True(Until(dmx, () => experience.SlideShowProcess > 0.5, 1000));
				view.ControlPane["transport.trackback"].RaiseClickEvent(view.ControlPane["transport.trackback"], EventArgs.Empty);
				Assert.True(Until(dmx, () => experience.SlideShowProcess < 0.5, 1000));

				Assert.True(view.TransPane["toolbar.back"].Enabled);
				view.TransPane["toolbar.back"].RaiseClickEvent(view.TransPane["toolbar.back"], EventArgs.Empty);
				Assert.Same(pane, D3DApp.theApp.CurrentPane);
				DoubleClick(pane, "photo1.jpg");
				view.OnFormsKeyDown(D3DApp.theApp, new KeyEventArgs(Keys.Escape));
				Assert.Same(pane, D3DApp.theApp.CurrentPane);
				Assert.Null(D3DApp.theApp.player);
				Assert.True(Until(dmx, () => !view.ControlPane["transport.stop"].Enabled, 1000));
				Assert.Null(boxes.Shown);
			}
		}

		[Fact]
		public void SlideshowOfTheChosenPicturesShowsEachForTheSetDurationAndLeavesAtTheEnd()
		{
			// Saved before the change and put back in finally, so a failed assertion leaves no
			// one-second slideshow for later tests.
			int duration = SettingArgu.PictureSetting_SlideShow_Duration;
			string transition = SettingArgu.PictureSetting_SlideShow_Transition;
			try
			{
				using (BoxGuard boxes = new BoxGuard())
				using (DMXStart dmx = new DMXStart())
				{
					SettingArgu.PictureSetting_SlideShow_Duration = 1;
					SettingArgu.PictureSetting_SlideShow_Transition = "transition.none";
					MyPictures.MyPicturesPane pane = Open(dmx, "photo1.jpg", "photo3.jpg");
					var experience = D3DApp.theApp.CurrentState.DMXExperience;
					Stopwatch watch = Stopwatch.StartNew();
					pane.RaiseClickEvent(pane["play.button"], EventArgs.Empty);	// Play (the plug-in's slideshow) of the chosen two
					SlideShowPane show = Assert.IsAssignableFrom<SlideShowPane>(D3DApp.theApp.CurrentPane);
					Assert.Equal(2, ((SlidePlayer)show["slide.player"]).SlideCount());

					Assert.True(Until(dmx, () => experience.SlideShowProcess > 0, 1000));
					// This is the first of two slides: 1/2 = 0.5.
					Assert.Equal(0.5, experience.SlideShowProcess, 3);
					// the next picture after the set second and the transition's two (SettingArgu's TransitionDuration)
					Assert.True(Until(dmx, () => experience.SlideShowProcess > 0.5, 6000));
					// The window is one second of duration plus two of transition, 3000 ms, with
					// margin on both sides.
					Assert.InRange(watch.ElapsedMilliseconds, 2800, 5000);
					Assert.True(Until(dmx, () => D3DApp.theApp.CurrentPane == pane, 5000));	// the end of the slides leaves the screen
					// Both slides at 3 s each take 6000 ms before the show leaves.
					Assert.InRange(watch.ElapsedMilliseconds, 5800, 9000);
					Assert.Null(boxes.Shown);
				}
			}
			finally
			{
				SettingArgu.PictureSetting_SlideShow_Duration = duration;
				SettingArgu.PictureSetting_SlideShow_Transition = transition;
			}
		}

		[Fact]
		public void TransportStopEndsTheSlideshow()
		{
			using (BoxGuard boxes = new BoxGuard())
			using (DMXStart dmx = new DMXStart())
			{
				MyPictures.MyPicturesPane pane = Open(dmx, "photo1.jpg", "photo3.jpg");
				VelmeNix.App.DMXView view = (VelmeNix.App.DMXView)D3DApp.theApp.View;
				pane.RaiseClickEvent(pane["play.button"], EventArgs.Empty);
				Assert.True(Until(dmx, () => view.ControlPane["transport.stop"].Enabled && view.ControlPane["transport.pause"].Visible, 2000));
				Action<string> click = id => view.ControlPane[id].RaiseClickEvent(view.ControlPane[id], EventArgs.Empty);
				foreach (string id in new[] { "transport.muteoff", "transport.muteon", "transport.loop", "transport.loopon" })
				{
					click(id);	// Mute and Loop go on as the slides show (the player's overlay is a video player's)
					dmx.Pump();
				}
				click("transport.stop");

				Assert.Same(pane, D3DApp.theApp.CurrentPane);
				Assert.Null(D3DApp.theApp.player);
				// -1 means no slideshow is running.
				Assert.Equal(-1, D3DApp.theApp.CurrentState.DMXExperience.SlideShowProcess);
				Assert.Null(boxes.Shown);
			}
		}
	}
}
