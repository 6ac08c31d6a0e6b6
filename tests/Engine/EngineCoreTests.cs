using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.DirectX.Direct3D;
using Xunit;
using Bitmap = CommonUIManaged.UIObjects.Bitmap;
using Button = CommonUIManaged.UIObjects.Button;

namespace Program.Tests.Engine
{
	/// <summary>A skin made the way the program's skins are (plain files zipped into a .skn) becomes a drawn, clickable tree.</summary>
	public class EngineCoreTests
	{
		private class TestApp : D3DApp
		{
			public void ClickAt(Point pt)
			{
				Cursor.Position = PointToScreen(pt);
				OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0));
				OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0));
			}
		}

		private static string BuildSkin(string dir)
		{
			string src = Path.Combine(dir, "DMX");
			Directory.CreateDirectory(Path.Combine(src, "Images"));
			using (System.Drawing.Bitmap red = new System.Drawing.Bitmap(8, 8))
			{
				using (Graphics g = Graphics.FromImage(red))
					g.Clear(Color.FromArgb(255, 255, 0, 0));
				red.Save(Path.Combine(src, "Images", "red.png"), ImageFormat.Png);
			}
			File.WriteAllText(Path.Combine(src, "Skin.xml"),
				"<Skin width=\"640\" height=\"480\">" +
				"<Bitmaps><red.square file=\"Images/red.png\"/></Bitmaps>" +
				"<Colors><text.normal R=\"255\" G=\"255\" B=\"255\"/></Colors>" +
				"<Fonts><normal font=\"Sans\" size=\"14\" bold=\"false\"/></Fonts>" +
				"<Controls><Buttons><Text id=\"text\" fillWidth=\"true\" fillHeight=\"true\" font=\"normal\" color=\"text.normal\"/></Buttons></Controls>" +
				"</Skin>");
			File.WriteAllText(Path.Combine(src, "Strings.ENU.xml"),
				"<Strings><String id=\"greeting.text\">Hello</String><String id=\"button.ok\">OK</String></Strings>");
			File.WriteAllText(Path.Combine(src, "View.xml"), "<View id=\"view\" width=\"640\" height=\"480\"/>");
			File.WriteAllText(Path.Combine(src, "MsgBox.xml"),
				"<MessageBoxPane id=\"msgbox\" offsetLeft=\"120\" offsetTop=\"140\" width=\"400\" height=\"200\" visible=\"false\">" +
				"<Button id=\"ok.button\" offsetLeft=\"10\" offsetTop=\"150\" width=\"80\" height=\"30\"/>" +
				"<Button id=\"cancel.button\" offsetLeft=\"110\" offsetTop=\"150\" width=\"80\" height=\"30\"/>" +
				"<Button id=\"yes.button\" offsetLeft=\"210\" offsetTop=\"150\" width=\"80\" height=\"30\"/>" +
				"<Button id=\"no.button\" offsetLeft=\"310\" offsetTop=\"150\" width=\"80\" height=\"30\"/>" +
				"</MessageBoxPane>");
			File.WriteAllText(Path.Combine(src, "Home.xml"),
				"<Pane id=\"home\" width=\"640\" height=\"480\">" +
				"<Bitmap id=\"picture\" offsetLeft=\"20\" offsetTop=\"20\" width=\"100\" height=\"100\" image=\"red.square\"/>" +
				"<Text id=\"title\" offsetLeft=\"200\" offsetTop=\"20\" width=\"300\" height=\"30\" font=\"normal\" color=\"text.normal\" string=\"greeting.text\"/>" +
				"<Button id=\"ok.button\" offsetLeft=\"200\" offsetTop=\"100\" width=\"120\" height=\"40\" string=\"button.ok\"/>" +
				"<Button id=\"other.button\" offsetLeft=\"340\" offsetTop=\"100\" width=\"120\" height=\"40\"/>" +
				"</Pane>");
			string skn = Path.Combine(dir, "DMX.skn");
			new FastZip().CreateZip(skn, src, true, null);
			return skn;
		}

		[Fact]
		public void SkinLayoutBecomesDrawnClickableTree()
		{
			string dir = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			TestApp app = null;
			try
			{
				ResourceManager rm = new ResourceManager(BuildSkin(dir), "ENU");
				Assert.Equal("Hello", rm.GetString(0, "greeting.text"));

				app = new TestApp();
				app.ClientSize = new Size(640, 480);
				app.Show();
				Application.DoEvents();
				Assert.True(app.InitializeGraphics());

				Pane home = app.SetActivePane("Home.xml");
				Assert.Same(home, app.View.CurrentPane);
				Assert.IsType<Bitmap>(home["picture"]);
				Assert.Equal("Hello", ((Text)home["title"]).Name);
				Button ok = Assert.IsType<Button>(home["ok.button"]);
				Button other = Assert.IsType<Button>(home["other.button"]);
				Assert.Equal("OK", ok.Name);

				int okClicks = 0, otherClicks = 0;
				ok.Click += delegate { okClicks++; };
				other.Click += delegate { otherClicks++; };
				Rectangle r = ok.ItemRect;
				app.ClickAt(new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
				Assert.Equal(1, okClicks);
				Assert.Equal(0, otherClicks);

				D3DApp.GoEvents();
				string shot = Path.Combine(dir, "frame.png");
				using (Surface back = app.theDevice.GetBackBuffer(0, 0, BackBufferType.Mono))
					SurfaceLoader.Save(shot, ImageFileFormat.Png, back);
				using (System.Drawing.Bitmap frame = new System.Drawing.Bitmap(shot))
				{
					Rectangle pic = home["picture"].ItemRect;
					Color c = frame.GetPixel(pic.X + pic.Width / 2, pic.Y + pic.Height / 2);
					Assert.True(c.R > 200 && c.G < 50 && c.B < 50, "image pixel is " + c);
					Assert.Equal(Color.Black.ToArgb(), frame.GetPixel(5, 470).ToArgb());
				}
			}
			finally
			{
				if (app != null)
					app.Dispose();
				Directory.Delete(dir, true);
			}
		}
	}
}
