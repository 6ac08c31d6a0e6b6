/*
 * Routes mouse movement inside a toolbar pane to its child items. While an object holds capture,
 * moves go straight to it. Otherwise the hit item gets mouse-enter, the previously hit item gets
 * mouse-leave, and the focus item gets the move. Leaving the pane clears focus and the tooltip.
 */
using System.Windows.Forms;
using System;
using CommonUIManaged;
using System.Drawing;
using System.Xml;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;

namespace VelmeNix.Panes
{
	public class ToolBarPane : Pane
	{
		public ToolBarPane(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		protected override void OnMouseLeave( object sender, EventArgs e)
		{		
			base.OnMouseLeave(sender,e);
			if (m_focusItem != null)
			{
				m_focusItem.KillFocus();
				m_focusItem.RaiseMouseLeaveEvent(m_focusItem,e);
			}
			ToolTipControl.theTipControl.UpdateToolTip(null);
		}

		protected override void OnMouseMove( object sender, MouseEventArgs e)
		{
			if(D3DApp.theApp.View.m_nCaptureObject != null)
			{
				RaiseMouseMoveEvent(D3DApp.theApp.View.m_nCaptureObject,e);
				return;
			}

			UIObject hit = FindObjectHit(new Point(e.X,e.Y));
			if(hit == null || hit == this)
			{
				ToolTipControl.theTipControl.UpdateToolTip(null);
				// Moving onto empty toolbar space puts a button still shown as down back to
				// normal.
				if (mPrevMouseHitItem != null && mPrevMouseHitItem.m_szState == "down")
					mPrevMouseHitItem.SetState("normal");
				return;
			}
			//We should refresh the focus before any other item on MouseEnter.
			if (RefreshFocusNextMouseEnter && hit == m_focusItem)
			{
				if (HasFocus)
					SetFocus();
				// The flag is cleared whether or not focus was re-applied, so this runs only on
				// the first move over the focus item.
				RefreshFocusNextMouseEnter = false;
			}

			// Leave fires only when the hit item changes, but enter fires on every move over an
			// enabled item that lacks capture.
			if (hit != mPrevMouseHitItem)
			{
				if (mPrevMouseHitItem != null)
				{
					RaiseMouseLeaveEvent(mPrevMouseHitItem, e);
				}
				mPrevMouseHitItem = hit;
			}
			if (!hit.Capture && hit.Enabled)
				RaiseMouseEnterEvent(hit,e);
			if ( m_focusItem != null )
			{
				// Any child focus item gets the move; the pane itself gets it only while holding
				// capture.
				if(m_focusItem.Capture || m_focusItem != this)
					RaiseMouseMoveEvent(m_focusItem,e);
			}

		}
		
		public void FireButtonClick(string szButtonID)
		{
			UIObject btn = this[szButtonID];
			if (btn != null && btn.Enabled)
				RaiseClickEvent(btn, EventArgs.Empty);
		}

		/// <summary>Enables or disables a player button, leaving it shown or hidden as it is.</summary>
		public void SetPlayerButtonStatus(string strButtonID, bool bEnabled)
		{
			UIObject btn = this[strButtonID];
			if (btn != null)
				btn.Enabled = bEnabled;
		}

		public void SetPlayerButtonStatus(string strButtonID, bool bEnabled, bool bVisible)
		{
			// Only Buttons are changed here; an item of another type with this ID is left alone,
			// unlike in the two-argument overload.
			CommonUIManaged.UIObjects.Button btn = this[strButtonID] as CommonUIManaged.UIObjects.Button;
			if (btn != null)
			{
				btn.Enabled = bEnabled;				
				btn.Visible = bVisible;
			}
		}
	}
}
