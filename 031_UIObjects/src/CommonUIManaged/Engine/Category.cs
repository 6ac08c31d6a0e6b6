using System.Collections;
using CommonUIManaged.PlugIn;

namespace CommonUIManaged.Engine
{
	/// <summary>
	/// A category of the main menu (My Music, My Pictures, Settings, ...) and the plug-ins filed under it.
	/// </summary>
	public class Category
	{
		/// <summary>Every name the code gives a category; names of the same category share a value (General, 0, is also the main skin's assembly number).</summary>
		public enum CategoryID
		{
			OFF = -1,
			General = 0,
			NONE = 0, None = 0, Unknown = 0, Unfiled = 0,
			HOME = 1, Home = 1, MainMenu = 1,
			MUSIC = 2, Music = 2, MyMusic = 2, MYMUSIC = 2, FileImportMusic = 2, CAT_MUSIC = 2,
			MOVIES = 3, Movies = 3, MyVideos = 3, MYVIDEOS = 3, Movie = 3, Video = 3, Movies_Whole = 3, catAllVideos = 3, FileImportMovie = 3,
			PICTURES = 4, Pictures = 4, MYPICTURES = 4, Photo = 4, ImportImage = 4, FileImportPicture = 4,
			DVD = 5, DVDVIDEO = 5, DVDPlayer = 5, DVDPlayback = 5,
			APPLICATIONS = 6, Applications = 6, Apps = 6, MYAPP = 6, Explore = 6, catEditMedia = 6,
			Extras = 7, MYEXTRAS = 7, ExtrasUpdates = 7, ExtrasUpdatesLive = 7, MoreTV = 7, Operators = 7, catUsefulSites = 7, catBrowser = 7,
			Settings = 8, Setting = 8, MYSETTINGS = 8, catSettings = 8,
			Help = 9, MYHELP = 9,
			MYXBOX = 10, Devices = 10,
			Branding = 11
		}

		private string m_name;
		private readonly bool m_bIsSettings;
		private readonly bool m_bIsTestArea;
		private readonly bool m_bIsHelp;
		private CategoryID m_catID;
		private string m_catIcon;
		private readonly ArrayList m_plugins = new ArrayList();
		private readonly ArrayList m_topLevelPlugins = new ArrayList();
		private PlugInDll m_selectedPlugin;

		/// <summary>A category named by a plug-in's descriptor: its id is the one whose name it bears, else NONE.</summary>
		public Category(string szName, bool bIsSettings, bool bIsTestArea)
			: this(szName, bIsSettings, bIsTestArea, false, IDOfName(szName))
		{
		}

		public Category(string szName, bool bIsSettings, bool bIsTestArea, bool bIsHelp, CategoryID catID)
		{
			m_name = szName;
			m_bIsSettings = bIsSettings;
			m_bIsTestArea = bIsTestArea;
			m_bIsHelp = bIsHelp;
			m_catID = catID;
		}

		private static CategoryID IDOfName(string szName)
		{
			if (szName != null)
			{
				string name = szName.Replace(" ", "");
				foreach (string id in System.Enum.GetNames(typeof(CategoryID)))
				{
					if (string.Compare(id, name, true) == 0)
						return (CategoryID)System.Enum.Parse(typeof(CategoryID), id);
				}
			}
			return CategoryID.NONE;
		}

		public string Name { get { return m_name; } set { m_name = value; } }
		public int ID { get { return (int)m_catID; } }
		public CategoryID CatID { get { return m_catID; } set { m_catID = value; } }
		public string CatIcon { get { return m_catIcon; } set { m_catIcon = value; } }
		public string IconPath { get { return m_catIcon; } set { m_catIcon = value; } }
		public bool IsSettings { get { return m_bIsSettings; } }
		public bool IsTestArea { get { return m_bIsTestArea; } }
		public bool IsHelp { get { return m_bIsHelp; } }
		public ArrayList Plugins { get { return m_plugins; } }
		public ArrayList TopLevelPlugins { get { return m_topLevelPlugins; } }
		public PlugInDll SelectedPlugin { get { return m_selectedPlugin; } }

		/// <summary>Opens the plug-in at that place of the category through the program's plug-in path.</summary>
		public void LoadPlugin(int index)
		{
			if (index < 0 || index >= m_plugins.Count)
				return;
			m_selectedPlugin = m_plugins[index] as PlugInDll;
			D3DApp.theApp.PluginApp.LoadPlugin(m_selectedPlugin, null);
		}
	}
}
