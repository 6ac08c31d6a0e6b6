/*
 * A help browser pane that marks the app as showing a dialog while it is loaded and clears that
 * flag when it is left through Previous or destroyed. It answers both back navigation and
 * navigation errors by firing the view's toolbar back button.
 */
using System.Xml;

using AxSHDocVw;
using MsHtmHstInterop;
using SHDocVw;

using CommonUIManaged;
using CommonUIManaged.UIObjects;

using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

namespace DVDPlayback
{
    class CPRMBrowserPane : HelpBrowserPane
    {
        #region Constructor
        public CPRMBrowserPane(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
        }
        #endregion
        
        #region Override
        public override void Loaded()
        {
            base.Loaded();
            D3DApp.theApp.DialogActived = true;
        }

        public override void GoBackBrowser()
        {
            // Going back leaves the pane through the view's toolbar back event rather than
            // stepping back in the browser history.
            D3DApp.theApp.View.FireTransPaneButtonEvents("toolbar.back");
        }

        protected override void WebBrowser_NaviageError(object sender, AxSHDocVw.DWebBrowserEvents2_NavigateErrorEvent e)
        {
            base.WebBrowser_NaviageError(sender, e);
            // After the base error handling runs, a failed navigation leaves the pane.
            GoBackBrowser();
        }

        public override bool Previous()
        {
            CleanDialogActived();
            return base.Previous();
        }

        protected override void Destroy()
        {
            CleanDialogActived();
            base.Destroy();
        }
        #endregion
        
        /// <summary>
        /// Previous and Destroy both call this, so the flag is cleared by whichever exit runs
        /// first; a later call does nothing.
        /// </summary>
        private void CleanDialogActived()
        {
            if (D3DApp.theApp.DialogActived)
            {
                D3DApp.theApp.DialogActived = false;
            }
        }
    }
}
