/*
 * Plugin entry point for the music module, created by the host. Its constructor records itself as
 * a static instance. Load makes sure one shared audio player exists, and GetPaneXML maps a command
 * string to the pane XML to open. The help, settings and location methods build their objects from
 * localized resource keys. Location buttons carry delegates that call back into the MusicPane that
 * asked for them.
 */
using System;
using System.Collections;
using System.Windows.Forms;


using VelmeNix.App;
using VelmeNix.Plugin;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using CommonUIManaged.Utility;
using MyMusic.Plugin;

namespace MyMusic
{
	public class MyMusicPlugin:DMXPlugInDll
	{
		/// <summary>
		/// Holds the last command passed to GetPaneXML, including null.
		/// </summary>
		private string m_command;
		/// <summary>
		/// Set by the most recent constructor; theClass returns null until an instance is built.
		/// </summary>
		private static MyMusicPlugin m_plugin;
		public string Command
		{
			get { return m_command; }
			set { m_command=value; }
		}

		public static MyMusicPlugin theClass {
			get { return m_plugin; }
		}

		public MyMusicPlugin() {
			m_plugin = this;
		}
		public override void Load(string szCommand)
		{
			// Creates the audio player and registers it with the app's view only once, however
			// many times Load runs; szCommand is ignored.
			if(D3DApp.AudioPlayer == null)
			{
				D3DApp.AudioPlayer = new AudioPlayer(); 
				((VelmeNix.App.DMXView)(D3DApp.theApp.View)).RegisterAudioPlayer();
			}
		}

		public override string GetSkinFile()
		{
			// Built from the working directory at call time, so the result is the current
			// directory followed by \Skin\MyMusic.skn.
			string xmlFile = Environment.CurrentDirectory + "\\Skin\\MyMusic.skn";

			return xmlFile;
		}

		/// <summary>
		/// A null command gives MyMusicPane.xml. "Play" is tested first, so a command containing
		/// both words, such as "PlayView", gives PlayCDPane.xml. A "View" command gives
		/// PlayCDPane.xml while an audio CD is playing, and MusicPlaybackPane.xml otherwise. Both
		/// tests are case-sensitive substring matches.
		/// </summary>
		public override string GetPaneXML(string szCommand)
		{
			string ret = "MyMusicPane.xml";
			Command = szCommand;
			
			if(szCommand != null)
			{
				if(Command.IndexOf("Play") > -1)
				{
					ret = "PlayCDPane.xml";
				}
				else if (Command.IndexOf("View") > -1)
				{
					// Playing CD
					if(MusicPlaybackPane.IsAudioCD)
						ret = "PlayCDPane.xml";
					else 
						ret = "MusicPlaybackPane.xml";
				}
			}
			return ret;
		}

		public override void GetHelpObjects(out ArrayList helpObjects)
		{
			// Each of the eleven topics pairs a URL string read here with a title string read
			// below.
			string helpAbout = ResourceManager.theResourceManager.GetString(this.AssemblyID, "helpURLMusicAbout");
			string helpGetting = ResourceManager.theResourceManager.GetString(this.AssemblyID, "helpURLMusicGetting");
			string helpSorting = ResourceManager.theResourceManager.GetString(this.AssemblyID, "helpURLMusicSorting");
			string helpPlayingTracks = ResourceManager.theResourceManager.GetString(this.AssemblyID, "helpURLMusicPlayingTracks");
			string helpPlayingCDs = ResourceManager.theResourceManager.GetString(this.AssemblyID, "helpURLMusicPlayingCDs");
			string helpPlayingControls = ResourceManager.theResourceManager.GetString(this.AssemblyID, "helpURLPlayingControls");
			string helpBurningCDs = ResourceManager.theResourceManager.GetString(this.AssemblyID, "helpURLMusicBurningCDs");
			string helpBurningDVDs = ResourceManager.theResourceManager.GetString(this.AssemblyID, "helpURLMusicBurningDVDs");
			string helpPortable = ResourceManager.theResourceManager.GetString(this.AssemblyID, "helpURLMusicPortable");
			string helpSettings = ResourceManager.theResourceManager.GetString(this.AssemblyID, "helpURLMusicSettings");			
			string helpAlbumArt = ResourceManager.theResourceManager.GetString(this.AssemblyID, "helpURLMusicMusicAlbumArt");

			helpObjects = new ArrayList();
			//category
			string helpMusic = ResourceManager.theResourceManager.GetString(this.AssemblyID, "help.music");
			// Everything goes under this one Music category, and it is the only object returned.
			HelpCategory helpMusicCategory = new HelpCategory(helpMusic);
			helpMusicCategory.CategoryID = CommonUIManaged.Engine.Category.CategoryID.Music;

			//subCategory
			string helpAboutMusic = ResourceManager.theResourceManager.GetString(this.AssemblyID, "help.music.about");
			string helpGettingMusic = ResourceManager.theResourceManager.GetString(this.AssemblyID, "help.music.getting");
			string helpSortingMusic = ResourceManager.theResourceManager.GetString(this.AssemblyID, "help.music.sorting");
			string helpPlayingTracksMusic = ResourceManager.theResourceManager.GetString(this.AssemblyID, "help.music.playing.Tracks");
			string helpPlayingCDsMusic = ResourceManager.theResourceManager.GetString(this.AssemblyID, "help.music.playing.CDs");
			string helpPlayingControlsMusic = ResourceManager.theResourceManager.GetString(this.AssemblyID, "help.music.playing.controls");
			string helpBurningCDsMusic = ResourceManager.theResourceManager.GetString(this.AssemblyID, "help.music.burning.CDs");
			string helpBurningDVDsMusic = ResourceManager.theResourceManager.GetString(this.AssemblyID, "help.music.burning.DVDs");
			string helpPortableMusic = ResourceManager.theResourceManager.GetString(this.AssemblyID, "help.music.portable");
			string helpSettingsMusic = ResourceManager.theResourceManager.GetString(this.AssemblyID, "help.music.settings");
			string helpAlbumArtMusic = ResourceManager.theResourceManager.GetString(this.AssemblyID, "help.music.albumart");

			HelpSubCategory helpAboutSubCategory = new HelpSubCategory(helpAboutMusic, helpAbout);
			HelpSubCategory helpGettingSubCategory = new HelpSubCategory(helpGettingMusic, helpGetting);
			HelpSubCategory helpSortingSubCategory = new HelpSubCategory(helpSortingMusic, helpSorting);
			HelpSubCategory helpPlayingTracksSubCategory = new HelpSubCategory(helpPlayingTracksMusic, helpPlayingTracks);
			HelpSubCategory helpPlayingCDsSubCategory = new HelpSubCategory(helpPlayingCDsMusic, helpPlayingCDs);
			HelpSubCategory helpPlayingControlsSubCategory = new HelpSubCategory(helpPlayingControlsMusic, helpPlayingControls);
			HelpSubCategory helpBurningCDsSubCategory = new HelpSubCategory(helpBurningCDsMusic, helpBurningCDs);
			HelpSubCategory helpBurningDVDsSubCategory = new HelpSubCategory(helpBurningDVDsMusic, helpBurningDVDs);
			HelpSubCategory helpPortableSubCategory = new HelpSubCategory(helpPortableMusic, helpPortable);
			HelpSubCategory helpSettingsSubCategory = new HelpSubCategory(helpSettingsMusic, helpSettings);
			HelpSubCategory helpAlbumArtSubCategory = new HelpSubCategory(helpAlbumArtMusic, helpAlbumArt);

			// Subcategories are added in this fixed order.
			helpMusicCategory.AddSubHelpCategory(helpAboutSubCategory);
			helpMusicCategory.AddSubHelpCategory(helpGettingSubCategory);
			helpMusicCategory.AddSubHelpCategory(helpSortingSubCategory);
			helpMusicCategory.AddSubHelpCategory(helpPlayingTracksSubCategory);
			helpMusicCategory.AddSubHelpCategory(helpPlayingCDsSubCategory);
			helpMusicCategory.AddSubHelpCategory(helpPlayingControlsSubCategory);
			helpMusicCategory.AddSubHelpCategory(helpBurningCDsSubCategory);
			helpMusicCategory.AddSubHelpCategory(helpBurningDVDsSubCategory);
			helpMusicCategory.AddSubHelpCategory(helpPortableSubCategory);
			helpMusicCategory.AddSubHelpCategory(helpSettingsSubCategory);
			helpMusicCategory.AddSubHelpCategory(helpAlbumArtSubCategory);

			helpObjects.Add(helpMusicCategory);
		}

		public override void GetSettingsObjects(out ArrayList settingCategories)
		{
			settingCategories = new ArrayList();
			// Settings page
			string settingsMusic = ResourceManager.theResourceManager.GetString(0,"settings.Music");
			SettingCategory settingMusicCategory = new SettingCategory(settingsMusic);
			settingMusicCategory.CategoryID = CommonUIManaged.Engine.Category.CategoryID.Music;
			string settingGeneralMusic = ResourceManager.theResourceManager.GetString(0,"settings.music.general");
			SettingItem settingMusicGeneral = new SettingItem(this.AssemblyID, "MyMusicSettingGeneral.xml", settingGeneralMusic,"folder.jpg", null, CommonUIManaged.Engine.Category.CategoryID.Music);
			settingMusicCategory.AddSettingItem(settingMusicGeneral);
			// The disc-burning settings page is added only when the burning plugin flag is set;
			// the general page is always present.
			if(SettingArgu.WithBurningPlugin)
			{
				string settingMusicDisk = ResourceManager.theResourceManager.GetString(0,"settings.general.musicdiskburn");
				SettingItem settingMusicDiskItem = new SettingItem(this.AssemblyID, "MyMusicSettingMusicDisk.xml", settingMusicDisk,"folder.jpg", null, CommonUIManaged.Engine.Category.CategoryID.Music);
				settingMusicCategory.AddSettingItem(settingMusicDiskItem);			
			}
			settingCategories.Add(settingMusicCategory);
		}
	
		public override void GetLocationTextAndEvent(CommonUIManaged.PlugIn.LocationKey currentkey, out ArrayList keys, CommonUIManaged.UIObjects.Pane callingPane)
		{
			// The first key is an unhandled copy of the current page and action; any button added
			// below follows it with Handled set true.
			keys = new ArrayList();
			LocationKey key = new LocationKey(currentkey.Page, currentkey.Action);

			key.Handled = false;
			keys.Add(key);

			CommonUIManaged.PlugIn.LocationKey.PluginLoadDelegate load = null;
			// For the four music actions below, callingPane must be a MusicPane, since each
			// delegate is bound to it.
			MusicPane musicPane = callingPane as MusicPane;

			// Music
			if (currentkey.Page == Category.CategoryID.Music)
			{		
				// Action holds one value, so at most one of these four buttons is added per call.
				if(currentkey.Action == LocationKey.Verb.Update)
				{
					load=new LocationKey.PluginLoadDelegate(musicPane.UpdateLibrary);
					// Only the update button supplies tooltip keys and an icon.
					DynamicAddNounButtons(currentkey, keys, "update.library.title", "update.library.title", "tips.music.import.update.library.content", "tips.music.import.update.library.title", null, "update.library.icon", load);
				}

				if (currentkey.Action == LocationKey.Verb.Settings)
				{
					load=new LocationKey.PluginLoadDelegate(musicPane.MusicSettings);
					DynamicAddNounButtons(currentkey, keys, "Settings", "Settings",null,null,null, null, load);
				}

				if (currentkey.Action == LocationKey.Verb.Play)
				{
					load=new LocationKey.PluginLoadDelegate(musicPane.PlayAll);
					DynamicAddNounButtons(currentkey, keys, "Play", "Play",null,null,null, null, load);
				}				

				if (currentkey.Action == LocationKey.Verb.Help)
				{
					load=new LocationKey.PluginLoadDelegate(musicPane.MusicHelp);
					// Help passes no selection key, so its SelectionText is left unset.
					DynamicAddNounButtons(currentkey, keys, "Help", null,null,null,null, null, load);
				}				
			}
		}

		/// <summary>
		/// Resolves each non-null key through the resource manager. A non-null arg is appended in
		/// parentheses and stored as Argument, so button text "Play" with arg "2" becomes
		/// "Play(2)".
		/// </summary>
		private void DynamicAddNounButtons(CommonUIManaged.PlugIn.LocationKey currentkey, ArrayList keys, string buttonText, string selectionText, string tooltipText, string tooltipTitle, string arg, string imageText, LocationKey.PluginLoadDelegate loadDelegate)
		{
			LocationKey key = new LocationKey(currentkey.Page, currentkey.Action);
			key.ButtonText = ResourceManager.theResourceManager.GetString(this.AssemblyID,buttonText);
			if(selectionText!=null)
				key.SelectionText = ResourceManager.theResourceManager.GetString(this.AssemblyID,selectionText);
			if(tooltipText!=null)
				key.Tip_Content = ResourceManager.theResourceManager.GetString(this.AssemblyID,tooltipText);
			if(tooltipTitle!=null)
				key.Tip_Title = ResourceManager.theResourceManager.GetString(this.AssemblyID,tooltipTitle);
			if (imageText!=null)
				key.Texture = ResourceManager.theResourceManager.GetTexture(this.AssemblyID, imageText);
			if(arg!=null)
			{
				key.ButtonText = key.ButtonText+"("+arg+")";
				key.Argument = arg;
			}
			if(loadDelegate!=null)
				key.PluginLoad = loadDelegate;
			key.Handled = true;
			keys.Add(key);
		}

		/// <summary>
		/// Same as the overload above, except that it then overwrites Tip_Title and Tip_Content
		/// with the raw tipstitle and tipscontent, even when those are null.
		/// </summary>
		private void DynamicAddNounButtons(CommonUIManaged.PlugIn.LocationKey currentkey, ArrayList keys, string buttonText, string selectionText, string tooltipText, string tooltipTitle, string arg, string imageText, LocationKey.PluginLoadDelegate loadDelegate,string tipstitle, string tipscontent)
		{
			LocationKey key = new LocationKey(currentkey.Page, currentkey.Action);
			key.ButtonText = ResourceManager.theResourceManager.GetString(this.AssemblyID,buttonText);
			if(selectionText!=null)
				key.SelectionText = ResourceManager.theResourceManager.GetString(this.AssemblyID,selectionText);
			if(tooltipText!=null)
				key.Tip_Content = ResourceManager.theResourceManager.GetString(this.AssemblyID,tooltipText);
			if(tooltipTitle!=null)
				key.Tip_Title = ResourceManager.theResourceManager.GetString(this.AssemblyID,tooltipTitle);
			if (imageText!=null)
				key.Texture = ResourceManager.theResourceManager.GetTexture(this.AssemblyID, imageText);
			if(arg!=null)
			{
				key.ButtonText = key.ButtonText+"("+arg+")";
				key.Argument = arg;
			}
			if(loadDelegate!=null)
				key.PluginLoad = loadDelegate;
			key.Handled = true;
			key.Tip_Title = tipstitle;
			key.Tip_Content = tipscontent;
			keys.Add(key);
		}
	}	
}
