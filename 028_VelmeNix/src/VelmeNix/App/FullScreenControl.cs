/*
 * Switches the main window into and out of full screen through the bFullScreenMode setter. It
 * remembers the window state before entering so that leaving can restore it. Entering maximizes
 * the window, hides the transport pane and shows the control pane. Each change also flips the
 * fullscreen and restore player buttons. OldState lets callers overwrite the remembered state.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using CommonUIManaged;
using CommonUIManaged.UIObjects;

namespace VelmeNix.App
{
    /// <summary>
    /// Switches the main window between full screen and its previous state.
    /// </summary>
    public class FullScreenControl
    {
        [DllImport("User32", EntryPoint = "PostMessage")]
        protected static extern bool PostMessage(IntPtr hWnd, uint msg, uint wParam, uint lParam);

        private FormWindowState m_nOldState = FormWindowState.Normal;
        private bool m_bMode = false;

        public FullScreenControl()
        {
            m_nOldState = D3DApp.theApp.WindowState;
        }

        public bool bFullScreenMode
        {
            get
            {
                return m_bMode;
            }
            set
            {
                // Assigning the current value returns early, so a repeated entry does not
                // overwrite the saved state with the maximized one.
                if (m_bMode == value)
                {
                    return;
                }
                m_bMode = value;
                DMXView view = DMXApp.theDMXApp.View as DMXView;
                if (m_bMode)
                {
                    // Captured before maximizing so that leaving full screen returns to this
                    // state.
                    m_nOldState = D3DApp.theApp.WindowState;
                    D3DApp.theApp.View.MaximizeMainWindow();
                    ((UIObject)view.TransPane).Visible = false;
                    ((UIObject)view.ControlPane).Visible = true;
                }
                else
                {
                    D3DApp.theApp.WindowState = m_nOldState;
                    // RestoreMainWindow is called only when the restored state is Normal; a
                    // minimized or maximized state is left to the WindowState assignment.
                    if (D3DApp.theApp.WindowState == FormWindowState.Normal)
                    {
                        D3DApp.theApp.View.RestoreMainWindow();
                    }
                }
                // The fullscreen button gets !m_bMode and the restore button gets m_bMode, so the
                // two swap on every change.
                view.ControlPane.SetPlayerButtonStatus("transport.fullscreen", true, !m_bMode);
                view.ControlPane.SetPlayerButtonStatus("transport.restore", true, m_bMode);
            }
        }

        public FormWindowState OldState
        {
            set
            {
                m_nOldState = value;
            }
        }
    }
}
