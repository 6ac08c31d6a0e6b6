/*
 * A pane base that enables or disables the picture action buttons (print, burn, modify, rotate,
 * rename, delete, deselect) as a group. They start disabled once the pane has loaded. They are
 * enabled only when a thumbnail list assigned through MonitorList reports at least one selected
 * item.
 */
namespace MyPictures
{
    using CommonUIManaged.UIObjects;
    using System.Xml;
    using MyPictures.Controls ;

    public class BasePane : Pane
    {
        /// <summary>
        /// Write-only: assigning a list re-evaluates its selection at that moment, so the setter
        /// must be assigned again after each selection change to keep the buttons in step.
        /// </summary>
        protected MyPictures.Controls.ThumbList MonitorList
        {
            set
            {
                bool bEnableButton = value.GetSelectedStrings().Count > 0;
                ButtonState = bEnableButton;
            }
        }
        /// <summary>
        /// Looks up each action button by its child name and sets Enabled on it; a name with no
        /// matching Button in this pane is simply skipped, so derived panes may define any subset.
        /// </summary>
        protected bool ButtonState
        {
            set
            {
                Button btn = this["print.pictures"] as Button;
                if (btn != null)
                {
                    btn.Enabled = value;
                }
                btn = this["burn.pictures"] as Button;
                if (btn != null)
                {
                    btn.Enabled = value;
                }
                btn = this["modify.pictures"] as Button;
                if (btn != null)
                {
                    btn.Enabled = value;
                }
                btn = this["rotate.left.button"] as Button;
                if (btn != null)
                {
                    btn.Enabled = value;
                }
                btn = this["rotate.right.button"] as Button;
                if (btn != null)
                {
                    btn.Enabled = value;
                }
                btn = this["rename.picture"] as Button;
                if (btn != null)
                {
                    btn.Enabled = value;
                }
                btn = this["delete.picture"] as Button;
                if (btn != null)
                {
                    btn.Enabled = value;
                }
                btn = this["deselect.all"] as Button;
                if (btn != null)
                {
                    btn.Enabled = value;
                }
            }
        }

        public BasePane(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
        }

        public override void Loaded()
        {
            base.Loaded();
            // Runs after base.Loaded so the child buttons already exist when they are looked up;
            // nothing is selected yet, so all actions start disabled.
            ButtonState = false;
        }

    }
}
