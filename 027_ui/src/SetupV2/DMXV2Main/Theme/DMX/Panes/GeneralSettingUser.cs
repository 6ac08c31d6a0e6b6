/*
 * Settings pane that hosts a child browser named DMX.Main.Browser and forwards Enlarge, Shrink and
 * Visible changes to it. Each override looks the child up again on every call and does nothing to
 * it when the child is absent or not a BrowserPane.
 */
using CommonUIManaged.UIObjects;
using System.Xml;
using VelmeNix.Panes;

namespace DMX.Panes
{
    /// <summary>
    /// GeneralSettingUserPane.
    /// </summary>
    public class GeneralSettingUser : SettingItemPane
    {
        #region Constructor/Desctructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent.</param>
        /// <param name="node">Node.</param>
        /// <param name="iAssembly">Assembly.</param>
        public GeneralSettingUser(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {

        }
        #endregion
        #region Public Methods
        /// <summary>
        /// OnLoaded
        /// </summary>
        public override void Loaded()
        {
            base.Loaded();
        }

        /// <summary>
        /// Unlike the Visible setter, Enlarge and Shrink do not call the base class; only the
        /// browser is resized.
        /// </summary>
        public override void Enlarge(System.Drawing.Rectangle rect)
        {
            BrowserPane bp = this["DMX.Main.Browser"] as BrowserPane;
            if (bp != null)
                bp.Enlarge(rect);
        }

        public override void Shrink(System.Drawing.Rectangle rect)
        {
            BrowserPane bp = this["DMX.Main.Browser"] as BrowserPane;
            if (bp != null)
                bp.Shrink(rect);
        }
        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                // The pane's own visibility is set first, then mirrored to the browser.
                base.Visible = value;
                BrowserPane bp = this["DMX.Main.Browser"] as BrowserPane;
                if (bp != null)
                    bp.Visible = value;
            }
        }
        #endregion
    }
}
