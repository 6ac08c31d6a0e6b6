/*
 * Models a menu as plain data: a capped list of items, each item carrying text, style flags, an
 * optional nested item list and a click event. FlatMenuItemList wraps an ArrayList and refuses new
 * items once it holds MaxItemCount entries, so every Add overload reports failure by returning
 * false or null instead of throwing. FlatMenuItem raises Click only through NotifyClickEvent,
 * which then clears the application's DialogActived flag. CurrentMenuItemChangeEventArgs carries
 * the item that became current to event subscribers.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using CommonUIManaged;
using CommonUIManaged.Engine;

namespace MenuControls
{
    #region FlatMenuItemList: A list of FlatMenuItems
    /// <summary>
    /// A FlatMenuItemList is a list of FlatMenuItem objects, that are displayed
    /// in a FlatMenu object.
    /// </summary>
    public class FlatMenuItemList
    {
        /// <summary>
        /// Upper bound checked by CanAddItem; with 30 items stored, the 31st Add of any kind fails.
        /// </summary>
        private static readonly int MaxItemCount = 30;

        public FlatMenuItemList()
        {
        }

        public bool Add(FlatMenuItem item)
        {
            // A full list returns false and stores nothing; duplicates are not checked, so one
            // item can be added twice.
            if (!CanAddItem()) return false;

            menuItems.Add(item);
            return true;
        }

        public FlatMenuItem Add(string text, System.EventHandler clickHandler)
        {
            // Checked before the item is built, so a full list creates no item and attaches no
            // handler.
            if (!CanAddItem()) return null;

            FlatMenuItem item = new FlatMenuItem();
            item.Text = text;

            // A null handler still yields a stored item; NotifyClickEvent then has no subscribers
            // and does nothing for it.
            if (clickHandler != null) item.Click += clickHandler;

            if (!Add(item)) return null;

            return item;
        }

        public FlatMenuItem Add(string text, System.EventHandler clickHandler, bool bEnable)
        {
            if (!CanAddItem()) return null;

            FlatMenuItem item = new FlatMenuItem();
            item.Text = text;

            if (clickHandler != null) item.Click += clickHandler;

            if (!Add(item)) return null;

            // The enabled state is applied only after the item is stored, since a refused add has
            // already returned null.
            item.Enabled = bEnable;
            return item;
        }

        public bool AddSeparator()
        {
            if (!CanAddItem()) return false;

            FlatMenuItem item = new FlatMenuItem();
            // Separators are not selectable, so NotifyClickEvent never raises Click for them, yet
            // each still counts toward the item cap.
            item.Selectable = false;
            item.Style = FlatMenuItemStyle.Separator;
            item.Text = string.Empty;

            if (!Add(item)) return false;
            return true;
        }

        public void Clear()
        {
            menuItems.Clear();
        }

        /// <summary>
        /// An out-of-range index returns null instead of throwing; for example, GetAt(5) on a
        /// three-item list yields null.
        /// </summary>
        public FlatMenuItem GetAt(int index)
        {
            FlatMenuItem menuItem = null;
            if (0 <= index && index < menuItems.Count)
            {
                menuItem = menuItems[index] as FlatMenuItem;
            }
            return menuItem;
        }


        public bool Remove(FlatMenuItem item)
        {
            // Returns false when the item is absent; ArrayList.Remove drops only the first
            // matching entry if the item was added twice.
            if (!menuItems.Contains(item)) return false;

            menuItems.Remove(item);
            return true;
        }

        public bool RemoveAt(int index)
        {
            // Invalid indexes return false instead of letting ArrayList throw.
            if (index < 0 || index >= menuItems.Count) return false;

            menuItems.RemoveAt(index);
            return true;
        }

        private bool CanAddItem()
        {
            if (menuItems.Count < MaxItemCount) return true;
            return false;
        }

        public override string ToString()
        {
            if (menuItems.Count == 0) return "FlatMenuItemList: Empty";

            StringBuilder sb = new StringBuilder();
            sb.Append("FlatMenuItemList:");

            // Each item goes on its own line after the header, with separators printed as
            // "Separator" by FlatMenuItem.ToString.
            foreach (Object o in menuItems)
            {
                FlatMenuItem item = o as FlatMenuItem;
                sb.Append('\n');
                sb.Append(item.ToString());
            }

            return sb.ToString();
        }

        #region Properties

        public int Count
        {
            get { return menuItems.Count; }
        }

        #endregion Properties

        // Member variables
        private ArrayList menuItems = new ArrayList();

    }
    #endregion FlatMenuItemList

    #region FlatMenuItem: An element in a FlatMenu
    /// <summary>
    /// A FlatMenuItem class holds the textual description of a menu element as well
    /// as the element's event handler. Please see the the FlatMenu and FlatMenuItemList
    /// class for additional information.
    /// </summary>
    public class FlatMenuItem
    {
        public event EventHandler Click;

        #region Data Members

        #region Variables for FlatMenu

        private FlatMenuItemStyle style = FlatMenuItemStyle.Regular;

        private bool enabled = true;
        private bool selectable = true;
        private bool isChecked = false;
        private bool radio = false;

        private string text = "Item";

        #endregion Variables for FlatMenu

        #region Variables not for FlatMenu

        /// <summary>
        /// Stays -1 until a caller sets Index.
        /// </summary>
        private int m_ID = -1;

        #endregion Variables not for FlatMenu


        #endregion Data Members

        public void NotifyClickEvent()
        {
            // Click fires only when the item is enabled, selectable and has at least one handler;
            // otherwise the call changes nothing, including DialogActived.
            if (Enabled && Selectable && Click != null)
            {
                // Invokes the delegates.
                Click(this, EventArgs.Empty);
                // Runs only after every Click handler has returned.
                CommonUIManaged.D3DApp.theApp.DialogActived = false;
            }
        }

        #region Properties

        public FlatMenuItemStyle Style
        {
            get { return style; }
            set { style = value; }
        }

        private Rectangle clientRectangle;
        public Rectangle ClientRectangle
        {
            get { return clientRectangle; }
            set { clientRectangle = value; }
        }
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
        public bool Selectable
        {
            get { return selectable; }
            set { selectable = value; }
        }
        public bool Checked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }
        public bool Radio
        {
            get { return radio; }
            set { radio = value; }
        }
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        /// <summary>
        /// Each item starts with its own empty nested list, which is subject to the same 30-item
        /// cap; the setter replaces the whole list.
        /// </summary>
        private FlatMenuItemList menuItems = new FlatMenuItemList();
        public FlatMenuItemList MenuItems
        {
            get { return menuItems; }
            set { menuItems = value; }
        }

        /// <summary>
        /// Lets a caller test for handlers without raising the event.
        /// </summary>
        public bool HasClickHandler
        {
            get { return ((Click != null)); }
        }

        #endregion Properties

        #region Other Methods

        /// <summary>
        /// Provide a description for this object.
        /// </summary>
        /// <returns>Descriptive string.</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            if (Style == FlatMenuItemStyle.Separator)
            {
                sb.Append("Separator");
            }
            else
            {
                sb.Append(Text);
            }
            return sb.ToString();
        }

        #endregion Other Methods

        public int Index
        {
            get
            {
                return m_ID;
            }
            set
            {
                m_ID = value;
            }
        }

    }
    #endregion FlatMenuItem

    #region CurentMenuItemChangeEventArgs
    public class CurrentMenuItemChangeEventArgs : System.EventArgs
    {
        private FlatMenuItem currentMenuItem;

        #region Properties

        public FlatMenuItem CurrentMenuItem
        {
            get { return currentMenuItem; }
            set { currentMenuItem = value; }
        }

        #endregion

    }
    #endregion CurentMenuItemChangeEventArgs

}
