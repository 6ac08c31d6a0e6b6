/*
 * Runs the file import wizard from the plug-in's own skin inside a TestSkin app. The helper zips
 * the plug-in's skin folder into the test skin, registers it and builds a video session for a
 * destination folder. It then gets the wizard for the skin id and gives it the session, the string
 * ids and its three steps. One test goes from selecting files through the threaded copy to Finish
 * with play. The other makes the selection larger than the destination's free space and answers
 * the message box that refuses it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using FileImport;
using ICSharpCode.SharpZipLib.Zip;
using Program.Tests.Engine;
using Xunit;

namespace Program.Tests.Videos
{
	/// <summary>The file import wizard's first page (029 CopyFromOtherPane.xml) from the plug-in's own skin.</summary>
	[Collection("DMX engine")]
	public class FileImportWizardTests
	{
		static FileImportWizardTests() { VideoPlugins.Resolve(); }

		/// <summary>
		/// A bare 640 by 480 pane, the home the wizard returns to on Finish.
		/// </summary>
		private const string HomeXml = "<Pane id=\"home\" width=\"640\" height=\"480\"/>";

		/// <summary>Opens the plug-in's wizard on the two steps FileImportPlugin.FileImport gives it, for videos into dest.</summary>
		private static Wizard OpenWizard(TestSkin skin, Pane home, string dest, out DMXCopyFromOtherSession session)
		{
			string plugin = AppDomain.CurrentDomain.BaseDirectory;
			// Climbs one directory per pass until a parent holds skins/FileImport.
			while (!Directory.Exists(Path.Combine(plugin, "skins", "FileImport")))
				plugin = Path.GetDirectoryName(plugin.TrimEnd(Path.DirectorySeparatorChar));
			string skn = Path.Combine(skin.Dir, "FileImport.skn");
			new FastZip().CreateZip(skn, Path.Combine(plugin, "skins", "FileImport"), true, null);
			// The id returned for the zipped skin keys the session's strings and the wizard
			// itself.
			int id = ResourceManager.theResourceManager.AddPluginSkin(skn, typeof(CopyAssetFromOtherPane).Assembly.Location);

			session = new DMXCopyFromOtherSession();
			session.AssemblyID = id;
			session.HomePane = home;
			session.DestinationDirectory = dest;
			session.SupportedType = FILE_TYPE_SUPPORTED.VIDEO;
			// The instruction and step title string ids the session looks up in the plug-in skin.
			session.InstructionStringIDList.AddRange(new[] { "movie.preference.instruction", "movie.copying.instruction", "movie.finished.instruction", "movie.play.instruction", "movie.button.play.text", "movie.button.return.text" });
			session.SubTitleStringIDList.AddRange(new[] { "movie.step1", "movie.step2", "movie.step3" });
			Wizard wizard = Wizard.GetWizard(id);
			wizard.SetSession(session);
			// The steps are the selection page and the copying page; the third entry names no page
			// file.
			wizard.AddSteps(new StringCollection { "CopyFromOtherPane.xml", "CopyingAssetPane.xml", "" }, id);
			return wizard;
		}

		[Fact]
		public void ImportsTheSelectedVideosAndFinishesWithPlay()
		{
			using (TestSkin skin = new TestSkin(new Dictionary<string, string> { { "Home.xml", HomeXml } }))
			{
				string src = Path.Combine(skin.Dir, "src"), dest = Path.Combine(skin.Dir, "dest");
				Directory.CreateDirectory(src);
				Directory.CreateDirectory(dest);
				File.WriteAllText(Path.Combine(src, "a.avi"), "new");
				File.WriteAllText(Path.Combine(src, "b.avi"), "bee");
				File.WriteAllText(Path.Combine(src, "notes.txt"), "not a video");
				File.WriteAllText(Path.Combine(dest, "a.avi"), "old");
				TestSkin.App app = skin.Start();
				Pane home = app.SetActivePane("Home.xml");
				DMXCopyFromOtherSession session;
				Wizard wizard = OpenWizard(skin, home, dest, out session);
				bool? finished = null;
				wizard.OnWizardFinished += delegate(Wizard w, bool play) { finished = play; };

				FileBrowser browser = (FileBrowser)wizard.TestCurrentPage["file.browser"];
				browser.CurrentPath = src;
				browser.SelecteAllFilesinFolder();
				// Selecting all files in the folder picks only the two videos, not notes.txt.
				Assert.Equal(2, browser.GetSelectedCount());
				TestSkin.Click(wizard["next.button"]);
				Assert.IsType<CopyingAssetPane>(wizard.TestCurrentPage);
				const string PlayInstruction = "The videos were copied. Click Next to play them.";
				Text instruction = (Text)wizard["instruction.text"];
				// Pumps messages for up to 10 seconds while the copy runs, until the last step
				// shows the play instruction.
				for (DateTime end = DateTime.Now.AddSeconds(10); instruction.Name != PlayInstruction && DateTime.Now < end; )
					Application.DoEvents();	// the copy runs on the session's thread; its last step shows the finish choice, play checked
				Assert.Equal(PlayInstruction, instruction.Name);
				Assert.Equal(3, wizard.TestCurrentPage.Step);
				// the copy thread ends just after it shows the finish choice (a Finish while it lives cancels the copy, as the user's would)
				((System.Threading.Thread)typeof(CopyFromOtherSession).GetField("mThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(session)).Join(5000);
				TestSkin.Click(wizard["next.button"]);

				// Finish reports play as chosen, and the view returns to the home pane.
				Assert.Equal(true, finished);
				Assert.Same(home, app.View.CurrentPane);
				Assert.Equal("old", File.ReadAllText(Path.Combine(dest, "a.avi")));
				// The existing a.avi stays; the new one lands as "Copy of a.avi", giving 3 files
				// in all.
				Assert.Equal("new", File.ReadAllText(Path.Combine(dest, "Copy of a.avi")));
				Assert.Equal("bee", File.ReadAllText(Path.Combine(dest, "b.avi")));
				Assert.Equal(3, Directory.GetFiles(dest).Length);
			}
		}

		[Fact]
		public void NextRefusesWhenTheDestinationHasNotEnoughSpace()
		{
			using (TestSkin skin = new TestSkin(new Dictionary<string, string> {
				{ "Strings.ENU.xml", "<Strings><String id=\"OK\">OK</String></Strings>" },
				{ "Home.xml", HomeXml } }))
			{
				string src = Path.Combine(skin.Dir, "src"), dest = Path.Combine(skin.Dir, "dest");
				Directory.CreateDirectory(src);
				Directory.CreateDirectory(dest);
				using (FileStream big = File.Create(Path.Combine(src, "big.avi")))
					big.SetLength((long)DriverInfo.GetDiscAvailableSpace(dest) + (1L << 30));	// sparse: takes no room

				TestSkin.App app = skin.Start();
				DMXCopyFromOtherSession session;
				Wizard wizard = OpenWizard(skin, app.SetActivePane("Home.xml"), dest, out session);
				CopyAssetFromOtherPane page = (CopyAssetFromOtherPane)wizard.TestCurrentPage;
				FileBrowser browser = (FileBrowser)page["file.browser"];
				browser.CurrentPath = src;
				browser.SelecteAllFilesinFolder();
				Assert.Equal(1, browser.GetSelectedCount());

				string shown = null;
				// This WinForms timer ticks on the UI thread while the message box's loop runs,
				// checking every 50 ms for an open MessageBoxEx.
				Timer press = new Timer();
				press.Interval = 50;
				press.Tick += delegate
				{
					MessageBoxEx box = Application.OpenForms.OfType<MessageBoxEx>().FirstOrDefault();
					if (box == null)
						return;
					press.Stop();
					List<EventLabel> buttons = new List<EventLabel>();
					foreach (Control c in box.Controls)
						buttons.AddRange(c.Controls.OfType<EventLabel>());
					// Joins the texts of the box's controls and of their children with "|", so the
					// check can search the message.
					shown = string.Join("|", box.Controls.Cast<Control>().Concat(box.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>())).Select(c => c.Text));
					// OnMouseDown is protected, so reflection presses the EventLabel whose result
					// is OK.
					typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(buttons.First(b => b.DialogResultValue == DialogResult.OK), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
				};
				press.Start();

				// Next refuses and keeps the wizard on its page; no file reaches the destination.
				Assert.False(page.Next());
				Assert.Contains("not enough free space", shown);
				Assert.Empty(Directory.GetFiles(dest));
			}
		}
	}
}
