/*
 * One test drives a FileBrowser over a temp folder and reads back the order of the entries it
 * lists. The skin gets list templates for folder, file and parent buttons and a scrollbar. Strings
 * name the picture extensions and their delimiter. After type, paths and sort are set, the items
 * that are ThumbButtons are read as "type:name" and compared against the expected order.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonUIManaged;
using CommonUIManaged.UIObjects;
using Xunit;

namespace Program.Tests.Engine
{
	[Collection("DMX engine")]
	public class FileBrowserTests
	{
		/// <summary>
		/// Templates the browser builds its rows and scrollbar from. The scrollbar parts stack to
		/// the browser's height: up button 0..16, well 16..284, down button 284..300.
		/// </summary>
		private const string ListTemplates =
			"<Listboxes>" +
			"<ThumbButton id=\"parentfolder.button\" precreate=\"false\" width=\"200\" height=\"30\"/>" +
			"<ContentFolderButton id=\"folder.button\" precreate=\"false\" width=\"200\" height=\"30\"/>" +
			"<ThumbButton id=\"thumb.button\" precreate=\"false\" width=\"200\" height=\"30\"/>" +
			"<ListScr id=\"List.scrollbar\" precreate=\"false\" width=\"16\" fillHeight=\"true\">" +
			"<ListScrUB id=\"up.button\" width=\"16\" height=\"16\"/>" +
			"<ListScrDB id=\"down.button\" offsetTop=\"284\" width=\"16\" height=\"16\"/>" +
			"<ListScrWell id=\"scroll.well\" offsetTop=\"16\" width=\"16\" height=\"268\"/>" +
			"<ScrollButton id=\"scroll.button\" offsetTop=\"16\" width=\"16\" height=\"30\"/>" +
			"</ListScr>" +
			"</Listboxes>";

		[Fact]
		public void FileBrowserListsFoldersThenFilesOfItsTypeSortedByName()
		{
			// The templates are inserted inside Controls, next to the default Buttons template.
			string skinXml = TestSkin.SkinXml.Replace("</Controls>", ListTemplates + "</Controls>");
			using (TestSkin skin = new TestSkin(new Dictionary<string, string> {
				{ "Skin.xml", skinXml },
				{ "Strings.ENU.xml", "<Strings><String id=\"extension.delimiter\">;</String><String id=\"picture.files.extensions\">*.jpg;*.png</String></Strings>" },
				{ "Browse.xml", "<Pane id=\"browse\" width=\"640\" height=\"480\"><FileBrowser id=\"browser\" offsetLeft=\"20\" offsetTop=\"20\" width=\"400\" height=\"300\" cellHeight=\"30\"/></Pane>" } }))
			{
				// The media folder lives under skin.Dir, so Dispose deletes it.
				string folder = Path.Combine(skin.Dir, "media");
				Directory.CreateDirectory(Path.Combine(folder, "Zoo"));
				Directory.CreateDirectory(Path.Combine(folder, "Album 10"));
				Directory.CreateDirectory(Path.Combine(folder, "Album 9"));
				// Only a.jpg, b.png, "Track 9.jpg" and "Track 10.png" match "*.jpg;*.png" split on
				// ";". notes.txt and song.mp3 must be left out.
				foreach (string f in new[] { "b.png", "a.jpg", "Track 10.png", "Track 9.jpg", "notes.txt", "song.mp3" })
					File.WriteAllText(Path.Combine(folder, f), "x");

				TestSkin.App app = skin.Start();
				Pane pane = app.SetActivePane("Browse.xml");
				FileBrowser browser = (FileBrowser)pane["browser"];
				// Type, folder and file flags and the paths are set before sorting. StopDrawThumb
				// is called before the list is read.
				browser.Type = FILE_TYPE_SUPPORTED.IMAGE;
				browser.NeedFolder = true;
				browser.NeedFile = true;
				browser.TopPath = folder;
				browser.CurrentPath = folder;
				browser.StopDrawThumb();
				browser.SortAction(FileBrowser.SortType.ByName, true);

				List<string> listed = new List<string>();
				// Only ThumbButton items are counted; any other browser child is skipped.
				for (int i = 0; i < browser.Count; i++)
				{
					ThumbButton b = browser[i] as ThumbButton;
					if (b != null)
						listed.Add(b.Type + ":" + b.Name);
				}
				// Folders come before files. Names compare by number inside them ("Album 9" before
				// "Album 10") and without case ("b.png" before "Track 9.jpg").
				Assert.Equal(new[] { "direct:Album 9", "direct:Album 10", "direct:Zoo", "file:a.jpg", "file:b.png", "file:Track 9.jpg", "file:Track 10.png" }, listed);
			}
		}
	}
}
