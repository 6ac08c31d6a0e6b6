using System;
using System.Collections;

using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using CommonUIManaged.PlugIn;
using CommonUIManaged.UIObjects;

namespace VelmeNix.Plugin
{
	/// <summary>
	/// Base class for plug-ins with help, settings and upgrade information.
	/// </summary>
	public class DMXPlugInDll : PlugInDll
	{
		#region Setting values
		protected bool m_bLoadBeforeSettings = false;
		#endregion

		#region Help values
		protected bool m_bLoadBeforeHelp							= false;
		protected string m_strHelpPath								= null;
		protected string m_strSettingsPath							= null;
		protected string m_strDescription							= null;
		#endregion

		#region Upgrade
		protected string m_strUpgradeURL							= null;
		#endregion

		#region Overrides
		/// <summary>
		/// Each instance starts with its own empty LocationKey; upgrade URL, help, settings path
		/// and description start null.
		/// </summary>
		public DMXPlugInDll() : base()
		{
			m_locationKey = new LocationKey();
		}

		/// <summary>
		/// Gets the text and events for this plugin. Since not all plugins have a textobject twin (in fact, only the language
		/// plugin does) this will be overritten in all locations except the language locator
		/// </summary>
		/// <param name="currentKey"></param>
		/// <param name="keys"></param>
		/// <param name="callingPane"></param>
		public virtual void GetLocationTextAndEvent(LocationKey currentKey, out ArrayList keys, Pane callingPane)
		{
			// The default is an empty list, not null, so callers can iterate it directly.
			keys = new ArrayList();
		}

		/// <summary>
		/// Retrieves an array strings to be displayed in the help page.  The first
		/// key is for the member name, the second is its description (tooltip)
		/// </summary>
		/// <param name="helpObjects"></param>
		public virtual void GetHelpObjects(out ArrayList helpObjects)
		{
			// Unlike the location keys, the default here is null, so callers must check before
			// use.
			helpObjects = null;
		}

		/// <summary>
		/// Checks if the configuration of the locator is valid. Subclassing plug-ins will typically
		/// override this method and have their own setting to perform the check.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public virtual bool CheckConfig(LocationKey key)
		{
			// By default every location key is accepted.
			return true;
		}
		#endregion

		#region Utility:  Noun Buttons

		public string UpgradeURL
		{
			get { return m_strUpgradeURL; }
			set { m_strUpgradeURL = value; }
		}

		/// <summary>
		/// Settings plugin load value
		/// </summary>
		public bool LoadBeforeSettings
		{
			get { return m_bLoadBeforeSettings; }
			set { m_bLoadBeforeSettings = value; } 
		}

		/// <summary>
		/// Help plugin load value
		/// </summary>
		public bool LoadBeforeHelp
		{
			get { return m_bLoadBeforeHelp; }
			set { m_bLoadBeforeHelp = value; }
		}

		/// <summary>
		/// Set/Get the help used specifically not for settings
		/// </summary>
		public string HelpPath
		{
			get { return m_strHelpPath; }
			set { m_strHelpPath = value; }
		}

		/// <summary>
		/// Set/Get the path to the settings bml
		/// </summary>
		public string SettingsPath
		{
			get { return m_strSettingsPath; }
			set { m_strSettingsPath = value; }
		}

		/// <summary>
		/// Set/Get the About text
		/// </summary>
		public string Description
		{
			get { return m_strDescription; }
			set { m_strDescription = value; }
		}

		/// <summary>
		/// This simple method adds a generic noun button to the locator list
		/// </summary>
		/// <param name="currentkey"></param>
		/// <param name="keys"></param>
		protected void AddNounButtons(LocationKey currentkey, ArrayList keys, string buttonText, string selectionText, string tooltipText, string tooltipTitle, Pane arg, string imageText, LocationKey.PluginLoadDelegate loadDelegate)
		{
			// The new key takes only page and action from currentkey. Every text and the texture
			// are looked up under this plug-in's AssemblyID.
			LocationKey key				= new LocationKey(currentkey.Page, currentkey.Action);		// Generic locator key
			key.ButtonText				= ResourceManager.theResourceManager.GetString(AssemblyID, buttonText);
			// A null resource name leaves that field unset; buttonText is always looked up.
			if (selectionText != null)
				key.SelectionText		= ResourceManager.theResourceManager.GetString(AssemblyID, selectionText);
			if (tooltipText != null)
				key.Tip_Content			= ResourceManager.theResourceManager.GetString(AssemblyID, tooltipText);
			if (tooltipTitle != null)
				key.Tip_Title			= ResourceManager.theResourceManager.GetString(AssemblyID, tooltipTitle);
			if (imageText != null)
				key.Texture				= ResourceManager.theResourceManager.GetTexture(AssemblyID, imageText);
			if (arg != null)
				key.Argument			= arg;
			if (loadDelegate != null)
				key.PluginLoad			= loadDelegate;
			
			key.Handled					= true;

			// Appended to the caller's list without any duplicate check.
			keys.Add(key);
		}
		#endregion
	}
}
