/*
 * Builds and holds the help tree as a list of HelpCategory objects: a General category first, then
 * each plugin's help categories, then a Settings category last. Which entries appear depends on
 * the plugin host reached through DMXApp.theDMXApp, so the app and its DMXPluginApp must exist
 * before construction or Refresh. Titles and help addresses are read from the General string table
 * of ResourceManager.theResourceManager.
 */
using System.Collections;
using VelmeNix.Plugin;

using CommonUIManaged.Engine;
using Category = CommonUIManaged.Engine.Category;
using CommonUIManaged.UIObjects;



namespace VelmeNix.App
{
	/// <summary>
	/// Summary description for DMXHelp.
	/// </summary>
			  
	public class DMXHelp
	{

		/// <summary>
		/// Top-level help categories in insertion order. AddDefaultHelpCategories fills this list.
		/// </summary>
		protected ArrayList m_helpCategories;


		public System.Collections.ArrayList HelpCategories
		{
			get{ return m_helpCategories; }
		}

		public DMXHelp()
		{
			m_helpCategories = new ArrayList();
			AddDefaultHelpCategories();
		}

		/// <summary>
		/// Rebuilds the tree from scratch so that plugin and player flags are read again. Clearing
		/// first keeps the categories from being duplicated.
		/// </summary>
		public void Refresh()
		{
			if (m_helpCategories.Count > 0)
			{
				m_helpCategories.Clear();
			}
			AddDefaultHelpCategories();
		}

		/// <summary>
		/// Returns false only when the list is null. No duplicate check is made, so adding the same
		/// category twice lists it twice.
		/// </summary>
		public bool AddHelpCategory(HelpCategory helpcat)
		{
			bool b = false;
			if (m_helpCategories != null)
			{
				m_helpCategories.Add(helpcat);
				b = true;
			}
			return b;
		}

		private void AddDefaultHelpCategories()
		{
			string genUrl = ResourceManager.theResourceManager.GetString((int)Category.CategoryID.General, "helpURLGeneralRemote");
			string aboutUrl = ResourceManager.theResourceManager.GetString((int)Category.CategoryID.General, "helpURLGeneralAbout");
			string privacyUrl = ResourceManager.theResourceManager.GetString((int)Category.CategoryID.General, "helpURLGeneralPrivacy");
			string customizeUrl = ResourceManager.theResourceManager.GetString((int)Category.CategoryID.General, "helpURLGeneralCustomizing");
			string generalUrl = ResourceManager.theResourceManager.GetString((int)Category.CategoryID.General, "helpURLConfigureGeneral");
			string musicUrl = ResourceManager.theResourceManager.GetString((int)Category.CategoryID.General, "helpURLConfigureMusic");
			string picturesUrl = ResourceManager.theResourceManager.GetString((int)Category.CategoryID.General, "helpURLConfigurePictures");
			string moviesUrl = ResourceManager.theResourceManager.GetString((int)Category.CategoryID.General, "helpURLConfigureMovies");
			string dvdUrl = ResourceManager.theResourceManager.GetString((int)Category.CategoryID.General, "helpURLConfigureDVD");

			string generalHelpTitle = ResourceManager.theResourceManager.GetString((int)Category.CategoryID.General, "help.general");
			string settingHelpTitle = ResourceManager.theResourceManager.GetString((int)Category.CategoryID.General, "settings");

			HelpCategory helpCatGeneral = new HelpCategory(generalHelpTitle);
			HelpCategory helpCatSetting = new HelpCategory(settingHelpTitle);

			//general
			string remoteTitle = ResourceManager.theResourceManager.GetString((int)Category.CategoryID.General, "help.general.remote");
			string aboutTitle = ResourceManager.theResourceManager.GetString((int)Category.CategoryID.General, "help.general.about");
			string privacyTitle = ResourceManager.theResourceManager.GetString((int)Category.CategoryID.General, "help.general.privacy");
			string customizingTitle = ResourceManager.theResourceManager.GetString((int)Category.CategoryID.General, "help.general.customizing");

			HelpSubCategory helpSubGenRemote = new HelpSubCategory(remoteTitle, genUrl);
			HelpSubCategory helpSubGenAbout = new HelpSubCategory(aboutTitle);
			HelpSubCategory helpSubGenCustomized = new HelpSubCategory(customizingTitle, customizeUrl);
			//---about
			string aboutCPTitle = ResourceManager.theResourceManager.GetString((int)Category.CategoryID.General, "help.general.aboutcp");
			string aboutDMXTitle = ResourceManager.theResourceManager.GetString((int)Category.CategoryID.General, "help.general.aboutdmx");
			string aboutCPUrl = ResourceManager.theResourceManager.GetString((int)Category.CategoryID.General, "helpURLAboutCP");
			string aboutDMXUrl = ResourceManager.theResourceManager.GetString((int)Category.CategoryID.General, "helpURLAboutDMX");

			HelpItem helpItemGenerAboutCP = new HelpItem((int)Category.CategoryID.General, aboutCPTitle, aboutCPUrl);
			HelpItem helpItemGenerAboutDMX = new HelpItem((int)Category.CategoryID.General, aboutDMXTitle, aboutDMXUrl);
			// The About entry gets the CP item only for the cine player, the DMX item only when
			// there is no DVD player, and both items otherwise.
			if (DMXApp.theDMXApp.DMXPluginApp.bCinePlayer())
				helpSubGenAbout.AddHelpItem(helpItemGenerAboutCP);
			else if (DMXApp.theDMXApp.DMXPluginApp.bNoDVDPlayer())
				helpSubGenAbout.AddHelpItem(helpItemGenerAboutDMX);
			else
			{
				helpSubGenAbout.AddHelpItem(helpItemGenerAboutCP);
				helpSubGenAbout.AddHelpItem(helpItemGenerAboutDMX);
			}


			helpCatGeneral.AddSubHelpCategory(helpSubGenRemote);
			helpCatGeneral.AddSubHelpCategory(helpSubGenAbout);
			// The customizing entry is left out when only one plugin is loaded.
			if (DMXApp.theDMXApp.DMXPluginApp.bOnlyOnePlugin != true)
				helpCatGeneral.AddSubHelpCategory(helpSubGenCustomized);
			

			
			//settings
			string generalConfigTitle = ResourceManager.theResourceManager.GetString((int)Category.CategoryID.General, "help.general.configure.general");
			string musicConfigTitle = ResourceManager.theResourceManager.GetString((int)Category.CategoryID.General, "help.general.configure.music");
			string picturesConfigTitle = ResourceManager.theResourceManager.GetString((int)Category.CategoryID.General, "help.general.configure.pictures");
			string moviesConfigTitle = ResourceManager.theResourceManager.GetString((int)Category.CategoryID.General, "help.general.configure.movies");
			string dvdConfigTitle = ResourceManager.theResourceManager.GetString((int)Category.CategoryID.General, "help.general.configure.dvd");

			HelpSubCategory helpSubGeneral = new HelpSubCategory(generalConfigTitle, generalUrl);
			HelpSubCategory helpSubMusic = new HelpSubCategory(musicConfigTitle, musicUrl);
			HelpSubCategory helpSubPictures = new HelpSubCategory(picturesConfigTitle, picturesUrl);
			HelpSubCategory helpSubMovies = new HelpSubCategory(moviesConfigTitle, moviesUrl);
			HelpSubCategory helpSubDVD = new HelpSubCategory(dvdConfigTitle, dvdUrl);

			// The Settings sub-entries follow the plugin flags. General is added except for the
			// cine player, one entry is added per media plugin present, and DVD is added unless
			// there is no DVD player.
			if (!DMXApp.theDMXApp.DMXPluginApp.bCinePlayer())
				helpCatSetting.AddSubHelpCategory(helpSubGeneral);
			if(DMXApp.theDMXApp.DMXPluginApp.WithMusicPlugin())
				helpCatSetting.AddSubHelpCategory(helpSubMusic);
			if(DMXApp.theDMXApp.DMXPluginApp.WithPicturePlugin())
				helpCatSetting.AddSubHelpCategory(helpSubPictures);
			if(DMXApp.theDMXApp.DMXPluginApp.WithMoviePlugin())
				helpCatSetting.AddSubHelpCategory(helpSubMovies);
			if (!DMXApp.theDMXApp.DMXPluginApp.bNoDVDPlayer())
				helpCatSetting.AddSubHelpCategory(helpSubDVD);




			helpCatGeneral.CategoryID = Category.CategoryID.General;
			helpCatSetting.CategoryID = Category.CategoryID.Setting;

			// General is added first and Settings last, after the plugin categories, which fixes
			// their order in the list.
			AddHelpCategory(helpCatGeneral);

			#region Plugins Help
            /////////////////////////////////////
			//plugin
			System.Collections.ArrayList pluginHelp = DMXApp.theDMXApp.DMXPluginApp.GetPluginsHelp();
			// A null plugin help list adds nothing.
			if(pluginHelp != null)
			{
				foreach(HelpCategory hc in pluginHelp)
				{
					AddHelpCategory(hc);
				}
			}
			#endregion
			AddHelpCategory(helpCatSetting);
		}

	}
}
