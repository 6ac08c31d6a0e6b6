using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CommonUIManaged.UIObjects;
using System.IO;
using System.Reflection;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using CommonUIManaged.Utility;
using MyVideos.Panes;
using Program.Tests.Shell;
using VelmeNix.Plugin;
using Xunit;

namespace Program.Tests.Videos
{
	/// <summary>The My Videos and File Import plug-ins as DMXPluginApp loads them from Plugins\&lt;Name&gt;\ of the install folder.</summary>
	internal static class VideoPlugins
	{
		/// <summary>
		/// Empty on purpose: calling it is enough to run the static constructor.
		/// </summary>
		internal static void Resolve()
		{
		}

		static VideoPlugins()
		{
			AppDomain.CurrentDomain.AssemblyResolve += delegate(object o, ResolveEventArgs e)
			{
				string name = new AssemblyName(e.Name).Name;
				// Other names return null, leaving them to the usual load.
				if (name != "MyVideos" && name != "FileImport")
					return null;
				string root = Path.GetDirectoryName(typeof(VideoPlugins).Assembly.Location);
				// Walk up from the test assembly's folder to the first one holding setup/DMX.reg.
				// If no such folder exists, GetDirectoryName returns null at the drive root and
				// Path.Combine throws.
				while (!File.Exists(Path.Combine(root, "setup", "DMX.reg")))
					root = Path.GetDirectoryName(root);
				return Assembly.LoadFrom(Path.Combine(root, "out", "Plugins", name, name + ".dll"));
			};
		}

		/// <summary>A new folder holding the named files (each file's text is its name).</summary>
		internal static string Folder(params string[] files)
		{
			// The "N" format gives 32 hex digits with no dashes, so every call makes a fresh
			// folder and tests never share files.
			string dir = Path.Combine(Path.GetTempPath(), "videos-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			foreach (string f in files)
				File.WriteAllText(Path.Combine(dir, f), f);
			return dir;
		}

		/// <summary>The names of the files the list shows, in its order.</summary>
		internal static string[] Shown(ListBoxWS list)
		{
			List<string> names = new List<string>();
			for (int i = 0; i < list.Count; i++)
			{
				ThumbButton thumb = list[i] as ThumbButton;
				// Thumbs without a FileInfo, such as the folder and parent entries, are not files
				// and are skipped.
				if (thumb != null && thumb.FileInfo != null)
					names.Add(thumb.FileInfo.Name);
			}
			return names.ToArray();
		}

		/// <summary>Clicks (or double-clicks) the thumb of the named file, as the user does.</summary>
		internal static void ClickThumb(ListBoxWS list, string name, bool twice = false)
		{
			for (int i = 0; i < list.Count; i++)
			{
				ThumbButton thumb = list[i] as ThumbButton;
				if (thumb != null && thumb.FileInfo != null && thumb.FileInfo.Name == name)
				{
					thumb.RaiseClickEvent(thumb, EventArgs.Empty);
					if (twice)
						thumb.RaiseDoubleClickEvent(thumb, EventArgs.Empty);
					return;
				}
			}
			// Throws when no thumb shows that file name.
			throw new ArgumentException(name + " is not shown");
		}

		/// <summary>Answers the next DMX message box with the given button (another box: its first button); returns what it said.</summary>
		internal static Func<string> Answer(DialogResult button)
		{
			string shown = null;
			// A WinForms timer ticks on the UI thread's message loop, so it also fires while a
			// modal box runs its own loop.
			Timer press = new Timer();
			press.Interval = 50;
			press.Tick += delegate
			{
				MessageBoxEx box = Application.OpenForms.OfType<MessageBoxEx>().FirstOrDefault();
				if (box == null)
					return;
				// Stop first, so only one box is answered.
				press.Stop();
				List<EventLabel> buttons = new List<EventLabel>();
				foreach (Control c in box.Controls)
					buttons.AddRange(c.Controls.OfType<EventLabel>());
				shown = string.Join("|", box.Controls.Cast<Control>().Concat(box.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>())).Select(c => c.Text));
				// EventLabel answers on mouse down, and OnMouseDown is protected, so it is invoked
				// through reflection. If no button carries the requested DialogResult, the first
				// button is used.
				typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(buttons.FirstOrDefault(b => b.DialogResultValue == button) ?? buttons.First(), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
			};
			press.Start();
			return () => shown;
		}

		/// <summary>The plug-in as DMXPluginApp.CreatePluginFromDMXFile makes it from the descriptor setup/Plugins/&lt;name&gt;.dmx once authorised.</summary>
		internal static DMXPlugInDll Plugin(DMXStart dmx, string name, string type, string menu, Category.CategoryID page, LocationKey.Verb action, bool topLevel)
		{
			DMXPlugInDll plugIn = new DMXPlugInDll();
			plugIn.FileName = name + ".dmx";
			plugIn.Location = Directory.GetCurrentDirectory() + "\\Plugins\\" + name + "\\" + name + ".dll";
			plugIn.IsPathRelative = true;
			plugIn.MenuItem = menu;
			plugIn.Company = "Northwind Media";
			plugIn.Type = type;
			Category cat = dmx.AddPluginBehindLicenceCheck(plugIn, page, action);
			// When not top-level, the plug-in is kept in its category but taken off the top-level
			// list.
			if (!topLevel)
				cat.TopLevelPlugins.Remove(plugIn);
			return plugIn;
		}

		/// <summary>My Videos (and File Import, which it imports through) behind the licence check; the movies folder set as the
		/// settings pane sets it; then the program's own path from the toolbar: DMXView.LaunchMovies.</summary>
		internal static MyVideosPane OpenMyVideos(DMXStart dmx, string movies)
		{
			// the program makes one DMXState a process; each test start makes another: start its static plug-in map afresh
			FieldInfo catMap = typeof(CommonUIManaged.HTML_SDK.DMXState).GetField("m_PluginCatMap", BindingFlags.NonPublic | BindingFlags.Static);
			// The field may be absent, so a null FieldInfo means there is nothing to clear.
			if (catMap != null) ((System.Collections.IDictionary)catMap.GetValue(null)).Clear();
			// and the back manager (one a process) forgets the panes of the earlier start, whose view is gone
			((System.Collections.IList)typeof(BackManager).GetField("m_entries", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(BackManager.theBackManager)).Clear();
			// and the videos chosen in an earlier start (MyVideosPlugin keeps them a process)
			MyVideos.MyVideosPlugin.SelectedVideoList = new System.Collections.Specialized.StringCollection();
			// Set before the plug-ins are added, the way the settings pane sets it.
			SettingArgu.MovieSetting_General_HomeDirectory = movies;
			Plugin(dmx, "MyVideos", "MyVideos.MyVideosPlugin", "My Videos", Category.CategoryID.Movies, LocationKey.Verb.View, true);
			Plugin(dmx, "FileImport", "FileImport.FileImportPlugin", "Import files", Category.CategoryID.Home, LocationKey.Verb.Create, false);
			((VelmeNix.App.DMXView)dmx.App.View).LaunchMovies(null);
			dmx.Pump();
			return Assert.IsType<MyVideosPane>(D3DApp.theApp.CurrentPane);
		}
	}
}
