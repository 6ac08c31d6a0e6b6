/*
 * Shows the plugins that can handle a location as icon buttons and loads the chosen one. A caller
 * sets Plugins first and then LocationKeys, whose setter rebuilds the buttons from the two
 * parallel lists, so the plugin at a position pairs with the key at the same position. A click
 * takes the selected index into both lists and passes that pair to the application's plugin
 * loader.
 */
using System;
using System.Collections;
using System.Xml;
using Microsoft.DirectX.Direct3D;

using CommonUIManaged.UIObjects;
using CommonUIManaged.PlugIn;
using CommonUIManaged.Engine;

namespace DMX.Controls
{
	/// <summary>
	/// A variation of the listbox that is used to select plugin to launch the movie
	/// This works the same way as the event handler,but are two different inputs in the cases
	/// </summary>
	public class ApplicationList : ListBoxWS
	{
		protected ArrayList m_plugins = null;
		protected ArrayList m_keys = null;

		public ArrayList Plugins
		{
			get {return m_plugins;}
			set {m_plugins = value;}
		}
		public ArrayList LocationKeys
		{
			get {return m_keys;}
			set
			{
				m_keys = value;

				int index = 0;
				Clear();
				// Keys that are not Handled get no button, but index still advances so that it
				// keeps pointing at the plugin that pairs with the current key.
				foreach(LocationKey key in m_keys)
				{
					if (key.Handled)
					{
						IconButton plugInButton = CreateChild("icon.button") as IconButton;
					
						if (plugInButton != null)
						{
							VelmeNix.Plugin.DMXPlugInDll plugin = m_plugins[index] as VelmeNix.Plugin.DMXPlugInDll;

							// The key's own texture and selection text take priority; the plugin's
							// icon, menu item and description fill in when the key leaves them
							// null.
							if (key.Texture != null)
							{
								plugInButton.SetIcon(key.Texture);
							}
							else
							{
								VelmeNix.Plugin.DMXPlugInDll d2 = m_plugins[index] as VelmeNix.Plugin.DMXPlugInDll;
								plugInButton.SetIcon(d2.Icon);
							}
							if (key.SelectionText != null)
							{
								plugInButton.Name = key.SelectionText;
								plugInButton.SetButtonToolTips(key.Tip_Title,key.Tip_Content,false);
							}
							else
							{
								plugInButton.Name = plugin.MenuItem;
								plugInButton.SetButtonToolTips(plugin.MenuItem,plugin.Description,false);
							}
						}
					}
					index ++;
					
					
				}

				CreateScrbar("List.scrollbar");
			}
		}
		//
		// Constructors
		//
		public ApplicationList(UIObject parent,XmlNode node,int iAssembly):base(parent,node,iAssembly)
		{
			ItemClicked += new System.EventHandler(OnItemClicked);
		}
		protected void OnItemClicked(object sender,EventArgs e)
		{
			int index = SelectedIndex;
			DMXApp.theDMXApp.DMXPluginApp.LoadPlugin(m_plugins[index] as PlugInDll,m_keys[index] as LocationKey,null);

		}
		protected void OnItemSelected(object sender,EventArgs e)
		{
			int index = SelectedIndex;
			DMXApp.theDMXApp.DMXPluginApp.LoadPlugin(m_plugins[index] as PlugInDll,m_keys[index] as LocationKey,null);
		}
	}
}
