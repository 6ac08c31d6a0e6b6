/*
 * Holds the pictures plugin's shared data and its entry points into the host. PicturesInformation
 * builds the transition table and owns the selection collection that the pane's thumb list uses,
 * and MyPicturesPlugIn creates one instance on first access. The plugin reports its skin file,
 * pane XML, help tree and settings pages. It answers location queries by adding buttons whose
 * delegates forward to MyPicturesPane.theMainPane, which must be set when they fire.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Specialized;

using CommonUIManaged.Utility;
using VelmeNix.Panes;
using CommonUIManaged.Engine;
using VelmeNix.Plugin;
using CommonUIManaged.UIObjects;
using CommonUIManaged.PlugIn;
using VelmeNix.App;
using VelmeNix;

namespace MyPictures
{
    /// <summary>
    /// Plugin-wide picture state: a transition table and the selection list shared with the thumb
    /// list.
    /// </summary>
    public class PicturesInformation
    {
        /// <summary>
        /// Maps a resource key to a transition name; ListDictionary keeps insertion order and
        /// throws on a duplicate key.
        /// </summary>
        private ListDictionary m_nTransitionList;
        public ListDictionary TransitionNameList
        {
            get
            {
                return m_nTransitionList;
            }
        }

        private StringCollection m_nSelectedList;
        public StringCollection SelectedList
        {
            get
            {
                return m_nSelectedList;
            }
            set
            {
                m_nSelectedList = value;
            }
        }

        /// <summary>
        /// Both collections exist before InitProperty fills the table.
        /// </summary>
        public PicturesInformation()
        {
            m_nTransitionList = new ListDictionary();
            m_nSelectedList = new StringCollection();
			InitProperty();
        }

        private void InitProperty()
        {
            // All-transitions mode registers 21 entries; otherwise a 7-entry subset of the same
            // pairs is used.
            if (CommonUIManaged.D3DApp.theApp.IsAllTransitionsModeEnabled)
            {
                m_nTransitionList.Add("transition.none", "NoTransition");
                m_nTransitionList.Add("transition.random", "RandomTransition");
                m_nTransitionList.Add("transition.cross.fade", "a_CrossFade");
                m_nTransitionList.Add("transition.fade.out.then.in", "a_FadeOutIn");
                m_nTransitionList.Add("transition.iris.circle.in", "a_IrisWipe");
                m_nTransitionList.Add("transition.iris.circle.out", "b_IrisWipe");
                m_nTransitionList.Add("transition.iris.diamond.in", "a_IrisDiamondWipe");
                m_nTransitionList.Add("transition.iris.diamond.out", "b_IrisDiamondWipe");
                m_nTransitionList.Add("transition.slide.on.left", "a_SlideOnWipe");
                m_nTransitionList.Add("transition.slide.on.right", "b_SlideOnWipe");
                m_nTransitionList.Add("transition.slide.on.top", "c_SlideOnWipe");
                m_nTransitionList.Add("transition.slide.on.bottom", "d_SlideOnWipe");
                m_nTransitionList.Add("transition.wipe.left", "a_HorizWipe");
                m_nTransitionList.Add("transition.wipe.right", "b_HorizWipe");
                m_nTransitionList.Add("transition.wipe.top", "a_VertWipe");
                m_nTransitionList.Add("transition.wipe.bottom", "b_VertWipe");
                m_nTransitionList.Add("transition.diagonal.wipe.top.left", "a_DiagonalWipe");
                m_nTransitionList.Add("transition.diagonal.wipe.top.right", "b_DiagonalWipe");
                m_nTransitionList.Add("transition.diagonal.wipe.bottom.left", "c_DiagonalWipe");
                m_nTransitionList.Add("transition.diagonal.wipe.bottom.right", "d_DiagonalWipe");
                m_nTransitionList.Add("transition.clock", "a_ClockWipe");
            }
            else
            {
                m_nTransitionList.Add("transition.none", "NoTransition");
                m_nTransitionList.Add("transition.random", "RandomTransition");
                m_nTransitionList.Add("transition.cross.fade", "a_CrossFade");
                m_nTransitionList.Add("transition.iris.circle.in", "a_IrisWipe");
                m_nTransitionList.Add("transition.iris.circle.out", "b_IrisWipe");
                m_nTransitionList.Add("transition.slide.on.left", "a_SlideOnWipe");
                m_nTransitionList.Add("transition.wipe.left", "a_HorizWipe");
            }
        }
    }

	public class MyPicturesPlugIn : DMXPlugInDll
	{
		public const string RegistryPath = "SoftWare\\Sonic\\DMX\\3.0\\Picture";

		/// <summary>
		/// Created on first read of MyPicturesInformation and kept for the life of the process.
		/// </summary>
		private static PicturesInformation m_nMyPicturesInformation = null;
		static public PicturesInformation MyPicturesInformation
		{
			get 
			{
				if (m_nMyPicturesInformation == null)
				{
					m_nMyPicturesInformation = new PicturesInformation();
				}
				return m_nMyPicturesInformation;
			}
        }

		public static void LoadStatics()
		{
		}

		public MyPicturesPlugIn()
		{
		}

		/// <summary>
		/// The command string is not read; LoadStatics has an empty body.
		/// </summary>
		public override void Load(String szComamnd)
		{
			LoadStatics();
		}

		public override string GetSkinFile()
		{
			// Built from the current working directory at call time, so the result changes if the
			// directory changes. For example, a working directory of D:\App gives
			// D:\App\Skin\MyPictures.skn.
			string szRetString = Directory.GetCurrentDirectory() + "\\" + "Skin"
								+ ("\\" + "MyPictures.skn");
			return szRetString;
		}

		/// <summary>
		/// Every command maps to the same pane XML.
		/// </summary>
		public override string GetPaneXML(String szComamnd)
		{
			string szRetString = "MyPicturesPane.xml";
			return szRetString;
		}

		/// <summary>
		/// Builds one pictures help category holding nine subcategories. Each pairs a resource name
		/// with a resource URL and is added in a fixed order, from About to Settings.
		/// </summary>
		public override void GetHelpObjects(out ArrayList helpObjects)
		{
			string helpURLAbout = ResourceManager.theResourceManager.GetString(this.AssemblyID, "helpURLPicturesAbout");
			string helpURLGettingAndPutting = ResourceManager.theResourceManager.GetString(this.AssemblyID, "helpURLPicturesGetting");
			string helpURLSorting = ResourceManager.theResourceManager.GetString(this.AssemblyID, "helpURLPicturesSorting");
			string helpURLViewing = ResourceManager.theResourceManager.GetString(this.AssemblyID, "helpURLPicturesViewing");
			string helpURLPlayback = ResourceManager.theResourceManager.GetString(this.AssemblyID, "helpURLPicturesPlayback");
			string helpURLEditing = ResourceManager.theResourceManager.GetString(this.AssemblyID, "helpURLPicturesEditing");
			string helpURLPrinting = ResourceManager.theResourceManager.GetString(this.AssemblyID, "helpURLPicturesPrinting");
			string helpURLBurning = ResourceManager.theResourceManager.GetString(this.AssemblyID, "helpURLPicturesBurning");
			string helpURLSettings = ResourceManager.theResourceManager.GetString(this.AssemblyID, "helpURLPicturesSettings");

			helpObjects = new ArrayList();
			string categoryName = ResourceManager.theResourceManager.GetString(this.AssemblyID, "help.pictures");
			HelpCategory helpCategory =  new HelpCategory(categoryName);
			helpCategory.CategoryID = CommonUIManaged.Engine.Category.CategoryID.Pictures;
			string bandAboutName = ResourceManager.theResourceManager.GetString(this.AssemblyID, "help.pictures.about");
			string bandGettingAndPuttingName = ResourceManager.theResourceManager.GetString(this.AssemblyID, "help.pictures.getting");
			string bandSortingName = ResourceManager.theResourceManager.GetString(this.AssemblyID, "help.pictures.sorting");
			string bandViewingName = ResourceManager.theResourceManager.GetString(this.AssemblyID, "help.pictures.viewing");
			string bandPlayBackName = ResourceManager.theResourceManager.GetString(this.AssemblyID, "help.pictures.playback");
			string bandEditingName = ResourceManager.theResourceManager.GetString(this.AssemblyID, "help.pictures.editing");
			string bandPrintingName = ResourceManager.theResourceManager.GetString(this.AssemblyID, "help.pictures.printing");
			string bandBurningName = ResourceManager.theResourceManager.GetString(this.AssemblyID, "help.pictures.burning");
			string bandSettingName = ResourceManager.theResourceManager.GetString(this.AssemblyID, "help.pictures.settings");

			HelpSubCategory hscAbout = new HelpSubCategory(bandAboutName, helpURLAbout);
			HelpSubCategory hscGettingAndPutting = new HelpSubCategory(bandGettingAndPuttingName, helpURLGettingAndPutting);
			HelpSubCategory hscSort = new HelpSubCategory(bandSortingName, helpURLSorting);
			HelpSubCategory hscViewing = new HelpSubCategory(bandViewingName, helpURLViewing);
			HelpSubCategory hscPlayback = new HelpSubCategory(bandPlayBackName, helpURLPlayback);
			HelpSubCategory hscEditing = new HelpSubCategory(bandEditingName, helpURLEditing);
			HelpSubCategory hscPrinting = new HelpSubCategory(bandPrintingName, helpURLPrinting);
			HelpSubCategory hscBurning = new HelpSubCategory(bandBurningName, helpURLBurning);
			HelpSubCategory hscSettings = new HelpSubCategory(bandSettingName, helpURLSettings);
			helpCategory.AddSubHelpCategory(hscAbout);
			helpCategory.AddSubHelpCategory(hscGettingAndPutting);
			helpCategory.AddSubHelpCategory(hscSort);
			helpCategory.AddSubHelpCategory(hscViewing);
			helpCategory.AddSubHelpCategory(hscPlayback);
			helpCategory.AddSubHelpCategory(hscEditing);
			helpCategory.AddSubHelpCategory(hscPrinting);
			helpCategory.AddSubHelpCategory(hscBurning);
			helpCategory.AddSubHelpCategory(hscSettings);
			helpObjects.Add(helpCategory);
		}

		/// <summary>
		/// The category and item names are looked up in assembly 0, while each SettingItem loads
		/// its XML from this plugin's assembly. The general and slideshow pages are always added,
		/// and the picture disk page is added only when the burning plugin is present.
		/// </summary>
		public override void GetSettingsObjects(out ArrayList settingCategories)
		{			
			settingCategories = new ArrayList();
			string strName = ResourceManager.theResourceManager.GetString( (int)0, "settings.Pictures" );
			SettingCategory pictureSetting = new SettingCategory(strName);
			pictureSetting.CategoryID = CommonUIManaged.Engine.Category.CategoryID.Pictures;
			string strGeneral = ResourceManager.theResourceManager.GetString( (int)0, "settings.picture.general" );
			SettingItem settingGeneral = new SettingItem(this.AssemblyID, "PictureSettingGeneral.xml", strGeneral, "folder.jpg", null, CommonUIManaged.Engine.Category.CategoryID.Pictures);
			pictureSetting.AddSettingItem(settingGeneral);

			if (SettingArgu.WithBurningPlugin == true)
			{
				string strPicDisk = ResourceManager.theResourceManager.GetString( (int)0, "settings.general.picdiskburn" );
				SettingItem settingPicDisk = new SettingItem(this.AssemblyID, "PictureSettingPicDisk.xml", strPicDisk, "folder.jpg", null, CommonUIManaged.Engine.Category.CategoryID.Pictures);
				pictureSetting.AddSettingItem(settingPicDisk);
			}

			string strSlideShow = ResourceManager.theResourceManager.GetString( (int)0, "settings.picture.slideshow" );
			SettingItem slideshowSetting = new SettingItem(this.AssemblyID, "SlideShowSettingPane.xml", strSlideShow, "folder.jpg", null, CommonUIManaged.Engine.Category.CategoryID.Pictures);
			pictureSetting.AddSettingItem(slideshowSetting);
			settingCategories.Add(pictureSetting);

		}

		/// <summary>
		/// The first key returned is an unhandled copy of the current key. Only on the pictures
		/// page is a handled button key added for an edit, play, settings or help action; other
		/// pages get just that copy.
		/// </summary>
		public override void GetLocationTextAndEvent(LocationKey currentkey, 
			out ArrayList keys, CommonUIManaged.UIObjects.Pane callingPane)
		{
			keys = new ArrayList();

			LocationKey curKey = new LocationKey(
				currentkey.Page, currentkey.Action);
			LocationKey.PluginLoadDelegate pluginLoad = null;
			curKey.Handled = false;
			keys.Add(curKey);

			if (currentkey.Page == CommonUIManaged.Engine.Category.CategoryID.Pictures)
			{
                
				if (currentkey.Action == LocationKey.Verb.vb_Edit)
				{
					pluginLoad = new LocationKey.PluginLoadDelegate(ModifyPictures);
					// Edit is the only button here with a tooltip and icon; help passes no
					// selection text, so its SelectionText stays unset.
					DynamicAddNounButtons(currentkey, keys, "Edit", "Edit",
						"tips.string.picture.edit", null,null,"edit.picture.icon", pluginLoad);
				}

				if (currentkey.Action == LocationKey.Verb.vb_Play)
				{
					pluginLoad = new LocationKey.PluginLoadDelegate(SlideShow);
					DynamicAddNounButtons(currentkey, keys, "button.play.slideshow", "button.play.slideshow",
						null, null, null, null, pluginLoad);
				}

				if (currentkey.Action == LocationKey.Verb.Settings)
				{
					pluginLoad = new LocationKey.PluginLoadDelegate(SlideShowSetting);
					DynamicAddNounButtons(currentkey, keys, "Settings", "Settings", null, null, null, null, pluginLoad);
				}

				if (currentkey.Action == LocationKey.Verb.Help)
				{
					pluginLoad = new LocationKey.PluginLoadDelegate(PicturesHelp);
					DynamicAddNounButtons(currentkey, keys, "Help", null, null, null, null, null, pluginLoad);
				}
			}
		}

		/// <summary>
		/// These delegate targets forward straight to the static main pane.
		/// </summary>
		protected void ModifyPictures(Object arg)
		{
			MyPicturesPane.theMainPane.ModifyPictures();
		}

		protected void SlideShowSetting(Object arg)
		{
			MyPicturesPane.theMainPane.SlideShowSetting();
		}

		protected void SlideShow(Object arg)
		{
			MyPicturesPane.theMainPane.SlideShow();
		}

		/// <summary>
		/// Resolves each non-null key through the plugin's resources; buttonText is always looked
		/// up. A non-null arg is appended raw, so text "Edit" with arg "x" becomes "Edit(x)" and
		/// arg is also stored as Argument. The new key is marked handled and appended to keys.
		/// </summary>
		private void DynamicAddNounButtons(LocationKey currentkey, ArrayList keys, 
			string buttonText, string selectionText,
			string tooltipText, string tooltipTitle,
			string arg, string imageText, 
			LocationKey.PluginLoadDelegate loadDelegate)
		{
			LocationKey curKey = new LocationKey(currentkey.Page, currentkey.Action);
			curKey.ButtonText = ResourceManager.theResourceManager.GetString(
				this.AssemblyID, buttonText);

			if (selectionText != null)
			{
				curKey.SelectionText = ResourceManager.theResourceManager.GetString(
					this.AssemblyID, selectionText);
			}
			if (tooltipText != null)
			{
				curKey.Tip_Content = ResourceManager.theResourceManager.GetString(
					this.AssemblyID, tooltipText);
			}
			if (tooltipTitle != null)
			{
				curKey.Tip_Title = ResourceManager.theResourceManager.GetString(
					this.AssemblyID, tooltipTitle);
			}
			if (imageText != null)
			{
				curKey.Texture = ResourceManager.theResourceManager.GetTexture (
					this.AssemblyID, imageText);
			}
			if (arg != null)
			{
				curKey.ButtonText = curKey.ButtonText + "(" + arg + ")";
				curKey.Argument = arg;
			}
			if (loadDelegate != null)
			{
				curKey.PluginLoad = loadDelegate;
			}
			curKey.Handled = true;
			keys.Add(curKey);
		}

		/// <summary>
		/// Builds the key the same way, then overwrites Tip_Title and Tip_Content with the raw
		/// tipstitle and tipscontent. This replaces any resource lookups, and null values are
		/// written too.
		/// </summary>
		private void DynamicAddNounButtons(LocationKey currentkey, ArrayList keys, 
			string buttonText, string selectionText,
			string tooltipText, string tooltipTitle,
			string arg, string imageText, 
			LocationKey.PluginLoadDelegate loadDelegate,string tipstitle,string tipscontent)
		{
			LocationKey curKey = new LocationKey(currentkey.Page, currentkey.Action);
			curKey.ButtonText = ResourceManager.theResourceManager.GetString(
				this.AssemblyID, buttonText);

			if (selectionText != null)
			{
				curKey.SelectionText = ResourceManager.theResourceManager.GetString(
					this.AssemblyID, selectionText);
			}
			if (tooltipText != null)
			{
				curKey.Tip_Content = ResourceManager.theResourceManager.GetString(
					this.AssemblyID, tooltipText);
			}
			if (tooltipTitle != null)
			{
				curKey.Tip_Title = ResourceManager.theResourceManager.GetString(
					this.AssemblyID, tooltipTitle);
			}
			if (imageText != null)
			{
				curKey.Texture = ResourceManager.theResourceManager.GetTexture (
					this.AssemblyID, imageText);
			}
			if (arg != null)
			{
				curKey.ButtonText = curKey.ButtonText + "(" + arg + ")";
				curKey.Argument = arg;
				
			}
			if (loadDelegate != null)
			{
				curKey.PluginLoad = loadDelegate;
			}
			curKey.Handled = true;
			curKey.Tip_Title=tipstitle;
			curKey.Tip_Content=tipscontent;
			keys.Add(curKey);
		}
		protected void PicturesHelp(Object arg)
		{
			MyPicturesPane.theMainPane.OnHelp();
		}
	}
}
