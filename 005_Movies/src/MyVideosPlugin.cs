/*
 * Plugs the Movies section into the host. It reports the skin and pane XML paths and builds help
 * and settings categories from localized resource strings. It answers location queries with
 * command keys whose load delegates forward to the static main pane. It also owns a static
 * collection of selected videos that ThumbList writes on destruction.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Text;

using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using VelmeNix.App;
using VelmeNix.Plugin;
using MyVideos.Panes;

namespace MyVideos
{
    /// <summary>
    /// Definition of the plugin object derived from the DMXPlugInDll class
    /// </summary>
    public class MyVideosPlugin : DMXPlugInDll
    {
        public const string RegistryPath = @"SoftWare\Sonic\DMX\3.0\Movie";

        /// <summary>
        /// Static, so it is shared by all plugin instances. The constructor only creates an empty
        /// collection when none exists, so a list stored earlier is kept. Setting it to null is
        /// possible.
        /// </summary>
        public static StringCollection SelectedVideoList
        {
            get { return m_nSelectedList; }
            set { m_nSelectedList = value; }
        }

        private static StringCollection m_nSelectedList = null;
        public MyVideosPlugin()
        {
            if (null == m_nSelectedList)
            {
                m_nSelectedList = new StringCollection();
            }
        }

        /// <summary>
        /// Built from the process's current working directory, so the result changes if that
        /// directory changes.
        /// </summary>
        public override string GetSkinFile()
        {
            String szSkinPath = Directory.GetCurrentDirectory() + @"\Skin\MyVideos.skn";
            return szSkinPath;
        }

        /// <summary>
        /// The command argument is ignored, and the same pane file name is always returned.
        /// </summary>
        public override string GetPaneXML(String szComamnd)
        {
            String szXML = @"MyVideosPane.xml";
            return szXML;
        }

        /// <summary>
        /// Resolves seven help URLs and seven titles from resources and pairs them into
        /// subcategories. They are added in fixed order: about, getting started, sorting, playing
        /// (movieToolbar), playback (movieTool), burning and settings. The output list holds that
        /// single Movies category.
        /// </summary>
        public override void GetHelpObjects(out ArrayList helpObjects)
        {
            string szURL = ResourceManager.theResourceManager.GetString(AssemblyID, @"helpURLMoviesAbout");
            string szURL_g = ResourceManager.theResourceManager.GetString(AssemblyID, @"helpURLMoviesGetting");
            string szURL_s = ResourceManager.theResourceManager.GetString(AssemblyID, @"helpURLMoviesSorting");
            string szURL_p = ResourceManager.theResourceManager.GetString(AssemblyID, @"helpURLMoviesPlaying");
            string szURL_pb = ResourceManager.theResourceManager.GetString(AssemblyID, @"helpURLMoviesPlayback");
            string szURL_bn = ResourceManager.theResourceManager.GetString(AssemblyID, @"helpURLMoviesBurning");
            string szURL_set = ResourceManager.theResourceManager.GetString(AssemblyID, @"helpURLMoviesSettings");


            helpObjects = new ArrayList();
            string szCategoryName = ResourceManager.theResourceManager.GetString(AssemblyID, @"help.movies");
            HelpCategory categoryMovies = new HelpCategory(szCategoryName);
            categoryMovies.CategoryID = CommonUIManaged.Engine.Category.CategoryID.MyVideos;
            String szMoviesAbout = ResourceManager.theResourceManager.GetString(AssemblyID, @"help.movies.about");
            String szMoviesGetting = ResourceManager.theResourceManager.GetString(AssemblyID, @"help.movies.getting");
            String szMoviesSorting = ResourceManager.theResourceManager.GetString(AssemblyID, @"help.movies.sorting");
            String szMoviesPlaying = ResourceManager.theResourceManager.GetString(AssemblyID, @"help.movies.playing");
            String szMoviesPlayback = ResourceManager.theResourceManager.GetString(AssemblyID, @"help.movies.playback");
            String szMoviesBurning = ResourceManager.theResourceManager.GetString(AssemblyID, @"help.movies.burning");
            String szMoviesSettings = ResourceManager.theResourceManager.GetString(AssemblyID, @"help.movies.settings");
            HelpSubCategory movieAbout = new HelpSubCategory(szMoviesAbout, szURL);
            HelpSubCategory movieGetting = new HelpSubCategory(szMoviesGetting, szURL_g);
            HelpSubCategory movieSorting = new HelpSubCategory(szMoviesSorting, szURL_s);
            HelpSubCategory movieToolbar = new HelpSubCategory(szMoviesPlaying, szURL_p);
            HelpSubCategory movieTool = new HelpSubCategory(szMoviesPlayback, szURL_pb);
            HelpSubCategory movieBurning = new HelpSubCategory(szMoviesBurning, szURL_bn);
            HelpSubCategory movieSettings = new HelpSubCategory(szMoviesSettings, szURL_set);

            categoryMovies.AddSubHelpCategory(movieAbout);
            categoryMovies.AddSubHelpCategory(movieGetting);
            categoryMovies.AddSubHelpCategory(movieSorting);
            categoryMovies.AddSubHelpCategory(movieToolbar);
            categoryMovies.AddSubHelpCategory(movieTool);
            categoryMovies.AddSubHelpCategory(movieBurning);
            categoryMovies.AddSubHelpCategory(movieSettings);


            helpObjects.Add(categoryMovies);

        }

        /// <summary>
        /// The category name and disc-burning title are looked up with assembly 0, while the
        /// setting items use this plugin's AssemblyID. The category always has the general settings
        /// pane and gains a second, disc-burning pane only when SettingArgu.WithBurningPlugin is
        /// true.
        /// </summary>
        public override void GetSettingsObjects(out ArrayList settingCategories)
        {
            string szCategoryName = ResourceManager.theResourceManager.GetString(0, @"settings.MyMovies");
            settingCategories = new ArrayList();

            SettingCategory category = new SettingCategory(szCategoryName);

            category.CategoryID = CommonUIManaged.Engine.Category.CategoryID.MyVideos;

            SettingItem item = new SettingItem(AssemblyID, @"VideosSettingPane.xml", szCategoryName, @"folder.jpg", null, CommonUIManaged.Engine.Category.CategoryID.MyVideos);

            category.AddSettingItem(item);

            if (SettingArgu.WithBurningPlugin)
            {
                string szDiscBurningName = ResourceManager.theResourceManager.GetString(0, @"settings.general.videodiskburn");
                SettingItem item2 = new SettingItem(AssemblyID, @"VideoSettingVideoDisk.xml", szDiscBurningName, @"folder.jpg", null, CommonUIManaged.Engine.Category.CategoryID.MyVideos);

                category.AddSettingItem(item2);
            }

            settingCategories.Add(category);
        }

        /// <summary>
        /// The first key is always an unhandled copy of the current page and verb. Only for the
        /// MyVideos page are handled command keys appended: Edit adds Settings and Edit, Select
        /// adds Play, and View adds Help. For example, Select on MyVideos yields an unhandled key
        /// followed by a Play key. Any other page or verb yields just the unhandled key.
        /// </summary>
        public override void GetLocationTextAndEvent(CommonUIManaged.PlugIn.LocationKey currentkey, out ArrayList keys, CommonUIManaged.UIObjects.Pane callingPane)
        {
            keys = new ArrayList();
            CommonUIManaged.PlugIn.LocationKey key = new CommonUIManaged.PlugIn.LocationKey(currentkey.Page, currentkey.Action);

            LocationKey.PluginLoadDelegate pluginDelegate = null;

            key.Handled = false;

            keys.Add(key);


            if (currentkey.Page == CommonUIManaged.Engine.Category.CategoryID.MyVideos)
            {
                switch (currentkey.Action)
                {
                    case CommonUIManaged.PlugIn.LocationKey.Verb.Edit:
                        {
                            pluginDelegate = new LocationKey.PluginLoadDelegate(VideoSetting);

                            DynamicAddNounButtons(currentkey, keys, @"Settings", null, null, null, null, null, pluginDelegate);
                            DynamicAddNounButtons(currentkey, keys, @"Edit", null, null, null, null, null, new LocationKey.PluginLoadDelegate(ModifyVideo));
                        } break;
                    case CommonUIManaged.PlugIn.LocationKey.Verb.Select:
                        {
                            pluginDelegate = new LocationKey.PluginLoadDelegate(VideoPlay);

                            DynamicAddNounButtons(currentkey, keys, @"Play", null, null, null, null, null, pluginDelegate);
                        } break;
                    case CommonUIManaged.PlugIn.LocationKey.Verb.View:
                        {
                            pluginDelegate = new LocationKey.PluginLoadDelegate(VideoHelp);

                            DynamicAddNounButtons(currentkey, keys, @"Help", null, null, null, null, null, pluginDelegate);
                        } break;
                }
            }
        }


        /// <summary>
        /// Builds one handled key for the same page and verb. The button text is always localized,
        /// and other fields are localized only when their resource key is not null. A non-null arg
        /// is both stored and appended, so localized "Play" with arg "2" becomes "Play(2)".
        /// </summary>
        private void DynamicAddNounButtons(CommonUIManaged.PlugIn.LocationKey currentkey, ArrayList keys, String buttonText, String selectionText,
            String tooltipText, String tooltipTitle, String arg, String imageText, LocationKey.PluginLoadDelegate loadDelegate)
        {
            CommonUIManaged.PlugIn.LocationKey lkey = new CommonUIManaged.PlugIn.LocationKey(currentkey.Page, currentkey.Action);

            lkey.ButtonText = ResourceManager.theResourceManager.GetString(AssemblyID, buttonText);

            if (selectionText != null)
                lkey.SelectionText = ResourceManager.theResourceManager.GetString(AssemblyID, selectionText);

            if (tooltipText != null)
                lkey.Tip_Content = ResourceManager.theResourceManager.GetString(AssemblyID, tooltipText);

            if (tooltipTitle != null)
                lkey.Tip_Title = ResourceManager.theResourceManager.GetString(AssemblyID, tooltipTitle);

            if (imageText != null)
                lkey.Texture = ResourceManager.theResourceManager.GetTexture(AssemblyID, imageText);

            if (arg != null)
            {
                lkey.ButtonText += @"(" + arg + ")";
                lkey.Argument = arg;
            }

            if (loadDelegate != null)
                lkey.PluginLoad = loadDelegate;

            lkey.Handled = true;

            keys.Add(lkey);

        }

        /// <summary>
        /// Same as the overload above, but the tip title and content are finally replaced with the
        /// raw tipstitle and tipscontent values, even when null. This discards any localized
        /// tooltip set earlier.
        /// </summary>
        private void DynamicAddNounButtons(CommonUIManaged.PlugIn.LocationKey currentkey, ArrayList keys, String buttonText, String selectionText,
    String tooltipText, String tooltipTitle, String arg, String imageText, LocationKey.PluginLoadDelegate loadDelegate, String tipstitle, String tipscontent)
        {
            CommonUIManaged.PlugIn.LocationKey lkey = new CommonUIManaged.PlugIn.LocationKey(currentkey.Page, currentkey.Action);

            lkey.ButtonText = ResourceManager.theResourceManager.GetString(AssemblyID, buttonText);

            if (selectionText != null)
                lkey.SelectionText = ResourceManager.theResourceManager.GetString(AssemblyID, selectionText);

            if (tooltipText != null)
                lkey.Tip_Content = ResourceManager.theResourceManager.GetString(AssemblyID, tooltipText);

            if (tooltipTitle != null)
                lkey.Tip_Title = ResourceManager.theResourceManager.GetString(AssemblyID, tooltipTitle);

            if (imageText != null)
                lkey.Texture = ResourceManager.theResourceManager.GetTexture(AssemblyID, imageText);

            if (arg != null)
            {
                lkey.ButtonText += @"(" + arg + ")";
                lkey.Argument = arg;
            }

            if (loadDelegate != null)
                lkey.PluginLoad = loadDelegate;

            lkey.Handled = true;

            lkey.Tip_Title = tipstitle;
            lkey.Tip_Content = tipscontent;

            keys.Add(lkey);

        }

        /// <summary>
        /// Each load delegate ignores its argument and calls the matching method on the static main
        /// pane.
        /// </summary>
        protected void ModifyVideo(Object arg)
        {
            MyVideosPane.theMainPane.ModifyVideo();
        }

        protected void VideoSetting(Object arg)
        {
            MyVideosPane.theMainPane.OnSetting();
        }

        protected void VideoPlay(Object arg)
        {
            MyVideosPane.theMainPane.OnPlay();
        }

        protected void ViewDigitalCamcorder(Object arg)
        {
        }

        protected void VideoHelp(Object arg)
        {
            MyVideosPane.theMainPane.OnHelp();
        }

    }
}
