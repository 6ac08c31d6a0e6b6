using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using ICSharpCode.SharpZipLib.Zip;

namespace Program.Tests.Engine
{
	/// <summary>
	/// Test harness: writes a skin the way the program's skins are kept (plain files: Skin.xml, Strings.ENU.xml,
	/// layouts, Images/), zips it into a .skn, and starts a D3DApp window on it.
	/// </summary>
	internal sealed class TestSkin : IDisposable
	{
		/// <summary>
		/// Tests edit this text by replacing "&lt;Buttons&gt;" and "&lt;/Controls&gt;", so those
		/// exact tags must stay. red.square names the image the constructor writes. The button
		/// template's Text fills the button and shows its caption.
		/// </summary>
		public const string SkinXml =
			"<Skin width=\"640\" height=\"480\">" +
			"<Bitmaps><red.square file=\"Images/red.png\"/></Bitmaps>" +
			"<Colors><text.normal R=\"255\" G=\"255\" B=\"255\"/></Colors>" +
			"<Fonts><normal font=\"Sans\" size=\"14\" bold=\"false\"/></Fonts>" +
			"<Controls><Buttons><Text id=\"text\" fillWidth=\"true\" fillHeight=\"true\" font=\"normal\" color=\"text.normal\"/></Buttons></Controls>" +
			"</Skin>";

		/// <summary>
		/// Written into every skin as MsgBox.xml.
		/// </summary>
		public const string MsgBoxXml =
			"<MessageBoxPane id=\"msgbox\" offsetLeft=\"120\" offsetTop=\"140\" width=\"400\" height=\"200\" visible=\"false\">" +
			"<Button id=\"ok.button\" offsetLeft=\"10\" offsetTop=\"150\" width=\"80\" height=\"30\"/>" +
			"<Button id=\"cancel.button\" offsetLeft=\"110\" offsetTop=\"150\" width=\"80\" height=\"30\"/>" +
			"<Button id=\"yes.button\" offsetLeft=\"210\" offsetTop=\"150\" width=\"80\" height=\"30\"/>" +
			"<Button id=\"no.button\" offsetLeft=\"310\" offsetTop=\"150\" width=\"80\" height=\"30\"/>" +
			"<CheckButton id=\"check.button\" offsetLeft=\"10\" offsetTop=\"110\" width=\"200\" height=\"30\"/>" +
			"</MessageBoxPane>";

		public class App : D3DApp
		{
			public void ClickAt(Point pt)
			{
				// The cursor is moved as well, so code that reads Cursor.Position finds it at the
				// click.
				Cursor.Position = PointToScreen(pt);
				OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0));
				// Down followed by up makes one click.
				OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0));
			}
		}

		public readonly string Dir;
		public readonly ResourceManager Resources;
		public App Window;

		public TestSkin(IDictionary<string, string> files)
		{
			// A fresh folder for each skin, so tests never share files.
			Dir = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N"));
			string src = Path.Combine(Dir, "DMX");
			Directory.CreateDirectory(Path.Combine(src, "Images"));
			// An opaque 8x8 red square.
			using (System.Drawing.Bitmap red = new System.Drawing.Bitmap(8, 8))
			{
				using (Graphics g = Graphics.FromImage(red))
					g.Clear(Color.FromArgb(255, 255, 0, 0));
				red.Save(Path.Combine(src, "Images", "red.png"), ImageFormat.Png);
			}
			Dictionary<string, string> all = new Dictionary<string, string>();
			all["Skin.xml"] = SkinXml;
			all["View.xml"] = "<View id=\"view\" width=\"640\" height=\"480\"/>";
			all["MsgBox.xml"] = MsgBoxXml;
			// A test's file replaces the default of the same name.
			foreach (KeyValuePair<string, string> file in files)
				all[file.Key] = file.Value;
			foreach (KeyValuePair<string, string> file in all)
				File.WriteAllText(Path.Combine(src, file.Key), file.Value);
			string skn = Path.Combine(Dir, "DMX.skn");
			// With recursion on, Images/ goes into the .skn too.
			new FastZip().CreateZip(skn, src, true, null);
			Resources = new ResourceManager(skn, "ENU");
		}

		/// <summary>Opens the window and its view (View.xml).</summary>
		public App Start()
		{
			// the program makes one DMXState a process; each test window makes another: start its static plug-in map afresh
			System.Reflection.FieldInfo catMap = typeof(CommonUIManaged.HTML_SDK.DMXState).GetField("m_PluginCatMap", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
			// If the field is not there, there is nothing to clear.
			if (catMap != null) ((System.Collections.IDictionary)catMap.GetValue(null)).Clear();
			Window = new App();
			Window.ClientSize = new Size(640, 480);
			Window.StartPosition = FormStartPosition.Manual;	// as DMXStart: not cascaded off the screen by earlier tests' windows
			Window.Location = Point.Empty;
			Window.Show();
			Application.DoEvents();
			// Fails here, not later at the first draw.
			if (!Window.InitializeGraphics())
				throw new InvalidOperationException("no graphics");
			return Window;
		}

		public static void Click(UIObject button)
		{
			// Raises the click directly, without a mouse position or the focus.
			button.RaiseClickEvent(button, EventArgs.Empty);
		}

		public void Dispose()
		{
			// as DMXStart: the program's end would stop its players with the process; here the next test's window would get their time
			if (Window != null && Window.player != null)
				Window.player.Stop();
			try
			{
				// theBackManager is static, so unwind what this test left on it before the next
				// one starts.
				BackManager.theBackManager.BackToLast();
			}
			finally	// as DMXStart: no window outlives its test
			{
				if (Window != null)
					Window.Dispose();
				Directory.Delete(Dir, true);
			}
		}
	}
}
