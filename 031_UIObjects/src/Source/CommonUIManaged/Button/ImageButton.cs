/*
 * A button drawn from Bitmap children named "normal", "down", "disable" and "focus". Loading shows
 * only the normal image and resolves the label from resources. Clicks are raised on release of the
 * left or right button inside the scaled rectangle set by ResizeSelf, with the view's
 * m_nCaptureObject set on press and cleared on release. Focus changes switch the cursor and the
 * accessible state.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

namespace CommonUIManaged.UIObjects
{
	public class ImageButton : Button
	{
		private Bitmap m_imgNormal;
		private Bitmap m_imgFocus;

		private string m_strUrl;
		public ImageButton(UIObject parent, XmlNode node, int iAssembly):
			base(parent, node, iAssembly)
		{
		}

		public Engine.DirectUITexture NormalImageTexture
		{
			// Write-only; ignored when Loaded found no "normal" child.
			set 
			{
				if (m_imgNormal != null)
					m_imgNormal.Texture = value;
			}
		}

		public Engine.DirectUITexture FocusImageTexture
		{
			// Write-only; ignored when m_imgFocus is null.
			set
			{
				if (m_imgFocus != null)
					m_imgFocus.Texture = value;
			}
		}

		public string URL
		{
			get {return m_strUrl;}
			set {m_strUrl = value;}
		}
		public override void Loaded ()
		{
			// The optional "string" attribute holds a resource ID; the looked-up text becomes
			// Name.
			XmlNode node = m_node.Attributes.GetNamedItem("string");
			
			if (node != null)
				Name = ResourceManager.theResourceManager.GetString(Assembly, node.Value);

			m_imgNormal = m_children["normal"] as Bitmap;
			if (m_imgNormal != null)
				m_imgNormal.Visible = true;

			// "down", "disable" and "focus" start hidden, so only the normal image shows.
			m_imgFocus = m_children["down"] as Bitmap;
			if (m_imgFocus != null)
				m_imgFocus.Visible = false;

			m_imgFocus = m_children["disable"] as Bitmap;
			if (m_imgFocus != null)
				m_imgFocus.Visible = false;

			m_imgFocus = m_children["focus"] as Bitmap;
			if (m_imgFocus != null)
				m_imgFocus.Visible = false;



			base.Loaded ();
		}

		/// <summary>
		/// Hover does nothing here, replacing the base button's enter and leave handling.
		/// </summary>
		protected override void OnMouseEnter(object sender, System.EventArgs e)
		{
			if (HasFocus)
			{
			}
		}

		protected override void OnMouseLeave(object sender, System.EventArgs e)
		{
		}

		public override void OnSelectionKey(object sender, KeyEventArgs e)
		{
			// The selection key acts as a left click and is marked handled.
			System.EventArgs e1 = new System.EventArgs();
			RaiseClickEvent(this, e1);
			e.Handled = true;
		}

		#region Mouse message 

		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			if (!Enabled)
			{
				return;
			}
			if (e.Button == System.Windows.Forms.MouseButtons.Left || e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				this.Capture = true;
				D3DApp.theApp.View.m_nCaptureObject = this;
			}
		}

		protected override void OnMouseMove(object sender, MouseEventArgs e)
		{
			if (!Enabled)
				return;
		}


		public override void ResizeSelf(ResizeEngine scaler)
		{
			m_itemRect = scaler.WindowScaleRect(OriginalRect);
		}

		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			// The view's capture reference is cleared before the Enabled check, so a button
			// disabled while pressed still releases it.
			if (this.Equals(D3DApp.theApp.View.m_nCaptureObject))
			{
				D3DApp.theApp.View.m_nCaptureObject = null;
			}
			if (!Enabled)
			{
				return;
			}

			if (this.Capture && (e.Button == System.Windows.Forms.MouseButtons.Left ||e.Button == System.Windows.Forms.MouseButtons.Right))
			{
				this.Capture = false;

				// A click counts only when the pointer is released inside m_itemRect, the scaled
				// rectangle set by ResizeSelf.
				if (m_itemRect.Contains(e.X, e.Y))
				{	// Mouse up on me!
 					System.EventArgs e1 = new System.EventArgs();
					if (e.Button == System.Windows.Forms.MouseButtons.Left)
					{
						RaiseClickEvent(this, e1);
					}
					else if (e.Button == System.Windows.Forms.MouseButtons.Right)
					{
						RaiseRightClickEvent(this, e1);
					}
				}
			}
		}
		#endregion

		public override void SetFocus()
		{
			// Does nothing while disabled; otherwise shows the hand cursor and marks the
			// accessible object focused.
			if (!Enabled)
				return;
			D3DApp.theApp.Cursor = Cursors.Hand;
			
			this.m_accessibleObject.SetState(AccessibleStates.Focused);
			base.SetFocus ();
		}

		public override void KillFocus()
		{
			if (!Enabled)
				return;
			D3DApp.theApp.Cursor = Cursors.Default;
			this.m_accessibleObject.SetState(AccessibleStates.Focusable);
			base.KillFocus ();
		}
		
	}
}
