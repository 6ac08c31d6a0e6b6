/*
 * A flat menu control is drawn directly on its parent window. TrackPopupMenu adds the menu as a
 * child of that window, hooks the window's MouseDown and takes focus. Painting lays out items only
 * after a change (RepositionMenuItems), then draws them (DrawMenu). Moving the mouse picks the
 * current item and starts a timer that opens its sub-menu as a sibling control, through the
 * virtual CreatePopupMenu and GetPopupMenuScreenLocation. Releasing the mouse on a leaf item walks
 * up to the root menu, closes the whole chain through HideTheMenu and then raises the item's
 * click.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MenuControls
{
	/// <summary>Where a popup menu stands against the point it is opened at (combinable).</summary>
	[Flags]
	public enum FlatMenuAlignment
	{
		/// <summary>
		/// Left, Right and Bottom are aliases that share the values of LeftAlign, RightAlign and
		/// BottomAlign, so either name tests the same bit.
		/// </summary>
		LeftAlign = 0x01, Left = 0x01,
		CenterAlign = 0x02,
		RightAlign = 0x04, Right = 0x04,
		TopAlign = 0x08,
		VCenterAlign = 0x10,
		BottomAlign = 0x20, Bottom = 0x20
	}

	/// <summary>How a menu item is drawn.</summary>
	public enum FlatMenuItemStyle
	{
		Regular = 0,
		Separator = 1,
		Check = 2,
		Radio = 3,
		/// <summary>
		/// RadioButton has the same value as Radio, so comparisons against Radio match both.
		/// </summary>
		RadioButton = 3
	}

	/// <summary>
	/// A menu drawn as a flat control on its parent window: it lays out and paints its items (DrawMenu and
	/// RepositionMenuItems of the derived menu), follows the mouse over them, opens an item's sub-menu
	/// (CreatePopupMenu) and runs an item's Click, then closes.
	/// </summary>
	public class FlatMenu : Control
	{
		/// <summary>
		/// The hovered item, or null. It is drawn with the hover colors and font, and it is the
		/// item whose sub-menu ShowPopupMenu opens.
		/// </summary>
		protected FlatMenuItem currMenuItem;
		/// <summary>
		/// The single open sub-menu, if any. It is replaced when another item's sub-menu opens and
		/// is closed together with this menu.
		/// </summary>
		protected FlatMenu popupMenu;
		protected bool alwaysShowPopup;
		protected bool isPopupStyleMenu;

		private FlatMenuItemList m_menuItems = new FlatMenuItemList();
		private FlatMenu m_parentMenu;
		private FlatMenuItem m_parentMenuItem;
		/// <summary>
		/// Cleared whenever the items or the placement change, so OnPaint measures the items again
		/// before drawing.
		/// </summary>
		private bool m_bLayoutDone;
		/// <summary>
		/// Delays opening a sub-menu while the mouse rests on an item. Its Tick stops the timer
		/// first, so each start fires only once.
		/// </summary>
		private readonly Timer m_popupTimer = new Timer();

		public FlatMenu()
		{
			// UserPaint, AllPaintingInWmPaint and double buffering let OnPaint draw everything,
			// with no separate background erase.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
			BackGradientColor = Color.FromArgb(25, 31, 47);
			BorderColor = Color.Gray;
			SeparatorColor = Color.Gray;
			TextColor = Color.White;
			HoverBackGradientColor = Color.FromArgb(60, 70, 100);
			HoverBorderColor = Color.White;
			HoverTextColor = Color.White;
			DisabledTextColor = Color.DarkGray;
			// HoverFont starts as the control's own font, so hovering changes only the colors
			// until it is set.
			HoverFont = Font;
			EnableBorderDrawing = true;
			LeftMargin = 4;
			TopMargin = 4;
			MenuItemSpacing = 2;
			m_popupTimer.Tick += delegate { m_popupTimer.Stop(); ShowPopupMenu(); };
		}

		#region Look
		public Color BackGradientColor { get; set; }
		public Color BorderColor { get; set; }
		public Color SeparatorColor { get; set; }
		public Color TextColor { get; set; }
		public Color HoverBackGradientColor { get; set; }
		public Color HoverBorderColor { get; set; }
		public Color HoverTextColor { get; set; }
		public Color DisabledTextColor { get; set; }
		public Font HoverFont { get; set; }
		public bool EnableBorderDrawing { get; set; }
		public bool EnableHoverBorderDrawing { get; set; }
		public bool EnableHoverBackDrawing { get; set; }
		public int LeftMargin { get; protected set; }
		public int TopMargin { get; protected set; }
		public int MenuItemSpacing { get; protected set; }

		/// <summary>How long the mouse rests on an item before its sub-menu opens (ms).</summary>
		public int MenuTimerInterval
		{
			get { return m_popupTimer.Interval; }
			// Clamped to at least 1 ms, because a Windows Forms Timer rejects intervals below 1.
			set { m_popupTimer.Interval = Math.Max(1, value); }
		}
		#endregion

		public FlatMenuItemList MenuItems
		{
			get { return m_menuItems; }
			// Assigning a new list forces a fresh layout at the next paint.
			set { m_menuItems = value; m_bLayoutDone = false; }
		}

		public FlatMenu ParentMenu { get { return m_parentMenu; } }
		public FlatMenuItem ParentMenuItem { get { return m_parentMenuItem; } }
		public bool IsPopupMenu { get { return isPopupStyleMenu; } }

		/// <summary>
		/// Returns true if any item is a Check or Radio item; an empty list gives false.
		/// </summary>
		public static bool HasCheckOrRadioItems(FlatMenuItemList items)
		{
			for (int i = 0; i < items.Count; i++)
			{
				FlatMenuItemStyle style = items.GetAt(i).Style;
				if (style == FlatMenuItemStyle.Check || style == FlatMenuItemStyle.Radio)
					return true;
			}
			return false;
		}

		#region Showing
		/// <summary>Opens the menu on the parent window at (x, y), placed by the alignments.</summary>
		public virtual void TrackPopupMenu(Control parent, FlatMenuAlignment xAlign, FlatMenuAlignment yAlign, int x, int y)
		{
			// The menu becomes a child control, so (x, y) are the parent's client coordinates.
			// This base version puts its top-left corner there, and FlatPopupMenu's override
			// records the alignments.
			parent.Controls.Add(this);
			Location = new Point(x, y);
			// Layout is redone at the first paint after showing, since the items may have changed
			// while the menu was hidden.
			m_bLayoutDone = false;
			Visible = true;
			BringToFront();
			Invalidate();
			parent.MouseDown += OnParentMouseDown;	// as a Windows menu: a click beside it closes it,
			Focus();	// and so does Escape
		}

		private void OnParentMouseDown(object sender, MouseEventArgs e)
		{
			HideTheMenu();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Escape)
				HideTheMenu();
		}

		/// <summary>Opens the sub-menu of the current item beside it.</summary>
		public void ShowPopupMenu()
		{
			// There is nothing to open without a hovered item that has children, or while this
			// menu is not on a window.
			if (currMenuItem == null || currMenuItem.MenuItems.Count == 0 || Parent == null)
				return;
			// If this item's sub-menu is already showing, the call does nothing, because the timer
			// and a click can both request it.
			if (popupMenu != null && popupMenu.Visible && popupMenu.m_parentMenuItem == currMenuItem)
				return;
			// Another item's sub-menu, with its own sub-menus, closes first, so only one chain
			// stays open.
			if (popupMenu != null)
				popupMenu.HideTheMenu();
			popupMenu = null;
			// Derived menus override CreatePopupMenu to build their own type; leaving popupMenu
			// null cancels the opening.
			CreatePopupMenu();
			if (popupMenu == null)
				return;
			popupMenu.m_parentMenu = this;
			popupMenu.m_parentMenuItem = currMenuItem;
			popupMenu.MenuItems = currMenuItem.MenuItems;
			// The sub-menu starts at this menu's right edge, level with the item's top. For
			// example, a menu 120 wide at screen (300, 200) with an item top of 24 gives (420,
			// 224).
			Point ptScreen = PointToScreen(new Point(ClientRectangle.Right, currMenuItem.ClientRectangle.Top));
			// A hook for derived menus to move that screen point; the base leaves it unchanged.
			GetPopupMenuScreenLocation(ref ptScreen);
			// The sub-menu is a sibling on the same parent window, so the screen point is
			// converted back to that parent's client coordinates.
			Parent.Controls.Add(popupMenu);
			popupMenu.Location = Parent.PointToClient(ptScreen);
			popupMenu.Visible = true;
			popupMenu.BringToFront();
		}

		/// <summary>Closes the menu and its open sub-menus.</summary>
		public virtual void HideTheMenu()
		{
			// Stopping the timer first keeps a pending tick from reopening a sub-menu after the
			// close.
			m_popupTimer.Stop();
			// Sub-menus close depth first, and an already disposed one is skipped.
			if (popupMenu != null && !popupMenu.IsDisposed)
				popupMenu.HideTheMenu();
			popupMenu = null;
			Visible = false;
			Control parent = Parent;
			if (parent != null)
			{
				// Focus is checked before removal, because removing the control takes focus away
				// from it.
				bool focused = ContainsFocus;
				// Unhooks the handler that TrackPopupMenu added. For sub-menus that never added
				// it, removing it has no effect.
				parent.MouseDown -= OnParentMouseDown;
				parent.Controls.Remove(this);
				if (focused)
					parent.Focus();	// the keys go back to the window
			}
		}

		protected virtual void CreatePopupMenu()
		{
			popupMenu = new FlatMenu();
		}

		protected virtual void GetPopupMenuScreenLocation(ref Point ptScreen)
		{
		}
		#endregion

		#region Drawing
		protected virtual void RepositionMenuItems(Graphics g)
		{
			// Items stack downward from TopMargin, each one MenuItemSpacing below the last. With
			// TopMargin 4, spacing 2 and 16-pixel rows, the tops are 4, 22 and 40.
			int y = TopMargin;
			for (int i = 0; i < MenuItems.Count; i++)
			{
				FlatMenuItem item = MenuItems.GetAt(i);
				// Empty text is measured as a space, so the row still gets a line's height.
				SizeF size = g.MeasureString(item.Text == "" ? " " : item.Text, Font);
				// The measured size is rounded to the nearest pixel by adding 0.5 before
				// truncating.
				item.ClientRectangle = new Rectangle(LeftMargin, y, (int)(size.Width + 0.5), (int)(size.Height + 0.5));
				y += item.ClientRectangle.Height + MenuItemSpacing;
			}
		}

		protected virtual void DrawMenu(Graphics g)
		{
			DrawBackground(g, ClientRectangle, BackGradientColor);
			if (EnableBorderDrawing)
				DrawBorder(g, ClientRectangle, BorderColor);
			for (int i = 0; i < MenuItems.Count; i++)
			{
				FlatMenuItem item = MenuItems.GetAt(i);
				// A hovered item uses HoverTextColor even when disabled, since hovering checks
				// only Selectable.
				using (Brush brush = new SolidBrush(item == currMenuItem ? HoverTextColor : item.Enabled ? TextColor : DisabledTextColor))
					g.DrawString(item.Text, item == currMenuItem ? HoverFont : Font, brush, item.ClientRectangle.Location);
			}
		}

		protected void DrawBackground(Graphics g, Rectangle rect, Color color)
		{
			// LinearGradientBrush throws on an empty rectangle, so a zero-size menu skips the
			// background.
			if (rect.Width <= 0 || rect.Height <= 0)
				return;
			// The gradient runs vertically, from a lighter shade at the top to the given color at
			// the bottom.
			using (Brush brush = new LinearGradientBrush(rect, ControlPaint.Light(color), color, LinearGradientMode.Vertical))
				g.FillRectangle(brush, rect);
		}

		protected void DrawBorder(Graphics g, Rectangle rect, Color color)
		{
			using (Pen pen = new Pen(color))
				g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
		}

		protected void DrawSeparator(Graphics g, Color color, int x1, int y1, int x2, int y2)
		{
			using (Pen pen = new Pen(color))
				g.DrawLine(pen, x1, y1, x2, y2);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Measuring text needs a Graphics, so layout happens lazily in the first paint after
			// m_bLayoutDone is cleared.
			if (!m_bLayoutDone)
			{
				m_bLayoutDone = true;
				RepositionMenuItems(e.Graphics);
			}
			DrawMenu(e.Graphics);
		}
		#endregion

		#region Mouse
		private FlatMenuItem ItemAt(Point pt)
		{
			for (int i = 0; i < MenuItems.Count; i++)
			{
				FlatMenuItem item = MenuItems.GetAt(i);
				Rectangle r = item.ClientRectangle;
				// Hit testing spans the whole menu width, not just the text, so a point anywhere
				// on an item's row finds that item.
				r.X = 0;
				r.Width = ClientRectangle.Width;
				if (r.Contains(pt))
					return item;
			}
			return null;
		}

		/// <summary>The item under the mouse becomes the current one; resting on an item with a sub-menu opens it.</summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			FlatMenuItem item = ItemAt(e.Location);
			// Separators and unselectable items never become current, so they get neither a
			// highlight nor a sub-menu.
			if (item != null && (!item.Selectable || item.Style == FlatMenuItemStyle.Separator))
				item = null;
			// Moves within the same item change nothing, so the timer is not restarted on every
			// pixel.
			if (item == currMenuItem)
				return;
			currMenuItem = item;
			Invalidate();
			// Any pending sub-menu opening for the previous item is cancelled.
			m_popupTimer.Stop();
			if (currMenuItem != null && currMenuItem.MenuItems.Count > 0 && (alwaysShowPopup || MenuTimerInterval > 0))
				m_popupTimer.Start();
		}

		/// <summary>A click on an item without sub-menu closes the whole menu and runs the item.</summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			FlatMenuItem item = ItemAt(e.Location);
			if (item == null || !item.Enabled || !item.Selectable)
				return;
			// An item with children opens its sub-menu at once instead of waiting for the timer.
			if (item.MenuItems.Count > 0)
			{
				currMenuItem = item;
				ShowPopupMenu();
				return;
			}
			// Walks up to the top menu, so the whole chain closes before the click handler runs.
			FlatMenu root = this;
			while (root.m_parentMenu != null)
				root = root.m_parentMenu;
			root.HideTheMenu();
			item.NotifyClickEvent();
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			// The timer belongs to this menu and is released with it.
			if (disposing)
				m_popupTimer.Dispose();
			base.Dispose(disposing);
		}
	}
}
