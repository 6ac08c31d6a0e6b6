/*
 * Shows the top-level plugins of the application's current category as icon buttons and loads the
 * clicked one. Loaded rebuilds the list and leaves out entries that are not DMXPlugInDll. A click
 * reads the "always" check box on the parent branch and resets the current location to the
 * category. It then stores the plugin as the category's default if the box is checked, and loads
 * it with its own location key.
 */
using System;
using System.Xml;
using Microsoft.DirectX.Direct3D;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.PlugIn;
using DMX.Panes;
using VelmeNix.App;
using VelmeNix.Plugin;
namespace DMX.Controls
{
	/// <summary>
	/// This is a listbox that has a scrollbar
	/// </summary>
	public class pluginsList : ListBoxWS
	{
		
		//
		// Constructors
		//
		public pluginsList(UIObject parent,XmlNode node,int iAssembly):base(parent,node,iAssembly)
		{
			ItemClicked += new System.EventHandler(OnItemClicked);
		}
		public override void Loaded()
		{
			Category category = D3DApp.theApp.CurrentCat;

			Clear();
			foreach(object plugin in category.TopLevelPlugins)
			{
				DMXPlugInDll dmxplugin = plugin as DMXPlugInDll;
				if(dmxplugin != null)
				{
					IconButton plugInButton = CreateChild("icon.button") as IconButton;
					if(plugInButton != null)
					{
						plugInButton.SetIcon(dmxplugin.Icon);
						plugInButton.Name = dmxplugin.MenuItem;
						plugInButton.SetButtonToolTips(dmxplugin.MenuItem,dmxplugin.Description,false);
					}
				}
			}
			
			CreateScrbar("List.scrollbar");
		}
		protected void OnItemClicked(object sender,EventArgs e)
		{
			// Stays false unless the parent is a MainMenuBranch whose "always.check" child is
			// selected.
			bool bDefault = false;
			MainMenuBranch cpane = this.UIParent as MainMenuBranch;
			if(cpane != null)
            {
                CheckButton button = cpane.Children["always.check"] as CheckButton;
                if (button != null)
                {
                    bDefault = button.GetSelectionState();
                }

            }

			int index = SelectedIndex;
			Category category = D3DApp.theApp.CurrentCat;
			// The current location is replaced by one for this category, with an Unknown verb and
			// the category's name, before the plugin is loaded.
			D3DApp.theApp.CurrentLocation = new LocationKey(category.CatID, LocationKey.Verb.Unknown);
			D3DApp.theApp.CurrentLocation.CatName = category.Name;
			VelmeNix.Plugin.DMXPluginApp obj = DMXApp.theDMXApp.DMXPluginApp;
			VelmeNix.Plugin.DMXPlugInDll plugin = category.TopLevelPlugins[index] as VelmeNix.Plugin.DMXPlugInDll;
			if(bDefault)
			{
				CommonUIManaged.Utility.SettingArgu.SetCatDefaultPlugin(category.Name,plugin.FileName);
			}
			obj.LoadPlugin(plugin,plugin.LocationKey,null);
		}
	}
}
