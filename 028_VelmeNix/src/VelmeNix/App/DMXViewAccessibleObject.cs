/*
 * Reports the visible panes of the main view as accessible children. GetChildCount and GetChild
 * must agree on which pane sits at which index. While the message box pane is shown it is the only
 * child, at index 0. Otherwise the current pane and the music follow-me pane take indices 0 and 1,
 * and the transport and control panes are added when present and visible. Both methods read the
 * view from D3DApp.theApp on every call.
 */
using System.Windows.Forms;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;

namespace VelmeNix.App
{
    /// <summary>
    /// Accessibility object exposing the visible panes of the main view.
    /// </summary>
    public class DMXViewAccessibleObject : ViewAccessibleObject
    {
        private UIObject m_owner = null;

        public DMXViewAccessibleObject(Control ctrl)
            : base(ctrl)
        {
            m_owner = D3DApp.theApp.View;
        }

        public override int GetChildCount()
        {
            // Starts from the two panes at indices 0 and 1, then adds one for each optional pane
            // that is present and visible.
            int count = 2;
            DMXView view = D3DApp.theApp.View as DMXView;
            if (D3DApp.theApp.View.ShowMessageBoxPane)
            {
                count = 1;
            }
            else
            {
                if (view.TransPane != null && ((UIObject)view.TransPane).Visible)
                {
                    count++;
                }
                if (view.ControlPane != null && ((UIObject)view.ControlPane).Visible)
                {
                    count++;
                }
            }
            return count;
        }

        public override AccessibleObject GetChild(int index)
        {
            DMXView view = D3DApp.theApp.View as DMXView;
            if (D3DApp.theApp.View.ShowMessageBoxPane && index == 0)
            {
                return ((UIObject)D3DApp.theApp.View.MessageBoxPane).UIAccessObject;
            }
            switch (index)
            {
                case 0:
                    return ((UIObject)D3DApp.theApp.CurrentPane).UIAccessObject;
                case 1:
                    return ((UIObject)view.MusicFollowMePane).UIAccessObject;
                // Index 2 is the transport pane when it is visible; if it is not, the control pane
                // moves up to index 2. With both panes visible the count is 4 and index 3 is the
                // control pane.
                case 2:
                    if (view.TransPane != null && ((UIObject)view.TransPane).Visible)
                    {
                        return ((UIObject)view.TransPane).UIAccessObject;
                    }
                    return ((UIObject)view.ControlPane).UIAccessObject;
                case 3:
                    return ((UIObject)view.ControlPane).UIAccessObject;
                default:
                    return null;
            }
        }
    }
}
