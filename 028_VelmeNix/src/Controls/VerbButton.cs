/*
 * Ties a tooltip button to the plugins that handle one verb in one category. Setting CategoryID
 * asks the plugin app for handlers. That fills two lists, m_plugins and m_keys, which are read
 * together at the same index. With no handlers the button is hidden and disabled. LoadPlugins then
 * either loads a single handler directly or opens the plugin menu pane, and ShowTips takes its
 * tooltip text from the single key when there is one.
 */
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using static CommonUIManaged.Engine.Category;
using CommonUIManaged.PlugIn;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using VelmeNix;
using VelmeNix.App;
using VelmeNix.Panes;
using VelmeNix.Plugin;

namespace VelmeNix.Controls
{	
	public class VerbButton : ButtonWithTip
	{
		/// <summary>
		/// Both IDs start at -1, which LoadPlugins and ShowTips treat as no verb set.
		/// </summary>
		protected CategoryID				m_categoryID = (CategoryID)(-1);
		protected LocationKey.Verb			m_verbID = (LocationKey.Verb)(-1);
		protected ArrayList					m_plugins;
		protected ArrayList					m_keys;
        protected string                    m_szPlugInPaneXML = "PluginMenu.xml";
        
        public CategoryID CategoryID
        {
            get { return m_categoryID; }
            // The lookup uses the current m_verbID, so VerbID must be assigned before CategoryID;
            // changing VerbID alone does not query again.
            set { m_categoryID = value; GetAssociatedPlugins(); }
        }

        public LocationKey.Verb VerbID
        {
            get { return m_verbID; }
            set { m_verbID = value; }
        }

		public string PlugInPaneXML
		{
			get{ return m_szPlugInPaneXML; }
			set{ m_szPlugInPaneXML = value; }
		}
		public VerbButton(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			XmlAttributeCollection attr = node.Attributes;
			XmlNode tmp = attr.GetNamedItem("tipstitle");
			if(tmp != null)
			{
				Tips_Title = tmp.Value;
			}
			tmp = attr.GetNamedItem("tipscontent");
			if(tmp != null)
			{
				Tips_Content = tmp.Value;
			}
		}
		virtual protected void GetAssociatedPlugins()
		{
			// m_keys is filled through the out parameter, and this method and LoadPlugins read
			// m_plugins[0] and m_keys[0] as a pair.
			m_plugins = DMXApp.theDMXApp.DMXPluginApp.CheckForHandlingPlugins(m_categoryID, m_verbID, out m_keys, this.UIParent as Pane);
			if(m_plugins == null || (m_plugins.Count == 0 ))
			{
				Enabled = false;
				Visible = false;
			}

			// For OpenWith, the button is named from the first handler: its key's ButtonText if
			// set, otherwise the DLL's MenuItem.
			if( (m_plugins != null ) && (m_plugins.Count >= 1 ) && ( m_verbID == LocationKey.Verb.OpenWith) )
			{
				DMXPlugInDll dll = m_plugins[0] as DMXPlugInDll;
				LocationKey key = m_keys[0] as LocationKey;

				if( key.ButtonText != null )
				{
					Name =  key.ButtonText;
				}
				else
				{
					Name = dll.MenuItem;
				}
			}
		}

		virtual public bool LoadPlugins()
		{
            bool lSuccess = false;
			// Returns true whenever at least one key exists, whichever branch runs.
			if( (m_keys != null ) && ( m_keys.Count > 0 ) )
			{
				lSuccess = true;
				// With one handler and a set verb, that plugin is loaded directly. With several
				// handlers, or a verb still at -1, the first key becomes the current location and
				// the pane described by PlugInPaneXML is made active.
				if( (m_keys.Count == 1) && ( VerbID != (LocationKey.Verb)(-1) ) )
				{
					DMXPlugInDll			dll = m_plugins[0] as DMXPlugInDll;
					LocationKey key = m_keys[0] as LocationKey;
					DMXApp.theDMXApp.DMXPluginApp.LoadPlugin( dll, key, null );
				}
				else
				{
					D3DApp.theApp.CurrentLocation = m_keys[0] as LocationKey;
					DMXApp.theDMXApp.SetActivePanePlugin( m_szPlugInPaneXML, Assembly );
				}
			}
            return lSuccess;
		}


		public override bool IsTipSensitive
		{
			get
			{
				return true;
			}
		}

		private string GetVerbButtonTitle(LocationKey onlyKey )
		{
			// The title falls back in order: the key's SelectionText, then the tips title passed
			// through GetToolTipsText, then the button's Name.
			string lTitle = onlyKey.SelectionText;

			if( lTitle == "" || lTitle == null)
			{
				if(Tips_Title == null || Tips_Title == "")
				{
					lTitle = this.Name;
				}
				else
				{
					lTitle = GetToolTipsText(Tips_Title);
				}
			}
			return lTitle;
  
		}

		public override void ShowTips()
		{
			// Key-specific tips apply only for exactly one handler with a set verb other than
			// Delete; base.ShowTips runs in every case.
			if( ( m_keys != null ) && ( m_keys.Count == 1 ) && ( VerbID != (LocationKey.Verb)(-1) )
				&& (VerbID != LocationKey.Verb.Delete))
			{
				LocationKey key = m_keys[0] as LocationKey;

				if( key != null )
				{
					
					string szTipContent = key.Tip_Content;	
					string szTipTitle =   key.Tip_Title;

					if( szTipContent == "" || szTipContent == null )
					{
						szTipContent = GetToolTipsText(Tips_Content);
					}

					if( szTipTitle == "" || szTipTitle == null )
					{
						szTipTitle = GetVerbButtonTitle( key );
					}

					if( szTipTitle != null && szTipContent != null )
						SetButtonToolTips( szTipTitle, szTipContent, false );
				}
			}


			base.ShowTips();
		}

	}
}
