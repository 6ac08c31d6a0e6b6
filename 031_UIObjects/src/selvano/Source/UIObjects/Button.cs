using System;
using System.Collections;
using System.Text;
using System.Drawing;
using System.Xml;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for Button.
	/// </summary>
	public class Button:UIObject
	{
		// Data members --
		private int _buttonTag = 0;
		/// <summary>
		/// The caption lives in the child registered under "text"; with no such Text child the
		/// getter returns null and the setter does nothing.
		/// </summary>
		virtual public string Name
		{
			get
			{
				Text caption = m_children["text"] as Text;	
				if (caption != null)
					return caption.Name;
				return null;
			}
			set
			{
				Text caption = m_children["text"] as Text;	
				if (caption != null)
					caption.Name = value;
			}
		}

		// Enable/Disable state
		public override bool Enabled
		{
			set
			{
				// Taken before base.Enabled changes, so OnEnableStateChanged fires only on a real
				// transition.
				bool bStateChanged = (Enabled==value)?false:true;
				base.Enabled = value;
				
				if (!Enabled)
				{
					// Enabled is already false here, so KillFocus gets past its guard only because
					// HasFocus is still true.
					if (HasFocus)
					{
						KillFocus();
						OnChildBroadcaseRegainFocus(this, this); // Can't leave hung here since sub-classes may be override the Kill function
					}
					// Focus is dropped first so that "disabled" is the state left showing.
					SetState("disabled");

					// Accessibility
					m_accessibleObject.SetState( System.Windows.Forms.AccessibleStates.Unavailable);						
				}
				else 
				{
					if (!HasFocus)
					{
						SetStateNormal();
						// Accessibility
						m_accessibleObject.SetState( System.Windows.Forms.AccessibleStates.Focusable);
						// Cursor.Position is in screen coordinates; PointToClient brings it into
						// the same client space as m_itemRect. A cursor already over a re-enabled
						// button gets a mouse-enter, so it can take focus without the mouse
						// leaving and coming back.
						System.Drawing.Point cPoint = System.Windows.Forms.Cursor.Position;
						cPoint = D3DApp.theApp.PointToClient(cPoint);
						if (m_itemRect.Contains(cPoint))
						{
							EventArgs e =  new EventArgs();
							RaiseMouseEnterEvent(this, e);
						}
					}
					else
					{
						SetStateFocus();
						// Accessibility
						m_accessibleObject.SetState( System.Windows.Forms.AccessibleStates.Focused);
					}
				}
				
				if (bStateChanged)
					OnEnableStateChanged();
			}			
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="node"></param>
		public Button(UIObject parent, XmlNode node, int iAssembly):base(parent, node, iAssembly)
		{
			m_szStyle = "Buttons";

			RegisterForMouseMessages();
			RegisterForNavigationMessages();

			// Accessibility support
			m_accessibleObject.SetDescription("A Button object");						
			m_accessibleObject.SetRole( System.Windows.Forms.AccessibleRole.PushButton);
			m_accessibleObject.SetState( System.Windows.Forms.AccessibleStates.Focusable);						
			m_accessibleObject.SetDefaultAction("Press");
		}

		protected override void Destroy()
		{
			base.Destroy ();
		}

		public override void Loaded()
		{
			
			XmlNode stringNode;

			//
			// We are getting strings from a resource string table.
			//
			if ((stringNode = ((XmlNode)m_node).Attributes.GetNamedItem("string"))!=null)
				Name = Engine.ResourceManager.theResourceManager.GetString(Assembly, stringNode.Value);
			
			// The "normal" bitmap is made visible before base.Loaded runs; nothing happens if
			// there is no such child.
			Bitmap pNormal = m_children["normal"] as Bitmap;
			if (pNormal != null)
				pNormal.Visible = true;

			base.Loaded();
		}

		#region Event handling

		// Mouse messages
		protected override void OnMouseEnter(object sender, EventArgs e)
		{			
			// If we have already the focus, then there is nothing to do
			if (HasFocus)
				return;

			// Check if any other object in the screen have focus
			// If we are unable to find any focus object, this means that we have some errors
			UIObject objWithFocus = UIParent.FindObjectWithFocus(this);            
			//if our parent has captured, don't let us get the focus
			if (objWithFocus != null && objWithFocus.Capture)
				return;
            
            if (objWithFocus != null && (object)objWithFocus != (object)this)
				objWithFocus.KillFocus();

			// Set our focus
			SetFocus();
		}
		protected override void OnMouseLeave(object sender, EventArgs e)
		{
			// We do not need to cancel our focus because another object in the same z-level will get it
			// If it does not exists the highest z-level will get back the focus
			// So, what do we have on this callback? we wait!!
		}
		// Keyboard messages
		public override void OnSelectionKey(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			//Raise the event of the Button
			EventArgs le =  new EventArgs();
			RaiseClickEvent(this, le);
			// Marks the key as consumed so it is not handled again further along.
			e.Handled = true;
		}
		// Mouse messages
		protected override void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// If we are disabled, there are not working
			if (!Enabled)
				return;
			// Left and right presses both capture and show "down"; OnMouseUp decides which event
			// to raise.
			if (e.Button == System.Windows.Forms.MouseButtons.Left)    // Left button down
			{
				// Capture the mouse, confine it inside the window, and hide the movement
				Capture = true;
				// The view records this button as capture owner; OnMouseUp clears it only while it
				// still points here.
				D3DApp.theApp.View.m_nCaptureObject = this;

				// Change the button state
				SetState("down");
			}
            else if(e.Button == System.Windows.Forms.MouseButtons.Right) // right button down
            {
                // Capture the mouse, confine it inside the window, and hide the movements
                Capture = true;
				D3DApp.theApp.View.m_nCaptureObject = this;

                // Change the btn state. 
                SetState("down");
            }
        }
		protected override void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// If we are not enable, nothing to do
			if (!Enabled)
				return;

			// If we do not have the mouse captured then nothing to do
			if (Capture)
			{
			    // While captured, dragging out of the rectangle shows "focus" and dragging back
			    // shows "down", matching whether a release would click.
			    if (e.Button == System.Windows.Forms.MouseButtons.Left || e.Button == System.Windows.Forms.MouseButtons.Right)   // Left or right button down
			    {
				    // Check if the cursor is inside the button rectangle
				    if (m_itemRect.Contains(e.X,e.Y))
					    SetState("down");
				    else
					    SetState("focus");
			    }
            }
		}
		protected override void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Cleared before the Enabled check, so a button disabled while held does not stay the
			// view's capture object.
			if (Object.Equals(D3DApp.theApp.View.m_nCaptureObject, this))
				D3DApp.theApp.View.m_nCaptureObject = null;
			
			// If we are disabled, there are not working
			if (!Enabled)
				return;

			// Only a press that began on this button (Capture set in OnMouseDown) can produce a
			// click.
			if (Capture && (e.Button == System.Windows.Forms.MouseButtons.Left || e.Button == System.Windows.Forms.MouseButtons.Right))
			{
				// Release the mouse
				Capture = false;

				// Check if the cursor is inside the button rectangle
				// If is inside, then we need to do something because it is a button
				if (m_itemRect.Contains(e.X,e.Y))
				{
					// Raise the event of the Button
					EventArgs e1 =  new EventArgs();
					if (e.Button == System.Windows.Forms.MouseButtons.Left)
						RaiseClickEvent(this, e1);
					else if (e.Button == System.Windows.Forms.MouseButtons.Right)
						RaiseRightClickEvent(this, e1);

					// If inside, then change to the focus state
					if (Enabled)
						SetState("focus");
				}
			}
		}

		public override void SetFocus()
		{
			// Abort the method if we are not enable
			if (!Enabled)
				return;
			
			// Accessibility support
			m_accessibleObject.SetState( System.Windows.Forms.AccessibleStates.Focused);

			// If we are not focused, do it now
			base.SetFocus ();
		}
		/// <summary>
		/// When disabled, focus is still given up if held, so the Enabled setter can remove it.
		/// Every Bitmap child has its animations reset after the base call.
		/// </summary>
		public override void KillFocus()
		{
			// Abort the method if we are not enable (a button disabled while it has the focus gives it up)
			if (!Enabled && !HasFocus)
				return;
			
			// Accessibility support
			m_accessibleObject.SetState( System.Windows.Forms.AccessibleStates.Focusable);

			base.KillFocus ();
		
			// Reset the animations
			foreach (System.Collections.DictionaryEntry child in m_children)
			{
				Bitmap pBitmap = child.Value as Bitmap;
				if (pBitmap != null)
				{
					pBitmap.ResetAnimations();
				}
			}
		}
		#endregion
		
		/// <summary>
		/// Uses the caption text; null when there is no "text" child.
		/// </summary>
		public override string GetItemSelectString()
		{
			return Name;
		}

		public int Tag
		{
			get
			{
				return _buttonTag;
			}
			set
			{ 
				_buttonTag = value;
			}
		}
	}
}
