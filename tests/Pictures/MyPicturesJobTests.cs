using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using CommonUIManaged.Utility;
using Program.Tests.Shell;
using VelmeNix.Plugin;
using Xunit;

namespace Program.Tests.Pictures
{
	/// <summary>My Pictures as the running DMX loads it (from just behind the descriptor's licence check).</summary>
	/// <summary>A pictures home folder with three JPEGs for a test; the setting it replaces comes back afterwards.</summary>
	public abstract class PicturesHomeFolder : IDisposable
	{
		protected readonly string m_home;
		private readonly string m_oldHome = SettingArgu.PictureSetting_General_HomeDirectory;

		protected PicturesHomeFolder(string name)
		{
			m_home = Path.Combine(Path.GetTempPath(), name + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(m_home);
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

		[Fact]
		public void BrowsingShowsThePicturesOfTheHomeFolder()
		{
			using (DMXStart dmx = new DMXStart())
			{
				SettingArgu.PictureSetting_General_HomeDirectory = m_home;
				DMXPlugInDll plugIn = Descriptor(dmx, "MyPictures", "MyPictures.MyPicturesPlugIn");
				dmx.AddPluginBehindLicenceCheck(plugIn, Category.CategoryID.Pictures, LocationKey.Verb.Services);
				dmx.Plugins.LoadPluginDllOfType("MyPictures.MyPicturesPlugIn", "");
				dmx.Pump();

				MyPictures.MyPicturesPane pane = D3DApp.theApp.CurrentPane as MyPictures.MyPicturesPane;
				Assert.NotNull(pane);
				VelmeNix.Controls.DMXThumbList list = (VelmeNix.Controls.DMXThumbList)pane["file.list"];
				Assert.Equal(3, list.GetAllThumbInFolder().Count);
			}
		}
	}
}
