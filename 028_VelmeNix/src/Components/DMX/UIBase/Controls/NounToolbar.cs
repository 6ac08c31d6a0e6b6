/*
 * Wraps a child event list with left and right scroll buttons into a single toolbar control.
 * Loaded looks up the three children by id and wires the button clicks to the list's scroll
 * methods. Until Loaded runs, the fields stay null and every forwarding member falls back to a
 * default. Rendering shows or hides the buttons to match the list, and key input is routed to
 * whichever child holds focus.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;

using CommonUIManaged.Engine;
using static CommonUIManaged.Engine.Category;
using Button = CommonUIManaged.UIObjects.Button;
using CommonUIManaged.UIObjects;

using Microsoft.DirectX.Direct3D;

using VelmeNix.Panes;

namespace VelmeNix.Controls
{
	/// <summary>
	/// toolbar holding an event list with left and right scroll buttons
	/// </summary>
	public class NounToolbar : UIObject
	{
		protected Button m_leftButton = null;
		protected Button m_rightButton = null;
		protected EventList m_eventList = null;
		protected VerbAndNounPane m_ownerPane = null;

        /// <summary>
        /// Forwards to the event list. With no list, the getter returns -1 cast to CategoryID as a
        /// no-list marker and the setter does nothing.
        /// </summary>
        public CategoryID CategoryID
        {
            get
            {
                if (m_eventList != null)
                    return m_eventList.CategoryID;
                else
                    return unchecked((CategoryID)(-1));
            }
            set
            {
                if (m_eventList != null)
                    m_eventList.CategoryID = value;
            }
        }

        /// <summary>
        /// Forwards to the event list. With no list, the getter returns null and the setter does
        /// nothing.
        /// </summary>
        public ArrayList LocationKeys
        {
            get
            {
                if (m_eventList != null)
                    return m_eventList.LocationKeys;
                else
                    return null;
            }
            set
            {
                if (m_eventList != null)
                    m_eventList.LocationKeys = value;
            }
        }

		/// <summary>
		/// Child controls are not looked up here, since they are resolved in Loaded. The
		/// constructor sets the style name and subscribes to mouse, navigation and keyboard
		/// messages.
		/// </summary>
		public NounToolbar( UIObject parent, XmlNode node, int iAssembly ) : base(parent,node,iAssembly)
		{
			XmlNamedNodeMap attmap = node.Attributes;

			XmlNode n = attmap.GetNamedItem( "columns" );

			m_szStyle = "NounToolbar";
			RegisterForMouseMessages();
			RegisterForNavigationMessages();
			RegisterForKeyboardMessages();
		}

        public VerbAndNounPane OwnerPane
        {
            get
            {
                return m_ownerPane;
            }
        }

		public override void Loaded()
		{
			m_ownerPane = this.UIParent as VerbAndNounPane;

			// Each child is found by its id. The as-casts leave a field null when the child is
			// missing or has another type.
			m_leftButton = this["left.button"] as Button;
			m_rightButton = this["right.button"] as Button;
			m_eventList = this["event.list"] as EventList;

			if( m_leftButton != null )
				m_leftButton.Click += new EventHandler(MoveLeftClick);

			if( m_rightButton != null )
				m_rightButton.Click += new EventHandler(MoveRightClick);

			// Only when the parent is a PaneWithTips does each present button receive that pane as
			// its container.
			PaneWithTips pane = this.UIParent as PaneWithTips;

			if( pane != null )
			{
				if( m_leftButton != null )
				{
					ButtonWithTip bwt = m_leftButton as ButtonWithTip;
					bwt.SetContainer(pane);
				}

				if( m_rightButton != null )
				{
					ButtonWithTip bwt = m_rightButton as ButtonWithTip;
					bwt.SetContainer(pane);
				}
			}

		}

		/// <summary>
		/// Passes mouse-enter on to the deepest child under the pointer, so the inner buttons get
		/// hover. Nothing is raised when the args carry no position or the hit is the toolbar
		/// itself.
		/// </summary>
		protected override void OnMouseEnter( object sender, EventArgs e )
		{
			MouseEventArgs m = e as MouseEventArgs;
			UIObject hit = m == null ? null : DeeplyFindObjectHit( new System.Drawing.Point( m.X, m.Y ) );
			if( hit != null && hit != this )
				RaiseMouseEnterEvent( hit, e );
		}

		/// <summary>
		/// Same routing as mouse-enter, so a press on a child button reaches that button and not
		/// the toolbar.
		/// </summary>
		protected override void OnMouseDown( object sender, MouseEventArgs e )
		{
			UIObject hit = DeeplyFindObjectHit( new System.Drawing.Point( e.X, e.Y ) );
			if( hit != null && hit != this )
				RaiseMouseDownEvent( hit, e );
		}

		/// <summary>
		/// Scrolls the event list when the right button is clicked, passing the button's sender and
		/// args through.
		/// </summary>
		protected void MoveRightClick( object sender, EventArgs e ) 
		{
            if (m_eventList != null)
            {
                m_eventList.MoveRight(sender, e);
            }
		}

		/// <summary>
		/// Scrolls the event list when the left button is clicked, passing the button's sender and
		/// args through.
		/// </summary>
		protected void MoveLeftClick( object sender, EventArgs e ) 
		{
            if (m_eventList != null)
            {
                m_eventList.MoveLeft(sender, e);
            }
        }

        public void ReScan()
        {
            if (m_eventList != null)
            {
                m_eventList.Rescan();
            }
        }

		/// <summary>
		/// Before the base draws the children, every frame sets both buttons' visibility and
		/// enabled state to the list's ShowButtons flag. With no list, the buttons are hidden and
		/// disabled.
		/// </summary>
		public override void RenderClient( Device device ) 
		{
            if (m_eventList == null)
            {
                m_leftButton.Visible = false;
                m_leftButton.Enabled = false;
                m_rightButton.Visible = false;
                m_rightButton.Enabled = false;
            }
            else
            {
                if (m_eventList.ShowButtons)
                {
                    m_leftButton.Visible = true;
                    m_leftButton.Enabled = true;
                    m_rightButton.Visible = true;
                    m_rightButton.Enabled = true;
                }
                else
                {
                    m_leftButton.Visible = false;
                    m_leftButton.Enabled = false;
                    m_rightButton.Visible = false;
                    m_rightButton.Enabled = false;
                }
            }

			base.RenderClient( device );
			return;
		}

		/// <summary>
		/// Focus is handed straight to the event list, so the first keys after focusing go to the
		/// list. A disabled toolbar ignores the call.
		/// </summary>
		public override void SetFocus() 
		{
			if( !Enabled )
				return;

			SetState( "focus" );
			m_bFocus = true;
			m_eventList.SetFocus();
		}

		/// <summary>
		/// Clears focus from whichever of the three children holds it, then marks the toolbar
		/// unfocused.
		/// </summary>
		public override void KillFocus() 
		{
			if( !Enabled )
				return;

			SetState( "normal" );
            if (m_leftButton.HasFocus) m_leftButton.KillFocus();
            if (m_rightButton.HasFocus) m_rightButton.KillFocus();
            if (m_eventList.HasFocus) m_eventList.KillFocus();
            m_bFocus = false;
        }

		/// <summary>
		/// Ignored unless the toolbar has focus. The children are checked in order: right button,
		/// left button, event list. The first focused one gets the key re-raised with itself as
		/// sender, and if none is focused the key is dropped.
		/// </summary>
		public override void OnUpArrow(Object sender, KeyEventArgs e)
		{

			if (!this.m_bFocus) return;

			Debug.WriteLine(m_szID + ": nountoolbar OnUpArrow");

			if (m_rightButton.HasFocus)
			{
				m_rightButton.RaiseUpArrowEvent(m_rightButton, e);
			}
			else if (m_leftButton.HasFocus)
			{
				m_leftButton.RaiseUpArrowEvent(m_leftButton, e);
			}
			else if (m_eventList.HasFocus)
			{
				m_eventList.RaiseUpArrowEvent(m_eventList, e);
			}
		}

		/// <summary>
		/// Same focus gate and right, left, list routing as OnUpArrow, for the down key.
		/// </summary>
		public override void OnDownArrow(Object sender, KeyEventArgs e)
		{
			if (!this.m_bFocus) return;

			Debug.WriteLine(m_szID + ": nountoolbar OnDownArrow");

			if (m_rightButton.HasFocus)
			{
				m_rightButton.RaiseDownArrowEvent(m_rightButton, e);
			}
			else if (m_leftButton.HasFocus)
			{
				m_leftButton.RaiseDownArrowEvent(m_leftButton, e);
			}
			else if (m_eventList.HasFocus)
			{
				m_eventList.RaiseDownArrowEvent(m_eventList, e);
			}
		}

		/// <summary>
		/// Same routing for the left key. Moving focus between children is left to the child that
		/// receives it.
		/// </summary>
		public override void OnLeftArrow(Object sender, KeyEventArgs e)
		{
			if (!this.m_bFocus) return;

			Debug.WriteLine(m_szID + ": nountoolbar OnLeftArrow");

			if (m_rightButton.HasFocus)
			{
				m_rightButton.RaiseLeftArrowEvent(m_rightButton, e);
			}
			else if (m_leftButton.HasFocus)
			{
				m_leftButton.RaiseLeftArrowEvent(m_leftButton, e);
			}
			else if (m_eventList.HasFocus)
			{
				m_eventList.RaiseLeftArrowEvent(m_eventList, e);
			}
		}

		/// <summary>
		/// Same routing for the right key.
		/// </summary>
		public override void OnRightArrow(Object sender, KeyEventArgs e)
		{
			if (!this.m_bFocus) return;

			Debug.WriteLine(m_szID + ": nountoolbar OnRightArrow");

			if (m_rightButton.HasFocus)
			{
				m_rightButton.RaiseRightArrowEvent(m_rightButton, e);
			}
			else if (m_leftButton.HasFocus)
			{
				m_leftButton.RaiseRightArrowEvent(m_leftButton, e);
			}
			else if (m_eventList.HasFocus)
			{
				m_eventList.RaiseRightArrowEvent(m_eventList, e);
			}
		}


		/// <summary>
		/// Same routing for the selection key, so pressing it on a focused scroll button acts on
		/// that button.
		/// </summary>
		public override void OnSelectionKey(Object sender, KeyEventArgs e)
		{
			if (!this.m_bFocus) return;

			Debug.WriteLine(m_szID + ": nountoolbar OnRightArrow");

			if (m_rightButton.HasFocus)
			{
				m_rightButton.RaiseSelectionKeyEvent(m_rightButton, e);
			}
			else if (m_leftButton.HasFocus)
			{
				m_leftButton.RaiseSelectionKeyEvent(m_leftButton, e);
			}
			else if (m_eventList.HasFocus)
			{
				m_eventList.RaiseSelectionKeyEvent(m_eventList, e);
			}
		}

		/// <summary>
		/// Returns the list's CurrentSelected, or -1 when there is no list, for example before
		/// Loaded.
		/// </summary>
		public virtual int GetSelectedIndex()
		{
			int i = -1;
			if( m_eventList != null )
				i = m_eventList.CurrentSelected;
			return i;
		}

		/// <summary>
		/// Returns the list's PreviousSelected, or -1 when there is no list.
		/// </summary>
		public virtual int GetPreviousSelectedIndex()
		{
			int i = -1;
			if( m_eventList != null )
				i = m_eventList.PreviousSelected;
			return i;
		}

		/// <summary>
		/// This and the three state setters below pass the index to the event list unchanged and do
		/// nothing when there is no list.
		/// </summary>
		public virtual void SetButtonNormalState( int index )
		{
			if( m_eventList != null )
				m_eventList.SetStateNormal( index );
		}

		public virtual void SetButtonSelectedState( int index )
		{
			if( m_eventList != null )
				m_eventList.SetStateSelected( index );
		}

		public virtual void SetButtonEnableState( int index )
		{
			if( m_eventList != null )
				m_eventList.SetStateEnable( index );
		}

		public virtual void SetButtonDisableState( int index )
		{
			if( m_eventList != null )
				m_eventList.SetStateDisable( index );
		}
	}
}
