/*
 * Scans XML ".dmx" plugin descriptors in a Plugins folder, turns each into a DMXPlugInDll, and
 * files it into the inherited m_categories list, creating categories by page number or by name as
 * needed. Callers then query that list: which plugins belong to a category and verb, which handle
 * a pane location (asked through reflection), which categories exist, and what settings and help
 * items plugins offer. LoadPlugin opens a chosen plugin in one of three ways: as a browser page,
 * as an external process watched on a worker thread, or as an assembly whose CheckConfig, Load and
 * GetPaneXML members it calls in that order. Discovery runs in a fixed sequence: scan, count
 * top-level plugins, append Settings and Help, then rewrite the playback descriptor on disk.
 * RefreshCats clears the list and repeats that sequence. The update category's name is kept in a
 * plain form and an asterisk-prefixed form so it can be flagged and unflagged.
 */
using System;
using System.Collections;
using System.Reflection;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using VelmeNix.App;

namespace VelmeNix.Plugin
{
	/// <summary>
	/// Builds its category and plugin tables in the constructor that takes arguments or in
	/// RefreshCats. Everything else reads or changes the shared m_categories list those two fill.
	/// </summary>
	public class DMXPluginApp : PluginApp 
	{
		/// <summary>
		/// Set by LoadPlugin to the key passed for the most recent DMXPlugInDll it was asked to
		/// open.
		/// </summary>
		protected LocationKey m_currentLocationKey = null;
		
		/// <summary>
		/// Localized display name of the update category; SetUpdatePluginOriginalName writes it
		/// into the category whose name is "update".
		/// </summary>
		private string		_update_button_text;
		/// <summary>
		/// The same name with a leading "*", the form used while an update is pending; both forms
		/// are matched when looking the category up.
		/// </summary>
		private string		_update_button_text_with_pre;
		private static DMXPluginApp	theDMXPluginApp;
		private static DMXPluginApp	thePluginApp
		{
			get { return theDMXPluginApp; }
			set { theDMXPluginApp = value; }
		}

         /// <summary>
         /// True when exactly one top-level plugin exists across all categories; recomputed on each
         /// scan and required by bCinePlayer.
         /// </summary>
         public bool bOnlyOnePlugin = false;



        /// <summary>
        /// Resolves only the update button text. No plugins are scanned, so the category list stays
        /// as the base class leaves it.
        /// </summary>
        public DMXPluginApp()
        {
        _update_button_text = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString
        (
        ResourceManager.LANGUAGE_NEUTRAL,
        "button.update.title"
        );
        // An empty resource falls back to "update", the same text SetUpdatePluginOriginalName
        // looks for case-insensitively.
        if (_update_button_text == "")
        {
        _update_button_text = "update";
        }
        _update_button_text_with_pre = "*" + _update_button_text;
        }

        /// <summary>
        /// Runs the full discovery sequence; RefreshCats repeats the same steps in the same order.
        /// </summary>
        public DMXPluginApp(string[] args) 
		{
			m_currentLocationKey = null;

			bOnlyOnePlugin = false;

			bool bFound= false;

			foreach(string arg in args) 
			{
			}

			// Fills m_categories from the descriptors first, so that the following steps see the
			// plugin categories.
			GetAvailablePlugs(ref bFound);

			// Counted before Settings and Help are appended, so the count covers only what the
			// descriptors supplied.
			bOnlyOnePlugin = CheckSinglePlug();

			AddDefaultCategories();

			// Runs after the scan, so any change it writes to the playback descriptor is read only
			// by the next scan, such as a later RefreshCats.
			SetupDynamicDMXFiles();

			// Resolved the same way as in the parameterless constructor, with "update" as the
			// fallback for an empty resource.
			_update_button_text = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString
				(
				ResourceManager.LANGUAGE_NEUTRAL,
				"button.update.title"
				);
			if( _update_button_text == "" )
			{
				_update_button_text = "update";
			}
			_update_button_text_with_pre = "*" + _update_button_text;
		}
        
        /// <summary>
        /// Looks only in the first category with this ID and keeps plugins whose key has no action
        /// set. Returns null rather than an empty list when the category is missing or nothing
        /// matches, so callers must check for null.
        /// </summary>
        public ArrayList GetAssociatedPlugins( Category.CategoryID categoryID )
		{
			ArrayList newArray = null;
			Category matchingCat = null;
			if( GetMatchingCategory(categoryID, out matchingCat) )
			{
				foreach( DMXPlugInDll plugIn in matchingCat.Plugins )
				{
					if(plugIn.LocationKey.Action == LocationKey.Verb.Reserved_Not_Set)
					{
						if( newArray == null )
							newArray = new ArrayList();
						newArray.Add(plugIn);
					}
				}
			}
			return newArray;
		}

		/// <summary>
		/// Same lookup as the overload above, but keeps plugins whose action equals verbID; it also
		/// returns null when nothing matches.
		/// </summary>
		public ArrayList GetAssociatedPlugins( Category.CategoryID categoryID, LocationKey.Verb verbID )
		{
			ArrayList newArray = null;
			Category matchingCat = null;
			if( GetMatchingCategory(categoryID, out matchingCat) )
			{
				foreach( DMXPlugInDll plugIn in matchingCat.Plugins )
				{
					if( plugIn.LocationKey.Action == verbID )
					{
						if( newArray == null )
							newArray = new ArrayList();
						newArray.Add(plugIn);
					}
				}
			}
			return newArray;
		}

		/// <summary>
		/// Returns the plugins able to handle categoryID/verbID, and fills keys with one
		/// LocationKey per entry at the same index. A plugin appears once for each handled key it
		/// reports, so both lists can contain repeats. Every category is searched, not just the one
		/// named by categoryID.
		/// </summary>
		public ArrayList CheckForHandlingPlugins( Category.CategoryID categoryID, LocationKey.Verb verbID, out ArrayList keys, Pane callingPane )
		{
			bool bActionReged = false;
			keys = new ArrayList();
			ArrayList pluginList = new ArrayList();

			foreach(Category cat in m_categories)
			{
				foreach(DMXPlugInDll plugIn in cat.Plugins)
				{
					bActionReged = false;
					// Only assembly plugins can be asked through reflection; executable and HTML
					// plugins reach only the static match further down.
					if( !plugIn.IsEXEFile && !plugIn.IsHTMLFile )
					{
						LocationKey paneLocationKey = new LocationKey(categoryID, verbID);
						// Assemblies are loaded on demand only for plugins on the requested page
						// or on Home. Plugins on other pages are queried only if something else
						// loaded them earlier.
						if( (plugIn.LocationKey.Page == categoryID) || (plugIn.LocationKey.Page == Category.CategoryID.Home) )
						{
							// Loading goes through the application-wide instance held by DMXApp,
							// and AssemblyID -1 marks an assembly that is not loaded yet.
							if(plugIn.AssemblyID == -1)
								DMXApp.theDMXApp.DMXPluginApp.LoadPluginAssembly((PlugInDll)plugIn);
						}
                        if( plugIn.ObjectType != null )
                        {

						object[] locArgs = new object[3];
						locArgs[0] = paneLocationKey;
						locArgs[1] = new ArrayList();
						locArgs[2] = callingPane;
						// Reflection writes by-ref arguments back into locArgs, so the plugin may
						// replace the list in slot 1. That is why the result is read from the
						// array rather than from the list created above.
						plugIn.ObjectType.InvokeMember("GetLocationTextAndEvent", BindingFlags.InvokeMethod, null, plugIn.InstancePtr, locArgs);

						if((locArgs[1] != null)) {
							ArrayList locationsInUse = locArgs[1] as ArrayList;
							if(locationsInUse != null && locationsInUse.Count > 0)
							{
								foreach(LocationKey key in locationsInUse)
								{
									// Only keys the plugin marks as handled count; an unhandled
									// key leaves bActionReged false, so the static match below
									// still gets a chance.
									if(key.Handled)
									{
										bActionReged = true;
										keys.Add(key);
										pluginList.Add(plugIn);
									}
								}
							}
						}
                        }
					}

					// Static fallback: a plugin whose own descriptor key matches both page and
					// verb exactly gets a freshly created key marked handled.
					if(!bActionReged)
					{
						if(plugIn.LocationKey.Action == verbID && plugIn.LocationKey.Page == categoryID) 
						{
							LocationKey newKey = new LocationKey(categoryID, verbID);
							newKey.Handled = true;
							keys.Add(newKey);
							pluginList.Add(plugIn);
						}
					}
				}
			}

            // For a Pictures View request, the first plugin whose Type starts with the given
            // prefix replaces both result lists. Its key keeps the default Handled value, unlike
            // the keys added above.
            if (categoryID == Category.CategoryID.Pictures && verbID == LocationKey.Verb.View)
            {
                foreach (DMXPlugInDll dmxplugIn in pluginList)
                {
                    if (dmxplugIn.Type.StartsWith("Jasc exe"))
                    {
                        pluginList.Clear();
                        keys.Clear();

                        pluginList.Add(dmxplugIn);
                        LocationKey newKey = new LocationKey(categoryID, verbID);
                        keys.Add(newKey);
                        // Leaving the loop right after Clear is required, because enumerating an
                        // ArrayList after it has changed throws.
                        break;
                    }
                }
            }

			return pluginList;

		}
    
		/// <summary>
		/// Reads every "*.dmx" file in the Plugins folder under the process's current directory, in
		/// the order GetFiles returns them. bFound ends true if at least one descriptor was
		/// attached to a category.
		/// </summary>
		protected override void GetAvailablePlugs(ref bool bFound)
		{
			bFound = false;

			// Read all the plugins for this app from the plugins folder.
			string pluginDllPath	= Directory.GetCurrentDirectory() + "\\Plugins";
			DirectoryInfo di = new DirectoryInfo(pluginDllPath);
			if (di.Exists)
			{
				bool bAdded = false;
				foreach (FileInfo fi in di.GetFiles("*.dmx"))
				{
					// CreatePluginFromDMXFile resets bAdded at its start, so one file's success
					// does not carry over to the next.
					CreatePluginFromDMXFile(fi.DirectoryName + "\\" + fi.Name, fi.Name, ref bAdded);
					if (bAdded)
						bFound = true;
				}
			}

			// Runs after all files are read, so a descriptor category named "update" in any letter
			// case takes the localized button text.
			SetUpdatePluginOriginalName();
		}

		/// <summary>
		/// Rebuilds the category tables from scratch in the same order as the constructor.
		/// </summary>
		public override void RefreshCats()
		{
			if (m_categories.Count > 0)
			{
				m_categories.Clear();
			}
			bool bDummy = false;
			GetAvailablePlugs( ref bDummy );
			bOnlyOnePlugin = CheckSinglePlug();
			AddDefaultCategories();
			SetupDynamicDMXFiles();
			// A rescan restores the plain update name, so the pending-update asterisk must be
			// applied again after every refresh.
			if( DMXApp.theDMXApp.NeedUpdateDMX )
			{
				SetAsteriskToUpdatePlugin(true);
			}
		}

		/// <summary>
		/// Adds up the TopLevelPlugins counts of all categories. For example, counts of 1 and 0
		/// give true, while 1 and 1, or nothing at all, give false.
		/// </summary>
		bool CheckSinglePlug()
		{
			int count = 0;
			foreach(Category cat in m_categories)
				count += cat.TopLevelPlugins.Count;
			if(count == 1)
			{
				return true;
			}
				
			return false;
		}


		/// <summary>
		/// Checks only that a Pictures category exists. That happens when a descriptor's page maps
		/// to it, since the default categories are Settings and Help.
		/// </summary>
		public bool WithPicturePlugin()
		{
			foreach( Category cat in Categories )
			{
				if ( cat.CatID == Category.CategoryID.Pictures )
				{
					return true;
				}
			}

			return false;
            
		}

        /// <summary>
        /// Same existence test as WithPicturePlugin, for the Music category.
        /// </summary>
        public bool WithMusicPlugin()
		{
			foreach( Category cat in Categories )
			{
				if ( cat.CatID == Category.CategoryID.Music )
				{
					return true;
				}
			}

			return false;
		}

        /// <summary>
        /// Same existence test, for the Movies category.
        /// </summary>
        public bool WithMoviePlugin() 
		{
			foreach( Category cat in Categories )
			{
				if ( cat.CatID == Category.CategoryID.Movies )
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// True only when bOnlyOnePlugin is set and some DVDPlayer category exists. It does not
		/// check which category the single top-level plugin belongs to.
		/// </summary>
		public bool bCinePlayer() 
		{
			if(!bOnlyOnePlugin)
				return false;
			bool find = false;
			foreach( Category cat in m_categories )
			{
				if ( cat.CatID == Category.CategoryID.DVDPlayer )
				{
					find = true;
					break;
				}
			}

			return find;
            
		}

		/// <summary>
		/// A DVDPlayer category whose plugins are all non-top-level still counts as having no
		/// player here.
		/// </summary>
		public override bool bNoDVDPlayer()
		{
			bool noDrive = true;
			foreach( Category cat in m_categories )
			{
				if ( cat.CatID == Category.CategoryID.DVDPlayer && cat.TopLevelPlugins.Count > 0)
				{
					noDrive = false;
					break;
				}
			}
			return noDrive;
		}

		/// <summary>
		/// Finds the first category named in either update form, strips any leading "*", then adds
		/// it back if bSet is true. For example, "*update" with bSet false becomes "update", and
		/// "update" with true becomes "*update". Repeated calls give the same result. Returns null
		/// when no update category exists.
		/// </summary>
		public Category SetAsteriskToUpdatePlugin(bool bSet)
		{
			foreach(Category cat in m_categories)
			{
				if( cat.Name !=null )
				{
					if( cat.Name==_update_button_text || cat.Name==_update_button_text_with_pre)
					{
						string pureText = cat.Name.StartsWith("*") ? cat.Name.Substring(1) : cat.Name;
						if( bSet )
							pureText = "*" + pureText;

						cat.Name = pureText;
						return cat;
					}
				}
			}

			return null;
		}

        /// <summary>
        /// True when a category carries the update name in either its plain or starred form.
        /// </summary>
        public bool WithUpdatePlugin()
		{
			foreach(Category cat in m_categories)
			{
				if( cat.Name != null)
				{
					if(cat.Name==_update_button_text ||cat.Name==_update_button_text_with_pre)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Renames the first category called "update", in any letter case, to the localized text,
		/// and reports whether one was found.
		/// </summary>
		private bool SetUpdatePluginOriginalName()
		{
			foreach(Category cat in m_categories)
			{
				if (cat.Name != null && cat.Name.ToLower() == "update" ) 
				{
					cat.Name = _update_button_text;
					return true;
				}
			}

			return false;
		}

		
		/// <summary>
		/// Keeps categories inserted here in ascending CatID order: the new item goes before the
		/// first category with a larger ID, so equal IDs land after the ones already present. For
		/// example, with existing IDs 1 and 3, an item with ID 2 stops at index 1. Items with a
		/// negative ID are appended at the end. Categories added by name elsewhere are appended and
		/// do not follow this order.
		/// </summary>
		private void InsertCategorys( Category item )
		{
			int index = 0;

			if(item.CatID >= 0)
			{
				for(index = 0; index < m_categories.Count; index ++)
				{
					Category cat = m_categories[index] as Category;
					if(cat != null && cat.CatID > item.CatID)
					{
						break;
					}
				}
			}
			else
			{
				index = m_categories.Count;
			}

			m_categories.Insert(index, item);
		}

		/// <summary>
		/// Parses one descriptor. File, Menu, Company and Type are required: a missing one throws,
		/// and the empty catch ends parsing with bAdded false. The plugin joins a category only
		/// when a Plugin/ID authorization succeeds and either a page-based location key or a
		/// name-based category was resolved. The object is returned even when not added, so callers
		/// must check bAdded.
		/// </summary>
		public override PlugInDll CreatePluginFromDMXFile(
			string strDMXFileName, string strPluginFileName, ref bool bAdded
			)
		{
			DMXPlugInDll plugIn = new DMXPlugInDll();

			try
			{
				bAdded = false;
				string lang = D3DApp.theApp.Language;

				bool bAuthorized = false;

				bool bRegistry = false;
				string strRegistry = null;

				// Now create the installed plugin and set it's variables
				XmlDocument xmlDoc = new XmlDocument();
				// With no resolver, loading does not fetch external resources such as DTDs
				// referenced by the descriptor.
				xmlDoc.XmlResolver = null;
				xmlDoc.Load(strDMXFileName);

				// Set the File Location
				plugIn.FileName		= strPluginFileName;
				string startNode = "Plugin/File";
				XmlNode newNode = (XmlNode)xmlDoc.SelectSingleNode(startNode);
				XmlAttributeCollection xmlAttributes = newNode.Attributes;
				// A literal path wins; otherwise the registry attribute is read through
				// ConvertRegistryToFilePath and lowercased. The original registry string is kept
				// for the authorization step.
				XmlNode valueNode = xmlAttributes.GetNamedItem("path");
				if( valueNode == null )
				{
					valueNode = xmlAttributes.GetNamedItem("registry");
					if( valueNode != null )
					{
						bRegistry = true;
						strRegistry = valueNode.Value;
						// Only the in-memory attribute changes; this document is never saved.
						valueNode.Value = ConvertRegistryToFilePath(valueNode.Value);
						valueNode.Value = valueNode.Value.ToLower();
					}
				}

				// If neither attribute exists, or the registry lookup returned null, the access
				// here or above throws and the catch ends parsing with bAdded false.
				plugIn.Location		= valueNode.Value;
				
				// The extension picks the launch kind: ".dll" is an assembly, ".exe" an external
				// process, and anything else, URLs included, HTML. EndsWith is case-sensitive,
				// which is why registry-derived values were lowercased above.
				if( !valueNode.Value.EndsWith(".dll") )
				{
					if( valueNode.Value.EndsWith(".exe") )
					{
						plugIn.IsEXEFile = true;
					}
					else
					{
						plugIn.IsHTMLFile = true;
					}
				}

				valueNode	= xmlAttributes.GetNamedItem("relativePath");
				if( valueNode != null )
				{
					// Both "true" and "True" are accepted here, which matches the output of
					// bool.ToString written by SetupDVDPlaybackDMXFile. The result is the current
					// directory, a backslash, then the stored value.
					if( valueNode.Value.CompareTo("true") == 0 || valueNode.Value.CompareTo("True") == 0 )
					{
						plugIn.IsPathRelative = true;
						string tempStr = plugIn.Location;
						plugIn.Location = Directory.GetCurrentDirectory();
						plugIn.Location += "\\";
						plugIn.Location += tempStr;
					}
					else
					{
						plugIn.IsPathRelative = false;
					}
				}

				valueNode	= xmlAttributes.GetNamedItem("minimize");
				if( valueNode != null )
				{
					// This code can only clear MinimizeOnLaunch; a descriptor has no way to set it
					// to true.
					if( valueNode.Value.CompareTo("false") == 0 || valueNode.Value.CompareTo("False") == 0 )
					{
						plugIn.MinimizeOnLaunch = false;
					}
				}



				// Get the plugin menu item
				startNode			= "Plugin/Menu";
				// Menu, Company and Type have no null checks, so a descriptor missing any of them
				// fails here.
				newNode				= (XmlNode)xmlDoc.SelectSingleNode(startNode);
				xmlAttributes		= newNode.Attributes;
				valueNode			= xmlAttributes.GetNamedItem("string");
				plugIn.MenuItem	= valueNode.Value;

				startNode			= "Plugin/Company";
				newNode				= (XmlNode)xmlDoc.SelectSingleNode(startNode);
				xmlAttributes		= newNode.Attributes;
				valueNode			= xmlAttributes.GetNamedItem("name");
				plugIn.Company	= valueNode.Value;

				startNode			= "Plugin/Type";
				newNode				= (XmlNode)xmlDoc.SelectSingleNode(startNode);
				xmlAttributes		= newNode.Attributes;
				valueNode			= xmlAttributes.GetNamedItem("name");
				plugIn.Type	= valueNode.Value;

				startNode			= "Plugin/Description";
				newNode				= (XmlNode)xmlDoc.SelectSingleNode(startNode);
				// The application language code selects which localized value attribute to read.
				// If the chosen attribute is absent, Description keeps its previous value.
				if(newNode!=null)
				{
					if( lang == "ENU" )
					{
						valueNode		= newNode.Attributes.GetNamedItem("value");
					}
					if( lang == "CHS" )
					{
						valueNode		= newNode.Attributes.GetNamedItem("value.CHS");
					}
					if( lang == "CHT" )
					{
						valueNode		= newNode.Attributes.GetNamedItem("value.CHT");
					}
					if( lang == "DEU" )
					{
						valueNode		= newNode.Attributes.GetNamedItem("value.DEU");
					}
					if( lang == "ESP" )
					{
						valueNode		= newNode.Attributes.GetNamedItem("value.ESP");
					}
					if( lang == "FRA" )
					{
						valueNode		= newNode.Attributes.GetNamedItem("value.FRA");
					}
					if( lang == "ITA" )
					{
						valueNode		= newNode.Attributes.GetNamedItem("value.ITA");
					}
					if( lang == "JPN" )
					{
						valueNode		= newNode.Attributes.GetNamedItem("value.JPN");
					}
					if( lang == "KOR" )
					{
						valueNode		= newNode.Attributes.GetNamedItem("value.KOR");
					}
					if( lang == "NLD" )
					{
						valueNode		= newNode.Attributes.GetNamedItem("value.NLD");
					}
					if( lang == "PTB" )
					{
						valueNode		= newNode.Attributes.GetNamedItem("value.PTB");
					}

					if(valueNode != null)
					plugIn.Description = valueNode.Value;
				}

				// Optional. LoadPlugin later passes it to GotoUpdate when a plugin's CheckConfig
				// returns false.
				startNode			= "Plugin/UpgradeURL";
				newNode				= (XmlNode)xmlDoc.SelectSingleNode(startNode);
				if(newNode!=null)
				{
					valueNode		= newNode.Attributes.GetNamedItem("value");
					if( valueNode != null )
						plugIn.UpgradeURL = valueNode.Value;
				}

				// The icon is resolved like the File node, but only the exact lowercase "true"
				// makes its path relative.
				startNode			= "Plugin/Icon";
				newNode				= (XmlNode)xmlDoc.SelectSingleNode(startNode);
				if( newNode != null )
				{
					xmlAttributes	= newNode.Attributes;
					valueNode		= newNode.Attributes.GetNamedItem("path");
					if( valueNode == null )
					{
						valueNode = newNode.Attributes.GetNamedItem("registry");
						if( valueNode != null )
						{
							valueNode.Value = ConvertRegistryToFilePath(valueNode.Value);
							valueNode.Value = valueNode.Value.ToLower();
						}
					}

					plugIn.IconPath = valueNode.Value;

					valueNode	= xmlAttributes.GetNamedItem("relativePath");
					if(valueNode != null)
					{
						if(valueNode.Value.CompareTo("true") == 0)
						{
							string tempStr = plugIn.IconPath;
							plugIn.IconPath = Directory.GetCurrentDirectory();
							plugIn.IconPath += "\\";
							plugIn.IconPath += tempStr;
						}
						else
						{
							plugIn.IsPathRelative = false;
						}
					}
				}

				startNode			= "Plugin/Version";
				newNode				= (XmlNode)xmlDoc.SelectSingleNode(startNode);
				// The node is optional, but once present its value attribute is required.
				if(newNode!=null)
				{
					valueNode		= newNode.Attributes.GetNamedItem("value");
					plugIn.Version	= valueNode.Value;
				}

				// Resolved like the File node. A registry form here also replaces strRegistry, so
				// the fallback's registry string is the one used for authorization.
				startNode			= "Plugin/Fallback";
				newNode				= (XmlNode)xmlDoc.SelectSingleNode(startNode);
				if(newNode!=null)
				{
					xmlAttributes	= newNode.Attributes;
					valueNode		= newNode.Attributes.GetNamedItem("path");
					if( valueNode == null )
					{
						valueNode = xmlAttributes.GetNamedItem("registry");
						if( valueNode != null )
						{
							bRegistry = true;
							strRegistry = valueNode.Value;
							valueNode.Value = ConvertRegistryToFilePath(valueNode.Value);
							valueNode.Value = valueNode.Value.ToLower();
						}
					}

					plugIn.FallbackURL = valueNode.Value;

					valueNode		= xmlAttributes.GetNamedItem("relativePath");
					if(valueNode != null && valueNode.Value.CompareTo("true") == 0)
					{
						string tempStr = plugIn.FallbackURL;
						plugIn.FallbackURL = Directory.GetCurrentDirectory();
						plugIn.FallbackURL += "\\";
						plugIn.FallbackURL += tempStr;
					}

					// Classified with the same extension rule as the primary location, but into
					// the separate fallback flags.
					if( !plugIn.FallbackURL.EndsWith(".dll") )
					{
						if( plugIn.FallbackURL.EndsWith(".exe") )
						{
							plugIn.IsFallbackEXEFile = true;
						}
						else
						{
							plugIn.IsFallbackHTMLFile = true;
						}
					}
				}

				// These flags let GetPluginsSettings and GetPluginsHelp load the plugin's assembly
				// when it is not loaded yet.
				startNode			= "Plugin/LoadBefore";
				newNode				= (XmlNode)xmlDoc.SelectSingleNode(startNode);
				if(newNode!=null)
				{
					valueNode		= newNode.Attributes.GetNamedItem("settings");
					if(valueNode != null && valueNode.Value.CompareTo("true") == 0)
					{
						plugIn.LoadBeforeSettings = true;
					}
					
					valueNode		= newNode.Attributes.GetNamedItem("help");
					if(valueNode != null && valueNode.Value.CompareTo("true") == 0)
					{
						plugIn.LoadBeforeHelp = true;
					}
				}

				// The LocationKey node files the plugin by page number, and bLocationPageExists
				// stays false unless that number maps to a category, in which case the
				// Plugin/Category node is skipped.
				bool bLocationPageExists = false;
				Category.CategoryID matchingCat = Category.CategoryID.Unfiled;
				Category useCat = null;
				LocationKey plugInsLocationKeys = null;
				startNode			= "Plugin/LocationKey";
				newNode				= (XmlNode)xmlDoc.SelectSingleNode(startNode);
				string strCatName = "";
				if(newNode!=null)
				{
					valueNode		= newNode.Attributes.GetNamedItem("page");
					if(valueNode != null)
					{
						// A non-integer page throws from XmlConvert and ends parsing through the
						// catch.
						int page = XmlConvert.ToInt32(valueNode.Value);
						if( CheckLocationPage(page, out matchingCat) )
						{
							if(!MatchesNameExistingCategoryByLocationID(matchingCat))
							{
								// A missing page category is created under its localized name with
								// an optional icon, and inserted in CatID order.
								Category cat = new Category(GetNaemByCatID(matchingCat), false, false, false, matchingCat);
								valueNode		= newNode.Attributes.GetNamedItem("icon");
								if(valueNode!=null && valueNode.Value!=null && !valueNode.Value.Equals(""))
								{
									cat.CatIcon = valueNode.Value;
								}

								InsertCategorys( cat );
							}

							// Finds either the category that already existed or the one just
							// inserted; the key gets that page plus an optional action.
							if(GetMatchingCategory(matchingCat, out useCat))
							{
								plugInsLocationKeys = new LocationKey();
								plugInsLocationKeys.Page = matchingCat;
								valueNode = newNode.Attributes.GetNamedItem("action");
								if( valueNode != null )
								{
									int action = XmlConvert.ToInt32(valueNode.Value);
									LocationKey.Verb matchingVerb = LocationKey.Verb.Reserved_Not_Set;
									// An action number outside GetMatchingAction's table leaves
									// the key's action at its default.
									if(GetMatchingAction(action, out matchingVerb))
									{
										plugInsLocationKeys.Action = matchingVerb;
									}
								}
							}
							bLocationPageExists = true;
						}
					}
				}

				// Executable plugins whose action is Create are dropped, returning null rather
				// than the plugin, when the user cannot write to the install directory.
				if (!SettingArgu.bUserCanWriteAtInstallDir && plugIn.IsEXEFile && plugInsLocationKeys.Action == LocationKey.Verb.Create)
				{
					return null;
				}

				// Name-based filing: an existing category with that name is reused. Otherwise a
				// new category takes the localized resource text if there is one, else the raw
				// name, and is appended.
				if( !bLocationPageExists )
				{
					startNode			= "Plugin/Category";
					newNode				= (XmlNode)xmlDoc.SelectSingleNode(startNode);
					if(newNode!=null)
					{
						valueNode		= newNode.Attributes.GetNamedItem("name");
						if(valueNode != null)
						{
							useCat = null;
							if(!MatchesNameExistingCategory(valueNode.Value,out useCat))
							{
								string strLocalizedName = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(ResourceManager.LANGUAGE_NEUTRAL,valueNode.Value);
								Category cat;
								if(strLocalizedName==null || strLocalizedName.Equals(""))
								{
									cat			= new Category(valueNode.Value, false, false);
								}
								else
								{
									cat			= new Category(strLocalizedName, false, false);
								}
								valueNode		= newNode.Attributes.GetNamedItem("icon");
								if(valueNode!=null && valueNode.Value!=null && !valueNode.Value.Equals(""))
								{
									cat.CatIcon = valueNode.Value;
								}
								m_categories.Add(cat);
								// Remembers the new category's name so the attach step below can
								// find it again.
								strCatName = cat.Name;
							}
						}
					}
				}

			

				// The path attribute is required once the node exists. Only the exact "true"
				// prefixes the current directory.
				startNode			= "Plugin/Help";
				newNode				= (XmlNode)xmlDoc.SelectSingleNode(startNode);
				if(newNode!=null)
				{
					valueNode		= newNode.Attributes.GetNamedItem("path");
					string tempHelpPath = valueNode.Value;
					
					xmlAttributes	= newNode.Attributes;
					valueNode		= xmlAttributes.GetNamedItem("relativePath");
					if(valueNode != null)
					{
						if(valueNode.Value.CompareTo("true") == 0)
						{
							string tempStr			= tempHelpPath;
							plugIn.HelpPath	= Directory.GetCurrentDirectory();
							plugIn.HelpPath			+= "\\";
							plugIn.HelpPath			+= tempStr;
						}
						else
						{
							plugIn.HelpPath	= tempHelpPath;
						}
					}
					else
					{
						plugIn.HelpPath	= tempHelpPath;
					}
				}

				// Settings path is resolved exactly like the help path above.
				startNode			= "Plugin/Settings";
				newNode				= (XmlNode)xmlDoc.SelectSingleNode(startNode);
				if(newNode!=null)
				{
					valueNode		= newNode.Attributes.GetNamedItem("path");
					string tempSettingsPath = valueNode.Value;
					
					xmlAttributes	= newNode.Attributes;
					valueNode		= xmlAttributes.GetNamedItem("relativePath");
					if(valueNode != null)
					{
						if(valueNode.Value.CompareTo("true") == 0)
						{
							string tempStr					= tempSettingsPath;
							plugIn.SettingsPath		= Directory.GetCurrentDirectory();
							plugIn.SettingsPath		+= "\\";
							plugIn.SettingsPath		+= tempStr;
						}
						else
						{
							plugIn.SettingsPath		= tempSettingsPath;
						}
					}
					else
					{
						plugIn.SettingsPath		= tempSettingsPath;
					}
				}

				// Authorization identifies the binary by its original registry string when one was
				// used, else by the file-name part of Location. Without this node bAuthorized
				// stays false and the plugin is never added.
				startNode			= "Plugin/ID";
				newNode				= (XmlNode)xmlDoc.SelectSingleNode(startNode);
				if(newNode!=null)
				{
					valueNode		= newNode.Attributes.GetNamedItem("value");
					string verticalString	= valueNode.Value;

					string exeperi = null;
					if( bRegistry == true )
						exeperi = strRegistry;
					else
						exeperi = ConvertToFileName(plugIn.Location);

					Authorize authorizeIt	= new Authorize(plugIn.Company,
								exeperi,
								verticalString);

					if(authorizeIt.IsAuthorized)
					{
						bAuthorized = true;
					}
				}

				bool bMultiCategory = false;

				startNode			= "Plugin/Property";
				newNode				= (XmlNode)xmlDoc.SelectSingleNode(startNode);
				if(newNode!=null)
				{
					valueNode		= newNode.Attributes.GetNamedItem("toplevel");
					string propVal	= valueNode.Value;
					// Only the exact string "true" makes the plugin top-level. That affects
					// CheckSinglePlug, bNoDVDPlayer and which categories offer settings and help.
					if(propVal.Equals("true"))
					{
						bMultiCategory = true;
					}
				}

				// The page-based path: the key gets the category's name and the plugin joins that
				// category, plus its top-level list when flagged.
				if(plugInsLocationKeys != null && bAuthorized != false)
				{
					plugInsLocationKeys.CatName = useCat.Name;
					plugIn.LocationKey = plugInsLocationKeys;
					useCat.Plugins.Add(plugIn);
					if(bMultiCategory)
						useCat.TopLevelPlugins.Add(plugIn);

					bAdded = true;
				}
				else
				{
					// The name-based path: the plugin is added to the category found under
					// strCatName, provided authorization succeeded.
					Category catCheck = null;
					if(MatchesNameExistingCategory(strCatName, out catCheck))
					{
						if(bAuthorized)
						{
							plugIn.LocationKey.CatName = catCheck.Name;
							catCheck.Plugins.Add(plugIn);
							if(bMultiCategory)
								catCheck.TopLevelPlugins.Add(plugIn);
							bAdded = true;
						}
					}
				}
			}
			catch(Exception)
			{
			}

			// Returned whether or not it was attached; bAdded tells the caller which.
			return plugIn;
		}

		/// <summary>
		/// Removes the first plugin with this file name (letter case ignored) from its category's
		/// Plugins list, then parses the descriptor again.
		/// </summary>
		public override PlugInDll UpdatePluginFromFileName(
			string strDMXFileName, string strPluginFileName, ref bool bAdded
			)
		{
			bAdded = false;
			bool bFound = false;
			if(m_categories != null)
			{
				foreach(Category cat in m_categories)
				{
					if(cat.Plugins != null)
					{
						foreach(PlugInDll plgIn in cat.Plugins)
						{
							if(plgIn.FileName.ToLower().CompareTo(strPluginFileName.ToLower()) == 0)
							{
								cat.Plugins.Remove(plgIn);
								bFound = true;
								// Stopping right after Remove is required, because continuing to
								// enumerate the changed list throws.
								break;
							}
						}
					}
					if(bFound)
						break;
				}
			}
			PlugInDll plugIn = CreatePluginFromDMXFile(strDMXFileName, strPluginFileName, ref bAdded);
			return plugIn;
		}

		/// <summary>
		/// Returns the first plugin whose FileName matches, ignoring letter case, or null when none
		/// does.
		/// </summary>
		public override PlugInDll FindPluginFromFileName(string strPluginFileName)
		{
			PlugInDll plugIn = null;
			bool bFound = false;
			foreach(Category cat in m_categories)
			{
				foreach(PlugInDll plgIn in cat.Plugins)
				{
					if(plgIn.FileName.ToLower().CompareTo(strPluginFileName.ToLower()) == 0)
					{
						plugIn = plgIn;
						bFound = true;
						break;
					}
				}
				if(bFound)
					break;
			}
			return plugIn;
		}

		/// <summary>
		/// Activates the browser pane and navigates to strUpgradeURL. If activation does not return
		/// a BrowserPane, the current pane is tried instead. A null URL only activates the pane.
		/// </summary>
		public void GotoUpdate(string strUpgradeURL)
		{
			UIObject brpane = D3DApp.theApp.SetActivePane("Browser.xml");
			BrowserPane b = brpane as BrowserPane;
			if(strUpgradeURL != null && b != null)
			{
				b.BrowseTo(strUpgradeURL);
			}
			else if(strUpgradeURL != null && b == null)
			{
				b = D3DApp.theApp.CurrentPane as BrowserPane;
				if(b != null)
				{
					b.BrowseTo(strUpgradeURL);
				}
			}

			b = null;
		}


		/// <summary>
		/// Opens a plugin by kind: HTML in the browser pane, an executable under a process monitor,
		/// or an assembly through reflection. Missing local files go to DoFallback. Any exception
		/// is shown in an error box and not rethrown.
		/// </summary>
		public void LoadPlugin(PlugInDll plugin, LocationKey key, string szCommand)
		{
			try
			{
				DMXPlugInDll plgIn = plugin as DMXPlugInDll;
				if(plgIn != null)
				{
					m_currentLocationKey = key;
				}

                if(plgIn.IsHTMLFile)
                {
					bool bFound = true;
					
					// Locations starting with "http" are browsed without a file check; local pages
					// must exist or the fallback runs.
					if(!plugin.Location.StartsWith("http"))
					{
						if(!File.Exists(plugin.Location))
						{
							bFound = false;
						}
					}

					if( bFound )
					{
                        UIObject brpane = D3DApp.theApp.SetActivePane("Browser.xml");
                        BrowserPane curPane = brpane as BrowserPane;

						string loc = plugin.Location;
						if(loc != null && curPane != null)
						{
							curPane.BrowseTo(loc);
						}
						else if(loc != null && curPane == null)
						{
							curPane = D3DApp.theApp.CurrentPane as BrowserPane;
							if(curPane != null)
							{
								curPane.BrowseTo(loc);
							}
						}
						curPane = null;
					}
					else
					{
						DoFallback(plugin);
					}

				}
				else if(plgIn.IsEXEFile)
				{
					if(File.Exists(plugin.Location))
					{
						ProcessMonitor pMonitor = null;

						string strFileName = plugin.Location.ToLower();
						// One particular executable gets monitors built from the disc and project
						// settings of the plugin's page when its action is Show or Create. Movies
						// passes 1 as the last argument, and Pictures passes 0.
						if(strFileName.EndsWith("mydvd.exe"))
						{
							if(plugin.LocationKey.Action == LocationKey.Verb.Show || plugin.LocationKey.Action == LocationKey.Verb.Create)
							{
								if(plugin.LocationKey.Page == Category.CategoryID.Movies)
								{
									pMonitor = new MyDVDProcessMonitor(plugin.Location, SettingArgu.GeneralSetting_VideoDisc_DiscType,SettingArgu.GeneralSetting_VideoDisc_PrjType,1);
								}
								else if(plugin.LocationKey.Page == Category.CategoryID.Pictures)
								{
									pMonitor = new MyDVDProcessMonitor(plugin.Location, SettingArgu.GeneralSetting_PictureDisc_DiscType,SettingArgu.GeneralSetting_PictureDisc_PrjType,0);
								}
								else if(plugin.LocationKey.Page == Category.CategoryID.DVDPlayer)
								{
									pMonitor = new EditOpenDVDProcessMonitor(plugin.Location);
								}
								else
								{
									pMonitor = new ProcessMonitor(plugin.Location);
								}
							}
							else
							{
								pMonitor = new ProcessMonitor(plugin.Location);
							}
						}
						else
						{
							pMonitor = new ProcessMonitor(plugin.Location);
						}

						// The monitor runs on its own thread while this thread spins on GoEvents,
						// so the UI keeps handling events until the process ends.
						Thread pmonitorThread = new Thread(new ThreadStart(pMonitor.Monitor));
					

						// The window state is saved before minimizing so it can be restored once
						// the monitor thread has finished.
						FormWindowState curFormWindowState	= D3DApp.theApp.WindowState;
						if(plgIn.MinimizeOnLaunch)
						{
							D3DApp.theApp.WindowState = FormWindowState.Minimized;
						}

						pmonitorThread.Start();

						while(pmonitorThread.IsAlive)
						{
							D3DApp.GoEvents();
						}

						pmonitorThread.Abort();
						
						if(plgIn.MinimizeOnLaunch)
						{
							D3DApp.theApp.WindowState = curFormWindowState;
						}
					}
					else
					{
						DoFallback(plugin);
					}
				}
				else
				{
					if(File.Exists(plugin.Location))
					{
						// A negative AssemblyID means the assembly is not loaded yet.
						if(plugin.AssemblyID < 0)
						{
							LoadPluginAssembly(plugin);
						}

						

						object[] objArray = new object[1];
						objArray[0] = key;
						object retObj = plugin.ObjectType.InvokeMember("CheckConfig", BindingFlags.InvokeMethod, null, plugin.InstancePtr, objArray);
						// A plugin that reports a bad configuration is not loaded; the user is
						// sent to its UpgradeURL instead.
						if(!((bool)retObj))
						{
							GotoUpdate(plgIn.UpgradeURL);
							return;
						}

						objArray = new object[1];
						objArray[0] = szCommand;
						plugin.ObjectType.InvokeMember("Load", BindingFlags.InvokeMethod, null, plugin.InstancePtr, objArray);

						// A key carrying a PluginLoad callback takes over from the plugin's own
						// pane. Otherwise GetPaneXML, called with the same command array, names
						// the pane to activate.
						if(key != null && key.PluginLoad != null)
						{
							key.PluginLoad((object)key.Argument);
						}
						else
						{
							object strPaneXML = plugin.ObjectType.InvokeMember("GetPaneXML", BindingFlags.InvokeMethod, null, plugin.InstancePtr, objArray);
							if(strPaneXML != null)
							{
								string strPaneFile = strPaneXML as string;
								D3DApp.theApp.SetActivePanePlugin(strPaneFile, plugin.AssemblyID);
							}
						}
					}
					else
					{
						DoFallback(plugin);
					}
				}	
			}
			catch(Exception e)
			{
				ErrorMessageBox.ShowError(e);
            }	
		}

		/// <summary>
		/// Appends Settings and Help under localized names after the scanned categories, not
		/// through InsertCategorys.
		/// </summary>
		protected override void AddDefaultCategories()
		{
			string sString = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(
				ResourceManager.LANGUAGE_NEUTRAL,
				"category.settings"
				);

			string hString = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(
				ResourceManager.LANGUAGE_NEUTRAL,
				"category.help"
				);

			Category settingsCategory = new Category(sString, false, false, false, Category.CategoryID.Settings);
			Category helpCategory = new Category(hString, false, false, true, Category.CategoryID.Help);
			m_categories.Add(settingsCategory);
			m_categories.Add(helpCategory);
		}

		/// <summary>
		/// Overridden with an empty body, so no category is removed here.
		/// </summary>
		protected override void RemoveEmptyCategories()
		{
		}

		/// <summary>
		/// Maps a category ID to its localized name. Apps and Devices share one resource key, and
		/// IDs not listed, such as Unfiled, give an empty string.
		/// </summary>
		protected string GetNaemByCatID(Category.CategoryID catID)
		{
			string catName = "";
			switch(catID)
			{
				case Category.CategoryID.Home:
					catName = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(
						ResourceManager.LANGUAGE_NEUTRAL,
						"category.home"
						);
					break;
				case Category.CategoryID.Music:
					catName = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(
						ResourceManager.LANGUAGE_NEUTRAL,
						"category.myMusic"
						);
					break;
				case Category.CategoryID.Pictures:
					catName = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(
						ResourceManager.LANGUAGE_NEUTRAL,
						"category.myPictures"
						);
					break;
				case Category.CategoryID.Movies:
					catName = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(
						ResourceManager.LANGUAGE_NEUTRAL,
						"category.myMovies"
						);
					break;
				case Category.CategoryID.Branding:
					catName = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(
						ResourceManager.LANGUAGE_NEUTRAL,
						"category.reserved"
						);
					break;
				case Category.CategoryID.Apps:
					catName =  CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(
						ResourceManager.LANGUAGE_NEUTRAL,
						"category.applications"
						);
					break;
				case Category.CategoryID.Devices:
					catName = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(
						ResourceManager.LANGUAGE_NEUTRAL,
						"category.applications"
						);
					break;
				case Category.CategoryID.Settings:
					catName = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(
						ResourceManager.LANGUAGE_NEUTRAL,
						"category.settings"
						);
					break;
				case Category.CategoryID.Help:
					catName = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(
						ResourceManager.LANGUAGE_NEUTRAL,
						"category.help"
						);
					break;
				case Category.CategoryID.DVDPlayer:
					catName = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(
						ResourceManager.LANGUAGE_NEUTRAL,
						"dvdplayer"
						);
					break;
			}

			return catName;
		}

		/// <summary>
		/// Returns the first category with this ID. It returns false with match null when none
		/// exists or the list itself is null.
		/// </summary>
		protected virtual bool GetMatchingCategory(Category.CategoryID catID, out Category match)
		{
			bool found = false;
			match = null;
			if(m_categories!=null)
			{
				IEnumerator e = m_categories.GetEnumerator();
				while(e.MoveNext())
				{
					Category cat = e.Current as Category;
					if(cat.CatID == catID)
					{
						found = true;
						match = cat;
						break;
					}
				}
			}
			return found;
		}

		/// <summary>
		/// Turns a descriptor's action number into a verb, for example 3 into View. Numbers outside
		/// 0 to 10 return false and leave Reserved_Not_Set.
		/// </summary>
		protected virtual bool GetMatchingAction(int iAction, out LocationKey.Verb matchingVerb)
		{
			bool found = false;
			matchingVerb = LocationKey.Verb.Reserved_Not_Set;

			switch(iAction)
			{
				case 0:
					matchingVerb = LocationKey.Verb.New;
					found = true;
				break;
		
				case 1:
					matchingVerb = LocationKey.Verb.Open;
					found = true;
				break;
				
				case 2:
					matchingVerb = LocationKey.Verb.Edit;
					found = true;
				break;
				
				case 3:
					matchingVerb = LocationKey.Verb.View;
					found = true;
				break;
				
				case 4:
					matchingVerb = LocationKey.Verb.Create;
					found = true;
				break;
				
				case 5:
					matchingVerb = LocationKey.Verb.Play;
					found = true;
				break;
				
				case 6:
					matchingVerb = LocationKey.Verb.Burn;
					found = true;
				break;
				
				case 7:
					matchingVerb = LocationKey.Verb.Convert;
					found = true;
				break;
				
				case 8:
					matchingVerb = LocationKey.Verb.Show;
					found = true;
				break;
				
				case 9:
					matchingVerb = LocationKey.Verb.Generic;
					found = true;
				break;
				
				case 10:
					matchingVerb = LocationKey.Verb.Other;
					found = true;
				break;
			}

			return found;
		}

		/// <summary>
		/// Turns a descriptor's page number into a category ID, for example 9 into DVDPlayer.
		/// Numbers outside 0 to 9 return false, which makes the descriptor fall back to its
		/// Plugin/Category node.
		/// </summary>
		protected bool CheckLocationPage(int ipage, out Category.CategoryID matchingCat)
		{
			bool found = false;
			matchingCat = Category.CategoryID.Unfiled;

			switch(ipage)
			{
				case 0:
					matchingCat = Category.CategoryID.Home;
					found = true;
				break;
		
				case 1:
					matchingCat = Category.CategoryID.Music;
					found = true;
				break;
				
				case 2:
					matchingCat = Category.CategoryID.Pictures;
					found = true;
				break;
				
				case 3:
					matchingCat = Category.CategoryID.Movies;
					found = true;
				break;
				
				case 4:
					matchingCat = Category.CategoryID.Branding;
					found = true;
				break;
				
				case 5:
					matchingCat = Category.CategoryID.Apps;
					found = true;
				break;
				
				case 6:
					matchingCat = Category.CategoryID.Devices;
					found = true;
				break;
				
				case 7:
					matchingCat = Category.CategoryID.Settings;
					found = true;
				break;
				
				case 8:
					matchingCat = Category.CategoryID.Help;
					found = true;
				break;

				case 9:
					matchingCat = Category.CategoryID.DVDPlayer;
					found = true;
				break;
			}

			return found;
		}

		/// <summary>
		/// Opens the first plugin whose Type equals szPlugin exactly, using that plugin's own key;
		/// it does nothing when there is no match.
		/// </summary>
		public virtual void LoadPluginDllOfType(string szPlugin, string szCommand)
		{
			foreach(Category cat in Categories)
			{
				foreach(DMXPlugInDll plugIn in cat.Plugins)
				{
					if(plugIn.Type == szPlugin)
					{
						LoadPlugin(plugIn, plugIn.LocationKey, szCommand);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Builds one SettingCategory per qualifying category: Apps, Devices, Settings, Help, or
		/// any category with top-level plugins. It merges in the setting items that each assembly
		/// plugin supplies, then drops entries whose category is disabled.
		/// </summary>
		public virtual ArrayList GetPluginsSettings()
		{
			ArrayList retArray = new ArrayList();
			foreach(Category cat in m_categories)
			{
				if(cat.CatID == Category.CategoryID.Apps || 
					cat.CatID == Category.CategoryID.Devices ||
					cat.CatID == CommonUIManaged.Engine.Category.CategoryID.Settings ||
					cat.CatID == CommonUIManaged.Engine.Category.CategoryID.Help ||
					cat.TopLevelPlugins.Count>0)
				{
					string catName = cat.Name;
					SettingCategory currentSettingCat = new SettingCategory(catName);
					currentSettingCat.CategoryID = cat.CatID;	// SettingsPane finds a plug-in's category by it (OnPicturesClick, OnMoviesClick)

					foreach(DMXPlugInDll pluginDll in cat.Plugins)
					{
						if(!pluginDll.IsEXEFile && !pluginDll.IsHTMLFile)
						{
							// An unloaded assembly is loaded only when its descriptor requested
							// loading before settings; other unloaded plugins are skipped.
							if(pluginDll.ObjectType == null && pluginDll.LoadBeforeSettings)
							{
								LoadPluginAssembly(pluginDll);
							}
							if(pluginDll.ObjectType != null)
							{
								object[] settingsArgArray = new object[1];
								settingsArgArray[0] = new ArrayList();
								// The plugin fills, or replaces, the list in slot 0 through the
								// by-ref argument.
								pluginDll.ObjectType.InvokeMember("GetSettingsObjects", BindingFlags.InvokeMethod, null, pluginDll.InstancePtr, settingsArgArray);

								if((settingsArgArray[0] != null)) 
								{
									ArrayList settingItems = settingsArgArray[0] as ArrayList;
									if(settingItems != null && settingItems.Count>0)
									{
										bool findSetting = false;
										// Every returned element must be a SettingCategory or the
										// typed foreach throws, and nothing here catches it.
										foreach(SettingCategory item in settingItems)
										{
											foreach(CommonUIManaged.Engine.SettingItem setting in item.SettingItems)
											{
												currentSettingCat.AddSettingItem(setting);
												findSetting = true;
											}
										}
										// When the returned categories contain no items at all,
										// they are passed through to the result unchanged.
										if(!findSetting)	retArray.AddRange(settingItems);
									}
								}
							}
						}
					}
					if(currentSettingCat.SettingItems.Count>0)
						retArray.Add(currentSettingCat);
				}
			}

			// i advances only when nothing was removed, so the element shifted into slot i is
			// checked next. For example, with A disabled and B enabled, A is removed at 0 and B is
			// then checked at 0. Only disabled names that match an existing category are removed.
			int i = 0;
			while(i<retArray.Count)
			{
				string catName = (retArray[i] as SettingCategory).Name;
				bool bEnable = SettingArgu.GetCatEnable(catName);
				bool bOut = false;
				if(!bEnable)
				{
					foreach(Category cat in m_categories)
					{
						if(catName == cat.Name)
						{
							retArray.RemoveAt(i);
							bOut = true;
							break;
						}
					}
				}
				if(!bOut)
				{
					i++;
				}
		}

			return retArray;
		}

		/// <summary>
		/// Collects help entries from the same categories as GetPluginsSettings. Assembly plugins
		/// return help objects, while executable and HTML plugins with a HelpPath get a
		/// HelpCategory made from their menu text. Nothing is filtered afterwards.
		/// </summary>
		public virtual ArrayList GetPluginsHelp()
		{
            ArrayList retArray = new ArrayList();
			foreach(Category cat in m_categories)
			{
				if(cat.CatID == Category.CategoryID.Apps || 
					cat.CatID == Category.CategoryID.Devices ||
					cat.CatID == CommonUIManaged.Engine.Category.CategoryID.Settings ||
					cat.CatID == CommonUIManaged.Engine.Category.CategoryID.Help ||
					cat.TopLevelPlugins.Count>0)
				{
					foreach(DMXPlugInDll pluginDll in cat.Plugins)
					{
						if(!pluginDll.IsEXEFile && !pluginDll.IsHTMLFile)
						{
							if(pluginDll.ObjectType == null && pluginDll.LoadBeforeHelp)
							{
								LoadPluginAssembly(pluginDll);
							}
							if(pluginDll.ObjectType != null)
							{
								object[] settingsArgArray = new object[1];
								settingsArgArray[0] = new ArrayList();
								pluginDll.ObjectType.InvokeMember("GetHelpObjects", BindingFlags.InvokeMethod, null, pluginDll.InstancePtr, settingsArgArray);

								if((settingsArgArray[0] != null)) 
								{
									ArrayList helpItems = settingsArgArray[0] as ArrayList;
									if(helpItems != null && helpItems.Count>0)
									{
										retArray.AddRange(helpItems);
									}
								}
							}
						}
						else if(pluginDll.HelpPath != null)
						{							
							HelpCategory currentHelpCat = new HelpCategory(pluginDll.MenuItem, pluginDll.HelpPath);
							retArray.Add(currentHelpCat);
						}
					}
				}
			}
			return retArray;
		}

		/// <summary>
		/// Returns "http" locations whole, and for others the text after the last backslash. For
		/// example, "dir\\tool.exe" gives "tool.exe", while "tool.exe" with no backslash gives
		/// null.
		/// </summary>
		protected string ConvertToFileName(string location)
		{
			string strRet = null;

			if(location.StartsWith("http"))
			{
				strRet = location;
			}
			else
			{
				int lastSlashIndex = location.LastIndexOf("\\");
				if(lastSlashIndex >= 0)
				{
				strRet = location.Substring(lastSlashIndex + 1);
				}
			}

			return strRet;
		}

		/// <summary>
		/// Splits "HIVE\\sub\\key\\Name" at its last backslash into a subkey and a value name. For
		/// example, "HKEY_CURRENT_USER\\A\\B\\Name" opens "A\\B" and reads "Name". Unknown hives,
		/// missing keys or values, and any exception all give null.
		/// </summary>
		protected string ConvertRegistryToFilePath(string registry)
		{
			string strRet = null;

			try
			{
				if(registry != null || registry != "")
				{
					RegistryKey regKey = null;
					object path = null;

					if(registry.StartsWith("HKEY_LOCAL_MACHINE\\"))
					{
						string substr		= registry.Substring("HKEY_LOCAL_MACHINE\\".Length);
						int lastSlashIndex	= substr.LastIndexOf("\\");
						string subPathStr	= substr.Substring(0, lastSlashIndex);
						string valueName	= substr.Substring(lastSlashIndex + 1);

						regKey = Registry.LocalMachine.OpenSubKey(subPathStr);
						if ( regKey != null)
						{
							path = regKey.GetValue(valueName);
						}
					}
					else if(registry.StartsWith("HKEY_USERS\\"))
					{
						string substr		= registry.Substring("HKEY_USERS\\".Length);
						int lastSlashIndex	= substr.LastIndexOf("\\");
						string subPathStr	= substr.Substring(0, lastSlashIndex);
						string valueName	= substr.Substring(lastSlashIndex + 1);

						regKey = Registry.Users.OpenSubKey(subPathStr);
						if ( regKey != null)
						{
							path = regKey.GetValue(valueName);
						}
					}
					else if(registry.StartsWith("HKEY_CLASSES_ROOT\\"))
					{
						string substr		= registry.Substring("HKEY_CLASSES_ROOT\\".Length);
						int lastSlashIndex	= substr.LastIndexOf("\\");
						string subPathStr	= substr.Substring(0, lastSlashIndex);
						string valueName	= substr.Substring(lastSlashIndex + 1);

						regKey = Registry.ClassesRoot.OpenSubKey(subPathStr);
						if ( regKey != null)
						{
							path = regKey.GetValue(valueName);
						}
					}
					else if(registry.StartsWith("HKEY_CURRENT_USER\\"))
					{
						string substr		= registry.Substring("HKEY_CURRENT_USER\\".Length);
						int lastSlashIndex	= substr.LastIndexOf("\\");
						string subPathStr	= substr.Substring(0, lastSlashIndex);
						string valueName	= substr.Substring(lastSlashIndex + 1);

						regKey = Registry.CurrentUser.OpenSubKey(subPathStr);
						if ( regKey != null)
						{
							path = regKey.GetValue(valueName);
						}
					}
					else if(registry.StartsWith("HKEY_CURRENT_CONFIG\\"))
					{
						string substr		= registry.Substring("HKEY_CURRENT_CONFIG\\".Length);
						int lastSlashIndex	= substr.LastIndexOf("\\");
						string subPathStr	= substr.Substring(0, lastSlashIndex);
						string valueName	= substr.Substring(lastSlashIndex + 1);

						regKey = Registry.CurrentConfig.OpenSubKey(subPathStr);
						if ( regKey != null)
						{
							path = regKey.GetValue(valueName);
						}
					}
					// The registry value is converted with ToString, so a string value comes back
					// unchanged.
					if( path != null )
					{
						strRet = path.ToString();
					}
				}
			}
			catch
			{
				strRet = null;
			}
	
			return strRet;
		}

		/// <summary>
		/// Picks the playback target from the player setting. Setting 0 uses the bundled DLL with a
		/// relative path. Setting 1 uses an executable inside NordeVel_InstallDir when that file
		/// exists, else the bundled DLL. Any other value passes NordeVel_InstallDir itself with
		/// empty company and menu strings.
		/// </summary>
		protected void SetupDynamicDMXFiles()
		{
			string strAppDataPath = ".";
			strAppDataPath = SettingArgu.BuildSetting_InstallDir;
			if( strAppDataPath != null && strAppDataPath != "" )
			{
				string strFilePath	= "";	
				bool bRelative = false;
				string strCompanyName = "";
				string strMenuStr = "";

				strFilePath = SettingArgu.NordeVel_InstallDir;
				int iPlayer = SettingArgu.BuildSetting_Player;
				switch(iPlayer)
				{
					case 0:
						strFilePath	= "Plugins\\DVDPlayback\\DVDPlayback.dll";
						bRelative = true;
						strCompanyName = "Northwind Media";
						strMenuStr = "DVDPlayback";
						break;

					case 1:	//power
						bool bPowerDVD = false;
						if( strFilePath != null && strFilePath != "" )
						{
							strFilePath += "\\PowerDVD.exe";
							if( File.Exists(strFilePath) )
							{
								bRelative = false;
								strCompanyName = "CyberLink";
								strMenuStr = "PowerDVD";
								bPowerDVD = true;
							}
						}
						if( !bPowerDVD )
						{
							strFilePath	= "Plugins\\DVDPlayback\\DVDPlayback.dll";
							bRelative = true;
							strCompanyName = "Northwind Media";
							strMenuStr = "DVDPlayback";
						}
					break;
				}

				// Runs for every player value, including those that left the company and menu
				// strings empty.
				SetupDVDPlaybackDMXFile(strAppDataPath, strFilePath, bRelative, strCompanyName, strMenuStr);
			}
		}

		/// <summary>
		/// Rewrites the playback descriptor in place so a later scan picks up the chosen target.
		/// strAppDataPath is joined by plain concatenation, so it needs a trailing backslash to
		/// form a path inside its Plugins folder.
		/// </summary>
		protected void SetupDVDPlaybackDMXFile(string strAppDataPath, string strFilePath, bool bRelative, string strCompanyName, string strMenuString)
		{
			string strDMXFileName = "DVDPlayback.dmx";
			string strDMXPath				= strAppDataPath + "Plugins\\" + strDMXFileName;

			if( File.Exists(strDMXPath) )
			{
				try
				{
					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.XmlResolver = null;
					xmlDoc.Load(strDMXPath);
				
					// Find File Section
					string startNode	= "Plugin/File";
					XmlNode newNode	= (XmlNode)xmlDoc.SelectSingleNode(startNode);
					XmlAttributeCollection xmlAttributes	= newNode.Attributes;
					XmlNode valueNode		= xmlAttributes.GetNamedItem("path");
					
					// The file is rewritten only when its path does not already end with the
					// target, so matching settings leave it untouched.
					if( valueNode != null && !valueNode.Value.EndsWith(strFilePath) )
					{
						valueNode.Value	= strFilePath;
						
						valueNode			= xmlAttributes.GetNamedItem("relativePath");
						if( valueNode != null)
						{
							// bool.ToString gives "True" or "False", and CreatePluginFromDMXFile
							// accepts "True" for the File node.
							valueNode.Value	= bRelative.ToString();
						}

						startNode			= "Plugin/Menu";
						newNode				= (XmlNode)xmlDoc.SelectSingleNode(startNode);
						xmlAttributes		= newNode.Attributes;
						valueNode			= xmlAttributes.GetNamedItem("string");
					
						if( valueNode != null)
						{
							valueNode.Value	= strMenuString;
						}
					
						startNode			= "Plugin/Company";
						newNode			= (XmlNode)xmlDoc.SelectSingleNode(startNode);
						xmlAttributes		= newNode.Attributes;
						valueNode			= xmlAttributes.GetNamedItem("name");
					
						if( valueNode != null)
						{
							valueNode.Value	= strCompanyName;
						}

						startNode			= "Plugin/ID";
						newNode				= (XmlNode)xmlDoc.SelectSingleNode(startNode);
						valueNode			= newNode.Attributes.GetNamedItem("value");
						// The ID value is generated from the company and the file-name part of the
						// target. For example, "Plugins\\DVDPlayback\\DVDPlayback.dll" gives
						// "DVDPlayback.dll", which is the same name the later authorization check
						// derives from the loaded Location.
						Authorize authorizeIt = new Authorize(strCompanyName,
							ConvertToFileName(strFilePath),
							null,false);
					
						if( valueNode != null)
						{
							valueNode.Value	= authorizeIt.Result;
						}

						// Saved only after every field is updated; any exception before this
						// leaves the file as it was and is silently ignored.
						xmlDoc.Save(strDMXPath);
					}
				}
				catch
				{
				}
			}
			
		}

	}
}
