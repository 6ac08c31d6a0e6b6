using System;
using System.IO;
using System.Windows.Forms;
using CommonUIManaged;
using CommonUIManaged.Engine;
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
		static MyVideosJobTests() { VideoPlugins.Resolve(); }

		[Fact]
		public void ListsTheVideosOfTheMoviesFolderByName()
		{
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
	}
}
