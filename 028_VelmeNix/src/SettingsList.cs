/*
 * Shows one list button per SettingItem. When an item is clicked, it opens that item's settings
 * pane or browses to its link, and pauses the follow-me pane while it switches. Assigning Settings
 * clears the list and rebuilds the buttons and the scrollbar from the new items.
 */
using System;
using System.Collections;

using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;

using System.Drawing.Imaging;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

using System.Windows.Forms;
using System.Xml;

namespace VelmeNix.Controls
{
	/// <summary>
	/// Summary description for SettingsList.
	/// </summary>
	public class SettingsList : ListBoxWS
	{
		protected ArrayList m_settings;
		public ArrayList Settings
		{
			set
			{
				if(m_settings == null)
					m_settings = new ArrayList();

				m_settings = value;

				Clear();

				CommonUIManaged.UIObjects.Button b;
				// The buttons are created in list order, so SelectedIndex maps to the same index
				// in m_settings in LoadSetting.
				foreach( SettingItem s in m_settings )
				{
					b = CreateChild("list.button") as CommonUIManaged.UIObjects.Button;
					b.Name = s.MenuName;
				}

				CreateScrbar("List.scrollbar");
				EnableMultiSel(false);
			}
		}

		public SettingsList( UIObject parent, XmlNode node, int iAssembly ) : base( parent, node, iAssembly )
		{
			ItemClicked += new EventHandler(OnItemClicked);

			KeepFocusOnNavAway = false;
			
		}

		protected void OnItemClicked(Object sender, EventArgs e)
		{
			int index = SelectedIndex;
			LoadSetting(index);
		}
		protected void OnItemSelected(Object sender, EventArgs e)
		{
			int index = SelectedIndex;
			LoadSetting(index);
		}

		private void LoadSetting(int index)
		{
			// A settings pane takes precedence over a link. If the item has neither, only the
			// pause and resume take place.
			SettingItem s = m_settings[index] as SettingItem;

			// The follow-me pane is paused before the switch and resumed after it, each time only
			// if it exists.
			if(DMXApp.theDMXApp.View.DMXFollowMePane!=null)
			{
				IDMXFollowMe followMePane = D3DApp.theApp.View.DMXFollowMePane as IDMXFollowMe;
				followMePane.MakePause();
			}
			if(s.SettingPane != null)
			{
				Panes.SettingsPane pane = UIParent as Panes.SettingsPane;
				pane.switchsettingpane (s);
			}
			else if(s.Link != null)
			{
				BrowserPane BrowserPanePlugIn;
				BrowserPanePlugIn = DMXApp.theDMXApp.View.SetActivePanePlugin("Browser.xml",0) as BrowserPane;		
				BrowserPanePlugIn.BrowseTo (s.Link);
			}
			if(DMXApp.theDMXApp.View.DMXFollowMePane!=null)
			{
				IDMXFollowMe followMePane = D3DApp.theApp.View.DMXFollowMePane as IDMXFollowMe;
				followMePane.MakePlay();
			}
		}
	}
}
