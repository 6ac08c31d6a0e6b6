/*
 * Acts as the DVD playback plugin for the host application, telling it which skin file, pane, help
 * pages and settings pages belong to DVD playback. The constructor registers the instance as the
 * static theClass, which the help and settings builders use to look up this plugin's localized
 * strings, so those builders depend on an instance having been constructed. GetPaneXML stores the
 * host's command for later reading through Command, and the language info is created on first
 * access.
 */
using System.Collections;
using System.IO;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using VelmeNix.Plugin;
using VelmeNix.App;
using static CommonUIManaged.Engine.Category;
using CommonUIManaged.Utility;

namespace DVDPlayback {
	public class DVDPlaybackPlugin : VelmeNix.Plugin.DMXPlugInDll {

		/// <summary>
		/// Static, so the default button is shared by every instance instead of being kept per
		/// plugin.
		/// </summary>
		public static string DefaultButton
		{
			set { defaultButton = value; }
			get { return defaultButton; }
		}

		private string m_command = null;
		private EditOpenDVD m_nEditOpenDVD = null;
		/// <summary>
		/// Set by each construction, so theClass returns the most recently created instance.
		/// </summary>
		private static DVDPlaybackPlugin m_plugin = null;
		private static string defaultButton = null;
		
		private DVDLanguageInfo langInfo = null;
		
		public EditOpenDVD EditOpenDVDControl
		{
			get { return m_nEditOpenDVD; }
		}

		public string Command
		{
			get { return m_command; }
			set { m_command = value; }
		}

		public DVDLanguageInfo LangInfo
		{
			get {	
				if( langInfo == null )
					langInfo = new DVDLanguageInfo(base.AssemblyID);
				return langInfo;
			}
		}

		public static DVDPlaybackPlugin theClass
		{
			get { return m_plugin; }
		}

		public DVDPlaybackPlugin()
		{
			m_plugin = this;
			if( m_nEditOpenDVD == null )
				m_nEditOpenDVD = new EditOpenDVD( CategoryID.DVDPlayback );
		}

		public override void Load(string szCommand)
		{
            
		}

		public override string GetSkinFile()
		{			
			// The path is built from the process's current directory, not the assembly's location,
			// so it resolves to <current directory>\Skin\DVDPlayback.skn and moves if the working
			// directory changes.
			string skinPath = System.IO.Directory.GetCurrentDirectory() + @"\Skin\" + "DVDPlayback.skn";
			return skinPath;
		}

		public override string GetPaneXML(string szCommand)
		{
			// Every command gets the same pane; the command itself is only stored in Command.
			string panelName = "PlaybackDefaultPane.xml";
			Command = szCommand;
			return panelName; 
		}

		public override void GetHelpObjects(out ArrayList helpObjects)
		{
            // Each help page address and title is a localized string read with the assembly ID of
            // the theClass instance.
            string aboutPath = ResourceManager.theResourceManager.GetString( DVDPlayback.DVDPlaybackPlugin.theClass.AssemblyID, "helpURLDVDAbout");
            string discPath = ResourceManager.theResourceManager.GetString( DVDPlayback.DVDPlaybackPlugin.theClass.AssemblyID, "helpURLDVDdiscs");
            string filePath = ResourceManager.theResourceManager.GetString( DVDPlayback.DVDPlaybackPlugin.theClass.AssemblyID, "helpURLDVDfiles");
            string intereActivePath = ResourceManager.theResourceManager.GetString( DVDPlayback.DVDPlaybackPlugin.theClass.AssemblyID, "helpURLDVDInterActual");
            string ctrlPath = ResourceManager.theResourceManager.GetString( DVDPlayback.DVDPlaybackPlugin.theClass.AssemblyID, "helpURLDVDControls");
            string settingPath = ResourceManager.theResourceManager.GetString( DVDPlayback.DVDPlaybackPlugin.theClass.AssemblyID, "helpURLDVDSetting");            
            string playBDAVPath = ResourceManager.theResourceManager.GetString( DVDPlayback.DVDPlaybackPlugin.theClass.AssemblyID, "helpURLDVDplayBDAV");
                        
            helpObjects = new ArrayList();
            string str = ResourceManager.theResourceManager.GetString( DVDPlayback.DVDPlaybackPlugin.theClass.AssemblyID, "help.DVD");
            HelpCategory helpCategory = new HelpCategory( str );
            helpCategory.CategoryID = CategoryID.DVDPlayback;

            string aboutStr = ResourceManager.theResourceManager.GetString( DVDPlayback.DVDPlaybackPlugin.theClass.AssemblyID, "help.dvd.about");
            string playDiscStr = ResourceManager.theResourceManager.GetString( DVDPlayback.DVDPlaybackPlugin.theClass.AssemblyID, "help.dvd.playdiscs");
            string playFileStr = ResourceManager.theResourceManager.GetString( DVDPlayback.DVDPlaybackPlugin.theClass.AssemblyID, "help.dvd.playfiles");
            string InterActiveStr = ResourceManager.theResourceManager.GetString( DVDPlayback.DVDPlaybackPlugin.theClass.AssemblyID, "help.dvd.IA");
            string ctrlStr = ResourceManager.theResourceManager.GetString( DVDPlayback.DVDPlaybackPlugin.theClass.AssemblyID, "help.dvd.controls");
            string settingStr = ResourceManager.theResourceManager.GetString( DVDPlayback.DVDPlaybackPlugin.theClass.AssemblyID, "help.dvd.setting");
            string playBDAVStr = ResourceManager.theResourceManager.GetString( DVDPlayback.DVDPlaybackPlugin.theClass.AssemblyID, "help.dvd.playbdav");
            
            HelpSubCategory subCategoryAbout = new HelpSubCategory( aboutStr, aboutPath );                        
            HelpSubCategory subCategoryDisc = new HelpSubCategory( playDiscStr, discPath );
            HelpSubCategory subCategoryFile = new HelpSubCategory( playFileStr, filePath );
            HelpSubCategory subCategoryIA   = new HelpSubCategory( InterActiveStr, intereActivePath );
            HelpSubCategory subCategoryControls = new HelpSubCategory( ctrlStr, ctrlPath );
            HelpSubCategory subCategorySetting = new HelpSubCategory( settingStr, settingPath );            
            HelpSubCategory subCategoryBDAV = new HelpSubCategory( playBDAVStr, playBDAVPath );
            
            // Pages are added in a fixed order: about, discs, interactive, controls, then BDAV
            // when BDAV is enabled and files when opening files is enabled.
            helpCategory.AddSubHelpCategory( subCategoryAbout );                        
            helpCategory.AddSubHelpCategory( subCategoryDisc );
            helpCategory.AddSubHelpCategory( subCategoryIA );
            helpCategory.AddSubHelpCategory( subCategoryControls );
            if( CommonUIManaged.Utility.SettingArgu.bBDAVEnable )
            helpCategory.AddSubHelpCategory( subCategoryBDAV );
            if( CommonUIManaged.D3DApp.theApp.IsOpenFileEnable )
            helpCategory.AddSubHelpCategory( subCategoryFile );
                        
            // The returned list always holds exactly one help category.
            helpObjects.Add( helpCategory );            
		}

		public override void GetSettingsObjects(out ArrayList settingCategories)
		{
			settingCategories = new ArrayList();

            // The category title is read with assembly ID 0 instead of this plugin's ID, while the
            // item titles use this plugin's own strings.
            string str = ResourceManager.theResourceManager.GetString( 0, "dvdplayer" );
            SettingCategory phCategory = new SettingCategory( str );
            phCategory.CategoryID = CategoryID.DVDPlayback;

            str        = ResourceManager.theResourceManager.GetString( DVDPlayback.DVDPlaybackPlugin.theClass.AssemblyID, "settings.picture.general" );
            // Each SettingItem pairs a localized title with the XML layout of its page, the same
            // folder.jpg icon and the DVD playback category; items are added in the order general,
            // video, picture, playback options, audio, language, parental control.
            SettingItem generalSetting = new SettingItem( base.AssemblyID, "DVDGeneralSetting.xml", str, "folder.jpg", null, CategoryID.DVDPlayback );
            phCategory.AddSettingItem( generalSetting );

            str        = ResourceManager.theResourceManager.GetString( DVDPlayback.DVDPlaybackPlugin.theClass.AssemblyID, "setting.dvdplayer.video.btn.setting" );
            SettingItem videoPhotoSetting = new SettingItem( base.AssemblyID, "DVDVideoSetting.xml", str, "folder.jpg", null, CategoryID.DVDPlayback );
            phCategory.AddSettingItem( videoPhotoSetting );

            str        = ResourceManager.theResourceManager.GetString( DVDPlayback.DVDPlaybackPlugin.theClass.AssemblyID, "setting.dvdplayer.picture.btn.setting" );
            SettingItem pictureSetting = new SettingItem( base.AssemblyID, "DVDPictureSetting.xml", str, "folder.jpg", null, CategoryID.DVDPlayback );
            phCategory.AddSettingItem( pictureSetting );

			str        = ResourceManager.theResourceManager.GetString( DVDPlayback.DVDPlaybackPlugin.theClass.AssemblyID, "setting.dvdplayer.plackback.option.setting" );
            SettingItem optionPhotoSetting = new SettingItem( base.AssemblyID, "DVDOptionSetting.xml", str, "folder.jpg", null, CategoryID.DVDPlayback );
            phCategory.AddSettingItem( optionPhotoSetting );		

			str        = ResourceManager.theResourceManager.GetString( DVDPlayback.DVDPlaybackPlugin.theClass.AssemblyID, "setting.dvdplayer.audio.btn.setting" );
            SettingItem audioPhotoSetting = new SettingItem( base.AssemblyID, "DVDAudioSetting.xml", str, "folder.jpg", null, CategoryID.DVDPlayback );
            phCategory.AddSettingItem( audioPhotoSetting );

			str        = ResourceManager.theResourceManager.GetString( DVDPlayback.DVDPlaybackPlugin.theClass.AssemblyID, "setting.dvdplayer.language.btn.setting" );
            SettingItem languagePhotoSetting = new SettingItem( base.AssemblyID, "DVDLanguageSetting.xml", str, "folder.jpg", null, CategoryID.DVDPlayback );
            phCategory.AddSettingItem( languagePhotoSetting );

            str        = ResourceManager.theResourceManager.GetString( DVDPlayback.DVDPlaybackPlugin.theClass.AssemblyID, "setting.dvdplayer.parental.btn.setting" );
            SettingItem parentalSetting = new SettingItem( base.AssemblyID, "DVDParentalControlSetting.xml", str, "folder.jpg", null, CategoryID.DVDPlayback );
            phCategory.AddSettingItem( parentalSetting );
			
			// A single category holding all seven items is returned.
			settingCategories.Add( phCategory );
		}
				
    }
}
