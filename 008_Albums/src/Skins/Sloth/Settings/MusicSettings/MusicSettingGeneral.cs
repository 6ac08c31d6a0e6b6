/*
 * Builds a music settings pane that fills combo boxes with localized choices, restores their
 * selections from the SettingArgu store, and writes them back when the user clicks OK. The
 * constructor fills the string collections first. Loaded then finds the folder text, fills the
 * combos and hooks their events, and only after that applies the stored selections, so each step
 * relies on the one before it. Choosing a visualization category rebuilds the dependent preset
 * combo and its tip titles from the matching collection. On OK the chosen values are saved, the
 * category and preset are also written to a per-user registry key, and a running audio player,
 * when present, is given the new effect.
 */
using System;
using System.Xml;
using System.Collections.Specialized;
using System.Drawing;
using Microsoft.Win32;

using VelmeNix.Panes;
using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;

namespace MyMusic
{
	/// <summary>
	/// Category indices 0 to 6 are positional throughout: they index VisualizationString,
	/// visualizationNames and the if-chains in OnCategoryChanged and OnOK, so reordering one list
	/// means reordering all of them.
	/// </summary>
	public class MusicSettingGeneral : SettingItemPane
	{
		/// <summary>
		/// Holds resource keys, not display text; RegisterButton resolves each key when adding it
		/// to the audio play combo.
		/// </summary>
		private StringCollection DisplayDeviceString;
		/// <summary>
		/// Holds already-resolved category names in the order of visualizationNames, so position i
		/// in the category combo maps to visualizationNames[i].
		/// </summary>
		private StringCollection VisualizationString;
		private StringCollection TrackDisplayString;
		/// <summary>
		/// Preset lists per category, each already localized; OnCategoryChanged copies the matching
		/// list into the preset combo, and the selected position is stored as that category's
		/// preset index.
		/// </summary>
		private StringCollection AmbienceString;
		private StringCollection BarsanWavesString;
		private StringCollection BatteryString;
		private StringCollection ParticleString;
		private StringCollection PlenopticString;
		private StringCollection SpikesString;
		private StringCollection MusicalColorString;
		/// <summary>
		/// Scratch list rebuilt on every category change with one formatted tip title per preset
		/// entry, then handed to the preset combo through SetTitles.
		/// </summary>
		private StringCollection tipsContents;
		/// <summary>
		/// Resource keys for the yes/no entries of the metadata combo; yes is index 0 and no is
		/// index 1, an order that InitRegister and OnOK both rely on.
		/// </summary>
		private StringCollection LicenseString;
		/// <summary>
		/// Effect names sent to the registry and the audio player, indexed directly by the category
		/// combo's selected index, so there must be one entry per category in the same order.
		/// </summary>
		private static string[] visualizationNames = {
														 "Alchemy",
														 "Ambience",
														 "Bars",
														 "Battery",
														 "Dotplane",
														 "Plenoptic",
														 "Spikes"
													 };

		// file/folder handling
		private string m_szHomePath = "";
		/// <summary>
		/// Assigned in Loaded and null before that; while it is null, HomePath changes update only
		/// m_szHomePath.
		/// </summary>
		private Text m_txtFolder;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent</param>
		/// <param name="node">XML node</param>
		/// <param name="iAssembly">Assembly</param>
		public MusicSettingGeneral( UIObject parent, XmlNode node, int iAssembly ) : base( parent, node, iAssembly ) 
		{  
			// Runs in the constructor so every collection exists before Loaded reads them.
			InitialComboBox();
		}

		/// <summary>
		/// loaded
		/// </summary>
		public override void Loaded()
		{
			// Get folder path text box below the folder field
			m_txtFolder = m_children["pathinfo"] as Text;

			// Must come before InitRegister: the combos need their items, and the category combo
			// its SelectionChanged handler, before stored selections are applied to them.
			RegisterButton();

			// Runs after m_txtFolder is assigned, so setting HomePath here also shows the path in
			// the text.
			InitRegister(); // Initial controls in the panel

			base.Loaded();
		}

		/// <summary>
		/// Reads localized text through ResourceManager for this pane's assembly;
		/// DisplayDeviceString and LicenseString keep raw keys, which RegisterButton resolves
		/// later.
		/// </summary>
		protected void InitialComboBox()
		{
			// for display device
			DisplayDeviceString = new StringCollection();
			// The order added here is the combo order and therefore the meaning of the stored
			// display-device index.
			DisplayDeviceString.Add( "setting.music.audioplay.jukebox" );
			DisplayDeviceString.Add( "setting.music.audioplay.mediaplay" );
    
			// for Visualization
			VisualizationString = new StringCollection();
			// szMMJB is reused as a temporary for every lookup below; each value is added right
			// after it is fetched.
			string szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.visualization.alchemy");
			VisualizationString.Add( szMMJB );
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.visualization.ambience");
			VisualizationString.Add( szMMJB );
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.visualization.barsandWaves");
			VisualizationString.Add( szMMJB );
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.visualization.battery");
			VisualizationString.Add( szMMJB );
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.visualization.particle");
			VisualizationString.Add( szMMJB );
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.visualization.plenoptic");
			VisualizationString.Add( szMMJB );
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.visualization.spikes");
			VisualizationString.Add( szMMJB );

			// for track display
			TrackDisplayString = new StringCollection();
			TrackDisplayString.Add( "TBD pending WMP/MMJB implementation" );

			// set for Ambience visualization
			AmbienceString = new StringCollection();
			// The first entry of this list is also the only item shown when category 0 is
			// selected.
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.random");
			AmbienceString.Add( szMMJB );
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.swir");
			AmbienceString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Warp");
			AmbienceString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Anon");
			AmbienceString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Falloff");
			AmbienceString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Water");
			AmbienceString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Bubble");
			AmbienceString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Dizzy");
			AmbienceString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Windmill");
			AmbienceString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Niagara");
			AmbienceString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Blender");
			AmbienceString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.XMarkstheSpot");
			AmbienceString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.DowntheDrain");
			AmbienceString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Thingus");
			AmbienceString.Add( szMMJB );  

			// set for BarsandWaves visualization
			BarsanWavesString = new StringCollection();
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Bars");
			BarsanWavesString.Add( szMMJB );
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.OceanMist");
			BarsanWavesString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.FireStorm");
			BarsanWavesString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Scope");
			BarsanWavesString.Add( szMMJB );    

			// set for Battery visualization
			BatteryString = new StringCollection();
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Randomization");
			BatteryString.Add( szMMJB );
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Brightsphere");
			BatteryString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.DanceoftheFreakyCircles");
			BatteryString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Cominatcha");
			BatteryString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Cottonstar");
			BatteryString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Dandelionaid");
			BatteryString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Drinkdeep");
			BatteryString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Eletriarnation");
			BatteryString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.EventHorizon");
			BatteryString.Add( szMMJB );  	
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Hizodge");
			BatteryString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Gemstonematrix");
			BatteryString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Sepiaswirl");
			BatteryString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Illuminator");
			BatteryString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.ISeetheTruth");
			BatteryString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Kaleidovision");
			BatteryString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Chemicalnova");
			BatteryString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Lotus");
			BatteryString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.GreenIsNotYourEnemy");
			BatteryString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.RelativelyCalm");
			BatteryString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Sleepyspray");
			BatteryString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.SmokeorWater");
			BatteryString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.SpiderLastMoment");
			BatteryString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Strawberryaid");
			BatteryString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.TheWorld");
			BatteryString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.MyTornadoIsResting");
			BatteryString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.BackTotheGroove");
			BatteryString.Add( szMMJB );  

			// set for Dotplane visualization
			ParticleString = new StringCollection();
			// Stored and restored through the Particle setting, for category index 4.
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Particle");
			ParticleString.Add( szMMJB );
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.RotatingParticle");
			ParticleString.Add( szMMJB );

			// set for Plenoptic visualization
			PlenopticString = new StringCollection();
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.PlenopticRandom");
			PlenopticString.Add( szMMJB );
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.SmokeyCircles");
			PlenopticString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.SmokeyLines");
			PlenopticString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Vox");
			PlenopticString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Flame");
			PlenopticString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Fountain");
			PlenopticString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Spyro");
			PlenopticString.Add( szMMJB );  

			// set for Spikes visualization
			SpikesString = new StringCollection();
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Spike");
			SpikesString.Add( szMMJB );
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Amoeba");
			SpikesString.Add( szMMJB );   

			// set for MusicalColor visualization
			MusicalColorString = new StringCollection();
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.NightLights");
			MusicalColorString.Add( szMMJB );
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.ColorsinMotion");
			MusicalColorString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.Aurora");
			MusicalColorString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.RhythmicColors");
			MusicalColorString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.StarPower");
			MusicalColorString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.ElectricGreen");
			MusicalColorString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.SoftFire");
			MusicalColorString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.SilkyWave");
			MusicalColorString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.CutOut");
			MusicalColorString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.RollingFire");
			MusicalColorString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.WaterSpray");
			MusicalColorString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.AcidRock");
			MusicalColorString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.HardRock");
			MusicalColorString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.HotSpray");
			MusicalColorString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.YellowSwirl");
			MusicalColorString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.BlueFlame");
			MusicalColorString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.CritterRock");
			MusicalColorString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.ElectricRainbow");
			MusicalColorString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.NeonHighway");
			MusicalColorString.Add( szMMJB );  
			szMMJB = ResourceManager.theResourceManager.GetString( this.Assembly, "setting.music.perfervisualization.IceCrystals");
			MusicalColorString.Add( szMMJB );  

			// set tips
			tipsContents = new StringCollection();

			// license
			LicenseString = new StringCollection();
			LicenseString.Add( "settings.general.generalapp.display.yes" );
			LicenseString.Add( "settings.general.generalapp.display.no" );
		}

		/// <summary>
		/// Register buttons
		/// </summary>
		protected void RegisterButton()
		{
			// Each combo is looked up by its child name and skipped when it is absent or not a
			// ComboBoxWithTips.
			ComboBoxWithTips ctlDisDevice = m_children["setting.music.audioplaycombo"] as ComboBoxWithTips;
			if( ctlDisDevice != null )
			{
				for( int i = 0; i < DisplayDeviceString.Count; i++ )
				{
					// Entries are resolved here because the collection stores keys.
					string szDevice =  ResourceManager.theResourceManager.GetString( this.Assembly, DisplayDeviceString[i]);
					ctlDisDevice.AddElement( szDevice );
				}
			}

			ComboBoxWithTips ctlVisual = m_children["setting.music.visualizationcombo"] as ComboBoxWithTips;
			if( ctlVisual != null )
			{
				// string.Format inserts each category name into this title, so the combo gets one
				// tip title per element, in the same order.
				string szTipTitle = ResourceManager.theResourceManager.GetString( this.Assembly, "tips.setting.music.general.visualization.contents");
				for( int i = 0; i < VisualizationString.Count; i++ )
				{
					ctlVisual.AddElement( VisualizationString[i] );
					ctlVisual.AddTipsTitleItem(string.Format(szTipTitle, VisualizationString[i]));
				}

				// Connects category changes to the rebuild of the preset combo; this must be in
				// place before InitRegister sets the stored category.
				ctlVisual.SelectionChanged += new EventHandler(OnCategoryChanged);
			}

			ComboBoxWithTips ctlTrackDis = m_children["setting.music.trackdisplaycombo"] as ComboBoxWithTips;
			if( ctlTrackDis != null )
			{
				for( int i = 0; i < TrackDisplayString.Count; i++ )
				{
					ctlTrackDis.AddElement( TrackDisplayString[i] );
				}
			}

			// The metadata combo reuses the yes/no keys from LicenseString.
			ComboBoxWithTips ctlRm = m_children["setting.music.retrievemetadatacombo"] as ComboBoxWithTips;
			if( ctlRm != null )
			{
				for( int i = 0; i < LicenseString.Count; i++ )
				{
					string szSDD = ResourceManager.theResourceManager.GetString( this.Assembly, LicenseString[i]);
					ctlRm.AddElement( szSDD );
				}
				// Tip titles are added as the key strings, in yes/no order to match the two
				// entries above.
				ctlRm.AddTipsTitleItem("tips.setting.music.acquisition.auto.retrieve.yes.contents");
				ctlRm.AddTipsTitleItem("tips.setting.music.acquisition.auto.retrieve.no.contents");
			}

			// Looked up through the pane's indexer rather than m_children; if it is missing, no
			// folder picker is connected.
			Button btn = this["select.button"] as Button;
			if(btn != null)
				btn.Click +=new EventHandler(OnSelectFolder);

		}

		/// <summary>
		/// open folder selector
		/// </summary>
		/// <param name="o">Object</param>
		/// <param name="e">EventArgs</param>
		protected void OnSelectFolder( object o, EventArgs e )
		{
			// The process working directory is saved here and restored at the end, so a directory
			// change made while browsing does not outlast this handler.
			string strCurrentFolder = System.Environment.CurrentDirectory;

			// Looks up the dialog title with assembly 0 rather than this.Assembly.
			string saveString = ResourceManager.theResourceManager.GetString( 0, "selectfolder.string" );
			// The browser opens at the current home path.
			FileFolderSelector10.FileSelectorSetting.DefaultDirectory = HomePath;
			FileFolderSelector10.FileSelectorSetting.SelectorTitle = saveString;

			// The flag is raised for the duration of the browse call and cleared after it returns.
			DMXApp.theDMXApp.DialogActived = true;
			FileSelectorResult fileInfo = new FileSelectorResult();
			FileFolderSelector10.BrowseForFolder( D3DApp.theApp, out fileInfo );
			// A Result of 1 is taken as a confirmed choice; any other value leaves HomePath
			// unchanged.
			if(fileInfo.Result == 1)
			{
				HomePath = fileInfo.CurrentFolder;
			}
			DMXApp.theDMXApp.DialogActived = false;

			System.Environment.CurrentDirectory = strCurrentFolder;
		}

		/// <summary>
		/// Rebuilds the preset combo for the selected category: clears it, adds that category's
		/// presets with one formatted tip title each, restores the saved preset index for the
		/// category, and finally passes the titles to SetTitles.
		/// </summary>
		private void OnCategoryChanged( object sender, EventArgs e )
		{
			ComboBox combo = sender as ComboBox;
			ComboBoxWithTips ctlVisualization = m_children["setting.music.perfervisualizationcombo"] as ComboBoxWithTips;
			// Cleared even when either combo is missing, in which case SetTitles is not called.
			this.tipsContents.Clear();

			string szTipTitle = ResourceManager.theResourceManager.GetString( this.Assembly, "tips.setting.music.general.preferred.visualization.contents");
			if( combo != null && ctlVisualization != null )
			{   
				int idx = combo.SelectedIndex;

				// Category 0 gets a single disabled entry taken from the ambience list, and no
				// stored preset index is applied.
				if( idx == 0 )                                            
				{
					ctlVisualization.ClearElements();
					ctlVisualization.AddElement( AmbienceString[0] );
					this.tipsContents.Add(string.Format(szTipTitle, AmbienceString[0]));
					ctlVisualization.Enabled = false;
				}   
				else if( idx == 1 )
				{
					ctlVisualization.Enabled = true;
					ctlVisualization.ClearElements();
					for( int i = 0; i < AmbienceString.Count; i++ )
					{   
						ctlVisualization.AddElement( AmbienceString[i] );
						this.tipsContents.Add(string.Format(szTipTitle, AmbienceString[i]));
					}
					// The stored index is clamped below at 0 before it is selected, e.g. -1
					// becomes 0 while 5 stays 5; the same clamp is used in every branch and in
					// InitRegister.
					int nAmbienceVisualizationIndex  = SettingArgu.MusicSetting_General_Visualization_Ambience;
					nAmbienceVisualizationIndex  = nAmbienceVisualizationIndex < 0 ? 0 : nAmbienceVisualizationIndex;
					ctlVisualization.SelectedIndex = nAmbienceVisualizationIndex;
				}		
				else if( idx == 2 ) // set for BarsandWaves visualization
				{		
					ctlVisualization.Enabled = true;
					ctlVisualization.ClearElements();
					for( int i = 0; i < BarsanWavesString.Count; i++ )
					{
						ctlVisualization.AddElement( BarsanWavesString[i] );
						this.tipsContents.Add(string.Format(szTipTitle, BarsanWavesString[i]));
					}
					int nBarsAndWavesVisualizationIndex = SettingArgu.MusicSetting_General_Visualization_BarsandWaves;
					nBarsAndWavesVisualizationIndex = nBarsAndWavesVisualizationIndex < 0 ? 0 : nBarsAndWavesVisualizationIndex;
					ctlVisualization.SelectedIndex = nBarsAndWavesVisualizationIndex;
				}
				else if( idx == 3 ) // set for Battery visualization
				{
					ctlVisualization.Enabled = true;
					ctlVisualization.ClearElements();
					for( int i = 0; i < BatteryString.Count; i++ )
					{
						ctlVisualization.AddElement( BatteryString[i] );
						this.tipsContents.Add(string.Format(szTipTitle, BatteryString[i]));
					}
					int nBatteryVisualizationIndex  = SettingArgu.MusicSetting_General_Visualization_Battery;
					nBatteryVisualizationIndex  = nBatteryVisualizationIndex < 0 ? 0 : nBatteryVisualizationIndex;
					ctlVisualization.SelectedIndex = nBatteryVisualizationIndex;
				}
				else if( idx == 4 ) // set for Dotplane visualization
				{
					ctlVisualization.Enabled = true;
					ctlVisualization.ClearElements();
					for( int i = 0; i < ParticleString.Count; i++ )
					{
						ctlVisualization.AddElement( ParticleString[i] );
						this.tipsContents.Add(string.Format(szTipTitle, ParticleString[i]));
					}
					int nDotVisualizationIndex  = SettingArgu.MusicSetting_General_Visualization_Particle;
					nDotVisualizationIndex  = nDotVisualizationIndex < 0 ? 0 : nDotVisualizationIndex;
					ctlVisualization.SelectedIndex = nDotVisualizationIndex;
				}
				else if( idx == 5 ) // set for Plenoptic visualization
				{
					ctlVisualization.Enabled = true;
					ctlVisualization.ClearElements();
					for( int i = 0; i < PlenopticString.Count; i++ )
					{
						ctlVisualization.AddElement( PlenopticString[i] );
						this.tipsContents.Add(string.Format(szTipTitle, PlenopticString[i]));
					}
					int nPlenopticVisualizationIndex = SettingArgu.MusicSetting_General_Visualization_Plenoptic;
					nPlenopticVisualizationIndex = nPlenopticVisualizationIndex < 0 ? 0 : nPlenopticVisualizationIndex;
					ctlVisualization.SelectedIndex = nPlenopticVisualizationIndex;
				}
				else if( idx == 6 ) // set for Spikes visualization
				{	
					// Ends in the same state as the unconditional enable used by the other
					// branches.
					if(!ctlVisualization.Enabled)
					{
						ctlVisualization.Enabled = true;
					}

					ctlVisualization.ClearElements();
					for( int i = 0; i < SpikesString.Count; i++ )
					{
						ctlVisualization.AddElement( SpikesString[i] );
						this.tipsContents.Add(string.Format(szTipTitle, SpikesString[i]));
					}
					int nSpikesVisualizationIndex  = SettingArgu.MusicSetting_General_Visualization_Spikes;
					nSpikesVisualizationIndex  = nSpikesVisualizationIndex < 0 ? 0 : nSpikesVisualizationIndex;
					ctlVisualization.SelectedIndex = nSpikesVisualizationIndex;
				}
				// Hands over the titles built above, one per added element in the same order; for
				// an index outside 0 to 6 no branch runs and an empty list is passed.
				ctlVisualization.SetTitles(this.tipsContents);
			}
		}	

		/// <summary>
		/// Applies stored settings to the controls, so it must run after RegisterButton has filled
		/// the combos.
		/// </summary>
		public void InitRegister()
		{
			HomePath = SettingArgu.MusicSetting_General_HomeDirectory;
			// An empty stored path falls back to the user's My Music folder; a null stored value
			// is ignored by the setter, which leaves the empty initial path, so it falls back too.
			if ( HomePath.Length == 0 )
			{
				HomePath = System.Environment.GetFolderPath( System.Environment.SpecialFolder.MyMusic );
			}

			ComboBox combox = m_children["setting.music.audioplaycombo"] as ComboBox;
			if( combox != null )
			{
				int nDispDeviceIndex  = SettingArgu.MusicSetting_General_DisplayDevice;
				nDispDeviceIndex  = nDispDeviceIndex < 0 ? 0 : nDispDeviceIndex;
				combox.SelectedIndex = nDispDeviceIndex;
			}  
       
			ComboBox category = m_children["setting.music.visualizationcombo"] as ComboBox;
			if( category != null )
			{
				// Setting this index fills the preset combo through OnCategoryChanged when the
				// combo raises SelectionChanged for a programmatic change.
				int nVisualizationCategoryIndex  = SettingArgu.MusicSetting_General_VisualizationCatogory;
				nVisualizationCategoryIndex  = nVisualizationCategoryIndex < 0 ? 0 : nVisualizationCategoryIndex;
				category.SelectedIndex = nVisualizationCategoryIndex;
			}

			ComboBox autoRMD = m_children["setting.music.retrievemetadatacombo"] as ComboBox;
			if(autoRMD != null)
			{
				int index = SettingArgu.MusicSetting_General_AutoRetrieveMetadata;
				index = index < 0 ? 0 : index;
				// The store uses 1 for yes, while the combo has yes at index 0: a stored 1 selects
				// 0, and any other value, such as 0 or a clamped -1, selects 1 (no).
				if(index == 1)
				{
					autoRMD.SelectedIndex = 0;
				}
				else
				{
					autoRMD.SelectedIndex = 1;
				}
			}
		}

		/// <summary>
		/// Writes the category name and preset number to a per-user registry key opened for
		/// writing; if the key does not exist, OpenSubKey returns null and nothing is written.
		/// </summary>
		private void StoreSystemVisualization( int type, int preset )
		{
			string keyString = @"Software\Microsoft\MediaPlayer\Preferences";
			RegistryKey regKey = Registry.CurrentUser.OpenSubKey( keyString, true );

			if (regKey != null)
			{
				// type indexes visualizationNames directly, e.g. 3 writes "Battery"; preset is
				// written as an integer value.
				regKey.SetValue( "CurrentEffectType", visualizationNames[type] );
				regKey.SetValue( "CurrentEffectPreset", preset );
				regKey.Close();
			}
		}

		/// <summary>
		///	Detects when the user clicks "OK" in the setting pane. Stores away state variables
		///	into the settings pattern for persistence
		/// </summary>
		/// <param name="o">Object</param>
		/// <param name="e">EventArgs</param>
		protected override void OnOK(object o, EventArgs e) 
		{
			// Saves each control in turn; a missing combo leaves its stored value as it was.
			SettingArgu.MusicSetting_General_HomeDirectory = HomePath;

			// idx stays 0 when the category combo is missing, so no category preset below is
			// stored.
			int idx = 0;
			ComboBox ctlCombo = m_children["setting.music.audioplaycombo"] as ComboBox;
			if(ctlCombo != null)
			{
				int nCurDisplayDevice = ctlCombo.SelectedIndex;
				SettingArgu.MusicSetting_General_DisplayDevice = nCurDisplayDevice;
			}

			int categoryIdx = 0;
			ctlCombo = m_children["setting.music.visualizationcombo"] as ComboBox;
			if(ctlCombo != null)
			{
				idx = categoryIdx = ctlCombo.SelectedIndex;
				SettingArgu.MusicSetting_General_VisualizationCatogory = categoryIdx;
			}

			int typeIdx = 0;
			ctlCombo = m_children["setting.music.perfervisualizationcombo"] as ComboBox;
			if(ctlCombo != null)
			{
				int nCurPrefervisualization = ctlCombo.SelectedIndex;

				// The preset index is stored in the slot for the current category; category 0 has
				// no slot, so its single entry is not saved.
				if( idx == 1 )
				{
					SettingArgu.MusicSetting_General_Visualization_Ambience = nCurPrefervisualization;
				}
				else if( idx == 2 )
				{
					SettingArgu.MusicSetting_General_Visualization_BarsandWaves = nCurPrefervisualization;
				}
				else if( idx == 3 )
				{
					SettingArgu.MusicSetting_General_Visualization_Battery = nCurPrefervisualization;
				}
				else if( idx == 4 )
				{
					SettingArgu.MusicSetting_General_Visualization_Particle = nCurPrefervisualization;
				}
				else if( idx == 5 )
				{
					SettingArgu.MusicSetting_General_Visualization_Plenoptic = nCurPrefervisualization;
				}
				else if( idx == 6 )
				{
					SettingArgu.MusicSetting_General_Visualization_Spikes = nCurPrefervisualization;
				}

				// Kept for every category, including 0, and passed to the registry and the player
				// below.
				typeIdx = nCurPrefervisualization;
			}

			// categoryIdx is 0 when the category combo is missing, which names the first effect in
			// visualizationNames.
			StoreSystemVisualization( categoryIdx, typeIdx );

			if ( D3DApp.AudioPlayer != null )
			{
				D3DApp.AudioPlayer.Effect = visualizationNames[categoryIdx];
				// The preset goes to the player as text, e.g. 3 becomes "3".
				D3DApp.AudioPlayer.EffectPreset = typeIdx.ToString();
				Rectangle position = D3DApp.AudioPlayer.GetPosition();
				// Skipped when the player reports an empty rectangle; otherwise the rectangle is
				// widened by one pixel and then restored, so the player receives two position
				// calls but ends at its original size.
				if ( position != Rectangle.Empty )
				{
					position.Width += 1;
					D3DApp.AudioPlayer.Position( position, true );
					position.Width -= 1;
					D3DApp.AudioPlayer.Position( position, true );
				}
			}

			ctlCombo = m_children["setting.music.retrievemetadatacombo"] as ComboBox;
			if(ctlCombo != null)
			{
				int nAutoRetrieveMetadata = ctlCombo.SelectedIndex;

				// This reverses the mapping in InitRegister: index 0 (yes) stores 1, and anything
				// else stores 0.
				if(nAutoRetrieveMetadata == 0)
				{
					SettingArgu.MusicSetting_General_AutoRetrieveMetadata = 1;
				}
				else
				{
					SettingArgu.MusicSetting_General_AutoRetrieveMetadata = 0;
				}

			}

			// Base OK handling runs last, after every setting above has been written.
			base.OnOK( o, e );
		}

		/// <summary>
		/// The backing field starts as an empty string and never becomes null, because null
		/// assignments are ignored.
		/// </summary>
		protected string HomePath
		{
			get 
			{
				return m_szHomePath;
			}
			set 
			{
				if( value == null )
					return;

				// Unchanged values return early, so the text is only touched on a real change; the
				// comparison is ordinal and case-sensitive.
				if( m_szHomePath.Equals( value ) )
					return;

				m_szHomePath = value;

				if( m_txtFolder == null )
					return;

				// The path is shown by setting the text control's Name.
				m_txtFolder.Name = m_szHomePath;
			}
		}
	}
}
