/*
 * These tests build a small skin, open a test window on it, and check that layout XML becomes a
 * live tree of panes and controls. The tests read elements by id, send clicks and keys through the
 * window's handlers, and check the results. Rendering is checked by saving the back buffer to a
 * PNG and sampling pixels. Each test runs in the "DMX engine" collection, so it never overlaps
 * another test that uses the engine. Each test disposes its TestSkin, which closes the window and
 * deletes its temp folder.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using CommonUIManaged;
using CommonUIManaged.UIObjects;
using Microsoft.DirectX.Direct3D;
using Xunit;
using Bitmap = CommonUIManaged.UIObjects.Bitmap;
using Button = CommonUIManaged.UIObjects.Button;

namespace Program.Tests.Engine
{
	/// <summary>A skin made the way the program's skins are (plain files zipped into a .skn) becomes a drawn, clickable tree.</summary>
	[Collection("DMX engine")]
	public class EngineCoreTests
	{
		/// <summary>
		/// A 640x480 pane holding a red bitmap, a text, and two buttons on one row (top 100, left
		/// 200 and 340), so Right from ok.button has a neighbour to reach. Only ok.button and the
		/// text name strings; other.button has none.
		/// </summary>
		private const string HomeXml =
			"<Pane id=\"home\" width=\"640\" height=\"480\">" +
			"<Bitmap id=\"picture\" offsetLeft=\"20\" offsetTop=\"20\" width=\"100\" height=\"100\" image=\"red.square\"/>" +
			"<Text id=\"title\" offsetLeft=\"200\" offsetTop=\"20\" width=\"300\" height=\"30\" font=\"normal\" color=\"text.normal\" string=\"greeting.text\"/>" +
			"<Button id=\"ok.button\" offsetLeft=\"200\" offsetTop=\"100\" width=\"120\" height=\"40\" string=\"button.ok\"/>" +
			"<Button id=\"other.button\" offsetLeft=\"340\" offsetTop=\"100\" width=\"120\" height=\"40\"/>" +
			"</Pane>";

		[Fact]
		public void SkinLayoutBecomesDrawnClickableTree()
		{
			// The given files override or add to the skin's default files before it is zipped.
			// Here they add the string table and the home layout.
			using (TestSkin skin = new TestSkin(new Dictionary<string, string> {
				{ "Strings.ENU.xml", "<Strings><String id=\"greeting.text\">Hello</String><String id=\"button.ok\">OK</String></Strings>" },
				{ "Home.xml", HomeXml } }))
			{
				// Strings are resolved from the zipped skin by the ResourceManager alone, before
				// any window exists.
				Assert.Equal("Hello", skin.Resources.GetString(0, "greeting.text"));
				TestSkin.App app = skin.Start();

				// A pane is opened by its layout file name, and the returned pane becomes the
				// view's current pane.
				Pane home = app.SetActivePane("Home.xml");
				Assert.Same(home, app.View.CurrentPane);
				Assert.IsType<Bitmap>(home["picture"]);
				// A Text's Name holds the resolved string "Hello", not the key "greeting.text".
				Assert.Equal("Hello", ((Text)home["title"]).Name);
				Button ok = Assert.IsType<Button>(home["ok.button"]);
				Button other = Assert.IsType<Button>(home["other.button"]);
				Assert.Equal("OK", ok.Name);

				int okClicks = 0, otherClicks = 0;
				ok.Click += delegate { okClicks++; };
				other.Click += delegate { otherClicks++; };
				// Clicking at the centre of ItemRect follows wherever the engine placed the
				// button. With the pane at the origin, that is (200+60, 100+20) = (260, 120),
				// which lies inside ok.button only.
				Rectangle r = ok.ItemRect;
				// ClickAt moves the cursor there, then sends a left mouse down and up at the same
				// client point.
				app.ClickAt(new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
				Assert.Equal(1, okClicks);
				Assert.Equal(0, otherClicks);

				D3DApp.GoEvents();
				// The shot goes into the skin's temp folder, so Dispose deletes it with the rest.
				string shot = Path.Combine(skin.Dir, "frame.png");
				using (Surface back = app.theDevice.GetBackBuffer(0, 0, BackBufferType.Mono))
					SurfaceLoader.Save(shot, ImageFileFormat.Png, back);
				using (System.Drawing.Bitmap frame = new System.Drawing.Bitmap(shot))
				{
					Rectangle pic = home["picture"].ItemRect;
					// The picture's centre must show the red image. The loose thresholds allow for
					// scaling the 8x8 image up to 100x100.
					Color c = frame.GetPixel(pic.X + pic.Width / 2, pic.Y + pic.Height / 2);
					Assert.True(c.R > 200 && c.G < 50 && c.B < 50, "image pixel is " + c);
					// (5, 470) lies outside every element of HomeXml, so only the cleared
					// background, black, may show there.
					Assert.Equal(Color.Black.ToArgb(), frame.GetPixel(5, 470).ToArgb());
				}
			}
		}

		/// <summary>
		/// A layout element may be named by a fully qualified class name instead of the short tag.
		/// </summary>
		[Fact]
		public void LayoutMayNameAClassByItsFullName()
		{
			using (TestSkin skin = new TestSkin(new Dictionary<string, string> { { "Home.xml",
				"<Pane id=\"home\" width=\"640\" height=\"480\"><CommonUIManaged.UIObjects.Button id=\"go\" width=\"50\" height=\"20\"/></Pane>" } }))
			{
				Pane home = skin.Start().SetActivePane("Home.xml");
				Assert.IsType<Button>(home["go"]);
			}
		}

		[Fact]
		public void ArrowKeysMoveTheFocusToTheNeighbourOnThatSide()
		{
			using (TestSkin skin = new TestSkin(new Dictionary<string, string> {
				{ "Strings.ENU.xml", "<Strings><String id=\"greeting.text\">Hello</String></Strings>" },
				{ "Home.xml", HomeXml } }))
			{
				TestSkin.App app = skin.Start();
				Pane home = app.SetActivePane("Home.xml");
				UIObject ok = home["ok.button"], other = home["other.button"];
				// When the pane opens, the focus is on ok.button.
				Assert.True(ok.HasFocus);

				// Right moves the focus to other.button, which sits on the same row 140 pixels
				// further right.
				app.View.OnFormsKeyDown(app, new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Right));
				Assert.True(other.HasFocus);
				Assert.False(ok.HasFocus);
				// A focused control's state string becomes "focus"; that state selects its focus
				// art.
				Assert.Equal("focus", other.m_szState);

				app.View.OnFormsKeyDown(app, new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Left));
				Assert.True(ok.HasFocus);
				Assert.False(other.HasFocus);
			}
		}

		[Fact]
		public void DisabledButtonGivesUpTheFocusAndAnswersNeitherEnterNorClick()
		{
			using (TestSkin skin = new TestSkin(new Dictionary<string, string> { { "Home.xml", HomeXml } }))
			{
				TestSkin.App app = skin.Start();
				Pane home = app.SetActivePane("Home.xml");
				Button ok = (Button)home["ok.button"], other = (Button)home["other.button"];
				int okClicks = 0, otherClicks = 0;
				ok.Click += delegate { okClicks++; };
				other.Click += delegate { otherClicks++; };
				Assert.True(ok.HasFocus);

				// Disabling the focused button moves the focus on to other.button by itself, with
				// no key press.
				ok.Enabled = false;
				Assert.False(ok.HasFocus);
				Assert.True(other.HasFocus);
				// Enter now goes to other.button, which gives its one click. The click on
				// ok.button's centre after it must give none, so the counts end at 0 and 1.
				app.View.OnFormsKeyDown(app, new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Enter));
				Rectangle r = ok.ItemRect;
				app.ClickAt(new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
				Assert.Equal(0, okClicks);
				Assert.Equal(1, otherClicks);
			}
		}

		[Fact]
		public void ClickGivesTheFocusToAnEditThatCanTakeItAndTypingGoesThere()
		{
			// ok.button takes the focus first. The "name" edit spans x 20..320 and y 200..230. The
			// disabled "locked" edit spans y 300..330.
			using (TestSkin skin = new TestSkin(new Dictionary<string, string> { { "Home.xml", "<Pane id=\"home\" width=\"640\" height=\"480\">" +
				"<Button id=\"ok.button\" offsetLeft=\"200\" offsetTop=\"100\" width=\"120\" height=\"40\"/>" +
				"<Edit id=\"name\" offsetLeft=\"20\" offsetTop=\"200\" width=\"300\" height=\"30\" font=\"normal\" color=\"text.normal\"/>" +
				"<Edit id=\"locked\" offsetLeft=\"20\" offsetTop=\"300\" width=\"300\" height=\"30\" font=\"normal\" color=\"text.normal\" enabled=\"false\"/></Pane>" } }))
			{
				TestSkin.App app = skin.Start();
				Pane home = app.SetActivePane("Home.xml");
				Edit name = (Edit)home["name"], locked = (Edit)home["locked"];
				Assert.True(home["ok.button"].HasFocus);

				// (30, 310) is inside "locked"; the focus must stay on the button.
				app.ClickAt(new Point(30, 310));		// a disabled box takes no focus
				Assert.True(home["ok.button"].HasFocus);
				Assert.False(locked.HasFocus);

				// (30, 210) is inside "name", which is enabled and takes the focus.
				app.ClickAt(new Point(30, 210));
				Assert.True(name.HasFocus);
				Assert.False(home["ok.button"].HasFocus);
				// The key press goes to the focused edit, which starts empty, so its text becomes
				// "x".
				app.View.OnFormsKeyPress(app, new System.Windows.Forms.KeyPressEventArgs('x'));
				Assert.Equal("x", name.Name);
			}
		}

		[Fact]
		public void ButtonShownLaterIsDrawnWithItsStateArt()
		{
			// The skin's Buttons template gets a red bitmap that fills the button as its "normal"
			// art. The button starts hidden, so its art must still appear when it is shown after
			// the pane has opened.
			using (TestSkin skin = new TestSkin(new Dictionary<string, string> {
				{ "Skin.xml", TestSkin.SkinXml.Replace("<Buttons>", "<Buttons><Bitmap id=\"normal\" fillWidth=\"true\" fillHeight=\"true\" image=\"red.square\"/>") },
				{ "Home.xml", "<Pane id=\"home\" width=\"640\" height=\"480\"><Button id=\"later\" offsetLeft=\"200\" offsetTop=\"100\" width=\"120\" height=\"40\" visible=\"false\"/></Pane>" } }))
			{
				TestSkin.App app = skin.Start();
				UIObject later = app.SetActivePane("Home.xml")["later"];
				later.Visible = true;
				D3DApp.GoEvents();
				string shot = Path.Combine(skin.Dir, "frame.png");
				using (Surface back = app.theDevice.GetBackBuffer(0, 0, BackBufferType.Mono))
					SurfaceLoader.Save(shot, ImageFileFormat.Png, back);
				using (System.Drawing.Bitmap frame = new System.Drawing.Bitmap(shot))
				{
					// The point (10, 10) inside the button falls on its filled art. Only red and
					// green are checked.
					Color c = frame.GetPixel(later.ItemRect.X + 10, later.ItemRect.Y + 10);
					Assert.True(c.R > 200 && c.G < 50, "button art pixel is " + c);
				}
			}
		}

		[Fact]
		public void BackReturnsToThePreviousPane()
		{
			using (TestSkin skin = new TestSkin(new Dictionary<string, string> {
				{ "Home.xml", HomeXml },
				{ "Second.xml", "<Pane id=\"second\" width=\"640\" height=\"480\"><Button id=\"go\" offsetLeft=\"10\" offsetTop=\"10\" width=\"50\" height=\"20\"/></Pane>" } }))
			{
				TestSkin.App app = skin.Start();
				Pane home = app.SetActivePane("Home.xml");
				// Opening a second pane hides the first but keeps it for Back.
				Pane second = app.SetActivePane("Second.xml");
				Assert.Same(second, app.View.CurrentPane);
				Assert.False(home.Visible);

				app.ShowPreviousPane();

				Assert.Same(home, app.View.CurrentPane);
				Assert.True(home.Visible);
				// After Back, the second pane is removed from the view's children, not just
				// hidden.
				Assert.False(app.View.Children.Contains("second"));
			}
		}
	}
}
