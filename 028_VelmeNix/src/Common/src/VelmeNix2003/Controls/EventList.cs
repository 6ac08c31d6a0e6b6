/*
 * Shows plugin actions as a horizontal strip of event buttons that scrolls one cell at a time.
 * Setting CategoryID, or calling Rescan, asks the plugin app for handling plugins and their
 * location keys. The LocationKeys setter then disposes the old children and builds one button per
 * handled key, stored in the child table under its index string. Two indexes drive the strip:
 * SelectedIndex is the keyboard or mouse focus, while the current index is the button whose plugin
 * ChangeIndex last activated. Each activation after the first pushes a back action that restores
 * the earlier button. Loaded must run before the category is set, because the plugin lookup reads
 * the owner toolbar's pane.
 */
#region using

using System;
using System.Collections;
using System.Xml;
using System.Drawing;

using CommonUIManaged.Engine;
using static CommonUIManaged.Engine.Category;
using CommonUIManaged.PlugIn;
using CommonUIManaged.UIObjects;


using VelmeNix.App;
using VelmeNix.Panes;
using VelmeNix.Plugin;


#endregion

namespace VelmeNix.Controls
{
	/// <summary>
	/// Summary description for EventList.
	/// </summary>
	public class EventList:CommonUIManaged.UIObjects.UIObject 
	{

         #region Member fields

        /// <summary>
        /// Taken from the parent in Loaded; GetAssociatedPlugins dereferences it, so neither
        /// CategoryID nor Rescan may be used before Loaded.
        /// </summary>
        protected NounToolbar m_ownerToolbar = null;
        
		/// <summary>
		/// Starts as the original rectangle; the constructor zeroes its width while m_integralWidth
		/// is true.
		/// </summary>
		private Rectangle m_clipRect;
 
		private bool m_integralWidth = true;

        protected CategoryID m_categoryID = CategoryID.OFF;

        /// <summary>
        /// Plugins and location keys come back from the same lookup, and the LocationKeys setter
        /// walks both with one counter, so entry n of one list belongs with entry n of the other.
        /// </summary>
        protected ArrayList m_plugins = null;
        /// <summary>
        /// Holds only buttons for handled keys, in creation order; a button's position here equals
        /// its numeric ID.
        /// </summary>
        protected ArrayList m_eventButtons = null;
        protected ArrayList m_locationKeys = null;

        /// <summary>
        /// Index of the leftmost button in view; RefreshThumb shifts every button left by this many
        /// cells. It starts at 1, but Clear resets it to 0 on every rebuild.
        /// </summary>
        protected int m_iFirstButton = 1;
        /// <summary>
        /// Count of built buttons, set at the end of each rebuild and used as the right-hand scroll
        /// limit.
        /// </summary>
        protected int m_iTotalButtons = 0;
        /// <summary>
        /// Number of cells in view, taken from the columns attribute or computed when that is
        /// "fill"; MoveRight stops once first plus this reaches the total.
        /// </summary>
        protected int m_iShowingButtons = 1;
        /// <summary>
        /// Button holding focus from hover or arrow keys; this is not necessarily the button whose
        /// plugin is active.
        /// </summary>
        protected int m_iSelectedIndex = 0;
        /// <summary>
        /// Button whose plugin ChangeIndex last activated; -1 means none yet, and in that case
        /// OnClick pushes no back action.
        /// </summary>
        protected int m_iCurrentSelectedIndex = -1;
        /// <summary>
        /// The index that was current before the last ChangeIndex, or the last index cleared by
        /// SetStateNormal.
        /// </summary>
        protected int m_iPreviousSelectedIndex = -1;

        protected bool m_bFillWithColumns = false;
        protected Size m_cellSize = System.Drawing.Size.Empty;
        /// <summary>
        /// Cell width divided by height, set only when both are nonzero; for example, 120 by 80
        /// gives 1.5.
        /// </summary>
        protected float m_cellRatio = 0.0f;

        protected int m_ButtonsWidth = 0;

		// event data
		public event EventHandler ItemClicked;

        #endregion
        #region Public fields

		public CategoryID CategoryID
		{
			get 
            { 
                return m_categoryID;
			}
			// Assigning a category re-queries the plugins at once and rebuilds the buttons.
			set 
            { 
                m_categoryID = value;

                // if the plug-in is valid for this category, then we are handling it!
                GetAssociatedPlugins();

			}
		}
		public ArrayList Plugins
		{
			get 
            { 
                return m_plugins; 
			}
			set 
            { 
                m_plugins = value; 
			}
		}
		public ArrayList LocationKeys
		{
			get 
            { 
                return m_locationKeys;
			}
			set 
            { 
                m_locationKeys = value; 
			
                // Position in both parallel lists. It advances for every key, handled or not, so
                // each button takes the plugin that sits at its key's own position.
                int iPluginIndex = 0;

                // clear the list, and build it over again
                // this is called when new plugins are combined and re-sorted
                this.Clear();

                if ( m_eventButtons == null )
                {
                    m_eventButtons = new ArrayList();
                }
                else
                {
                    m_eventButtons.Clear();
                }

                // Only handled keys get buttons. With keys A (handled), B (not) and C (handled), A
                // and C get IDs "0" and "1", while C's plugin still comes from position 2.
                foreach( LocationKey key in m_locationKeys )
                {
                    // make sure there is a handler first!
                    if ( key.Handled == false )
                    {
                        // nobody plugged into the interface
                    }
                    else
                    {
                        EventButton eb = (EventButton)this.CreateChild( "event.button" );
                        // The child is re-registered under its index in m_eventButtons, which is
                        // the key that every focus and arrow handler uses to find it.
                        m_children.Remove( eb.ID );
                        eb.ID = m_eventButtons.Count.ToString();
                        m_children.Add( eb.ID, eb );
                        // Hovering moves focus only; a click activates the button's plugin through
                        // OnClick.
                        eb.MouseEnter += new EventHandler( OnItemMouseEnter );
                        eb.Click += new EventHandler( OnClick );

                        // switch between instances for plugs!
                        if ( key.SelectionText != null )
                            eb.Name = key.SelectionText;
                        else if ( key.ButtonText != null )
                            eb.Name = key.ButtonText;
                        else
                        {
                            // the button texts come from the plugin metadata
                            DMXPlugInDll dmxPlugin = m_plugins[iPluginIndex] as DMXPlugInDll;
                            eb.Name = dmxPlugin.MenuItem;
                        }

                        eb.Plugin = m_plugins[ iPluginIndex ] as PlugInDll;

                        eb.LocationKey = m_locationKeys[ iPluginIndex ] as LocationKey;

                        eb.SetButtonToolTips( key.Tip_Title, key.Tip_Content );

                        m_eventButtons.Add( eb );
                    }

                    iPluginIndex++;
                }
                // RefreshThumb lays out the new buttons starting from the reset first index of 0.
                m_iTotalButtons = m_eventButtons.Count;
                RefreshThumb();
			}
		}
		public int FirstVisibleButton
		{
			set
			{
				int oldFirst = m_iFirstButton;
				m_iFirstButton = value;

				// Layout is redone only when the value actually changes.
				if ( oldFirst != m_iFirstButton )
					RefreshThumb();
			}

			get
			{
				return m_iFirstButton;
			}
		}

        /// <summary>
        /// Places each EventButton one cell width apart, shifted left by m_iFirstButton cells, and
        /// shows only buttons that lie fully inside this control's rectangle. Example: with X 10,
        /// width 300, cell and button width 100 and first 1, buttons land at -90 (hidden), 10, 110,
        /// 210 and 310 (hidden, since it would end at 410). Position follows the enumeration order
        /// of m_children, not the button IDs.
        /// </summary>
        private void RefreshThumb()
        {
            // move all the children horizontally
            int i = 0;
            int iVisi = 0;
            foreach ( DictionaryEntry de in this.m_children )
            {
                UIObject o = de.Value as UIObject;

                EventButton eb = o as EventButton;
                if ( eb != null )
                {
                    int adjustIndex = i - m_iFirstButton;
                    
                    Rectangle rectOriginal = o.OriginalRect;

                    rectOriginal.X = ( m_cellSize.Width * adjustIndex ) + OriginalRect.X;

                    o.OriginalRect = rectOriginal;

                    o.Visible = OriginalRect.Contains( rectOriginal );

                    iVisi++;
                    i++;
                }
            }
        }


        /// <summary>
        /// Only returns TRUE when the size of the trackbar will fit the large button
        /// </summary>
        public bool ShowButtons
        {
            get
            {
                bool bRetVal = false;

                // Example: 5 buttons with 3 columns gives true; 2 buttons with 3 columns gives
                // false.
                if ( m_iTotalButtons >= m_iShowingButtons )
                {
                    bRetVal = true;
                }

                return bRetVal;
            }
        }


        public int SelectedIndex
        {
            // Moves keyboard focus only: the old and new buttons are looked up by index string,
            // and the focus call is skipped if the lookup gives no EventButton. No range check is
            // made and no plugin is loaded.
            set
            {
                // tell the previousindex to kill its focus
                EventButton prev = m_children[ m_iSelectedIndex.ToString() ] as EventButton;
                if ( prev != null )
                {
                    prev.KillFocus();
                }

                m_iSelectedIndex = value;

                EventButton current = m_children[ m_iSelectedIndex.ToString() ] as EventButton;
                if ( current != null )
                {
                    current.SetFocus();
                }
            }

            get
            {
                return m_iSelectedIndex;
            }
        }
        public int PreviousSelected
        {
            get
            {
                return m_iPreviousSelectedIndex;
            }
        }
        public int CurrentSelected
        {
            get
            {
                return m_iCurrentSelectedIndex;
            }
        }

		/// <summary>
		/// Maps an integer index onto the string keys the children are stored under, hiding the
		/// base indexer.
		/// </summary>
		public new UIObject this[int nIndex]
		{
			get
			{
				return this[nIndex.ToString()];
			}

			set
			{
				this[nIndex.ToString()] = value;
			}
		}

        #endregion
        #region Constructors

        public EventList(UIObject parent, XmlNode node, int iAssembly):base(parent, node, iAssembly)
		{
            // Reads the layout from the XML node: columns takes a count or "fill", and cellHeight
            // and cellWidth take a number or "fill" (this control's own size). Any other
            // non-numeric value makes Convert.ToInt32 throw.
            XmlAttributeCollection attrCollection = node.Attributes;
            XmlNode columnNode = attrCollection.GetNamedItem( "columns" );

            m_szStyle = "EventList";

            if ( columnNode != null )
            {
                if ( columnNode.Value == "fill" )
                {
                     m_bFillWithColumns = true;
                }
                else 
                {
                    m_iShowingButtons = Convert.ToInt32(columnNode.Value);
                }
            }

            columnNode = attrCollection.GetNamedItem("cellHeight");
            if ( columnNode != null )
            {
                if ( columnNode.Value == "fill" )
                {
                    m_cellSize.Height = OriginalRect.Height;
                }
                else 
                {
                    m_cellSize.Height = Convert.ToInt32(columnNode.Value);
                }
            }

            columnNode = attrCollection.GetNamedItem("cellWidth");
            if ( columnNode != null )
            {
                if ( columnNode.Value == "fill" )
                {
                    m_cellSize.Width = OriginalRect.Width;
                }
                else 
                {
                    m_cellSize.Width = Convert.ToInt32(columnNode.Value);
                }
            }

            if ( m_cellSize.Width != 0 && m_cellSize.Height != 0 )
            {
                m_cellRatio = (float) ((float)m_cellSize.Width / (float)m_cellSize.Height);
            }

            if ( m_bFillWithColumns )
            {
                // Uses integer division, so a width of 350 with cells 100 wide shows 3; a "fill"
                // column count therefore needs a nonzero cellWidth.
                m_iShowingButtons = m_originalRect.Width / m_cellSize.Width;
            }

			m_clipRect = m_originalRect;

			if (m_integralWidth)
				m_clipRect.Width = 0;


            // ItemClicked raised on this list is routed to OnItemClicked.
            this.ItemClicked += new EventHandler(this.OnItemClicked);


            RegisterForMouseMessages();

            RegisterForNavigationMessages();

            RegisterForKeyboardMessages();

		}

		public override void Loaded()
		{
			base.Loaded ();
            // Stays null if the parent is not a NounToolbar.
            m_ownerToolbar = UIParent as NounToolbar;
		}
        public void Rescan()
        {
            // Re-queries plugins for the current category; the buttons are rebuilt only when a key
            // list comes back.
            GetAssociatedPlugins();
        }
        #endregion
        #region Event Processing
        protected void OnItemClicked(Object sender, EventArgs e)
        {
            // Loads the focused button's plugin without a location key and leaves the current
            // index unchanged. m_eventButtons is indexed directly, so SelectedIndex must be below
            // the button count.
            int selIndex = this.SelectedIndex;

            EventButton eb = (EventButton)m_eventButtons[ selIndex ];
            if ( eb.Plugin != null )
            {
                if ( m_ownerToolbar != null
                && m_ownerToolbar.OwnerPane != null )
                {   
                    // this is for graphics and animations, but only on user initiation!!
                    m_ownerToolbar.OwnerPane.SetupSelectedFileList();
                }

				DMXApp.theDMXApp.DMXPluginApp.LoadPlugin( eb.Plugin, null);
				

            }

        }

		public void MoveLeft( Object sender, EventArgs e )
		{
			// These event-handler forms discard the scroll result.
			MoveLeft();
		}
		public void MoveRight( Object sender, EventArgs e )
		{
			MoveRight();
		}

        public bool MoveLeft()
        {
            // Scrolls one cell left and moves focus with it, so focus keeps the same place in
            // view. Returns false only when the first button is already leftmost.
            bool bRetVal = false;

            if ( m_iFirstButton != 0 )
            {
                FirstVisibleButton -= 1;
                SelectedIndex -= 1;

                bRetVal = true;
            }

            return bRetVal;
        }

        public bool MoveRight()
        {
            // Scrolls one cell right while buttons remain past the view. Example: with 5 buttons
            // and 3 shown, first goes 0, 1, 2 and stops there, since 2 + 3 is not below 5.
            bool bRetVal = false;

            if ( m_iFirstButton + m_iShowingButtons < m_iTotalButtons )
            {
                FirstVisibleButton += 1;
                SelectedIndex += 1;
                bRetVal = true;
            }

            return bRetVal;
        }

        #region Clear
        public void Clear()
        {
            // need to free & dispose the child items
            foreach ( DictionaryEntry de in m_children )
            {
                UIObject o = de.Value as UIObject;
                o.Dispose();
            }

            m_iSelectedIndex = 0;
            m_iCurrentSelectedIndex = -1;
            m_iFirstButton = 0;
            m_children.Clear();
        }
        #endregion

        protected void OnItemMouseEnter(Object sender, EventArgs e)
        {
            UIObject eb = sender as UIObject;

            if ( eb != null )
            {
                // Button IDs are their index strings, so the hovered button's ID converts straight
                // to the focus index.
                int i= Convert.ToInt32( eb.ID );

                this.SelectedIndex = i;
            }
        }

        private void ChangeIndex(int newIndex)
        {
            // Makes newIndex the active button. It clears the old button's Selected flag, shifts
            // current into previous, marks the new button if it allows selection, refreshes the
            // owner pane's file list and loads the plugin with its location key. The index must be
            // below the count of m_eventButtons.
            int iIndex = newIndex;

            if ( m_iCurrentSelectedIndex >= 0 )
            {
                EventButton currentSel = m_eventButtons[ m_iCurrentSelectedIndex ] as EventButton;
                currentSel.Selected = false;
            }

            m_iPreviousSelectedIndex = m_iCurrentSelectedIndex;

            m_iCurrentSelectedIndex = newIndex;

            EventButton eb = m_eventButtons[ iIndex ] as EventButton;

            if ( eb != null )
            {
				// Added this check simply because of an ordering issue that occurs on fullscreen toggle
				if ( eb.b_CanSelected() )
				{
					// this is the current
					eb.Selected = true;
				}

                if ( m_ownerToolbar != null
                && m_ownerToolbar.OwnerPane != null )
                {   
                    // this is for graphics and animations, but only on user initiation!!
                    m_ownerToolbar.OwnerPane.SetupSelectedFileList();
                }
				
					DMXApp.theDMXApp.DMXPluginApp.LoadPlugin( eb.Plugin, eb.LocationKey, null);
			}
        }

        #endregion

		#region BackAction

		/// <summary>
		/// Back action can move back animation window to the left, avoiding total re-paint to occur
		/// </summary>
		private class EventBackAction : BackAction 
		{
			/// <summary>
			/// The list to restore, and the index that was current when this action was created.
			/// </summary>
			private EventList mList = null;

			private int mOldIndex = 0;


			/// <summary>
			/// back action can move back 
			/// </summary>
			/// <param name="list"></param>
			public EventBackAction (EventList list)
			{
				mList = list;
				// Read before OnClick calls ChangeIndex, so it holds the button that was active
				// before the click.
				mOldIndex = mList.m_iCurrentSelectedIndex;
			}

			public bool ExecuteBack ()
			{
				// Re-activates the saved button, which reloads its plugin, and scrolls left if
				// that button lies before the first visible cell; it never scrolls right. Every
				// path returns true.
				if (mOldIndex >= mList.m_eventButtons.Count)
					return true;	// the list was rebuilt with fewer buttons since
				mList.ChangeIndex (mOldIndex);
                if ( mList.FirstVisibleButton > mList.CurrentSelected )
                {
                    mList.FirstVisibleButton = mList.CurrentSelected;
                }

                return true;
			}

			public bool ExecuteBack (Boolean bForceShow )
			{
				return ExecuteBack();
			}
			public void Commit() {}
			public string ActionID ()
			{
				// Every instance returns the same single-space ID.
				return " ";
			}

		}
		#endregion

        #region Key processing

        protected void OnClick(object sender, EventArgs e)
        {
            // The back action must be built before ChangeIndex, because its constructor captures
            // the index about to be replaced; the first activation pushes nothing.
            if ( m_iCurrentSelectedIndex >= 0 )
                BackManager.theBackManager.Add( new EventBackAction( this) );


            ChangeIndex( this.SelectedIndex );
        }


        protected void OnSelectionKey(object sender, EventArgs e)
        {
            // Follows the same path as a click, reached from the selection key.
            if ( m_iCurrentSelectedIndex >= 0 )
                BackManager.theBackManager.Add( new EventBackAction( this) );


            ChangeIndex( this.SelectedIndex );
        }

        #region UIObject Key Hooks

        public override void OnSelectionKey(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The key is ignored unless this list holds focus.
            if (!m_bFocus)
				return;


            string trace = this.m_szID + ": nountoolbar OnRightArrow";

            OnSelectionKey( this, new System.EventArgs() );
        }
        #endregion

        #region commands for plugs to call!
        #endregion
        #endregion

        #region Command Processing
        protected virtual void GetAssociatedPlugins()
        {
            ArrayList locationKeys;

			// m_plugins is replaced before LocationKeys is assigned, because that setter pairs
			// each key with the plugin at the same position. When no key list comes back, the
			// existing buttons stay as they were.
			m_plugins = DMXApp.theDMXApp.DMXPluginApp.CheckForHandlingPlugins(m_categoryID, unchecked((LocationKey.Verb)(-1)), out locationKeys, m_ownerToolbar.OwnerPane);

			//Added check for null, since in some cases the return value is null
			if ( locationKeys != null )
				this.LocationKeys = locationKeys;
        }

        /// <summary>
        /// For Japanese, need to override NounTool focus "SetFocus()"
        /// </summary>
        public override void SetFocus()
        {
            // Focuses the list first, then the button at the focus index, so the highlight returns
            // to where it was.
            base.SetFocus ();

            // also tell button current to focus!
            EventButton eventButton = m_children[ m_iSelectedIndex.ToString() ] as EventButton;
            if ( eventButton != null )
            {
                eventButton.SetFocus();
            }
        }

        /// <summary>
        /// For Japanese, need to override NounTool focus "SetFocus()"
        /// </summary>
        public override void KillFocus()
        {
            // A disabled list keeps its state and its m_bFocus flag unchanged.
            if ( !Enabled )
                return;

            base.SetState ("normal");

            // also tell button current not to focus!
            EventButton eventButton = m_children[ m_iSelectedIndex.ToString() ] as EventButton;
            if ( eventButton != null )
            {
                eventButton.KillFocus();
            }

            m_bFocus = false;
        }


        public override void OnUpArrow(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (!m_bFocus)
				return;

            string trace = this.m_szID + ": eventlist OnUpArrow";

            // up arrow, dont do any thing! change focus
            EventButton eb = m_children[ m_iSelectedIndex.ToString() ] as EventButton;

            if ( eb != null )
            {    
                // Forwarded to the focused button's up-arrow event; the list's own indexes do not
                // change.
                eb.RaiseUpArrowEvent( eb, e );
            }
        }
        public override void OnDownArrow(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (!m_bFocus)
				return;

            string trace = this.m_szID + ": eventlist OnDownArrow";

            EventButton eb = m_children[ m_iSelectedIndex.ToString() ] as EventButton;

            if ( eb != null )
            {    
                // Forwarded to the focused button's down-arrow event; the list's own indexes do
                // not change.
                eb.RaiseDownArrowEvent( eb, e );
            }
        }
        public override void OnLeftArrow(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (!m_bFocus)
				return;

            string trace = this.m_szID + ": eventlist OnLeftArrow";


            // This is the button we are going to send the time event to
            EventButton evButton = m_children[ m_iSelectedIndex.ToString() ] as EventButton;

            if ( evButton != null )
            {    
                // Scrolls whenever the view is not at the start, moving focus with it. Otherwise
                // focus steps left inside the view, and at index 0 the key goes to the button's
                // left-arrow event. Example: first 2 and focus 3 become first 1 and focus 2.
                bool bMovingViewListBox = MoveLeft();

                // don't want to change
                if ( bMovingViewListBox == false )
                {
                    // there is the ungraceful situation where there are only ( NumShowing )
                    // and you NEED to check to make sure you are not at the end of the list
                    if ( m_iSelectedIndex > 0 )
                    {
                        SelectedIndex -= 1;

                        // don't forward the event!
                    }
                    else
                    {    
                        // we are looking at the beginning of the list, so simply strobe to next leftarrow
                        evButton.RaiseLeftArrowEvent( evButton, e );
                    }
                }
            }
        }

        public override void OnRightArrow(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // only if we are actually looking at the container!!!
            if (!m_bFocus)
				return;

            string trace = this.m_szID + ": eventlist OnRightArrow";

            // This is the button we are going to send the time event to
            EventButton evButton = m_children[ m_iSelectedIndex.ToString() ] as EventButton;

            if ( evButton != null )
            {    
                // Scrolls while buttons remain past the view. At the end, focus steps right up to
                // the last button, where the key is dropped without being forwarded. Example: with
                // 5 buttons, 3 shown, first 2 and focus 3, focus moves to 4 and then stays.
                bool bMovingViewListBox = MoveRight();

                // don't want to change
                if ( bMovingViewListBox == false  )
                {
                    // there is the ungraceful situation where there are only ( NumShowing )
                    // and you NEED to check to make sure you are not at the end of the list
                    if ( m_iSelectedIndex < m_iTotalButtons -1 )
                    {
                        SelectedIndex += 1;
                    }
                }
            }

        }
        #endregion

        public virtual void SetStateSelected( int index )
        {
            // Marks a button active and focused without loading its plugin or clearing the
            // Selected flag of the previously active button; negative or unknown indexes are
            // ignored.
            if ( index >= 0 )
            {
                EventButton current = m_children[ index.ToString() ] as EventButton;
                if ( current != null )
                {
                    this.SelectedIndex = index;
                    m_iCurrentSelectedIndex = this.SelectedIndex;
                    current.Selected = true;
                }
            }
        }
        public virtual void SetStateNormal( int index )
        {
            // Clears a button's Selected flag and records it as previous; the current index is
            // left as it is.
            if ( index >= 0 )
            {
                EventButton current = m_children[ index.ToString() ] as EventButton;
                if ( current != null )
                {
                    m_iPreviousSelectedIndex = index;
                    current.Selected = false;
                }
            }
        }
        public virtual void SetStateEnable( int index )
        {
            // Enable and disable change only the button's Enabled flag; negative or unknown
            // indexes do nothing.
            if ( index >= 0 )
            {
                EventButton current = m_children[ index.ToString() ] as EventButton;
                if ( current != null )
                {
                    current.Enabled = true;
                }
            }
        }
        public virtual void SetStateDisable( int index )
        {
            if ( index >= 0 )
            {
                EventButton current = m_children[ index.ToString() ] as EventButton;
                if ( current != null )
                {
                    current.Enabled = false;
                }
            }
        }
	}
}
