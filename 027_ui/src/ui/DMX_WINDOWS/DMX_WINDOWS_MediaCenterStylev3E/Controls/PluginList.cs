/*
 * Lists the plugins that handle a location as icon buttons and loads the clicked one. Plugins must
 * be set before LocationKeys, because that setter clears the list and reads m_plugins at each
 * key's position while it builds buttons. A click uses SelectedIndex to pick the plugin and key at
 * that position and passes them to the application's plugin loader.
 */
using System;
using System.Xml;
using Microsoft.DirectX.Direct3D;
using System.Collections;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.PlugIn;
using DMX.Panes;
using VelmeNix.App;
using VelmeNix.Plugin;

namespace DMX.Controls
{
	/// <summary>
	/// A listbox that has icons.
	/// </summary>
	public class PluginList : ListBoxWS 
	{
		protected ArrayList m_plugins = null;
		protected ArrayList m_keys = null;

		public ArrayList Plugins
		{
			get {return m_plugins;}
			set {m_plugins = value;}
		}
		/// <summary>
		/// ServicePluginList overrides this setter. Keys that are not Handled get no button, but
		/// index still advances so it stays aligned with m_plugins.
		/// </summary>
		public virtual ArrayList LocationKeys
		{
			get {return m_keys;}
			set
			{
				m_keys = value;

				int index = 0;
				Clear();
				foreach(LocationKey key in m_keys)
				{
					if (key.Handled)
					{
						IconButton plugInButton = CreateChild("icon.button") as IconButton;
					
						if (key.Texture != null)
						{
							plugInButton.SetIcon(key.Texture);
						}
						else
						{
							VelmeNix.Plugin.DMXPlugInDll d = m_plugins[index] as VelmeNix.Plugin.DMXPlugInDll;
							plugInButton.SetIcon(d.Icon);
						}
						if (key.SelectionText != null)
						{
							plugInButton.Name = key.SelectionText;
							plugInButton.SetButtonToolTips(key.Tip_Title,key.Tip_Content,false);
						}
						else
						{
							VelmeNix.Plugin.DMXPlugInDll d = m_plugins[index] as VelmeNix.Plugin.DMXPlugInDll;
							plugInButton.Name = d.MenuItem;
							plugInButton.SetButtonToolTips(d.MenuItem,d.Description,false);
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
		public PluginList(UIObject parent,XmlNode node,int iAssembly):base(parent,node,iAssembly)
		{
			ItemClicked += new System.EventHandler(OnItemClicked);
		}
		protected void OnItemClicked(object sender,EventArgs e)
		{
			int index = SelectedIndex;
			DMXApp.theDMXApp.DMXPluginApp.LoadPlugin(m_plugins[index] as PlugInDll,m_keys[index] as LocationKey,null);
		}

	}

}
