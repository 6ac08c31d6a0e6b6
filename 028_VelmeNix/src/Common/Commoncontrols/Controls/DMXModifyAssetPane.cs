/*
 * Adds an optional advanced-edit button to the asset-modify pane. Loaded looks up the child named
 * advanced.edit.button and, if it exists, wires its click handler and sets its verb. A click
 * reloads that button's plug-ins and then shows the pane again.
 */
namespace  VelmeNix.Controls{
	using System;
	using System.Windows.Forms;

	using System.Xml;
	using CommonUIManaged.PlugIn;
	using CommonUIManaged.UIObjects;
	using CommonUIManaged;
	using CommonUIManaged.Engine;

	using Microsoft.DirectX.Direct3D;

	/// <summary>
	/// ModifyAssertPane ‚ÌŠ‹v‚Ìà–¾ˆÎ‚Å‚·B
	/// </summary>
	public class DMXModifyAssetPane: ModifyAssertPane
	{
		protected VerbButton m_advanced = null;

		#region ‰Šú‰»

		public DMXModifyAssetPane( UIObject parent, XmlNode node , int iAssembly ) :
			base( parent, node ,iAssembly)
		{
		}

		public override void  Loaded()
		{
			base.Loaded();

			m_advanced = this["advanced.edit.button"] as VerbButton;

			if(m_advanced != null)
			{
				m_advanced.Click += new System.EventHandler(OnAdvanced);
				m_advanced.VerbID = LocationKey.Verb.Advanced;
			}
		}

		/// <summary>
		/// Passes the category on to the advanced button. It does nothing when Loaded found no such
		/// button, so a call made before Loaded has no effect.
		/// </summary>
		protected virtual void SetCategoryID(Category.CategoryID m_ID)
		{
			if(m_advanced != null)
			{
				m_advanced.CategoryID = m_ID;
			}
		}

		#endregion 

		#region ƒvƒ‰ƒOƒCƒ“

		protected void OnAdvanced(Object o,EventArgs e)
		{
			m_advanced.LoadPlugins();
			// ReLoad the PlugIn Configuration Files
			ShowPane();
		}
		#endregion
	}
}
