/*
 * Fills the "applications.list" control with the plugins that can handle the current location's
 * page and action.
 */
using System;
using System.Collections;
using System.Xml;

using CommonUIManaged;
using CommonUIManaged.PlugIn;
using CommonUIManaged.UIObjects;

using DMX.Controls;

namespace DMX.Panes
{
	///
	/// The application pane has the list of plugins that can do specific operations
	///
	public class ApplicationPane : PaneWithTips
	{
		//
		// Constructors
		//
		public ApplicationPane(UIObject parent,XmlNode node,int iAssembly):base(parent,node,iAssembly)
		{
		}

		public override void Loaded()
		{
			ApplicationList list = this["applications.list"] as ApplicationList;
			if(list != null)
			{
				LocationKey location = D3DApp.theApp.CurrentLocation;
				ArrayList keys = null;
				
				// Plugins must be assigned before LocationKeys, because that setter reads the
				// plugin list while it builds buttons from the keys returned through the out
				// parameter.
				list.Plugins = DMXApp.theDMXApp.DMXPluginApp.CheckForHandlingPlugins(location.Page,location.Action,out keys,null);
				list.LocationKeys = keys;
			}

		}
	}
}
