using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using VelmeNix;
using VelmeNix.Panes;
using VelmeNix.Plugin;


namespace DMX.Panes
{
	/// <summary>
	/// ExtrasPane loads the plugin that handles the current location.
	/// </summary>
	public class ExtrasPane : Pane
	{
		public ExtrasPane(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		/// <summary>
		/// Get called when this pane is loaded. Loads the first plugin that handles the current location.
		/// </summary>
		public override void Loaded()
		{
			LocationKey key = D3DApp.theApp.CurrentLocation;

			DMXPluginApp plugApp = DMXApp.theDMXApp.DMXPluginApp;

			Category.CategoryID id = key.Page;
			LocationKey.Verb verb = key.Action;

			ArrayList listOfNavigablePlugins;
			ArrayList failedBindingPlugins = null;

			// Only the first plugin that handles this page and verb is loaded. If none does,
			// nothing is loaded and the pane still finishes with base.Loaded. failedBindingPlugins
			// is filled by the call but not read here.
			listOfNavigablePlugins = plugApp.CheckForHandlingPlugins(id, verb, out failedBindingPlugins, null);
			if (listOfNavigablePlugins.Count > 0)
			{
				plugApp.LoadPlugin(listOfNavigablePlugins[0] as PlugInDll, null);
			}

			base.Loaded();
		}
	}
}
