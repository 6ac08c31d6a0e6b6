/*
 * Shows the playlist overlay built by BDAVOverlayList with its header and background, and hides it
 * again after a period without activity. ShowDataGrid fills the list, and UpdateContent then makes
 * the whole grid visible only when the list's first child is a BDAVMenuButton. While the grid is
 * visible, mouse and key input is forwarded to the list, and each mouse move inside it or change
 * of selection restarts a timer; the timer's timeout, posted back to the captured UI context,
 * calls HideDataGrid. The player's HoldAutoRender flag follows the grid's visibility.
 */
using System;
using CommonUIManaged.UIObjects;
using System.Xml;
using System.Threading;
using CommonUIManaged.Engine;
using System.Windows.Forms;
using CommonUIManaged.Utility;
using static CommonUIManaged.Engine.Category;
using System.Drawing;

namespace DVDPlayback.Controls
{
    /// <summary>
    /// Header row whose string indexer returns the named child as Text, or null when the child is
    /// missing or of another type.
    /// </summary>
    public class GridHead : UIObject
    {
        public Text this[string szIndex]
        {
            get
            {
                Text retText    = null;
                UIObject textUI = base[szIndex];
                if (textUI != null)
                {
                    retText     = textUI as CommonUIManaged.UIObjects.Text;
                }

                return retText;
            }
        }

        public GridHead(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
        {
            m_szStyle               = "DMXDataGrid";
        }
    }

    public class DMXDataGrid : UIObject
    {
        public enum GridType
        {
            BDAVGrid        = 0,
            DashVRGrid      = 1,
        }

        BDAVOverlayList list            = null;
        GridHead head                   = null;
        CommonUIManaged.UIObjects.Bitmap backGround = null;
        GridType m_nGridType            = GridType.BDAVGrid;
        private bool bVisible           = false;
        /// <summary>
        /// Visibility is reported from bVisible, which UpdateContent and HideDataGrid keep in step
        /// with the child controls, not from the base state.
        /// </summary>
        public override bool Visible { get { return bVisible; } }

        System.Threading.Timer stateTimer;
        SynchronizationContext m_uiContext  = null;
        /// <summary>
        /// Token of the current timer, compared by OnStateTimeout.
        /// </summary>
        object m_timerState                 = null;
        
        public DMXDataGrid(UIObject parent, XmlNode node, int iAssembly) 
                    : base(parent, node, iAssembly)
        {
            m_szStyle                   = "DMXDataGrid";
            this.RegisterForMouseMessages();
            this.RegisterForNavigationMessages();
        }  
      
        public override void Loaded()
        {
            base.Loaded ();
            bVisible                    = false;
            // The children are looked up by name from the layout and all start hidden; a change of
            // list selection restarts the hide timer.
            list                        = this["overlay.menu"] as BDAVOverlayList;
            list.SelectedIndexChanged   += new EventHandler(list_SelectedIndexChanged);
            list.Visible                = false;
            head                        = this["head"] as GridHead;
            head.Visible                = false;
            backGround                  = this["box.textarea"] as CommonUIManaged.UIObjects.Bitmap;
            backGround.Visible          = false;
        }

        protected override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);

            if (list != null && list.Visible)
            {
                // Only moves inside the list's rectangle count as activity and restart the
                // countdown.
                if (list.OriginalRect.Contains(e.X, e.Y))
                {
                    RaiseMouseMoveEvent(list, e);

                    // start countdown timer
                    StartStateTimer();
                }
            } 
        }

        protected override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);
            if (list != null)
            {
                if (list.OriginalRect.Contains(e.X, e.Y))
                {
                    RaiseMouseDownEvent(list, e);
                }

            }
        }

        protected override void OnMouseUp(object sender, MouseEventArgs e)
        {
            base.OnMouseUp(sender, e);
            if (list != null)
            {
                if (list.OriginalRect.Contains(e.X, e.Y))
                {
                    RaiseMouseUpEvent(list, e);
                }
            }
        }

        protected override void OnMouseWheel(object sender, MouseEventArgs e)
        {
            base.OnMouseWheel(sender, e);
            if (list != null && list.Visible)
            {
                RaiseMouseWheelEvent(list, e);
            }
        }

        public override void OnKeyDown(object sender, KeyEventArgs e)
        {
            base.OnKeyDown(sender, e);

            if (list != null && list.Visible)
            {
                RaiseKeyDownEvent(list, e);
            }
        }

        /// <summary>
        /// These navigation handlers don't call the base and pass the key to the list only while it
        /// is shown.
        /// </summary>
        public override void OnSelectionKey(object sender, KeyEventArgs e)
        {
            if (list != null && list.Visible)
            {
                RaiseSelectionKeyEvent(list, e);
            }
        }

        public override void OnUpArrow(object sender, KeyEventArgs e)
        {
            if (list != null && list.Visible)
            {
                RaiseUpArrowEvent(list, e);
            }
        }

        public override void OnDownArrow(object sender, KeyEventArgs e)
        {
            if (list != null && list.Visible)
            {
                RaiseDownArrowEvent(list, e);
            }
        }

        public void ShowDataGrid(GridType type)
        {
            m_nGridType         = type;
            // The type is stored first because UpdateContent uses it to keep the header hidden for
            // DashVR.
            list.CreatePlayList(type);
            UpdateContent();
        }

        public void UpdateContent()
        {
            // The list counts as shown only when its first child is a BDAVMenuButton; an empty
            // list, such as after a click cleared it, gives false and hides everything.
            bool bListVisible   = list.Count > 0 ? list[0] is BDAVMenuButton :false;

            if (bListVisible)
            {
                StartStateTimer();
            }
            else
            {
                RemoveStateTimer();
            }
            list.Visible        = bListVisible;
            if( m_nGridType == GridType.DashVRGrid)
                head.Visible    = false;
            else
            head.Visible        = bListVisible;
            backGround.Visible  = bListVisible;
            bVisible            = bListVisible;

            if ( CommonUIManaged.D3DApp.theApp.player != null)
            {
                // HoldAutoRender is held while the grid shows and released when it hides.
                CommonUIManaged.D3DApp.theApp.player.HoldAutoRender = bListVisible;
            }
       }

        public void HideDataGrid()
        {
            // Clearing the list and removing the timer here means a later UpdateContent call finds
            // nothing to show.
            bVisible                = false;
            backGround.Visible      = false;
            list.Clear();
            list.Visible            = false;
            head.Visible            = false;
            RemoveStateTimer();

            if ( CommonUIManaged.D3DApp.theApp.player != null)
            {
                CommonUIManaged.D3DApp.theApp.player.HoldAutoRender = false;
            }
        }


        private void RemoveStateTimer()
        {
            if (stateTimer != null)
            {
                stateTimer.Dispose();
                stateTimer      = null;
                // Dropping the token makes any tick already posted to the UI context return
                // without hiding.
                m_timerState    = null;
            }
        }

        private void StartStateTimer()
        {
            // remove old one if there were any
            RemoveStateTimer();

            // Capturing the current context lets TimerProc, which runs on a thread-pool thread,
            // post the timeout back to the thread that started the timer.
            m_uiContext                     = SynchronizationContext.Current;
            // The AutoResetEvent is passed as the timer state and is never signalled here; it only
            // serves as the token that OnStateTimeout compares. After the first tick the timer
            // fires every 1000 ms until OnStateTimeout disposes it.
            AutoResetEvent autoEvent        = new AutoResetEvent(false);
            m_timerState                    = autoEvent;
            TimerCallback timerDelegate     = new TimerCallback(TimerProc);

            // Create a timer that fires after five seconds.
            stateTimer                      = new System.Threading.Timer(timerDelegate, autoEvent, 5000, 1000);
        }

        private void TimerProc(Object stateInfo)
        {
            // Without a captured context the timeout runs directly on the timer's thread.
            SynchronizationContext ctx = m_uiContext;
            if (ctx != null)
                ctx.Post(OnStateTimeout, stateInfo);
            else
                OnStateTimeout(stateInfo);
        }

        private void OnStateTimeout(object stateInfo)
        {
            // Ticks from a timer that was replaced or removed are dropped here, so only the newest
            // countdown can hide the grid.
            if (stateInfo != m_timerState)
                return;

            // remove time because the timer only needs to get called once
            if (stateTimer != null)
            {
                stateTimer.Dispose();
                stateTimer = null;
            }

            HideDataGrid();            
        }

        private void list_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Remove old timer, and set up new one
            StartStateTimer();
        }
    }
}
