/*
 * Lists the plugins that can handle the app's current location and returns to the previous pane on
 * back or cancel. The plugin list and matching location keys come from one CheckForHandlingPlugins
 * call made during Loaded.
 */
using System;
using System.Xml;
using System.Collections;
using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.PlugIn;
using DMX.Controls;
using VelmeNix.Plugin;

namespace DMX.Panes
{
	/// <summary>
	/// Summary description for PluginSelectionPane.
	/// </summary>
	public class PluginSelectionPane : PaneWithTips
	{

		public PluginSelectionPane(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		/// <summary>
		/// base.Loaded runs first so the child controls exist before they are looked up by ID.
		/// </summary>
		public override void Loaded()
		{
			base.Loaded ();
			PluginList listPlugins = this["plugin.list"] as PluginList;
			Button button = this["back.button"] as Button;
			if (button != null)
			{
				// Both the back and cancel buttons route to OnBack, which returns to the previous
				// pane.
				button.Click += new EventHandler(OnBack);
			}
			button = this["cancel.button"] as Button;
			if (button != null)
			{
				button.Click += new EventHandler(OnBack);
			}
			if (listPlugins != null)
			{
				LocationKey key = D3DApp.theApp.CurrentLocation;
				ArrayList locationKeys = null;
				// The current location's page and action, plus the current pane, pick the handling
				// plugins; the location keys returned through the out parameter are stored
				// alongside, in the list's order.
				listPlugins.Plugins = DMXApp.theDMXApp.DMXPluginApp.CheckForHandlingPlugins(key.Page, key.Action, out locationKeys, DMXApp.theDMXApp.View.CurrentPane);
				listPlugins.LocationKeys = locationKeys;
			}
			if (listPlugins != null)
				listPlugins.SelectedIndexChanged += new EventHandler(OnModuleListSelectionChanged);
		}

		protected void OnModuleListSelectionChanged(object sender, EventArgs e)
		{
		}

		protected virtual void Cancel(object sender, EventArgs e)
		{
			D3DApp.theApp.ShowPreviousPane();
		}

		protected virtual void OnBack(object sender, EventArgs e)
		{
			D3DApp.theApp.ShowPreviousPane();
		}
	}
}
