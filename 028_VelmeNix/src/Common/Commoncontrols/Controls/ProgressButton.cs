/*
 * Serves as the draggable thumb of the progress bar, forwarding left-button drags and releases to
 * its CtrlPaneProgressBar parent and showing a tooltip while hovered. On a left press it records
 * how far the press lies from its own left edge. The parent's ProgressButtonMove subtracts that
 * offset so the grab point stays under the pointer. Its parent must be a CtrlPaneProgressBar,
 * because mouse-up, mouse-move and init-data handling all cast UIParent to that type.
 */
namespace VelmeNix.Controls{
	using System;
	using System.Xml;
	using System.Windows.Forms;

	using CommonUIManaged.HTML_SDK;
	
	using CommonUIManaged.PlugIn;
	using CommonUIManaged.UIObjects;
	using CommonUIManaged;
	using CommonUIManaged.Engine;


	/// <summary>
	/// ProgressButton
	/// </summary>
	public class ProgressButton : ButtonWithTip
	{

		public int OffsetFromLeft
		{
			get
			{
				return m_nOffsetLeft;
			}
		}

		public bool bLeftButton
		{
			get
			{
				return m_bLeftButton;
			}
			set
			{
				m_bLeftButton = value;
			}
		}
		// ‰Šú‰»
		public ProgressButton( UIObject parent, XmlNode node , int iAssembly ) : base( parent, node ,iAssembly )
		{
		}
		protected override void OnMouseEnter(object sender, EventArgs e)
		{

			string tips = ResourceManager.theResourceManager.GetString( Assembly, Tips_Content );
			ToolTipControl.theTipControl.SetToolTip( tips );
	
			base.OnMouseEnter(sender, e);

		}
		protected override void OnMouseLeave(object sender, EventArgs e)
		{
			base.OnMouseLeave (sender,e);
			ToolTipControl.theTipControl.SetToolTip( null );
		}

		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			base.OnMouseDown(sender, e);

			// bLeftButton stays set after the press. The parent's SetPos ignores position updates
			// while this flag and capture are both set, and Commit clears it.
			bLeftButton = (e.Button == MouseButtons.Left);
			
			if(bLeftButton) // for left
			{
				m_nOffsetLeft = e.X - OriginalRect.Left;
			}
		}

		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			base.OnMouseUp(sender, e);

			if (e.Button == MouseButtons.Left)
			{
				((CtrlPaneProgressBar)UIParent).Commit();
			}
		}

		protected override void OnMouseMove(object sender,MouseEventArgs e)
		{
			base.OnMouseMove(sender, e);

			if(e.Button == MouseButtons.Left)
			{		
				((CtrlPaneProgressBar)UIParent).ProgressButtonMove(e.X);			
			}
		}
		#region UIObject Method

		public override void ProcessInitData()
		{

			 base.ProcessInitData();
			if(UIParent != null)
			{
				CtrlPaneProgressBar cppb = (CtrlPaneProgressBar)UIParent;
				// Once init data is processed, the parent re-places this thumb at its stored
				// progress.
				cppb.RestoreProgress();
			}
		}
		#endregion

		#region Members
		private bool m_bLeftButton = false;
		private int m_nOffsetLeft = 0;
		#endregion
	}
}
