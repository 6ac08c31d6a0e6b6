using System;
using System.Xml;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using DirectDraw = Microsoft.DirectX.DirectDraw;
using DirectUI = CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;
using System.Xml.XPath;
namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Container that routes mouse, keyboard and remote input to its focused child and remembers
	/// the previous focus so it can be restored.
	/// </summary>
	public class Pane
		: UIObject,IAutoPlaybackDVD,IControlPaneStateControl
	{
		public enum Mode
		{
			Normal = 0,
			SharedViewport = 1,
			CustomViewport = 2,
		};
		public event System.EventHandler FocusChanged;
		protected UIObject m_focusitem = null;  // Indicate Which Item has focus now
		// when the pane loses focus, the member is used to store the previous focused item
		// if it focuses again, it can restore the focus to the member
		protected UIObject mPrevFocusedItem = null; 
		protected ArrayList m_subPanes = null;
		
		// raises FocusChanged when a new item gets the focus
		protected UIObject m_focusItem
		{
			get
			{
				return m_focusitem;
			}
			set
			{
				// A pane never records itself as its own focus item, so assigning this is ignored.
				// FocusChanged fires only for non-null values, so clearing the focus raises no
				// event.
				if (value != this)
				{
					m_focusitem = value;
					if(m_focusitem !=null && FocusChanged!=null)
					{
						EventArgs ev = new EventArgs();
						FocusChanged(this, ev);
					}
				}
			}
		}
		virtual public bool bBusy { get { return false; } }
		
        /// <summary>
        /// Nesting depth of OnKeyDown, shared by every Pane instance. Zero marks the outermost
        /// call.
        /// </summary>
        private static int sEnterNum = 0;
		///
		/// the functions for accessing background
		/// 
		public virtual DirectUI.DirectUITexture Background
		{
			get 
			{
				if (Children["background"] is Bitmap)
				{
					// get the texture from the resource manager
					Bitmap aBitmap = (Bitmap)(Children["background"]);
					if (aBitmap != null && aBitmap.Texture != null)
					{
						// A texture whose D3D texture is missing or disposed is disposed and
						// reloaded from the resource manager by image name, so callers don't
						// receive the dead one.
						if( aBitmap.Texture.D3D_Texture == null|| aBitmap.Texture.D3D_Texture.Disposed)
						{
							aBitmap.Texture.Dispose();
							aBitmap.Texture = ResourceManager.theResourceManager.GetTexture(Assembly,aBitmap.ImageName);
						}
						return aBitmap.Texture;
					}
				}
				return null;
			}
		}
		/// <summary>
		/// the function for accessing background name
		/// </summary>
		public virtual string BackgroundName
		{
			get 
			{
				if (Children["background"] is Bitmap)
				{
					
					Bitmap aBitmap = (Bitmap)(Children["background"]);
					if (aBitmap != null)
						return aBitmap.ImageName;
				}
				return null;
			}
		}
		///
		/// the functions for accessing animatedImage
		/// 
		public virtual DirectUI.DirectUITexture AnimatedImage
		{
			get
			{
				if (Children["animatedimage"] is Bitmap)
				{
					// get the texture from the resource manager
					Bitmap aBitmap = (Bitmap)(Children["animatedimage"]);
					if (aBitmap != null && aBitmap.Texture != null)
					{
						// Same reload rule as Background.
						if( aBitmap.Texture.D3D_Texture == null|| aBitmap.Texture.D3D_Texture.Disposed)
						{
							aBitmap.Texture.Dispose();
							aBitmap.Texture = ResourceManager.theResourceManager.GetTexture(Assembly,aBitmap.ImageName);
						}
						return aBitmap.Texture;
					}
				}
				return null;
			}
		}
		/// <summary>
		/// the function for accessing animated image name
		/// </summary>
		public virtual string AnimatedImageName
		{
			get 
			{
				if (Children["animatedimage"] is Bitmap)
				{
					Bitmap aBitmap = (Bitmap)(Children["animatedimage"]);
					if (aBitmap != null)
						return aBitmap.ImageName;
				}
				return null;
			}
		}
		// store the Pane mode:Normal/SharedViewPort/CustomScreenCanvas
		private Mode m_mode = Mode.Normal;

		private bool m_bCanFollow = false;

		public UIObject PrevFocusedItem
		{
			get
			{
				return mPrevFocusedItem;
			}
			set
			{
				mPrevFocusedItem = value;
			}
		}

		protected UIObject mPrevMouseHitItem = null;

		protected bool mRefreshFocusNextMouseEnter = false;

		// Operations
		public Pane(UIObject parent,XmlNode node, int iAssembly)
			: base(parent, node, iAssembly)
		{
			// To let the AccessibleObject of Pane to handle the Mouse Messages
			// Pane is a base type of all type of "Pane"
			RegisterForMouseMessages();
			// To let the AccessibleObject of Pane to handle the KeyBoard Messages
			RegisterForNavigationMessages();
			RegisterForKeyboardMessages();

			this.m_accessibleObject.SetDescription("A Pane object");
			this.m_accessibleObject.SetRole(AccessibleRole.Pane);
			this.m_accessibleObject.SetState(AccessibleStates.ReadOnly);
			// Creating any pane clears the shared tooltip rectangle.
			D3DApp.theApp.TooltipRect=new Rectangle(0,0,0,0);			
		}
		public void SetBackgroundShade(int nShade)
		{
			D3DApp.theApp.View.SetShade("background",nShade);
		}
		// Called when the pao begin to active
		public virtual void OnActivate()
		{
			// Without a focused item, focus goes to the first focusable child. Otherwise SetFocus
			// reapplies focus to the stored item.
			if (m_focusitem == null)
			{
				UIObject focusChild = FindFirstFocusChildObject();
				if (focusChild != null)
					(focusChild).SetFocus();
			}
			else
			{
				(this).SetFocus();
			}
		}
		// Get/Set the CanFollow 
		public bool CanFollow
		{
			get
			{
				return m_bCanFollow;
			}
			set
			{
				m_bCanFollow = value;
			}
		}
		// Get/Set the Mode 
		public Mode CurrentMode
		{
			get
			{
				return m_mode;
			}
			set
			{
				m_mode = value;
			}
		}

		// Get/Set The Focus State of the pane
		public UIObject FocusItem
		{
			get
			{
				return m_focusItem;
			}
			set
			{
				// The old item loses focus only if it still holds it. The new value goes through
				// m_focusItem, which may raise FocusChanged.
				if (m_focusItem != value)
				{
					if (m_focusItem != null)
					{
						if (m_focusItem.HasFocus)
						{
							(m_focusItem).KillFocus();
						}
					}
					m_focusItem = value;
				}
			}
		}
		// Get/Set SubPanes
		public ArrayList SubPanes
		{
			get
			{
				return m_subPanes;
			}
		}
		/// <summary>
		/// Destroy the the pane
		/// </summary>
		protected override void Destroy()
		{
			m_focusItem = null;
			base.Destroy();
		}

		virtual public void HidePane()
		{
			Visible = false;
		}
		virtual public void ShowPane()
		{
			Visible = true;
		}
		
		// Add a subPane into current pane's SubPanes
		public void AddSubPane(Pane subPane)
		{
			// The list is created on first use, so SubPanes is null until then. A null subPane
			// still creates the list but is not added.
			if (m_subPanes == null)
			{
				m_subPanes = new ArrayList();
			}
			if (subPane != null)
			{
				m_subPanes.Add(subPane);
			}
		}

		// Called when the pane ID live after the resource file loaded
		public override void Loaded()
		{
			// we don't hide the pane nor setup the clip area
			// as we allow 2 modes of operation:
			// a)screen canvas; b)shared viewport
			base.Loaded();
		}

		// Create Sub Pane
		public Pane CreateSubPane(int iAssembly, string xmlFileName)
		{
			Pane subPane = null;

			subPane = ResourceManager.theResourceManager[iAssembly].CreateSingleObjectFromFile(this,xmlFileName) as Pane;

			if (subPane != null)
			{
				// The ID is the child count before adding, e.g. with 3 children the sub-pane
				// becomes "3".
				int tt = m_children.Count;
				subPane.ID = tt.ToString();
				subPane.KeepFocusOnNavAway = false;
				
				m_children.Add(subPane.ID,subPane);
                AddSubPane(subPane);

				return subPane;
			}
			else
			{
				return null;
			}
		}

		public virtual void SetFocusToFirstObject()
		{
			UIObject focusChild = FindFirstFocusChildObject();
			if (focusChild != null)
				(focusChild).SetFocus();
		}

		// Hook the Mouse message
		// If Mouse Move to the Item, then the Item recevies Enter/Leave Event
		protected override void OnMouseMove(Object sender, MouseEventArgs e)
		{
			// Do capture processing here
			if (D3DApp.theApp.View.m_nCaptureObject != null)
			{
				// While an object holds capture, every move goes to it and hit testing is skipped.
				RaiseMouseMoveEvent(D3DApp.theApp.View.m_nCaptureObject,e);
				return;
			}

			UIObject hitItem = (UIObject)FindObjectHit(new Point(e.X, e.Y));

			// If it is null, it mean there is no Item was hit, this happen when move to 
			// item of pane that is not Item or SetTransitionCallBack(this Item-Change to non-
			// transition.
			// or if the the item is the pane, which mean mouse is on pane and has not moved to 
			// sub object yet,corresponding to IE status bar, on pane will display nothing
			if (hitItem == null || hitItem == this)
			{
				// Over empty space or the pane itself, a pressed item drops back to "normal".
				// mPrevMouseHitItem is kept, so no leave event is raised here.
				if (this.mPrevMouseHitItem != null)
				{
					if (mPrevMouseHitItem.m_szState == "down")
					{
						mPrevMouseHitItem.SetState("normal");
					}
				}
				return;
			}
			
			// One-shot flag. On the first move over a child it reapplies focus, but only if the
			// pane already has focus.
			if (RefreshFocusNextMouseEnter && hitItem != null)
			{
				if (HasFocus)
				{
					this.SetFocus();
				}
				RefreshFocusNextMouseEnter = false; 
			}

			// Check if Mouse has moved on or off the Item
			if (hitItem != mPrevMouseHitItem)
			{
				if (mPrevMouseHitItem != null)
				{
					RaiseMouseLeaveEvent(mPrevMouseHitItem,e);
				}
				mPrevMouseHitItem = hitItem;
			}
			
			// Raise Mouse Event
			if (!hitItem.Capture && hitItem.Enabled)
			{
				RaiseMouseEnterEvent(hitItem,e);
			}
			if (m_focusItem != null)
			{
				// If this item has mouse capture, or it is NOT a subcanvas(this)
				// we should handle it
				if (m_focusItem.Capture || m_focusItem != this)
				{
					RaiseMouseMoveEvent(m_focusItem,e);
				}
			}
		}
		protected override void OnMouseDown(System.Object sender, MouseEventArgs e)
		{
			UIObject hitItem = (UIObject)FindObjectHit(new Point(e.X, e.Y));
			if (hitItem == null)
			{
				return;
			}
			if (hitItem != this)
			{
				RaiseMouseDownEvent(hitItem, e);
			}

			// move the focus to the item that was hit, as a button takes it on mouse enter (one that can't take it: none)
			UIObject focusedItem = FindObjectWithFocus(hitItem);
			if (focusedItem != hitItem && hitItem != this && hitItem.CanReceiveFocus())
			{
				if (focusedItem != null)
					focusedItem.KillFocus();
				hitItem.SetFocus();
			}
			// Only fills an empty focus slot. When hitItem is the pane itself, the m_focusItem
			// setter ignores it.
			if (m_focusItem == null && hitItem != m_focusItem)
			{
				m_focusItem = hitItem;
			}
			if (IsSortAction())
			{
				SortAction();
			}
			base.OnMouseDown(sender, e);
		}
		protected override void OnMouseUp(System.Object sender, MouseEventArgs e)
		{
			bool bCaptured = false;
			// Do capture processing here
			if (D3DApp.theApp.View.m_nCaptureObject != null)
			{
				RaiseMouseUpEvent(D3DApp.theApp.View.m_nCaptureObject, e);
				D3DApp.theApp.View.m_nCaptureObject = null;
				return;
			}

			UIObject upItem = null;
			// With no focus item, mouse up is not dispatched at all.
			if (m_focusItem == null)
			{
				return;
			}
			if (m_focusItem.Capture)
			{
				upItem = m_focusItem;
				bCaptured = true;
			}
			else
			{
				upItem = FindObjectHit(new Point(e.X, e.Y));
			}
			if (upItem != null && upItem != this)
			{
				RaiseMouseUpEvent(upItem, e);
			}
			// A captured button may be released over another item. That item gets an enter event
			// so its hover state updates.
			if (bCaptured)
			{
				// the mouse may have been released over another item
				UIObject hitItem = FindObjectHit(new Point(e.X, e.Y));
				if (hitItem != null && hitItem != upItem)
				{
					RaiseMouseEnterEvent(hitItem, e);
				}
			}
		}
		protected override void OnMouseWheel(System.Object sender, MouseEventArgs e)
		{
			UIObject hitItem = null;
			// The wheel goes to the item under the pointer, but only when a focus item exists and
			// doesn't hold capture.
			if (m_focusItem == null)
			{
				return;
			}
			if (m_focusItem.Capture)
			{
				return;
			}
			hitItem = FindObjectHit(new Point(e.X, e.Y));
			if (hitItem != null && hitItem != this)
			{
				RaiseMouseWheelEvent(hitItem, e);
			}
		}
		public bool RefreshFocusNextMouseEnter
		{
			get
			{
				return mRefreshFocusNextMouseEnter;
			}
			set
			{
				mRefreshFocusNextMouseEnter = value;
			}
		}
		protected override void OnMouseEnter(System.Object sender, EventArgs e)
		{
		}
		protected override void OnMouseLeave(System.Object sender, EventArgs e)
		{
			if (mPrevMouseHitItem != null && mPrevMouseHitItem.m_szState == "down")
			{
				mPrevMouseHitItem.SetState("normal");
			}
		}

		// Keyboard messages are passed on to the focused item
		public override void OnSelectionKey(System.Object sender, KeyEventArgs e)
		{
			if (m_focusItem == null || m_focusItem == this)
			{
				return;
			}
			m_focusItem.RaiseSelectionKeyEvent(m_focusItem, e);
		}
		public override void OnUpArrow(System.Object sender, KeyEventArgs e)
		{
			if (m_focusItem == null || m_focusItem == this || !m_focusItem.Enabled || !m_focusItem.Visible)
			{
				UIObject focusChild = FindFirstFocusChildObject();
				if (focusChild != null)
					focusChild.SetFocus();
				return;
			}
			m_focusItem.RaiseUpArrowEvent(m_focusItem, e);
			// Only the up arrow marks the key handled here. The other arrows leave e.Handled to
			// the focused item.
			e.Handled = true;
		}
		public override void OnDownArrow(System.Object sender, KeyEventArgs e)
		{
			if (m_focusItem == null || m_focusItem == this || !m_focusItem.Enabled || !m_focusItem.Visible)
			{
				UIObject focusChild = FindFirstFocusChildObject();
				if (focusChild != null)
					focusChild.SetFocus();
				return;
			}
			m_focusItem.RaiseDownArrowEvent(m_focusItem, e);
		}
		public override void OnLeftArrow(System.Object sender, KeyEventArgs e)
		{
			// Left and right are skipped when an earlier handler already handled the key.
			if (!e.Handled)
			{
				if (m_focusItem == null || m_focusItem == this || !m_focusItem.Enabled || !m_focusItem.Visible)
				{
					UIObject focusChild = FindFirstFocusChildObject();
					if (focusChild != null)
						focusChild.SetFocus();
					return;
				}
				m_focusItem.RaiseLeftArrowEvent(m_focusItem, e);
			}
		}
		public override void OnRightArrow(System.Object sender, KeyEventArgs e)
		{
			if (e.Handled)
			{
				return;
			}
			if (m_focusItem == null || m_focusItem == this || !m_focusItem.Enabled || !m_focusItem.Visible)
			{
				UIObject focusChild = FindFirstFocusChildObject();
				if (focusChild != null)
					focusChild.SetFocus();
				return;
			}
			m_focusItem.RaiseRightArrowEvent(m_focusItem, e);
		}
		public override void OnKeyDown(System.Object sender, KeyEventArgs e)
		{
			// only the outermost pane falls back to its first focusable child
			UIObject firstFocusChild = null;
			// Only the outermost call picks the Tab wrap target. Nested panes reached through
			// m_focusItem.OnKeyDown see a depth above 0. Every return path must decrement
			// sEnterNum so the depth falls back to 0.
			if (sEnterNum == 0)
			{
				firstFocusChild = FindFirstFocusChildObject();
			}
			sEnterNum++;
			if (m_focusItem == null || m_focusItem == this)
			{
				sEnterNum--;
				return;
			}
			if (m_focusItem != null)
			{
				// The focused item sees the key first. If a nested pane handles Tab, e.Handled
				// stops the Tab search here.
				m_focusItem.OnKeyDown(m_focusItem, e);
			}
			if (!e.Handled && e.KeyCode == Keys.Tab)
			{
				// Tab moves to the next focusable child, Shift+Tab to the previous one
				bool bFoundCurrent = false;
				UIObject previousItem = null;
				UIObject nextItem = null;
				UIObject child;
				// Tab takes the first focusable child after the current one, in dictionary order.
				// Shift+Tab takes the last focusable child before it. E.g. with A, B, C focusable
				// and B focused, Tab gives C and Shift+Tab gives A.
				foreach (DictionaryEntry entry in m_children)
				{
					if (nextItem != null)
					{
						break;
					}
					child = entry.Value as UIObject;
					if (bFoundCurrent && child != null && child.CanReceiveFocus())
					{
						nextItem = child;
						break;
					}
					if (child == m_focusItem)
					{
						if (e.Shift)
						{
							nextItem = previousItem;
							break;
						}
						bFoundCurrent = true;
					}
					if (child != null && child.CanReceiveFocus())
					{
						previousItem = child;
					}
				}
				sEnterNum--;
				// When no next item is found, only the outermost pane wraps to its first focusable
				// child. Inner panes leave e.Handled false so the outer pane keeps searching.
				if (sEnterNum == 0 && nextItem == null)
				{
					nextItem = firstFocusChild;
				}
				if (nextItem != null && nextItem != m_focusItem)
				{
					m_focusItem.KillFocus();
					nextItem.SetFocus();
					e.Handled = true;
					return;
				}
			}
			else
			{
				sEnterNum--;
			}
		}
		public override void OnKeyUp(System.Object sender, KeyEventArgs e)
		{
			if (m_focusItem == null || m_focusItem == this)
			{
				return;
			}
			m_focusItem.OnKeyUp(m_focusItem, e);
		}
		public override void OnKeyPress(System.Object sender, KeyPressEventArgs e)
		{
			if (m_focusItem == null || m_focusItem == this)
			{
				return;
			}
			m_focusItem.OnKeyPress(m_focusItem, e);
		}
		protected bool IsSortAction()
		{
			bool bSort = false;
			if (FocusItem != null)
			{
				// The sort action is tied to a focus item with the ID "sort.button".
				bSort = FocusItem.ID == "sort.button";
			}
			return bSort;
		}
		public virtual void SortAction()
		{
			Console.WriteLine("Sort Button is Select");
		}
		public override void OnDoubleClick(System.Object send, EventArgs e)
		{
			// EventArgs carries no point, so the cursor position is read and hit testing goes
			// through nested objects.
			Point pt = D3DApp.theApp.PointToClient(Control.MousePosition);
			UIObject hitItem = DeeplyFindObjectHit(pt);
			if (hitItem == null || hitItem == this)
			{
				// the follow-me pane may lie over this pane
				if (D3DApp.theApp.View.DMXFollowMePane != null && D3DApp.theApp.View.DMXFollowMePane.Visible)
				{
					if (D3DApp.theApp.View.DMXFollowMePane.ItemRect.Contains(pt) && !D3DApp.theApp.View.ShowMessageBoxPane)
					{
						hitItem = D3DApp.theApp.View.DMXFollowMePane;
					}
				}
			}
			if (hitItem == null || hitItem == this)
			{
				return;
			}
			RaiseDoubleClickEvent(hitItem, e);
		}
		public virtual bool Previous()
		{
			return true;
		}
		public virtual bool PreviousPane()
		{
			return true;
		}
		public virtual int GetTypeIndex()
		{
			return -1;
		}
		public override void SetFocus()
		{
			m_bFocus = true;
			if (m_focusItem != null)
			{
				m_focusItem.SetFocus();
				return;
			}
			SetFocusToFirstObject();
		}
		public override void KillFocus()
		{
			m_bFocus = false;
			// The focus item is saved before it is cleared. The FocusItem setter calls KillFocus
			// on the child.
			mPrevFocusedItem = FocusItem;
			FocusItem = null;
		}
		public override void OnChannelUp(System.Object send, EventArgs e)
		{
			if (m_focusItem == null || m_focusItem == this)
			{
				return;
			}
			m_focusItem.OnChannelUp(m_focusItem, e);
		}
		public override void OnChannelDown(System.Object send, EventArgs e)
		{
			if (m_focusItem == null || m_focusItem == this)
			{
				return;
			}
			m_focusItem.OnChannelDown(m_focusItem, e);
		}
		// A pane can receive focus when it is visible and one of its children can
		public override bool CanReceiveFocus()
		{
			if (!Visible)
			{
				return false;
			}
			// A visible pane with no focusable child cannot receive focus.
			bool bCanReceive = false;
			UIObject child;
			foreach (DictionaryEntry entry in Children)
			{
				child = entry.Value as UIObject;
				if (child != null && child.CanReceiveFocus())
				{
					bCanReceive = true;
					break;
				}
			}
			return bCanReceive;
		}
		public override void OnChildNotifyLostFocus(UIObject child, UIObject initiator)
		{
			// Passing this pane as the child makes the parent record this pane, not the nested
			// item, as its focus.
			SetStateNormal();
			base.OnChildNotifyLostFocus(this, initiator);
		}
		public override void OnChildNotifyGainFocus(UIObject child, UIObject initiator)
		{
			// FocusItem is set before the notification goes up, so the chain is consistent when
			// ancestors react.
			SetStateFocus();
			FocusItem = child;
			base.OnChildNotifyGainFocus(this, initiator);
		}
		public virtual void UpdateTime()
		{
		}
		public virtual void Enlarge(Rectangle rect)
		{
		}
		public virtual void Shrink(Rectangle rect)
		{
		}
		public override void OnChildBroadcaseRegainFocus(UIObject child, UIObject initiator)
		{
			UIObject newFocusItem = null;
			UIObject item;
			// The first focusable child other than the one giving up focus takes it. If there is
			// none, the request passes to the parent.
			foreach (DictionaryEntry entry in m_children)
			{
				item = entry.Value as UIObject;
				if (item != null && item.CanReceiveFocus() && item != child)
				{
					newFocusItem = item;
					break;
				}
			}
			if (newFocusItem != null)
			{
				newFocusItem.SetFocus();
				return;
			}
			base.OnChildBroadcaseRegainFocus(this, initiator);
		}
		public virtual void RecovertheResource()
		{
		}
		public override void ResizeSelf(ResizeEngine scaler)
		{
			base.ResizeSelf(scaler);
		}
		public override void ProcessInitData()
		{
			base.ProcessInitData();
		}
		public virtual void AutoPlaybackDVD(string path)
		{
			// Produces "Play <path>" with the path unquoted.
			string command = string.Format("Play {0}", path);
			D3DApp.theApp.View.LaunchDVD(command);
		}
		public virtual void AutoPlaybackDVD(string path, PlayType playtype)
		{
			AutoPlaybackDVD(path);
		}
		public virtual ButtonState GetControlPanePlayButtonState()
		{
			return ButtonState.Disable;
		}
		public virtual void OnSetting()
		{
		}
	}
}
