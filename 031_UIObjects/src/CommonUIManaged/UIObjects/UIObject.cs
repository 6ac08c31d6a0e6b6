/*
 * Builds an element tree from skin layout XML and routes input through it. The constructor turns
 * placement attributes into an art-space rectangle relative to the parent or a named sibling.
 * CreateChildren then builds the style node's children and the own node's children through the
 * skin's ObjectFactory, and Loaded shows the first state's child. ResizeRelative maps art
 * rectangles to window rectangles through ResizeEngine, skipping hidden subtrees until they are
 * shown again. Input arrives through the Raise methods, most of them gated by a flag that a
 * Register call sets; arrow keys move focus through the parents' MoveFocus, and focus gains pass
 * up the parent chain. Children are kept by id in an ordered ListDictionary, whose order is the
 * drawing order and, reversed, the hit-test order.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using Microsoft.DirectX.Direct3D;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Base of every element of a skin layout. The element's node gives its id, its place
	/// (offsetLeft/offsetTop from the parent, width/height, offsetRight/offsetBottom, fillWidth/fillHeight,
	/// XSibling/YSibling, keepAspectRatio, clientOffsetX/clientOffsetY), its style and first state,
	/// and its children (child elements of the style node Controls/&lt;style&gt; and of its own node).
	/// </summary>
	public class UIObject : IDisposable
	{
		public delegate void SelectStateChangeHandler(UIObject sender, bool bSelected);

		#region Fields
		public UIObject m_parent;
		public XmlNode m_node;
		public XmlNode m_styleNode;
		public int m_assembly;
		public string m_szID = "";
		public string m_szStyle = "";
		public string m_szState = "normal";
		public string m_XSibling = "";
		public string m_YSibling = "";
		/// <summary>
		/// Keyed by id, in insertion order. The create paths remove an existing key before adding,
		/// so a second child with the same id replaces the first and moves to the end.
		/// </summary>
		public ListDictionary m_children = new ListDictionary();

		/// <summary>
		/// Art coordinates, absolute (the parent's offset included); ResizeSelf derives m_itemRect
		/// (window coordinates) and m_clientRect (m_itemRect shrunk by the client offset on each
		/// side) from it.
		/// </summary>
		public Rectangle m_originalRect;
		public Rectangle m_itemRect;
		public Rectangle m_clientRect;
		public Size m_clientOffset;
		public int m_offsetLeft;
		public int m_offsetTop;
		public int m_offsetRight;
		public int m_offsetBottom;
		public bool m_bFillWidth;
		public bool m_bFillHeight;
		public bool m_keepAspectRatio;
		/// <summary>
		/// Width over height of m_originalRect, used by keepAspectRatio; stays 1 when the height is
		/// 0.
		/// </summary>
		public float m_ratio = 1.0f;

		public bool m_visible = true;
		public bool m_enabled = true;
		public bool m_bFocus;
		public bool m_bSelected;
		public bool m_bCapture;
		/// <summary>
		/// Set when a resize reached this object while it was hidden; the Visible setter redoes the
		/// resize when the object is shown.
		/// </summary>
		public bool mResizeSkipped;
		public bool m_bAlwaysStretch;
		public bool m_bKeepFocusOnNavAway;
		public bool m_bDisposed;

		/// <summary>
		/// All four are off until the matching Register call, and there is no way here to turn them
		/// off again. The navigation flag also decides CanReceiveFocus.
		/// </summary>
		private bool m_bMouseMessages;
		private bool m_bKeyboardMessages;
		private bool m_bNavigationMessages;
		private bool m_bRemoteButtons;

		public UIAccessibleObject m_accessibleObject;
		private NeighborInfo m_neighbors;
		private string m_xmlFileName;
		#endregion

		public const int SW_HIDE = 0;
		public const int SW_SHOW = 5;
		public const int WM_KEYDOWN = 0x0100;
		public const int VKEY_RETURN = 0x0D;
		public const int VKEY_SPACE = 0x20;
		public const int VKEY_LEFT = 0x25;
		public const int VKEY_UP = 0x26;
		public const int VKEY_RIGHT = 0x27;
		public const int VKEY_DOWN = 0x28;

		#region Events
		public event EventHandler Click;
		public event EventHandler RightClick;
		public event EventHandler DoubleClick;
		public event EventHandler FocusSet;
		public event EventHandler FocusKill;
		public event EventHandler MouseEnter;
		public event EventHandler MouseLeave;
		public event EventHandler MouseHover;
		/// <summary>
		/// Backed by a field so that adding a handler also registers for mouse messages; removing a
		/// handler does not unregister.
		/// </summary>
		private MouseEventHandler m_mouseDown;
		/// <summary>An object whose MouseDown a caller hooks (a picture) takes mouse messages.</summary>
		public event MouseEventHandler MouseDown { add { m_mouseDown += value; RegisterForMouseMessages(); } remove { m_mouseDown -= value; } }
		public event MouseEventHandler MouseUp;
		public event MouseEventHandler MouseMove;
		public event MouseEventHandler MouseWheel;
		public event KeyEventHandler KeyDown;
		public event KeyEventHandler KeyUp;
		public event KeyPressEventHandler KeyPress;
		public event KeyEventHandler SelectionKey;
		public event SelectStateChangeHandler OnSelectStateChanged;
		#endregion

		#region Construction
		public UIObject(UIObject parent, XmlNode node, int iAssembly)
		{
			m_parent = parent;
			m_node = node;
			m_assembly = iAssembly;
			m_accessibleObject = new UIAccessibleObject(this);
			// Without node attributes, the place stays empty, the id is an empty string and the
			// state is "normal".
			if (node == null || node.Attributes == null)
				return;

			m_szID = Attr("id", "");
			m_szStyle = Attr("style", "");
			m_szState = Attr("state", "normal");
			m_XSibling = Attr("XSibling", "");
			m_YSibling = Attr("YSibling", "");
			m_offsetLeft = IntAttr("offsetLeft");
			m_offsetTop = IntAttr("offsetTop");
			m_offsetRight = IntAttr("offsetRight");
			m_offsetBottom = IntAttr("offsetBottom");
			m_bFillWidth = BoolAttr("fillWidth", false);
			m_bFillHeight = BoolAttr("fillHeight", false);
			m_keepAspectRatio = BoolAttr("keepAspectRatio", false);
			m_visible = BoolAttr("visible", true);
			m_enabled = BoolAttr("enabled", true);
			m_clientOffset = new Size(IntAttr("clientOffsetX"), IntAttr("clientOffsetY"));

			// place in art coordinates: offsets from the parent (or from a sibling), filling up to the parent's far side
			Rectangle parentRect = parent != null ? parent.m_originalRect : Rectangle.Empty;
			// Example: parent at (100,50,400,300), offsetLeft 10, offsetTop 20, width 80, no
			// height, offsetBottom 30. The rect starts at (110,70,80,0), and the fill rule below
			// makes the height 350 - 30 - 70 = 250.
			Rectangle rect = new Rectangle(parentRect.X + m_offsetLeft, parentRect.Y + m_offsetTop, IntAttr("width"), IntAttr("height"));
			if (parent != null && m_XSibling != "")
			{
				// The sibling must already be among the parent's children, which means it came
				// earlier in the same layout; otherwise the offset stays relative to the parent.
				UIObject brother = parent.m_children[m_XSibling] as UIObject;
				if (brother != null)
					rect.X = brother.m_originalRect.Right + m_offsetLeft;
			}
			if (parent != null && m_YSibling != "")
			{
				UIObject brother = parent.m_children[m_YSibling] as UIObject;
				if (brother != null)
					rect.Y = brother.m_originalRect.Bottom + m_offsetTop;
			}
			// Filling always measures to the parent's far side, even when the left edge came from
			// a sibling. Without fillWidth, it applies only when no width was given and
			// offsetRight is non-zero.
			if (m_bFillWidth || (rect.Width == 0 && m_offsetRight != 0))
				rect.Width = parentRect.Right - m_offsetRight - rect.X;
			if (m_bFillHeight || (rect.Height == 0 && m_offsetBottom != 0))
				rect.Height = parentRect.Bottom - m_offsetBottom - rect.Y;
			m_originalRect = rect;
			if (rect.Height > 0)
				m_ratio = (float)rect.Width / rect.Height;
			m_itemRect = rect;
			m_clientRect = rect;
			// Inflate with negative sizes shrinks both sides: a width of 80 with clientOffsetX 5
			// leaves a client width of 70.
			m_clientRect.Inflate(-m_clientOffset.Width, -m_clientOffset.Height);
		}

		private string Attr(string name, string def)
		{
			XmlNode a = m_node.Attributes.GetNamedItem(name);
			return a != null ? a.Value : def;
		}

		private int IntAttr(string name)
		{
			XmlNode a = m_node.Attributes.GetNamedItem(name);
			// XmlConvert throws a FormatException on a malformed number; BoolAttr likewise accepts
			// only "true", "false", "1" or "0".
			return a != null ? XmlConvert.ToInt32(a.Value) : 0;
		}

		private bool BoolAttr(string name, bool def)
		{
			XmlNode a = m_node.Attributes.GetNamedItem(name);
			return a != null ? XmlConvert.ToBoolean(a.Value) : def;
		}

		/// <summary>Creates the children of the style node Controls/&lt;style&gt;, then those of the own node.</summary>
		public virtual void CreateChildren()
		{
			if (m_node != null && m_node.Attributes != null && m_node.Attributes.GetNamedItem("style") != null)
				m_szStyle = m_node.Attributes.GetNamedItem("style").Value;
			if (m_szStyle != null && m_szStyle != "")
			{
				// Style children are created before the own node's children, so own children come
				// later in order, are drawn above, and replace a style child with the same id.
				m_styleNode = ResourceManager.theResourceManager[Assembly].Style[m_szStyle];
				if (m_styleNode != null)
					DoChildrenCreate(m_styleNode.ChildNodes);
			}
			if (m_node != null)
				DoChildrenCreate(m_node.ChildNodes);
		}

		protected virtual void DoChildrenCreate(XmlNodeList childNodes)
		{
			if (childNodes == null)
				return;
			if (m_children == null)
				m_children = new ListDictionary();
			foreach (XmlNode childNode in childNodes)
			{
				if (childNode.NodeType != XmlNodeType.Element)
					continue;
				XmlNode pc = childNode.Attributes.GetNamedItem("precreate");
				// An element with precreate="false" is skipped here; CreateChild builds it later
				// by its id.
				if (pc != null && !XmlConvert.ToBoolean(pc.Value))
					continue;
				UIObject newObj = ResourceManager.theResourceManager[Assembly].ObjectFactory(this, childNode);
				if (newObj != null)
				{
					// The child's own children already exist at this point, because the factory's
					// Create called CreateChildren. The child is not resized here: the caller of
					// CreateSingleObjectFromFile or CreateChild does that.
					newObj.Loaded();
					if (m_children.Contains(newObj.ID))
						m_children.Remove(newObj.ID);
					m_children.Add(newObj.ID, newObj);
				}
			}
		}

		/// <summary>Creates the child the node of this id (one not pre-created) describes.</summary>
		public UIObject CreateChild(string szID)
		{
			// Searches only this object's own node, not the style node, and builds the first
			// element with that id. Unlike DoChildrenCreate, it sizes the new child at once.
			foreach (XmlNode childNode in m_node.ChildNodes)
			{
				if (childNode.NodeType != XmlNodeType.Element)
					continue;
				XmlNode id = childNode.Attributes.GetNamedItem("id");
				if (id == null || id.Value != szID)
					continue;
				UIObject newObj = ResourceManager.theResourceManager[Assembly].ObjectFactory(this, childNode);
				if (newObj != null)
				{
					newObj.Loaded();
					if (m_children.Contains(szID))
						m_children.Remove(szID);
					m_children.Add(szID, newObj);
					if (ResourceManager.theResourceManager.ResizeEngine != null)
						newObj.ResizeRelative(ResourceManager.theResourceManager.ResizeEngine);
				}
				return newObj;
			}
			return null;
		}

		/// <summary>Called once the object and its children exist: shows its first state.</summary>
		public virtual void Loaded()
		{
			// The "disabled" state is used only when a child of that name exists; otherwise the
			// state from the node applies.
			if (!m_enabled && m_children.Contains("disabled"))
				SetState("disabled");
			else
				SetState(m_szState);
		}

		public virtual void ProcessInitData()
		{
			foreach (UIObject child in ChildList())
				child.ProcessInitData();
		}

		protected virtual void Destroy()
		{
			// The flag makes repeated Dispose calls do nothing; each child is disposed once before
			// the dictionary is emptied.
			if (m_bDisposed)
				return;
			m_bDisposed = true;
			foreach (UIObject child in ChildList())
				child.Dispose();
			m_children.Clear();
		}

		public void Dispose()
		{
			Destroy();
			GC.SuppressFinalize(this);
		}

		public void RemoveChild(UIObject child)
		{
			if (child == null)
				return;
			// Returns right after Remove, because a ListDictionary enumerator cannot continue
			// after its collection changes.
			foreach (DictionaryEntry entry in m_children)
			{
				if (entry.Value == child)
				{
					m_children.Remove(entry.Key);
					return;
				}
			}
		}

		protected ArrayList ChildList()
		{
			// A snapshot of the children, so loops over it keep working if a handler adds or
			// removes children meanwhile.
			return new ArrayList(m_children.Values);
		}
		#endregion

		#region Properties
		public string ID { get { return m_szID; } set { m_szID = value; } }
		public int Assembly { get { return m_assembly; } set { m_assembly = value; } }
		public UIObject UIParent { get { return m_parent; } }
		public UIObject Parent { get { return m_parent; } }
		public ListDictionary Children { get { return m_children; } }
		public int ChildrenCount { get { return m_children.Count; } }
		public UIObject this[string szID] { get { return m_children[szID] as UIObject; } set { m_children[szID] = value; } }
		public XmlNode Node { get { return m_node; } }
		public string XMLFileName { get { return m_xmlFileName; } set { m_xmlFileName = value; } }

		public virtual Rectangle OriginalRect
		{
			get { return m_originalRect; }
			// Example: moving X from 100 to 120 gives dx = 20. Each child moves by 20 through this
			// same setter, so the whole subtree shifts and each object is rescaled; a change of
			// size alone leaves the children in place.
			set
			{
				// the children keep their places within the object: they move with it
				int dx = value.X - m_originalRect.X, dy = value.Y - m_originalRect.Y;
				m_originalRect = value;
				if (dx != 0 || dy != 0)
					foreach (UIObject child in ChildList())
						child.OriginalRect = new Rectangle(child.m_originalRect.X + dx, child.m_originalRect.Y + dy, child.m_originalRect.Width, child.m_originalRect.Height);
				if (m_originalRect.Height > 0)
					m_ratio = (float)m_originalRect.Width / m_originalRect.Height;
				if (ResourceManager.theResourceManager != null && ResourceManager.theResourceManager.ResizeEngine != null)
					ResizeSelf(ResourceManager.theResourceManager.ResizeEngine);
			}
		}
		public Rectangle ItemRect { get { return m_itemRect; } }
		public Rectangle CurrentRect { get { return m_itemRect; } }
		public Rectangle ClientRect { get { return m_clientRect; } }
		public int Height { get { return m_itemRect.Height; } }
		public int OffsetLeft { get { return m_offsetLeft; } }
		public int OffsetTop { get { return m_offsetTop; } }
		public int OffsetRight { get { return m_offsetRight; } }
		public int OffsetBottom { get { return m_offsetBottom; } }
		public bool bFillWidth { get { return m_bFillWidth; } }
		public bool bFillHeight { get { return m_bFillHeight; } }
		public bool KeepAspectRatio { get { return m_keepAspectRatio; } set { m_keepAspectRatio = value; } }
		public bool AlwaysStretch { get { return m_bAlwaysStretch; } set { m_bAlwaysStretch = value; } }
		public bool KeepFocusOnNavAway { get { return m_bKeepFocusOnNavAway; } set { m_bKeepFocusOnNavAway = value; } }
		public bool HasFocus { get { return m_bFocus; } }
		public bool Capture { get { return m_bCapture; } set { m_bCapture = value; } }
		/// <summary>
		/// The object's position in its parent's child order (-1 if the parent does not hold it, 0
		/// for a root).
		/// </summary>
		public int TabIndex { get { return m_parent != null ? m_parent.IndexOfChild(this) : 0; } }
		public AccessibleObject UIAccessObject { get { return m_accessibleObject; } }
		public bool ExcludeFromAccessibility { get { return m_accessibleObject.Excluded; } set { m_accessibleObject.Excluded = value; } }

		private int IndexOfChild(UIObject child)
		{
			int i = 0;
			foreach (DictionaryEntry entry in m_children)
			{
				if (entry.Value == child)
					return i;
				i++;
			}
			return -1;
		}

		public virtual bool Visible
		{
			get { return m_visible; }
			set
			{
				m_visible = value;
				// Only a hidden object that a resize skipped is resized on being shown, and then
				// its whole subtree is.
				if (value && mResizeSkipped && ResourceManager.theResourceManager != null && ResourceManager.theResourceManager.ResizeEngine != null)
				{
					ResizeRelative(ResourceManager.theResourceManager.ResizeEngine);
					AcquireUIResource();	// as after a window resize: the pictures are drawn at their new places
				}
			}
		}

		public virtual bool Enabled
		{
			get { return m_enabled; }
			set { m_enabled = value; }
		}

		public bool Selected
		{
			get { return m_bSelected; }
			set
			{
				bool changed = m_bSelected != value;
				// The check mark follows the value every time, but the event fires only on an
				// actual change.
				m_bSelected = value;
				UIObject mark = m_children["checked"] as UIObject;	// a check button's mark shows its state
				if (mark != null)
					mark.Visible = value;
				if (changed && OnSelectStateChanged != null)
					OnSelectStateChanged(this, value);
			}
		}

		public virtual ListDictionary VisibleChildren
		{
			get
			{
				// A new dictionary on each call, in child order; changing it does not change
				// m_children.
				ListDictionary visible = new ListDictionary();
				foreach (DictionaryEntry entry in m_children)
				{
					UIObject child = entry.Value as UIObject;
					if (child != null && child.Visible)
						visible.Add(entry.Key, child);
				}
				return visible;
			}
		}

		public virtual bool IsTipSensitive { get { return false; } }
		#endregion

		#region States
		private static readonly string[] s_states = { "normal", "focus", "down", "disabled", "killedfocus", "selected" };

		/// <summary>Shows the child named after the state and hides the children of the other states.</summary>
		public void SetState(string szState)
		{
			m_szState = szState;
			// Without a child named after the state, only m_szState changes and the state children
			// keep their visibility. A state child outside s_states is not made visible: the loop
			// only hides the listed ones.
			if (!m_children.Contains(szState))
				return;
			foreach (string state in s_states)
			{
				UIObject child = m_children[state] as UIObject;
				if (child != null)
					child.Visible = (state == szState);
			}
		}

		public void SetStateNormal() { SetState(Enabled ? "normal" : "disabled"); }
		public void SetStateFocus() { SetState("focus"); }
		public void SetStateKillFocus() { SetState(m_children.Contains("killedfocus") ? "killedfocus" : "normal"); }

		public void SetShade(string szID, int nShade)
		{
			// The child Bitmap control of this id, not a drawing bitmap. Setting the start and end
			// alpha to the same value holds the shade, and the texture is rebuilt only when one is
			// already loaded.
			Bitmap bmp = m_children[szID] as Bitmap;
			if (bmp != null)
			{
				bmp.m_alpha = nShade;
				bmp.m_startingAlpha = bmp.m_endingAlpha = nShade;
				if (bmp.Texture != null)
					bmp.AcquireUIResource();
			}
		}

		/// <summary>Gives the child Bitmap of that id a texture made elsewhere (it then keeps it when the device comes back).</summary>
		public void SetTextureOfBitmap(string szID, DirectUITexture texture, string szFileName, int iAssembly, bool bChanged)
		{
			Bitmap bmp = m_children[szID] as Bitmap;
			if (bmp == null || texture == null)
				return;
			// The texture gets the file name before it is attached, and the bitmap is moved to the
			// given assembly's skin.
			texture.FileName = szFileName;
			bmp.Texture = texture;
			bmp.Assembly = iAssembly;
			bmp.TextureHasBeenChanged = bChanged;
		}
		#endregion

		#region Size
		public virtual void ResizeRelative(ResizeEngine scaler)
		{
			if (!m_visible)
			{
				// A hidden subtree is not walked at all; Visible = true later catches up.
				mResizeSkipped = true;
				return;
			}
			mResizeSkipped = false;
			ResizeSelf(scaler);
			foreach (UIObject child in ChildList())
				child.ResizeRelative(scaler);
		}

		public virtual void ResizeSelf(ResizeEngine scaler)
		{
			m_itemRect = scaler.WindowScaleRect(m_originalRect);
			if (m_keepAspectRatio)
				m_itemRect.Width = (int)(m_itemRect.Height * m_ratio);
			m_clientRect = m_itemRect;
			m_clientRect.Inflate(-(int)(m_clientOffset.Width * scaler.WindowScalingFactorX), -(int)(m_clientOffset.Height * scaler.WindowScalingFactorY));
		}
		#endregion

		#region Rendering
		public virtual void RenderBackground(Device device)
		{
		}

		public virtual void RenderClient(Device device)
		{
		}

		/// <summary>Draws the visible children, first to last (the last lies on top).</summary>
		public virtual void RenderChildren(Device device)
		{
			foreach (UIObject child in ChildList())
			{
				// Each child draws its background, then its client, then its own children, so
				// deeper objects lie above their parents. The special panes are left for the view
				// to draw.
				if (!child.Visible || IsChildSpecial(child))
					continue;
				child.RenderBackground(device);
				child.RenderClient(device);
				child.RenderChildren(device);
			}
		}

		/// <summary>Children the view draws itself (message box, follow-me and video panes).</summary>
		protected bool IsChildSpecial(UIObject child)
		{
			View view = D3DApp.theApp != null ? D3DApp.theApp.View : null;
			if (view == null || child == null)
				return false;
			return child == view.MessageBoxPane || child == view.DMXFollowMePane || child == view.DMXVideoPane;
		}
		#endregion

		#region Device resources
		public virtual void AcquireUIResource()
		{
			// The base only recurses; controls that hold textures override it to load them.
			foreach (UIObject child in ChildList())
				child.AcquireUIResource();
		}

		protected virtual void ReleaseUIResource()
		{
		}

		public virtual void ReleaseAllResource()
		{
			ReleaseUIResource();
			foreach (UIObject child in ChildList())
				child.ReleaseAllResource();
		}

		public virtual void RecoverResource()
		{
			AcquireUIResource();
		}

		public virtual void RecoverChildRes(UIObject child)
		{
		}

		/// <summary>Lists that make their buttons' pictures reload a button's picture after the device was lost.</summary>
		public virtual void GetBtnResource(ThumbButton button)
		{
		}

		public virtual void AttemptRecovery()
		{
			// Releases the whole subtree (each object before its children), then acquires it
			// again.
			ReleaseAllResource();
			RecoverResource();
		}
		#endregion

		#region Hit testing and focus
		/// <summary>The child (taking mouse messages) under the point, the last drawn first; else this object if the point is on it.</summary>
		public virtual UIObject FindObjectHit(Point pt)
		{
			ArrayList children = ChildList();
			// Walks from last to first, so the topmost drawn child wins. Only visible children
			// registered for mouse messages count, while this object itself is returned whatever
			// its own flags are.
			for (int i = children.Count - 1; i >= 0; i--)
			{
				UIObject child = (UIObject)children[i];
				if (child.Visible && child.m_bMouseMessages && child.m_itemRect.Contains(pt))
					return child;
			}
			return m_itemRect.Contains(pt) ? this : null;
		}

		public virtual UIObject DeeplyFindObjectHit(Point pt)
		{
			UIObject hit = FindObjectHit(pt);
			// The hit child's own rectangle contains the point, so the recursion returns that
			// child itself when none of its children qualify.
			if (hit == null || hit == this)
				return hit;
			UIObject deeper = hit.DeeplyFindObjectHit(pt);
			return deeper ?? hit;
		}

		public virtual bool CanReceiveFocus()
		{
			return m_visible && m_enabled && m_bNavigationMessages;
		}

		public UIObject FindFirstFocusChildObject()
		{
			// Direct children only, in child order rather than by position.
			foreach (UIObject child in ChildList())
			{
				if (child.CanReceiveFocus())
					return child;
			}
			return null;
		}

		/// <summary>The object holding the focus in this object's subtree (the caller asks on behalf of itself).</summary>
		public UIObject FindObjectWithFocus(UIObject requester)
		{
			return FindObjectWithFocus();
		}

		public UIObject FindObjectWithFocus()
		{
			foreach (UIObject child in ChildList())
			{
				// Ancestors of a focused object also have m_bFocus set by OnChildNotifyGainFocus,
				// so following the flag leads down to the deepest holder.
				if (child.HasFocus)
				{
					UIObject inner = child.FindObjectWithFocus();
					return inner ?? child;
				}
			}
			return null;
		}

		public virtual void SetFocus()
		{
			// Already focused: no state change, handler or event. Otherwise the state visuals
			// change before the handler and event run, and the ancestors are flagged last.
			if (m_bFocus)
				return;
			m_bFocus = true;
			SetStateFocus();
			OnSetFocus(this, EventArgs.Empty);
			if (FocusSet != null)
				FocusSet(this, EventArgs.Empty);
			if (m_parent != null)
				m_parent.OnChildNotifyGainFocus(this, this);
		}

		public virtual void KillFocus()
		{
			if (!m_bFocus)
				return;
			m_bFocus = false;
			SetStateKillFocus();
			OnKillFocus(this, EventArgs.Empty);
			if (FocusKill != null)
				FocusKill(this, EventArgs.Empty);
			// Passes the loss up the chain; the base handlers leave the ancestors' m_bFocus as it
			// is.
			if (m_parent != null)
				m_parent.OnChildNotifyLostFocus(this, this);
		}

		public virtual void OnChildNotifyGainFocus(UIObject child, UIObject initiator)
		{
			// Flags every ancestor up to the root, always passing along the object that first took
			// the focus as initiator.
			m_bFocus = true;
			if (m_parent != null)
				m_parent.OnChildNotifyGainFocus(this, initiator);
		}

		public virtual void OnChildNotifyLostFocus(UIObject child, UIObject initiator)
		{
			if (m_parent != null)
				m_parent.OnChildNotifyLostFocus(this, initiator);
		}

		public virtual void OnChildBroadcaseRegainFocus(UIObject child, UIObject initiator)
		{
			if (m_parent != null)
				m_parent.OnChildBroadcaseRegainFocus(this, initiator);
		}

		/// <summary>Makes the object the one the focus goes to from this object in that direction.</summary>
		public void UpdateNeighborInfo(UIObject neighbor, NeighborInfo.Direction direction)
		{
			if (m_neighbors == null)
				m_neighbors = new NeighborInfo();
			switch (direction)
			{
				case NeighborInfo.Direction.left: m_neighbors.mLeftObject = neighbor; break;
				case NeighborInfo.Direction.right: m_neighbors.mRightObject = neighbor; break;
				case NeighborInfo.Direction.top: m_neighbors.mTopObject = neighbor; break;
				case NeighborInfo.Direction.bottom: m_neighbors.mBottomObject = neighbor; break;
			}
		}

		public bool MoveFocusObjectUp(UIObject from, UIObject initiator) { return MoveFocus(from, initiator, NeighborInfo.Direction.top); }
		public bool MoveFocusObjectDown(UIObject from, UIObject initiator) { return MoveFocus(from, initiator, NeighborInfo.Direction.bottom); }
		public bool MoveFocusObjectLeft(UIObject from, UIObject initiator) { return MoveFocus(from, initiator, NeighborInfo.Direction.left); }
		public bool MoveFocusObjectRight(UIObject from, UIObject initiator) { return MoveFocus(from, initiator, NeighborInfo.Direction.right); }

		/// <summary>
		/// Moves the focus from a child to its neighbour in that direction: the one set by UpdateNeighborInfo, else the
		/// nearest child that can take the focus on that side; with none, this object's parent looks beside this object.
		/// </summary>
		private bool MoveFocus(UIObject from, UIObject initiator, NeighborInfo.Direction direction)
		{
			// An explicit neighbour is used only while it can take the focus; otherwise the
			// nearest-child search runs.
			UIObject target = from.m_neighbors != null ? from.m_neighbors.GetNeighbor(direction) : null;
			if (target != null && !target.CanReceiveFocus())
				target = null;
			if (target == null)
			{
				Point c = Center(from.m_itemRect);
				long best = long.MaxValue;
				foreach (UIObject child in ChildList())
				{
					if (child == from || !child.CanReceiveFocus())
						continue;
					Point t = Center(child.m_itemRect);
					long along, across;
					switch (direction)
					{
						case NeighborInfo.Direction.left: along = c.X - t.X; across = t.Y - c.Y; break;
						case NeighborInfo.Direction.right: along = t.X - c.X; across = t.Y - c.Y; break;
						case NeighborInfo.Direction.top: along = c.Y - t.Y; across = t.X - c.X; break;
						default: along = t.Y - c.Y; across = t.X - c.X; break;
					}
					// Children level with or behind the starting point are ignored.
					if (along <= 0)
						continue;
					// Sideways distance weighs four times its square. Example going right from
					// (100,100): a child at (200,100) scores 10000, one at (150,140) scores 2500 +
					// 6400 = 8900, so the second wins. On a tie, the earlier child in order stays.
					long distance = along * along + 4 * across * across;
					if (distance < best)
					{
						best = distance;
						target = child;
					}
				}
			}
			if (target == null)
			{
				switch (direction)
				{
					// With no candidate among the children, the parent searches beside this whole
					// object, so the focus can leave this container. At the root the result is
					// false.
					case NeighborInfo.Direction.left: return m_parent != null && m_parent.MoveFocusObjectLeft(this, initiator);
					case NeighborInfo.Direction.right: return m_parent != null && m_parent.MoveFocusObjectRight(this, initiator);
					case NeighborInfo.Direction.top: return m_parent != null && m_parent.MoveFocusObjectUp(this, initiator);
					default: return m_parent != null && m_parent.MoveFocusObjectDown(this, initiator);
				}
			}
			// The old object loses focus before the target gains it, so its KillFocus
			// notifications run first.
			if (from.HasFocus)
				from.KillFocus();
			target.SetFocus();
			return true;
		}

		private static Point Center(Rectangle r)
		{
			return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
		}

		public virtual bool b_CanSelected()
		{
			return CanReceiveFocus();
		}

		public virtual string GetItemSelectString()
		{
			return ID;
		}

		public virtual void ShowTips()
		{
			if (m_parent != null && m_parent.IsTipSensitive)
				m_parent.ShowTips();
		}
		#endregion

		#region Message registration and routing
		/// <summary>
		/// Each Register call only sets a flag for the whole life of the object.
		/// </summary>
		public void RegisterForMouseMessages() { m_bMouseMessages = true; }
		public void RegisterForKeyboardMessages() { m_bKeyboardMessages = true; }
		public void RegisterForNavigationMessages() { m_bNavigationMessages = true; }
		public void RegisterForRemoteButtons() { m_bRemoteButtons = true; }

		public void RaiseClickEvent(UIObject target, EventArgs e)
		{
			// Click, right click, hover and the focus events are raised whether or not the target
			// registered for anything. The other Raise methods return early without their flag,
			// and call the virtual handler before the public event.
			if (target.Click != null)
				target.Click(target, e);
		}

		public void RaiseRightClickEvent(UIObject target, EventArgs e)
		{
			if (target.RightClick != null)
				target.RightClick(target, e);
		}

		public void RaiseDoubleClickEvent(UIObject target, EventArgs e)
		{
			if (!target.m_bMouseMessages)
				return;
			target.OnDoubleClick(target, e);
			if (target.DoubleClick != null)
				target.DoubleClick(target, e);
		}

		public void RaiseMouseDownEvent(UIObject target, MouseEventArgs e)
		{
			if (!target.m_bMouseMessages)
				return;
			target.OnMouseDown(target, e);
			if (target.m_mouseDown != null)
				target.m_mouseDown(target, e);
		}

		public void RaiseMouseUpEvent(UIObject target, MouseEventArgs e)
		{
			if (!target.m_bMouseMessages)
				return;
			target.OnMouseUp(target, e);
			if (target.MouseUp != null)
				target.MouseUp(target, e);
		}

		public void RaiseMouseMoveEvent(UIObject target, MouseEventArgs e)
		{
			if (!target.m_bMouseMessages)
				return;
			target.OnMouseMove(target, e);
			if (target.MouseMove != null)
				target.MouseMove(target, e);
		}

		public void RaiseMouseWheelEvent(UIObject target, MouseEventArgs e)
		{
			if (!target.m_bMouseMessages)
				return;
			target.OnMouseWheel(target, e);
			if (target.MouseWheel != null)
				target.MouseWheel(target, e);
		}

		public void RaiseMouseEnterEvent(UIObject target, EventArgs e)
		{
			if (!target.m_bMouseMessages)
				return;
			target.OnMouseEnter(target, e);
			if (target.MouseEnter != null)
				target.MouseEnter(target, e);
		}

		public void RaiseMouseLeaveEvent(UIObject target, EventArgs e)
		{
			if (!target.m_bMouseMessages)
				return;
			target.OnMouseLeave(target, e);
			if (target.MouseLeave != null)
				target.MouseLeave(target, e);
		}

		public void RaiseMouseHoverEvent(UIObject target, EventArgs e)
		{
			if (target.MouseHover != null)
				target.MouseHover(target, e);
		}

		public void RaiseKeyDownEvent(UIObject target, KeyEventArgs e)
		{
			if (!target.m_bKeyboardMessages)
				return;
			target.OnKeyDown(target, e);
			if (target.KeyDown != null)
				target.KeyDown(target, e);
		}

		public void RaiseKeyUpEvent(UIObject target, KeyEventArgs e)
		{
			if (!target.m_bKeyboardMessages)
				return;
			target.OnKeyUp(target, e);
			if (target.KeyUp != null)
				target.KeyUp(target, e);
		}

		public void RaiseKeyPressEvent(UIObject target, KeyPressEventArgs e)
		{
			if (!target.m_bKeyboardMessages)
				return;
			target.OnKeyPress(target, e);
			if (target.KeyPress != null)
				target.KeyPress(target, e);
		}

		public void RaiseUpArrowEvent(UIObject target, KeyEventArgs e)
		{
			if (target.m_bNavigationMessages)
				target.OnUpArrow(target, e);
		}

		public void RaiseDownArrowEvent(UIObject target, KeyEventArgs e)
		{
			if (target.m_bNavigationMessages)
				target.OnDownArrow(target, e);
		}

		public void RaiseLeftArrowEvent(UIObject target, KeyEventArgs e)
		{
			if (target.m_bNavigationMessages)
				target.OnLeftArrow(target, e);
		}

		public void RaiseRightArrowEvent(UIObject target, KeyEventArgs e)
		{
			if (target.m_bNavigationMessages)
				target.OnRightArrow(target, e);
		}

		public void RaiseSelectionKeyEvent(UIObject target, KeyEventArgs e)
		{
			if (!target.m_bNavigationMessages || !target.Enabled)	// a disabled control does not answer Enter
				return;
			target.OnSelectionKey(target, e);
			if (target.SelectionKey != null)
				target.SelectionKey(target, e);
		}

		public void RaiseFocusSetEvent(UIObject target, EventArgs e)
		{
			target.OnSetFocus(target, e);
			if (target.FocusSet != null)
				target.FocusSet(target, e);
		}

		public void RaiseFocusKillEvent(UIObject target, EventArgs e)
		{
			target.OnKillFocus(target, e);
			if (target.FocusKill != null)
				target.FocusKill(target, e);
		}

		/// <summary>Remote control keys go to the object's transport and navigation handlers.</summary>
		public void RaiseRemoteControlEvent(UIObject target, RemoteKeys key)
		{
			if (target == null)
				return;
			EventArgs e = EventArgs.Empty;
			switch (key)
			{
				// Aliases share numeric values, so for example VK_MUTE and Remote_VOLUME_MUTE
				// (both 8) reach the mute case. Keys without a case are ignored.
				case RemoteKeys.APPCOMMAND_MEDIA_PLAY: target.OnPlay(target, e); break;
				case RemoteKeys.APPCOMMAND_MEDIA_PAUSE: target.OnPause(target, e); break;
				case RemoteKeys.APPCOMMAND_MEDIA_STOP: target.OnStop(target, e); break;
				case RemoteKeys.APPCOMMAND_MEDIA_NEXTTRACK: target.OnNextTrack(target, e); break;
				case RemoteKeys.APPCOMMAND_MEDIA_PREVIOUSTRACK: target.OnPrevTrack(target, e); break;
				case RemoteKeys.APPCOMMAND_MEDIA_FAST_FORWARD: target.OnFF(target, e); break;
				case RemoteKeys.APPCOMMAND_MEDIA_REWIND: target.OnRew(target, e); break;
				case RemoteKeys.APPCOMMAND_MEDIA_CHANNEL_UP: target.OnChannelUp(target, e); break;
				case RemoteKeys.APPCOMMAND_MEDIA_CHANNEL_DOWN: target.OnChannelDown(target, e); break;
				case RemoteKeys.APPCOMMAND_VOLUME_UP: target.OnVolumeUp(target, e); break;
				case RemoteKeys.APPCOMMAND_VOLUME_DOWN: target.OnVolumeDown(target, e); break;
				case RemoteKeys.APPCOMMAND_VOLUME_MUTE: target.OnVolumeMute(target, e); break;
				case RemoteKeys.DVD_MENU: target.OnDVDMenu(target, e); break;
				case RemoteKeys.DVD_AUDIO: target.OnDVDAudio(target, e); break;
				case RemoteKeys.DVD_SUBTITLE: target.OnDVDSubtitle(target, e); break;
				// Home: what plays stops, and the view goes back to its first screen
				case RemoteKeys.RemoteKeys_Home:
					// Playback stops only when the target is the parent of the application's
					// player; the home pane is shown in either case.
					if (D3DApp.theApp != null && D3DApp.theApp.player != null && target == D3DApp.theApp.player.UIParent)
						target.OnStop(target, e);
					if (D3DApp.theApp != null && D3DApp.theApp.View != null)
						D3DApp.theApp.View.ShowHomePane();
					break;
			}
		}
		#endregion

		#region Handlers (overridden by the controls)
		protected virtual void OnMouseDown(object sender, MouseEventArgs e) { }
		protected virtual void OnMouseUp(object sender, MouseEventArgs e) { }
		protected virtual void OnMouseMove(object sender, MouseEventArgs e) { }
		protected virtual void OnMouseWheel(object sender, MouseEventArgs e) { }
		protected virtual void OnMouseEnter(object sender, EventArgs e) { }
		protected virtual void OnMouseLeave(object sender, EventArgs e) { }
		protected virtual void OnSetFocus(object sender, EventArgs e) { }
		protected virtual void OnKillFocus(object sender, EventArgs e) { }
		public virtual void OnDoubleClick(object sender, EventArgs e) { }
		public virtual void OnKeyDown(object sender, KeyEventArgs e) { }
		public virtual void OnKeyUp(object sender, KeyEventArgs e) { }
		public virtual void OnKeyPress(object sender, KeyPressEventArgs e) { }
		public virtual void OnSelectionKey(object sender, KeyEventArgs e) { }
		/// <summary>
		/// e.Handled reports whether MoveFocus found a target anywhere up the parent chain.
		/// </summary>
		public virtual void OnUpArrow(object sender, KeyEventArgs e) { if (m_parent != null) e.Handled = m_parent.MoveFocusObjectUp(this, this); }
		public virtual void OnDownArrow(object sender, KeyEventArgs e) { if (m_parent != null) e.Handled = m_parent.MoveFocusObjectDown(this, this); }
		public virtual void OnLeftArrow(object sender, KeyEventArgs e) { if (m_parent != null) e.Handled = m_parent.MoveFocusObjectLeft(this, this); }
		public virtual void OnRightArrow(object sender, KeyEventArgs e) { if (m_parent != null) e.Handled = m_parent.MoveFocusObjectRight(this, this); }
		public virtual void OnChannelUp(object sender, EventArgs e) { }
		public virtual void OnChannelDown(object sender, EventArgs e) { }
		public virtual void OnPlay(object sender, EventArgs e) { }
		public virtual void OnPause(object sender, EventArgs e) { }
		public virtual void OnStop(object sender, EventArgs e) { }
		public virtual void OnFF(object sender, EventArgs e) { }
		public virtual void OnRew(object sender, EventArgs e) { }
		public virtual void OnNextTrack(object sender, EventArgs e) { }
		public virtual void OnPrevTrack(object sender, EventArgs e) { }
		public virtual void OnSkip(object sender, EventArgs e) { }
		public virtual void OnRestart(object sender, EventArgs e) { }
		// the volume keys change the program's sound level
		public virtual void OnVolumeUp(object sender, EventArgs e) { D3DApp.theApp.CurrentState.DMXAudioMixer.VolumeUp(); }
		public virtual void OnVolumeDown(object sender, EventArgs e) { D3DApp.theApp.CurrentState.DMXAudioMixer.VolumeDown(); }
		public virtual void OnVolumeMute(object sender, EventArgs e) { D3DApp.theApp.CurrentState.DMXAudioMixer.Mute = !D3DApp.theApp.CurrentState.DMXAudioMixer.Mute; }
		public virtual void OnDVDMenu(object sender, EventArgs e) { }
		public virtual void OnDVDAudio(object sender, EventArgs e) { }
		public virtual void OnDVDSubtitle(object sender, EventArgs e) { }
		public virtual void OnDVDAngle(object sender, EventArgs e) { }
		public virtual void OnEditOpenDVD(object sender, EventArgs e) { }
		/// <summary>A child tells its ancestors of a change (playback started, slide show stopped...); each passes it up.</summary>
		public virtual void OnNotify(UIObject sender, NotifyEvent notifyEvent) { if (m_parent != null) m_parent.OnNotify(sender, notifyEvent); }
		/// <summary>
		/// An enabled object is reported as focusable and a disabled one as unavailable, replacing
		/// any state set earlier.
		/// </summary>
		protected void OnEnableStateChanged() { m_accessibleObject.SetState(m_enabled ? AccessibleStates.Focusable : AccessibleStates.Unavailable); }
		#endregion
	}

	/// <summary>The accessibility face of a UIObject: its description, role, state and default action as the object sets them.</summary>
	public class UIAccessibleObject : AccessibleObject
	{
		private readonly UIObject m_owner;
		private string m_description = "";
		private AccessibleRole m_role = AccessibleRole.Client;
		private AccessibleStates m_state = AccessibleStates.None;
		private string m_defaultAction = "";
		public bool Excluded;

		public UIAccessibleObject(UIObject owner) { m_owner = owner; }

		public void SetDescription(string description) { m_description = description; }
		public void SetRole(AccessibleRole role) { m_role = role; }
		public void SetState(AccessibleStates state) { m_state = state; }
		public void SetDefaultAction(string action) { m_defaultAction = action; }

		/// <summary>
		/// The accessible name is the object's id; assigning a name has no effect.
		/// </summary>
		public override string Name { get { return m_owner.ID; } set { } }
		public override string Description { get { return m_description; } }
		public override AccessibleRole Role { get { return m_role; } }
		public override AccessibleStates State { get { return m_state; } }
		public override string DefaultAction { get { return m_defaultAction; } }
		/// <summary>
		/// Reports the window rectangle from the last resize, not the art rectangle.
		/// </summary>
		public override Rectangle Bounds { get { return m_owner.ItemRect; } }
	}
}
