/*
 * Makes a group of radio buttons act as one choice. When a RadioButton is clicked it marks itself
 * selected and reports its ID to the ButtonGroup that is its parent. The group then clears the
 * previously selected child, records the new ID and raises SelectionChanged. Each RadioButton sets
 * CurrentFocusItem on the group when it takes focus, and the group forwards arrow, key and
 * selection-key input to that child. Mouse down and up are passed on only to a child found under
 * the pointer by FindElementHit.
 */
using System;
using System.Xml;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for ButtonGroup.
	/// </summary>
	public class RadioButton : ButtonWithTip
	{
		/// <summary>
		/// Hooks the button's own Click event, so a click or a selection key, which raises Click,
		/// ends up in OnClick.
		/// </summary>
		public RadioButton(UIObject parent, XmlNode node, int iAssembly):base(parent, node, iAssembly)
		{
			Click += new EventHandler(OnClick);
		}
		protected void OnClick(Object sender,EventArgs e)
		{
			// Clicking a button that is already selected does nothing, so the group does not raise
			// SelectionChanged again for the same choice.
			if( Selected == true )
				return;

			// The button marks itself selected before telling the parent, because ChildItemClick
			// only unselects the previous child and records the ID; it never sets Selected on the
			// new one.
			Selected = true;

			ButtonGroup pParent = this.UIParent as ButtonGroup;

			pParent.ChildItemClick(this.ID);

		}
		public override void SetFocus()
		{
			base.SetFocus ();
			// This button already holds focus when the group's SetFocus runs, so the group finds a
			// focused child and does not move focus to its first child; recording this button as
			// the focus item routes the group's key handlers here.
			ButtonGroup parent = UIParent as ButtonGroup;
			if (!parent.HasFocus)
				parent.SetFocus();
			parent.CurrentFocusItem = this;
		}
		/// <summary>
		/// Raises Click, which reaches OnClick through the handler added in the constructor.
		/// </summary>
		public override void OnSelectionKey(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			//Raise the event of the Button
			EventArgs le =  new EventArgs();
			RaiseClickEvent(this, le);
			e.Handled = true;
		}
	}
	public class ButtonGroup:UIObject
	{
		/// <summary>
		/// Child that receives the group's forwarded keyboard events; while it is null those events
		/// are dropped.
		/// </summary>
		private	RadioButton	m_CurrentFocusItem = null;
		public	RadioButton CurrentFocusItem
		{
			set {m_CurrentFocusItem = value;}
			get {return m_CurrentFocusItem;}
		}
		private string m_SelectedItemID = "";
		private string m_DefaultSelected = "";
		/// <summary>
		/// Every assignment raises SelectionChanged, even when the ID is the same as before.
		/// </summary>
		private string SelectedItemID
		{
			set
			{
				m_SelectedItemID = value;
				if(SelectionChanged != null)
				{
					EventArgs e =  new EventArgs();
					SelectionChanged(this,e);
				}
			}
			get { return m_SelectedItemID; }
		}
		public event EventHandler SelectionChanged;

		public ButtonGroup( UIObject parent, XmlNode node, int iAssembly):base(parent, node, iAssembly)
		{
			XmlAttributeCollection attributes = node.Attributes;
			XmlNode ipath;
			// The default ID is only stored here; it takes effect when RegisterButtonGroup runs,
			// which needs the children to exist by then.
			if ((ipath = attributes.GetNamedItem("DefaultSelectedID"))!=null)
				m_DefaultSelected = ipath.Value;
			RegisterForMouseMessages();
			RegisterForNavigationMessages();
			RegisterForKeyboardMessages();
		}

		public override bool Visible
		{
			get { return base.Visible;}
			set 
			{
				// Nothing happens when the value is unchanged; otherwise each child that is a
				// UIObject gets the same visibility before the group itself does.
				if (Visible == value)
					return;
				foreach(System.Collections.DictionaryEntry child in m_children)
				{
					UIObject childObj = child.Value  as UIObject;
					if (childObj != null)
						childObj.Visible = value;
				}
				base.Visible = value;
			}
		}

		/// <summary>
		/// Unselects the child with the recorded ID, then records ItemID only if it names an
		/// existing child; with an empty or unknown ItemID the old child is left unselected while
		/// its ID stays recorded.
		/// </summary>
		public void ChildItemClick(string  ItemID)
		{
			if (!SelectedItemID.Equals(""))
			{
				UIObject obj  = m_children[SelectedItemID] as UIObject;
				if (obj != null)
					obj.Selected = false;
			}

			if (!ItemID.Equals(""))
			{
				UIObject childObj = m_children[ItemID] as UIObject;
				if (childObj != null)
				{
					SelectedItemID = ItemID;
				}
			}
		}

		public string CurrentSelectedID
		{
			get {return SelectedItemID;}
		}

		/// <summary>
		/// Selects the child named by DefaultSelectedID and raises SelectionChanged; that ID must
		/// name an existing child.
		/// </summary>
		public void RegisterButtonGroup()
		{
			if (!m_DefaultSelected.Equals(""))
			{
				SelectedItemID = m_DefaultSelected;
				UIObject obj  = m_children[SelectedItemID] as UIObject;
				obj.Selected = true;
			}
		}

		/// <summary>
		/// Unlike ChildItemClick, this does not unselect the previous child; it records DefaultId
		/// first and then selects that child, which must exist.
		/// </summary>
		public void SetBtnCheck(string DefaultId)
		{
			SelectedItemID = DefaultId;
			UIObject obj  = m_children[SelectedItemID] as UIObject;
			obj.Selected = true;
		}
		
		/// <summary>
		/// Unselects the recorded child but keeps its ID, so CurrentSelectedID still returns it.
		/// </summary>
		public void ClearCheckMark()
		{
			UIObject obj  = m_children[SelectedItemID] as UIObject;
			if (obj != null)
				obj.Selected = false;
		}


		/// <summary>
		/// A hit on the group itself counts as no hit, so callers only ever get a child or null.
		/// </summary>
		public UIObject FindElementHit(System.Drawing.Point p)
		{
			UIObject result = base.FindObjectHit(p);

			if (result == this)
				return null;

			return result;
		}

		

		// Mouse messages
		protected override void OnMouseEnter(object sender, System.EventArgs e)
		{
			
			System.Windows.Forms.MouseEventArgs mouseEvent = e as System.Windows.Forms.MouseEventArgs;
			// Only event args that carry a mouse position over a child let the group handle the
			// enter; plain EventArgs are ignored.
			if (mouseEvent == null || FindElementHit(new System.Drawing.Point(mouseEvent.X, mouseEvent.Y)) == null )
				return;

			base.OnMouseEnter(sender, e);
		}
		/// <summary>
		/// Raises the mouse-down event with the child under the pointer as sender, so the press is
		/// treated as the child's own; a press that hits no child is dropped.
		/// </summary>
		protected override void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{

			UIObject hit = FindElementHit(new System.Drawing.Point(e.X, e.Y));

			if (hit != null && hit != this)
			{
				RaiseMouseDownEvent(hit, e);
			}
		}
		protected override void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			UIObject hit = FindElementHit(new System.Drawing.Point(e.X, e.Y));

			if (hit != null && hit != this)
				RaiseMouseUpEvent(hit, e);
		}

		/// <summary>
		/// After the group takes focus, focus goes to the first child the enumeration yields,
		/// unless some child already holds it.
		/// </summary>
		public override void SetFocus()
		{
			base.SetFocus ();

			UIObject firstObject = null;
			UIObject obj;

			foreach (System.Collections.DictionaryEntry child in m_children)
			{
				obj = child.Value as UIObject;
				if (firstObject == null)
					firstObject = obj;
				
				if (obj.HasFocus)
					return;
			}

			if (firstObject != null)
				firstObject.SetFocus();
		}        
		/// <summary>
		/// Removes focus from every child that holds it as well as from the group.
		/// </summary>
		public override void KillFocus()
		{
			base.KillFocus ();

			UIObject obj;
			foreach (System.Collections.DictionaryEntry child in m_children)
			{
				obj = child.Value as UIObject;
				if (obj != null && obj.HasFocus == true)
					obj.KillFocus();
			}
		}

		/// <summary>
		/// Arrow and key events are raised again with the focus item as sender; when there is no
		/// focus item they are dropped.
		/// </summary>
		public override void OnDownArrow(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (m_CurrentFocusItem != null)
				RaiseDownArrowEvent(m_CurrentFocusItem,e);
		}

		public override void OnUpArrow(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (m_CurrentFocusItem != null)
				RaiseUpArrowEvent(m_CurrentFocusItem,e);
		}

		public override void OnLeftArrow(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (m_CurrentFocusItem != null)
				RaiseLeftArrowEvent(m_CurrentFocusItem,e);
		}

		public override void OnRightArrow(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (m_CurrentFocusItem != null)
				RaiseRightArrowEvent(m_CurrentFocusItem,e);
		}

		public override void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (m_CurrentFocusItem != null)
				RaiseKeyDownEvent(m_CurrentFocusItem,e);
		}

		public override void OnKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (m_CurrentFocusItem != null)
				RaiseKeyPressEvent(m_CurrentFocusItem,e);
		}
		/// <summary>
		/// Has the focus item raise its own selection-key event, rather than the group raising it.
		/// </summary>
		public override void OnSelectionKey(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (m_CurrentFocusItem != null)
				m_CurrentFocusItem.RaiseSelectionKeyEvent(m_CurrentFocusItem,e);
		}
	}
}
