/*
 * A PluginList that builds its icon buttons with its own LocationKeys setter and otherwise keeps
 * the base behaviour. The setter walks keys and plugins in step as the base one does, and
 * RenderChildren simply defers to the base.
 */
using System.Xml;
using Microsoft.DirectX.Direct3D;
using System.Collections;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.PlugIn;

using VelmeNix.Plugin;

namespace DMX.Controls
{
	/// <summary>
	/// A listbox that has icons.
	/// </summary>
	public class ServicePluginList : PluginList 
	{
		public override ArrayList LocationKeys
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
					
						// A child that can't be cast to IconButton gets no icon or name, though
						// index still moves on with the key.
						if(plugInButton != null)
						{
							VelmeNix.Plugin.DMXPlugInDll plugin = m_plugins[index] as VelmeNix.Plugin.DMXPlugInDll;

							// The key's texture and selection text win over the plugin's icon,
							// menu item and description.
							if (key.Texture != null)
							{
								plugInButton.SetIcon(key.Texture);
							}
							else
							{
								plugInButton.SetIcon(plugin.Icon);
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
		public ServicePluginList(UIObject parent,XmlNode node,int iAssembly):base(parent,node,iAssembly)	
		{

		}

		public override void RenderChildren(Device device)
		{
			base.RenderChildren(device);
		}
	}
}
