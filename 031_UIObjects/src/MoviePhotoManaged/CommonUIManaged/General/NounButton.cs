/*
 * A button that holds a plug-in reference, never reports itself selectable, and keeps its
 * highlighted look after losing focus while marked selected.
 */
using System;
using System.Xml;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;

namespace CommonUIManaged.UIObjects
{
	public class NounButton : Button
	{
		public PlugInDll Plugin
		{
			set { m_plugin = value; }
			get { return m_plugin; }
		}
			

		protected Boolean bSelected = false;
		protected PlugInDll m_plugin = null;

		public NounButton(UIObject parent, XmlNode node, int iAssembly) : 
				base(parent, node, iAssembly )
		{
		}

		public override bool b_CanSelected()
		{
			return false;
		}

		public override void KillFocus()
		{
			if ( !Enabled )
			{
				return;
			}
			// A selected button only clears its focus flag, so its visual and accessible state
			// stay as they are.
			if( bSelected == false)
			{	
				this.SetState("normal");	
				m_accessibleObject.SetState( System.Windows.Forms.AccessibleStates.None );			
				base.KillFocus();
			}
			else
				m_bFocus = false;
		}
	}
}
