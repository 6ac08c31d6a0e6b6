/*
 * Builds, registers and looks up application descriptions, kept both as small XML element trees
 * and as registry keys under an Extensibility key. MCLElement holds one element's attributes and
 * nested children, converts itself to and from XML, and writes itself as a registry subkey named
 * by its id. CreateMCL builds an application element with a nested entry point and category,
 * writes them to a .mcl file, registers them through Register and then hands them to CreateDMX.
 * RegisterApplication does the same from an XML string, without writing a file. Register lays out
 * Applications, Entry Points and Categories subkeys so that DoesMCLExist can walk from a category
 * back to an application's url. Every instance shares the static tables filled in the static
 * constructor, which act as member whitelists and code-to-name maps.
 */
using System;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using CommonUIManaged.UIObjects;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Xml;
using System.Text;
using Microsoft.Win32;

namespace CommonUIManaged.HTML_SDK
{
	public class MCLFile
	{
		#region MCL and DMX
		/// <summary>
		/// Registry subkey names below the Extensibility root; REGKEY_MorePrograms also serves as
		/// the fallback category name stored in categoryMap under code "0".
		/// </summary>
		protected const string REGKEY_Categories = "Categories";
		protected const string REGKEY_MorePrograms = "More Programs";
		protected const string REGKEY_MCE = @"Extensibility";
		protected const string REGKEY_EntryPoint = @"Entry Points";
		
		/// <summary>
		/// Element names that new MCLElement instances are created with and that
		/// CheckMCLElementSetting matches against, ignoring case.
		/// </summary>
		public static string applicationName = "application", 
			categoryName = "category", 
			entrypointName = "entrypoint",
			capabilitiesRequiredName = "capabilitiesRequired";

		/// <summary>
		/// Per-element whitelists filled by the static constructor; CheckMCLElementSetting deletes
		/// any member whose name is not in the matching list.
		/// </summary>
		public static ArrayList applicationMembers = new ArrayList(10),
			categoryMembers = new ArrayList(10),
			entrypointMembers = new ArrayList(10),
			capabilitiesMembers = new ArrayList(10);

		/// <summary>
		/// String-keyed lookup tables: categoryMap turns a numeric category code such as "3" into a
		/// category key name, capabilitiesMap turns a single capability bit into an attribute name,
		/// and PluginGuidMap turns a GUID string into a plugin name.
		/// </summary>
		public static HybridDictionary categoryMap = new HybridDictionary(10),
			capabilitiesMap = new HybridDictionary(10),
			PluginGuidMap = new HybridDictionary(25);
		
		/// <summary>
		/// Receives the converted entry in CreateDMX and supplies the browser pane for
		/// CreateDesktopShortcut; it is null when the parameterless constructor was used.
		/// </summary>
		private DMXState m_State = null;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="state"></param>
		public MCLFile(DMXState state)
		{
			m_State = state;
		}

		public MCLFile()
		{
			m_State = null;
		}

		/// <summary>
		/// Runs once before the class is first used. categoryMap must keep key "0", because
		/// CreateMCL, RegisterApplication and DoesMCLExist fall back to it. capabilitiesMap needs
		/// keys 1, 2, 4, 8 and 16, because CreateMCL indexes each of them.
		/// </summary>
		static MCLFile()
		{
			applicationMembers.Add("title");
			applicationMembers.Add("id");
			applicationMembers.Add("url");
			applicationMembers.Add("bgColor");
			applicationMembers.Add("name");
			applicationMembers.Add("CompanyName");
			applicationMembers.Add("startImage");
			applicationMembers.Add("thumbnailImage");
			applicationMembers.Add("sharedViewport");
			applicationMembers.Add("NowPlayingDirective");

			entrypointMembers.Add("id");
			entrypointMembers.Add("url");
			entrypointMembers.Add("run");
			entrypointMembers.Add("addin");
			entrypointMembers.Add("title");
			entrypointMembers.Add("description");
			entrypointMembers.Add("imageUrl");
			entrypointMembers.Add("context");

			capabilitiesMembers.Add("directX");
			capabilitiesMembers.Add("audio");
			capabilitiesMembers.Add("video");
			capabilitiesMembers.Add("intensiveRendering");
			capabilitiesMembers.Add("console");

			categoryMembers.Add("category");

			// Code 2 has no entry, so CreateMCL and DoesMCLExist treat it like any other unknown
			// code and use the "0" entry.
			categoryMap.Add("0", REGKEY_MorePrograms);
			categoryMap.Add("1", "Radio");
			categoryMap.Add("3", "Games");
			categoryMap.Add("4", "Temporary placeholder");

			// Keys are the decimal text of single bits, which matches the i.ToString() lookups in
			// CreateMCL's doubling loop.
			capabilitiesMap.Add("1", "DirectX");
			capabilitiesMap.Add("2", "Audio");
			capabilitiesMap.Add("4", "Video");
			capabilitiesMap.Add("8", "IntensiveRendering");
			capabilitiesMap.Add("16", "Console");

			// Keys are lowercase, hyphenated and without braces, the form Guid.ToString()
			// produces; GetPluginName relies on that form.
			PluginGuidMap.Add("ae804109-f3a3-4fe0-8379-518463da7395", "ExtensibilityEntryPoint");
			PluginGuidMap.Add("3798c7a7-c31f-46c4-9782-655f64b5920f", "ExtensibilityURL");
			PluginGuidMap.Add("ec5a86e5-256a-4316-b294-42d5b86a5bed", "FMRadio");
			PluginGuidMap.Add("7f58b0a0-e85b-4e1e-8726-5f1ba279dd3c", "InternetRadio");
			PluginGuidMap.Add("6c79b00a-8e02-400f-a6f9-06380d1ddecd", "LiveTV");
			PluginGuidMap.Add("798b6732-ebbe-4b81-b424-d93bf91b0aad", "MorePrograms");
			PluginGuidMap.Add("fd331980-26ab-4bac-889f-188e13001a55", "MusicAlbums");
			PluginGuidMap.Add("c4a709f2-4c53-4db4-95eb-d190a95fcfcf", "MusicArtists");
			PluginGuidMap.Add("d69fa617-1035-4875-ac6e-ca7bdef8c7b4","MyMusic");
			PluginGuidMap.Add("5eaf585f-4273-4ce1-8284-bd60288b88d9", "MusicSongs");
			PluginGuidMap.Add("3b7ff955-01f6-4f68-9775-4d1216b777b7", "MyPictures");
			PluginGuidMap.Add("80e2aa59-4c45-493c-9b75-68bb9ec80617", "MyTV");
			PluginGuidMap.Add("a5abe790-14f9-4075-87a8-e4a940d632ae", "MyVideos");
			PluginGuidMap.Add("42c5a65e-35d4-48c8-8828-df636825e091", "RecordedTV");
			PluginGuidMap.Add("dcfa3c0a-d146-4e33-995a-565f8ca1a859", " RecorderStorageSettings");
			PluginGuidMap.Add("ae33979e-6334-45f6-8490-6e05f4032703", "ScheduledTVRecordings");
			PluginGuidMap.Add("1436526c-329d-47dd-9afa-458aab0da6e5", "SlideShow");
			PluginGuidMap.Add("b8eac38a-7fb8-4559-84b5-42999c6864bd", "Start");
			PluginGuidMap.Add("21e33f7d-c860-49ff-bd74-a94dab62b434", "TVGuide");
			PluginGuidMap.Add("5b721b57-872d-4ad2-8262-4d6bb2c09c6a", "Visualizations");
		}

		/// <summary>
		/// Returns the plugin name for a GUID string, or null when the GUID is not in
		/// PluginGuidMap.
		/// </summary>
		public string GetPluginName(string PluginGuid)
		{
			string pluginName = null;
			// Parsing through Guid normalises the input, so an uppercase or braced form of a
			// listed GUID still matches. A string that is not a GUID makes the Guid constructor
			// throw instead of returning null.
			Guid pluginGuid = new Guid(PluginGuid);
			if(PluginGuidMap.Contains(pluginGuid.ToString()))
			{
				pluginName = PluginGuidMap[pluginGuid.ToString()].ToString();
			}
			return pluginName;
		}

        //
        //This function is called when External application is registered, it including three steps.
        //One is to check those argu from MCEL file;
        //Second is to add application pane to dmx list;
        //Third is to give those useful argu to up layer, like app name, category, and so on.
        //
        public void CreateDMX(MCLElement appElement, MCLElement entElement)
		{
			string filePath, menuString, typeName, companyName, helpPath, settingPath, iconPath, fallbackPath;
			bool bRelativeFilePath = false, bRelativeHelpPath = false, bRelativeSettingPath = false, bRelativeIconPath = false, bRelativeFallbackPath = false;
			int locationPage = 0, locationAction = 0;

			// Both the conversion result and m_State are checked. An element with no url, or with
			// neither a name nor a title, adds nothing, and neither does an instance built with
			// the parameterless constructor.
			if(MCLConvertToDMX(out filePath, ref bRelativeFilePath, out menuString, out typeName, out companyName, ref locationPage, ref locationAction, out helpPath, ref bRelativeHelpPath, out settingPath, ref bRelativeSettingPath, out iconPath, ref bRelativeIconPath, out fallbackPath, ref bRelativeFallbackPath, appElement, entElement)
				 && m_State != null)
			{
				m_State.CreateDMX(filePath, bRelativeFilePath, menuString, typeName, 
					companyName, locationPage, locationAction, helpPath, bRelativeHelpPath, settingPath, 
					bRelativeSettingPath, iconPath, bRelativeIconPath, fallbackPath, bRelativeFallbackPath);
			}
		}

		private bool CheckRelativePath(string filepath)
		{
			bool bRelativePath = true;
			// The argument must not be null, since Length is read first; MCLConvertToDMX checks
			// iconPath for null before calling.
			string strValue = (filepath.Length >= "http".Length) ? filepath.Substring(0, "http".Length) : filepath;
			if((filepath.Length > "http".Length) && (string.Compare(strValue, "http", true) == 0))
			{
				bRelativePath = false;
				return bRelativePath;
			}
			if(filepath.IndexOf(":") != -1)
				bRelativePath = false;
			return bRelativePath;
		}

		/// <summary>
		/// Fills the DMX argument set from an application element and its entry point, preferring
		/// the application's attributes and falling back to the entry point's. Returns false when
		/// neither element supplies a url or a display name.
		/// </summary>
		public bool MCLConvertToDMX(out string filepath, ref bool bRelativeFilePath,
			out string menuString, out string typeName, out string companyName,
			ref int locationPage, ref int locationAction, out string helpPath,
			ref bool bRelativeHelpPath, out string settingPath, ref bool bRelativeSettingPath,
			out string iconPath, ref bool bRelativeIconPath, out string fallbackPath,
			ref bool bRelativeFallbackPath, MCLElement appElement, MCLElement entElement)
		{
			// Every out parameter gets a value up front to satisfy the out rule. The lookups below
			// assign before they test, so after a false return filepath or menuString can be null.
			filepath = menuString = typeName = companyName = helpPath = settingPath = iconPath = fallbackPath = "";

			if((filepath = appElement["url"]) == null)
			{
				if((filepath = entElement["url"]) == null)
				{
					return false;
				}
			}
			bRelativeFilePath = CheckRelativePath(filepath);

			// The display name comes from the application's "name", or else from the entry point's
			// "title"; the indexer matches these keys case-sensitively.
			if((menuString = appElement["name"]) == null)
			{
				if((menuString = entElement["title"]) == null)
				{
					return false;
				}
			}

			typeName = "DMXHTML";

			if((companyName = appElement["CompanyName"]) == null)
			{
				companyName = "Unknown Company";
			}

			// Every application gets page 5 and action -1. The help, setting and fallback paths
			// are fixed as empty and marked not relative.
			locationPage = 5;
			locationAction = -1;    //bottom, always add to the last
			helpPath = "";
			bRelativeHelpPath = false;
			settingPath = "";
			bRelativeSettingPath = false;

			// The icon comes from thumbnailImage, or else from the entry point's imageUrl, and may
			// stay null. Its relative flag is computed only for a non-null path.
			if((iconPath = appElement["thumbnailImage"]) == null)
			{
				iconPath = entElement["imageUrl"];
			}
			bRelativeIconPath = false;
			if(iconPath != null)
				bRelativeIconPath = CheckRelativePath(iconPath);
			fallbackPath = "";
			bRelativeFallbackPath = false;
			return true;
		}

		/// <summary>
		/// Create a mcl file by it's parameter, and call CreateDMX at last to register in it to WMCApp
		/// </summary>
		/// <param name="name">required, string format, mcl file name</param>
		/// <param name="Url">required, string format, url for this mcl file</param>
		/// <param name="startImageUrl">optional, string format, url for startImage</param>
		/// <param name="ThumbnailUrl">optional, string format, url for thumbnail image</param>
		/// <param name="Category">required, uint format, category</param>
		/// <param name="Type">required, uint format, mcl file type</param>
		/// <param name="Capabilities">required, uint format, capabilities</param>
		/// <param name="Description">optional, string format, description</param>
		/// <param name="CompanyName">optional, string format, company name</param>
		/// <returns>true for successful, false for error</returns>
		public bool CreateMCL(string name, string Url, string startImageUrl,
			string ThumbnailUrl, int Category, int Type, int Capabilities,
			string Description, string CompanyName)
		{
			// Builds four separate elements. The category is nested under the entry point and the
			// entry point under the application, while the capabilities element stays standalone
			// and is written to the file as a second top-level node.
			MCLElement appElement = new MCLElement(applicationName);
			MCLElement catElement = new MCLElement(categoryName);
			MCLElement entElement = new MCLElement(entrypointName);
			MCLElement capElement = new MCLElement(capabilitiesRequiredName);

			// Name and url are the only required strings. Optional strings that are null or empty
			// are left out rather than stored as empty attributes.
			if(name == null || name == "")
			{
				return false;
			}
			appElement["name"] = name;

			if(Url == null || Url == "")
			{
				return false;
			}
			appElement["url"] = Url;

			if(startImageUrl != null && startImageUrl != "")
			{
				appElement["startImage"] = startImageUrl;
			}

			if(ThumbnailUrl != null && ThumbnailUrl != "")
			{
				appElement["thumbnailImage"] = ThumbnailUrl;
			}

			if(CompanyName != null && CompanyName != "")
			{
				appElement["CompanyName"] = CompanyName;
			}

			// The numeric category is stored as its name: 3 becomes "Games", and the unlisted 2
			// becomes "More Programs". Register later uses this text as a registry subkey name.
			if(categoryMap.Contains(Category.ToString()))
			{
				catElement["category"] = categoryMap[Category.ToString()].ToString();
			}
			else
			{
				catElement["category"] = categoryMap["0"].ToString();
			}

			// Visits the bits 1, 2, 4, 8 and 16 and records each as "True" or "False". For
			// Capabilities = 5, DirectX and Video are True and Audio, IntensiveRendering and
			// Console are False. Bits above 16 are ignored.
			for(int i = 1; i < 32; i *= 2)
			{
				if((Capabilities & i) > 0)
				{
					capElement[capabilitiesMap[i.ToString()].ToString()] = "True";
				}
				else
				{
					capElement[capabilitiesMap[i.ToString()].ToString()] = "False";
				}
			}

			if(Description != null && Description != "")
			{
				entElement["description"] = Description;
			}

			// Each call generates fresh GUIDs, so registering the same name twice yields different
			// ids; the duplicate check in Register compares names, not ids.
			Guid appId = Guid.NewGuid();
			appElement["id"] = appId.ToString();

			Guid entryId = Guid.NewGuid();
			entElement["id"] = entryId.ToString();

			entElement.AddNestedElement(catElement);
			appElement.AddNestedElement(entElement);

			string mclPath;
			// The extension test looks for ".mcl" anywhere in the trimmed lowercase name, so
			// "Weather" becomes "Weather.mcl" while "Weather.MCL" is used unchanged. The path is
			// relative to the process's current directory.
			if(name.Trim().ToLower().LastIndexOf(".mcl") == -1)
			{
				mclPath = name + ".mcl";
			}
			else
			{
				mclPath = name;
			}

			// FileMode.Create overwrites any existing file of the same name.
			FileStream fs = new FileStream(mclPath, FileMode.Create);
			XmlTextWriter writer = new XmlTextWriter(fs, Encoding.UTF8);
			try
			{
				// The application node already carries the nested entry point and category;
				// XmlNodeReader lets WriteNode copy each node tree to the writer.
				XmlNode tempNode = appElement.ConstructToXMLNode();
				XmlNodeReader reader = new XmlNodeReader(tempNode);
				writer.WriteNode(reader, true);

				tempNode = capElement.ConstructToXMLNode();
				reader = new XmlNodeReader(tempNode);
				writer.WriteNode(reader, true);
			}
			catch(Exception)
			{
				// The writer is closed first so the file handle is released before the partial
				// file is deleted.
				writer.Close();
				if(File.Exists(mclPath))
				{
					File.Delete(mclPath);
				}
				return false;
			}
			writer.Close();

			// Registration goes to the current user's hive and refuses an application name that is
			// already present there. On success, the same elements are passed to CreateDMX.
			if(!Register(appElement, entElement, catElement, capElement, false, false))
			{
				return false;
			}
			CreateDMX(appElement, entElement);
			return true;
		}

		/// <summary>
		/// Register one application
		/// </summary>
		/// <param name="sXMLAppInfo"></param>
		/// <param name="fUnRegister"></param>
		/// <param name="fAllUsers"></param>
		/// <returns></returns>
		public int RegisterApplication(string sXMLAppInfo, bool fUnRegister, bool fAllUsers)
		{
			// Returns 0 on success and 1 on failure: unparsable XML, a root element not named
			// application, or, when registering, a name that is already present.
			XmlDocument doc = new XmlDocument();
			MCLElement appElement = null, entElement = null, catElement = null;
		
			try
			{
				doc.LoadXml(sXMLAppInfo);
				appElement = MCLElement.ConstructFromXMLNode(doc.DocumentElement);
			}
			catch(Exception)
			{
				return 1;
			}

			// CheckMCLElementSetting also strips every root attribute not in applicationMembers,
			// so unknown attributes never reach the registry.
			if(appElement == null || !appElement.CheckMCLElementSetting(applicationName, applicationMembers))
			{
				return 1;
			}

			// A missing id gets a new GUID. Unregistering therefore finds the keys from an earlier
			// registration only when the XML carries the same application and entry point ids.
			if(appElement["id"] == null)
			{
				Guid appId = Guid.NewGuid();
				appElement["id"] = appId.ToString();
			}
		
			// Only the first nested element that passes as an entrypoint is used, and later ones
			// are ignored. An application without one still registers, with a generated entry
			// point that holds only an id.
			foreach(object entryElement in appElement.NestedElement)
			{
				MCLElement e = entryElement as MCLElement;
				if(e != null && e.CheckMCLElementSetting(entrypointName, entrypointMembers))
				{
					entElement = e;
					break;
				}
			}
			if(entElement == null)
			{
				entElement = new MCLElement(entrypointName);
			}
			else
			{
				// The category is searched only inside the chosen entry point, and its first
				// category child wins.
				foreach(object catg in entElement.NestedElement)
				{
					MCLElement c = catg as MCLElement;
					if(c != null && c.CheckMCLElementSetting(categoryName, categoryMembers))
					{
						catElement = c;
						break;
					}
				}
			}
			if(catElement == null)
			{
				catElement = new MCLElement(categoryName);
			}
			// Without a category value, the entry goes under the "More Programs" category key. A
			// supplied value is used as the key name exactly as given, not mapped through
			// categoryMap.
			if(catElement["category"] == null)
			{
				catElement["category"] = categoryMap["0"].ToString();
			}
			if(entElement["id"] == null)
			{
				Guid entryId = Guid.NewGuid();
				entElement["id"] = entryId.ToString();
			}

			if(!Register(appElement, entElement, catElement, null, 
				fUnRegister, fAllUsers))
			{
				return 1;
			}
			// CreateDMX runs only after registering, not after unregistering.
			if(!fUnRegister)
				CreateDMX(appElement, entElement);
			return 0;
		}

		/// <summary>
		/// If there is one application with one name has been registerred before, we should delete it and reregister it.
		/// This function checks whether there is HTML_SDK application with appname in certain registry.
		/// </summary>
		/// <param name="Reg">base registry for HTML_SDK application</param>
		/// <param name="appname">HTML_SDK application name</param>
		/// <returns>true for registerred, false for not</returns>
		private bool CheckRegisterred(RegistryKey Reg, string appname)
		{
			// Scans every subkey of the given Applications key and compares its "name" value to
			// appname, ignoring case, stopping at the first match. Subkeys without a name value
			// are skipped.
			RegistryKey registry;
			string keyValue;
			bool fRegistred = false;

			string[] subRegName = Reg.GetSubKeyNames();
			foreach(string regname in subRegName)
			{
				registry = Reg.OpenSubKey(regname);
				if(registry != null)
				{
					keyValue = (string)registry.GetValue("name");
					if(keyValue != null)
					{
						if((fRegistred = (string.Compare(keyValue, appname, true) == 0)) == true)
						{
							break;
						}
					}
				}
			}
			return fRegistred;
		}


		/// <summary>
		/// Path HKEY_LOCAL_MACHINE\Software\Microsoft\Extensibility
		///	Key Applications\x
		///		Values:
		///			Command line, startImage, thumbnailImage ...
		/// Key Entry Points\xxx (must different from Applications\x)
		///		Values:
		///			Title, Description ...
		/// Key Categories\xxx\yyy (yyy equals Entry Points\xxx)
		///		Values:
		///			Same as Entry Points\xxx
		/// </summary>
		/// <param name="app">app element, contain base info like url, name and so on</param>
		/// <param name="ent">entrypoint element, add to app element</param>
		/// <param name="cat">category element, add to entrypoint element</param>
		/// <param name="cap">capabilities element, ignored for now</param>
		/// <returns></returns>
		private bool Register(MCLElement app, MCLElement ent, MCLElement cat, 
			MCLElement cap, bool fUnregister, bool fAllUser)
		{
			// fAllUser picks the hive: local machine when set, current user otherwise. The same
			// relative path under SettingArgu.RegistryLocalMachinePath is used in either hive.
			string registryroot = SettingArgu.RegistryLocalMachinePath; //path "HKLM\\Software\\Microsoft"
			string registryStr;
			RegistryKey registry;

			if(fAllUser)
				registry = Registry.LocalMachine;
			else
				registry = Registry.CurrentUser;

			// Extensibility
			registryStr = registryroot + @"\" + REGKEY_MCE;

			// HKLM\Software\Microsoft\ + Extensibility
			RegistryKey extensibility = registry.OpenSubKey(registryStr, true);
			// Missing Extensibility, Applications and Entry Points keys are created as needed, so
			// this also works on a hive that has none of them yet.
			if(extensibility == null)
				extensibility = registry.CreateSubKey(registryStr);

			// Applications
			registryStr = "Applications";
			if((registry = extensibility.OpenSubKey(registryStr, true)) == null)
				registry = extensibility.CreateSubKey(registryStr);
			// A name clash aborts before anything is written, but only when registering;
			// unregistering skips the check so the existing keys can be removed.
			if( app["name"] != null && !fUnregister)
			{
				if(CheckRegisterred(registry, app["name"]))
				{
					return false;
				}
			}
			// Each MCLElement.Register call writes under a subkey named by that element's id, or
			// deletes that subkey tree when unregistering. app keeps its id afterwards, which the
			// next step reads.
			app.Register(registry, fUnregister);

			// Entry Points
			registryStr = REGKEY_EntryPoint;
			if((registry = extensibility.OpenSubKey(registryStr, true)) == null)
				registry = extensibility.CreateSubKey(registryStr);

			// AppId: mandatory 
			ent["AppId"] = app["id"];

			// Storing the application id on the entry point is what lets DoesMCLExist follow Entry
			// Points\<entry id> back to Applications\<app id>.
			ent.Register(registry, fUnregister);

			// Categories
			registryStr = "Categories" + @"\" + cat["category"] + @"\" + ent["id"];
			// The layout is Categories\<category name>\<entry id>, mirroring the entry key. The
			// category value has to be read here, before the next line clears it.
			if((registry = extensibility.OpenSubKey(registryStr, true)) == null)
				registry = extensibility.CreateSubKey(registryStr);
			// Clearing the category keeps it from being written as a value; it also leaves
			// catElement without its category after this call returns.
			cat["category"] = null;
	
			// AppId: mandatory 
			cat["AppId"] = app["id"];
		
			// The category element is written under a further subkey named by its own id. When it
			// has no id, MCLElement.Register returns false and writes nothing.
			cat.Register(registry, fUnregister);
			return true;
		}

		/// <summary>
		/// Checks whether the entry point is registered for the local machine or the current user.
		/// </summary>
		/// <param name="entryPointId"></param>
		/// <returns></returns>
		public bool IsEntryPointRegistered(string entryPointId)
		{
			// Checks the entry point key in the local machine hive, then in the current user hive.
			// The result is true when either key's AppId value parses to the same GUID as
			// sMSHtmlComponentClassId.
			bool fRegistered = false;
			string sMSHtmlComponentClassId =	"GUID";
			string sRegistryPath =				SettingArgu.RegistryLocalMachinePath;
			sRegistryPath += @"\Extensibility\Entry Points\" + entryPointId;

			for(int i = 0; i < 2; i ++)
			{
				RegistryKey entryPointkKey = (i == 0) ? 
					Registry.LocalMachine : Registry.CurrentUser;
				entryPointkKey = entryPointkKey.OpenSubKey(sRegistryPath);

				if(entryPointkKey != null)
				{
					string appId = entryPointkKey.GetValue("AppId").ToString();
					if(appId != null)
					{
						// Comparing Guid values rather than strings makes braces and letter case
						// irrelevant.
						Guid g1 = new Guid(appId);
						Guid g2 = new Guid(sMSHtmlComponentClassId);
						if(g1.Equals(g2))
						{
							fRegistered = true;
						}
					}
				}
			}
			return fRegistered;
		}

		/// <summary>
		/// Deletes a previously registered shortcut from the registry.
		/// </summary>
		/// <param name="shortcutId">GUID of the shortcut.</param>
		/// <param name="entryPointId">GUID of the entry point.</param>
		/// <param name="category">Category for the entry point.</param>
		/// <returns>bool</returns>
		public bool DeleteEntryPointShortcut(string shortcutId, string entryPointId, string category)
		{
			// Location of the shortcuts in the registry.
			string path = SettingArgu.RegistryLocalMachinePath;
			path += @"\Extensibility\Categories\" + category + @"\" + entryPointId;

			// Only the current user hive is searched. Shortcuts live under
			// Categories\<category>\<entry point id>\Shortcuts\<shortcut id>, the layout
			// CreateEntryPointShortcut produces.
			RegistryKey regkey = Registry.CurrentUser.OpenSubKey(path, true);
			try
			{
				if(regkey != null)
				{
					// Any registry exception here, such as DeleteSubKey on a shortcut id that is
					// not present, is caught and ignored.
					try
					{
						RegistryKey shortcuts = regkey.OpenSubKey("Shortcuts", true);
						if(shortcuts != null)
						{
							shortcuts.DeleteSubKey(shortcutId);
							// A Shortcuts key left empty is removed, so no bare container key
							// remains.
							if(shortcuts.SubKeyCount == 0)
							{
								regkey.DeleteSubKey("Shortcuts");
							}
						}
					}
					catch(Exception)
					{
						;// ignore. Shortcuts not created yet
					}
				}
			}
			finally
			{
				if(regkey != null)
				{
					regkey.Dispose();
				}
			}
			return false;
		}

		public bool CreateEntryPointShortcut(string shortcutGuid, string entryPointGuid, string category, string name, string description,
											 string context, string thumbnailUrl)
		{
			// The shortcut uses the entrypoint element name. Arguments passed as null are simply
			// not stored, because the indexer setter drops null values.
			MCLElement shortcutElement = new MCLElement(entrypointName);

			// Check whether the entrypoint is registered.
			string path = SettingArgu.RegistryLocalMachinePath;
			RegistryKey regkey = Registry.CurrentUser;
			path += @"\Extensibility\Entry Points\" + entryPointGuid;
			// Only an entry point already present in the current user hive is accepted; otherwise
			// nothing is written.
			RegistryKey entrypoint = regkey.OpenSubKey(path);

			if(entrypoint == null)
			{
				return false;
			}

			// Create sub-key if not already exists.
			path = SettingArgu.RegistryLocalMachinePath + @"\Extensibility\Categories\" +  category + @"\" + entryPointGuid + @"\Shortcuts";
			// The Shortcuts key is opened writable, or created if absent, because Register must
			// create a subkey beneath it.
			entrypoint = regkey.OpenSubKey(path, true);   // open for writing

			if(entrypoint == null)
			{
				entrypoint = regkey.CreateSubKey(path);
			}

			// Add our keys.
			shortcutElement["id"] = shortcutGuid;
			shortcutElement["name"] = name;
			shortcutElement["description"] = description;
			shortcutElement["context"] = context;
			shortcutElement["imageUrl"] = thumbnailUrl;
			// Creates a subkey named shortcutGuid and writes name, description, context and
			// imageUrl as string values. A null shortcutGuid makes Register write nothing.
			shortcutElement.Register(entrypoint, false);

			return false;
		}

		#endregion

		#region Desktop Shortcut
		/// <summary>
		/// Asks the user through a three-button dialog. Returns 0 after opening the URL (Yes), 1
		/// after creating an internet shortcut named sTitle (No), and 2 for Cancel, empty input or
		/// any other dialog result. Because SHORTCUT_FAIL equals SHORTCUT_CANCEL, callers cannot
		/// tell failure from cancel.
		/// </summary>
		public int CreateDesktopShortcut(string sTitle, string sUrl)
		{
			const int SHORTCUT_CANCEL = 2;
			const int SHORTCUT_INET_SUCCESS = 1;
			const int SHORTCUT_SUCCESS = 0;
			const int SHORTCUT_FAIL = SHORTCUT_CANCEL;

			if((sTitle == "") || (sUrl == ""))
			{
				return SHORTCUT_FAIL;
			}

			// The dialog texts come from the current browser pane's assembly, so m_State and its
			// CurrentBrowserPane must be set before this is called.
			string title = ResourceManager.theResourceManager.GetString(
				m_State.CurrentBrowserPane.Assembly, 
				"mce.mediacenter.createshortcut.title");
			string msg = ResourceManager.theResourceManager.GetString(
				m_State.CurrentBrowserPane.Assembly, 
				"mce.mediacenter.createshortcut.message");
			string btn1 = ResourceManager.theResourceManager.GetString(
				m_State.CurrentBrowserPane.Assembly, 
				"mce.mediacenter.createshortcut.button1");
			string btn2 = ResourceManager.theResourceManager.GetString(
				m_State.CurrentBrowserPane.Assembly, 
				"mce.mediacenter.createshortcut.button2");
			

			MessageBox dmxMessageBox
				= new MessageBox(msg, title, 
				MessageBox.DMXMessageBoxButtons.YesNoCancel, null, 0);
			// Yes and No carry the button1 and button2 resource texts; the result mapping below
			// depends on that pairing.
			dmxMessageBox.SetButtonText(MessageBox.DMXMessageBoxButtons.Yes, btn1);
			dmxMessageBox.SetButtonText(MessageBox.DMXMessageBoxButtons.No, btn2);
			dmxMessageBox.SetButtonText(MessageBox.DMXMessageBoxButtons.Cancel,
				ResourceManager.theResourceManager.GetString(0, "Cancel"));

			System.Windows.Forms.DialogResult dlgResult = dmxMessageBox.Show();

			if(dlgResult == System.Windows.Forms.DialogResult.Cancel)
			{
				return SHORTCUT_CANCEL;
			}
			else if (dlgResult == System.Windows.Forms.DialogResult.Yes)
			{
				MSShellObject.ShellOpenFile(sUrl);
				return SHORTCUT_SUCCESS;
			}
			else if (dlgResult == System.Windows.Forms.DialogResult.No)
			{
				MSShellObject.CreateInternetShortCut(sTitle, sUrl);
				return SHORTCUT_INET_SUCCESS;
			}

			return SHORTCUT_FAIL;
		}
		#endregion

		/// <summary>
		/// Returns true when any application registered under the given category, in either hive,
		/// has a url equal to Url, ignoring case.
		/// </summary>
		public bool DoesMCLExist(int Category, string Url)
		{
			string registryKey = SettingArgu.RegistryLocalMachinePath;
			registryKey += @"\Extensibility\";
			string regCategoryKey = registryKey + REGKEY_Categories + @"\";
			string regAppKey = registryKey + @"Applications\";
			string regEntryKey = registryKey + REGKEY_EntryPoint + @"\";
			RegistryKey registry;
			bool fExist = false;

			// Unknown codes fall back to "More Programs" as in CreateMCL, so a lookup for code 2
			// searches the same key that registration used.
			if(categoryMap.Contains(Category.ToString()))
			{
				regCategoryKey += categoryMap[Category.ToString()].ToString();
			}
			else
			{
				regCategoryKey += categoryMap["0"].ToString();
			}

			for(int i = 0; i < 2; i ++)
			{
				if(i == 0)
				{
					registry = Registry.LocalMachine;
				}
				else
				{
					registry = Registry.CurrentUser;
				}

				RegistryKey subCategory = registry.OpenSubKey(regCategoryKey);
				if(subCategory != null)
				{
					string[] subCategoryName = subCategory.GetSubKeyNames();

					// Each subkey name under the category is an entry point id, because Register
					// creates Categories\<category>\<entry id>. The chain continues through that
					// entry's AppId value to the application's url value.
					foreach(string category in subCategoryName)
					{
						string subEntryKey = regEntryKey + "\\" + category;
						RegistryKey subEntry = registry.OpenSubKey(subEntryKey);
						if(subEntry != null)
						{
							string appid = (string)subEntry.GetValue("AppId");
							if(appid != null)
							{
								string subAppKey = regAppKey + "\\" + appid;
								RegistryKey subApp = registry.OpenSubKey(subAppKey);
								if(subApp != null)
								{
									string compareUrl = (string)subApp.GetValue("url");
									if((compareUrl != null) && (string.Compare(compareUrl, Url, true) == 0))
									{
										fExist = true;
									}
								}
							}
						}
					}
				}
			}
			return fExist;
		}

		/// <summary>
		/// ms.conmig parser --- MCLElement Class
		/// </summary>
		public class MCLElement
		{
			/// <summary>
			/// Maps member names to values. Passing false as the second argument makes
			/// HybridDictionary compare keys case-sensitively, so "url" and "URL" are distinct
			/// members.
			/// </summary>
			private HybridDictionary ExistingMembers = null;
			/// <summary>
			/// Holds child elements in insertion order; ConstructToXMLNode emits them in this
			/// order.
			/// </summary>
			private ArrayList NestedElements = null;
			private string strElementName;

			/// <summary>
			/// Constructs an MCLElement given its name.
			/// </summary>
			/// <param name="name"></param>
			public MCLElement(string name)
			{
				strElementName = name;
				ExistingMembers = new HybridDictionary(0, false);   // case insensitive
				NestedElements = new ArrayList();
			}

			public MCLElement()
			{
				strElementName = "";
				ExistingMembers = new HybridDictionary(0, false);   // case insensitive
				NestedElements = new ArrayList();
			}

			/// <summary>
			/// Member access.
			/// </summary>
			/// <param name="szIndex">string</param>
			/// <returns></returns>
			public string this[string szIndex]   // indexer with string arg
			{
				// Returns null for a null or empty key and for an absent member.
				get
				{
					if (szIndex == null || szIndex == "")
					{
						return null;
					}

					if (ExistingMembers.Contains(szIndex))
					{
						return ExistingMembers[szIndex].ToString();
					}
					return null;
				}
				set
				{
					if (szIndex == null || szIndex == "")
					{
						return;
					}

					if (ExistingMembers.Contains(szIndex))
					{
						ExistingMembers.Remove(szIndex);
					}

					// A null value only deletes, so assigning null removes the member outright.
					// Register and MCLElement.Register rely on this to keep keys out of the
					// registry.
					if (value != null)
					{
						ExistingMembers.Add(szIndex, value);
					}
				}
			}

			public string ElementName
			{
				get
				{
					return strElementName;
				}
			}

			/// <summary>
			/// Exposes the live child list rather than a copy.
			/// </summary>
			public ArrayList NestedElement
			{
				get
				{
					return NestedElements;
				}
			}

			/// <summary>
			/// Serializes and optionally registers an MCLElement.
			/// </summary>
			/// <param name="regkey"></param>
			/// <param name="fUnregister"></param>
			/// <returns></returns>
			public bool Register(RegistryKey regkey, bool fUnregister)
			{
				// Without an id there is no subkey name, so nothing is written or deleted.
				if (this["id"] == null)
				{
					return false;
				}

				if(fUnregister)
				{
					// DeleteSubKeyTree with false does not throw when the subkey is already gone.
					regkey.DeleteSubKeyTree(this["id"], false);
					return true;
				}

				// CreateSubKey opens the key if it exists, so re-registering overwrites values
				// with the same names and leaves other values in place.
				if((regkey = regkey.CreateSubKey(this["id"])) == null)
				{
					return false;
				}

				string szIndex, szValue;
				string id = this["id"];

				this["id"] = null;     // don't register the ID as a registry key
				foreach(DictionaryEntry de in this.ExistingMembers)
				{
					szIndex = de.Key.ToString();
					szValue = de.Value.ToString();
					regkey.SetValue(szIndex, szValue);
				}
				// The id is put back because callers read it again; Register reads app["id"] right
				// after app.Register.
				this["id"] = id;
				return true;
			}

			/// <summary>
			/// Check all members in element
			/// </summary>
			/// <param name="elementname"></param>
			/// <param name="validMembers"></param>
			/// <returns></returns>
			public bool CheckMCLElementSetting(string elementname, ArrayList validMembers)
			{
				// A name mismatch returns false without touching the members. A match prunes
				// unknown members and then returns true.
				if(string.Compare(strElementName, elementname, true) != 0) /// case insensitive compare
				{
					return false;
				}
				// Keys to remove are collected first, because removing from ExistingMembers while
				// enumerating it would break the enumeration. For example, an application element
				// with url, name and a stray foo keeps only url and name.
				ArrayList needDelMembers = new ArrayList(validMembers.Count);
				bool fDel;
				foreach(DictionaryEntry d in ExistingMembers)
				{
					fDel = true;
					foreach(object m in validMembers)
					{
						if(string.Compare(m.ToString(), d.Key.ToString(), true) == 0) /// case insensitive compare
						{
							fDel = false;
							break;
						}
					}
					if(fDel)
					{
						needDelMembers.Add(d.Key);
					}
				}

				foreach(object d in needDelMembers)
				{
					ExistingMembers.Remove(d.ToString());
				}
				return true;
			}

			/// <summary>
			/// Add child element
			/// </summary>
			/// <param name="child"></param>
			public void AddNestedElement(MCLElement child)
			{
				if(child != null)
					NestedElements.Add(child);
			}

			/// <summary>
			/// Constructs a MCLElement from a given XmlNode.
			/// </summary>
			/// <param name="root"></param>
			/// <returns></returns>
			public static MCLElement ConstructFromXMLNode(XmlNode root)
			{
				// Builds the tree recursively: attributes become members, child elements become
				// nested MCLElements, and any other child node is stored under its node name, so
				// text content lands under the key "#text". A null root yields an element with an
				// empty name.
				MCLElement child = new MCLElement();

				if(root != null && root.Name != null)
				{
					child.strElementName = root.Name;

					XmlAttributeCollection attributes = root.Attributes;
					if (attributes != null)
					{
						IEnumerator myEnumerator = attributes.GetEnumerator();
						while (myEnumerator.MoveNext())
						{
							XmlAttribute szAttr    = (XmlAttribute) myEnumerator.Current;

							if (szAttr.Name != null && szAttr.Value != null)
							{
								child[szAttr.Name] = szAttr.Value;
							}
						}
					}

					IEnumerator enumerator = (IEnumerator)root.GetEnumerator();
					while (enumerator.MoveNext())
					{
						XmlNode node = (XmlNode) enumerator.Current;

						if(node.NodeType == XmlNodeType.Element)
						{
							MCLElement element = MCLElement.ConstructFromXMLNode(node);
							if(element == null)
							{
								return null;
							}
							child.AddNestedElement(element);
						}
						else
						{
							// A later node or attribute with the same name overwrites an earlier
							// one, because the setter replaces existing members.
							if (node.Value != null)
							{
								child[node.Name] = node.Value;
							}

							XmlAttributeCollection nodeAttributes = node.Attributes;
							if (nodeAttributes != null)
							{
								IEnumerator myEnumerator = nodeAttributes.GetEnumerator();
								while (myEnumerator.MoveNext())
								{
									XmlAttribute szAttr    = (XmlAttribute) myEnumerator.Current;

									if (szAttr.Name != null && szAttr.Value != null)
									{
										child[szAttr.Name] = szAttr.Value;
									}
								}
							}
						}
					}
				}
				return child;
			}

			/// <summary>
			/// Construct XML format data string
			/// </summary>
			/// <returns></returns>
			public XmlNode ConstructToXMLNode()
			{
				string szIndex,	szValue;
				// Each call builds its own XmlDocument whose root is named strElementName; an
				// empty element name makes LoadXml throw.
				XmlDocument config = new XmlDocument();
				config.LoadXml("<" + strElementName + "/>");

				foreach(DictionaryEntry de in this.ExistingMembers)
				{
					szIndex = de.Key.ToString();
					szValue = de.Value.ToString();
					XmlAttribute attr = config.CreateAttribute(szIndex);
					attr.Value = szValue;
					config.DocumentElement.SetAttributeNode(attr);
				}

				XmlNode node;
				XmlNode element;
				foreach(object me in NestedElements)
				{
					node = (me as MCLElement).ConstructToXMLNode();
					if(node != null)
					{
						// Child nodes belong to other XmlDocument instances, so they must be
						// imported into this document before they can be appended.
						element = config.ImportNode(node, true);
						config.DocumentElement.AppendChild(element);
					}
				}
				return config.DocumentElement;
			}
		}
	}
}
