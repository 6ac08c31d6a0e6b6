/*
 * Hosts a disc's interactive web pages in a browser pane and drives disc playback through
 * m_iaImpl, the player object inherited from BrowserPane. The pane juggles up to three web browser
 * controls. axWebBrowser1 is the one on screen. mIABrowser is a spare that SwapBrowser exchanges
 * with the visible one. mTempBrowser takes popups opened from non-interactive pages. The
 * interactive browser is recognised by the window handle stored on the first NewWindow2.
 * NewWindow2, BeforeNavigate and SwapPageView then decide which browser receives a page, when a
 * thumbnail is taken and when navigation is deferred to the application. Player state changes and
 * user-operation (UOP) callbacks set the toolbar and transport buttons, and Destroy removes the
 * subscriptions the constructor adds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged.HTML_SDK;
using CommonUIManaged.Utility;
using Microsoft.Win32;

using EvreDex;

using AxSHDocVw;

using SHDocVw;
using MsHtmHstInterop;
using System.Drawing.Imaging;

using Trace = System.Diagnostics.Trace;
using MessageBox = CommonUIManaged.UIObjects.MessageBox;
using Rectangle = System.Drawing.Rectangle;

namespace VelmeNix
{
    /// <summary>
    /// Relies on BrowserPane state such as axWebBrowser1, m_iaImpl, m_slUrlList, m_nCurImageCnt and
    /// m_bNewWindowCreated, which several methods here read and rewrite.
    /// </summary>
    public class IAPlayer : BrowserPane
    {
        /// <summary>
        /// The handler receives the URL of the page being closed and returns the thumbnail count,
        /// which OnScriptClose stores in m_nCurImageCnt.
        /// </summary>
        public delegate int RemoveImageFromListEvent(string strUrl);
        /// <summary>
        /// Backed by m_removeImageFromList; with several subscribers, invoking the multicast
        /// delegate yields only the last handler's return value.
        /// </summary>
        public event RemoveImageFromListEvent RemoveImageFromList
        {
            add { m_removeImageFromList += value; }
            remove { m_removeImageFromList -= value; }
        }

        /// <summary>
        /// Not fixed to one control: after SwapBrowser it holds whichever browser is hidden, which
        /// is sometimes the interactive browser itself.
        /// </summary>
        private AxWebBrowser mIABrowser;
        /// <summary>
        /// Stays zero until the first NewWindow2; while it is zero, IsIABrowser treats every
        /// browser as the interactive one.
        /// </summary>
        private int mIABrowserHandle = 0;
        private RemoveImageFromListEvent m_removeImageFromList;
        /// <summary>
        /// Created in NewWindow2 for a popup from a non-interactive page; its first BeforeNavigate
        /// either swaps it on screen or disposes it.
        /// </summary>
        private AxWebBrowser mTempBrowser = null;
        /// <summary>
        /// Raised once the temp browser's first navigation has been shown, so SwapPageView knows to
        /// swap it back out and dispose it.
        /// </summary>
        private bool bTempHandled = false;
        /// <summary>
        /// Holds the latest UOP value from OnUops; its query methods decide which menu Menu opens
        /// and which transport buttons are enabled.
        /// </summary>
        protected uops_parser m_parser;
        /// <summary>
        /// URL of the interactive page as last seen in NewWindow2, used by SwapPageView to tell the
        /// interactive page from extra pages.
        /// </summary>
        private string mIAPageUrl;
        /// <summary>
        /// Set by NextSubpicture so that InitPlayer does not reapply the saved languages over the
        /// user's choice.
        /// </summary>
        protected bool mbSubpChanged = false;

        // To control the facilitating setting state.
        private bool m_bOldEnabled = false;

        public IAPlayer(UIObject parent, XmlNode node, int iAssembly ) 
            : base(parent, node, iAssembly ) 
        {
            // Scrollbars start hidden; NewWindow2 and BeforeNavigate flip this as the user moves
            // between interactive and web pages.
            m_bHideScrollbar = true;
            m_bNewWindowEnabled = true;
            m_parser = new uops_parser( 0 );

            // With PlayState at NOTMYPLAYER, IADVDMenuNavigation ignores keys until the experience
            // reports another state.
            D3DApp.theApp.CurrentState.DMXExperience.PlayState = PlayerState.NOTMYPLAYER;
            // Destroy removes these two handlers with fresh delegates; that works because delegate
            // removal matches on target and method, not on the instance.
            D3DApp.theApp.CurrentState.DMXExperience.StateChanged += new Experience.StateChangedHandler( OnIAStateChanged);
            D3DApp.theApp.Volume.OnVolumeMute += new VolumeControl.VolumeMuteHandler(OnVolumeMute);

            // Disable the animation setting.
            m_bOldEnabled = SettingArgu.EnableAnimation;
            // The previous value is captured first so Destroy can restore it.
            SettingArgu.EnableAnimation = false;
        }
        /// <summary>
        /// The null check on OnUopsChange hooks OnUops only once per m_iaImpl, so later document
        /// loads do not add duplicate callbacks.
        /// </summary>
        protected override void WebBrowser_DocumentComplete(object sender, AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEvent e)
        {
            base.WebBrowser_DocumentComplete (sender, e);

            if (m_iaImpl != null && m_iaImpl.OnUopsChange == null)
            {
                m_iaImpl.OnUopsChange += new IABrowserImpl.UOPsEvent(OnUops );
            }

            ResizeImageList();
        }

        protected override void axWebBrowser1_NewWindow2(object sender, AxSHDocVw.DWebBrowserEvents2_NewWindow2Event e)
        {
            // Set only when the interactive browser has moved to a different URL since the last
            // popup; it forces the spare browser to be recreated below.
            bool bNavSameUrl = false;

            // Any popup turns scrollbar hiding off.
            if (m_bHideScrollbar)
            {
                m_bHideScrollbar = false;
            }

            // The first popup records the current URL. Later popups update it only if the visible
            // browser is the interactive one and its URL has changed.
            if (mIAPageUrl == null)
            {
                mIAPageUrl = axWebBrowser1.LocationURL;
            }
            else if (!mIAPageUrl.Equals(axWebBrowser1.LocationURL) && IsIABrowser(axWebBrowser1))
            {
                mIAPageUrl = axWebBrowser1.LocationURL;
                bNavSameUrl = true;
            }

            // Preserve ia browser handle, it's igored if had set
            if (mIABrowserHandle == 0)
            {
                // Captured once. From here on, IsIABrowser compares handles instead of returning
                // true for every browser.
                mIABrowserHandle = axWebBrowser1.Handle.ToInt32();
            }

            // Caps the popups at seven thumbnails: when m_nCurImageCnt has reached 7, the request
            // is cancelled and no browser is created.
            if (m_nCurImageCnt >= 7)
            {
                e.cancel = true;
                return;
            }

            // Raised before the branches. Each cancelling path below resets it, so BeforeNavigate
            // only records pages that come from a window actually opened here.
            m_bNewWindowCreated = true;
            if (sender.Equals(axWebBrowser1))
            {
                // On the first popup the spare browser is created, and its back/forward command
                // states are forwarded to the application's buttons.
                if (mIABrowser == null)
                {
                    mIABrowser = CreateNewWebBrowser();
                    mIABrowser.CommandStateChange += new DWebBrowserEvents2_CommandStateChangeEventHandler(mIABrowser_CommandStateChange);
                    Advise(mIABrowser);

                    // Handing over the new browser's Application object makes the page's new
                    // window load into that control instead of a separate window.
                    e.ppDisp = mIABrowser.Application;
                }
                else
                {
                    if (IsIABrowser(sender as AxWebBrowser))
                    {
                        // When the interactive page has moved on, the old spare browser is
                        // unadvised and disposed, and a fresh one takes the new window.
                        if (bNavSameUrl)
                        {
                            UnAdvise(mIABrowser);
                            mIABrowser.Dispose();
                            mIABrowser = null;

                            mIABrowser = CreateNewWebBrowser();
                            Advise(mIABrowser);

                            System.Diagnostics.Trace.WriteLine("Force IA player to dispose the extend browser and create a new one in current case.");
                        }

                        e.ppDisp = mIABrowser.Application;
                    }
                    else
                    {
                        // A popup from a non-interactive page whose URL contains "popnew" is
                        // refused outright.
                        if (axWebBrowser1.LocationURL.IndexOf("popnew") >= 0)
                        {
                            m_bNewWindowCreated = false;
                            e.cancel = true;
                            return;
                        }

                        // Any other popup from a non-interactive page goes to the temp browser,
                        // whose first BeforeNavigate decides what to show.
                        mTempBrowser = CreateNewWebBrowser();

                        e.ppDisp = mTempBrowser.Application;
                    }
                }
            }
            else
            {
                m_bNewWindowCreated = false;
                e.cancel = true;
                return;
            }

            // The parser receives ppDisp and cancel by reference, so it can still replace the
            // target or cancel after the choice made above.
            if (m_iaImpl.Parser != null)
                m_iaImpl.Parser.NewWindow2(ref e.ppDisp, ref e.cancel);
        }

        /// <summary>
        /// Checks run in a fixed order: the temp browser's first navigation, then scrollbar state
        /// for the interactive browser, then the spare browser. Only other navigations reach the
        /// base handler.
        /// </summary>
        protected override void WebBrowser_BeforeNavigate(object sender, AxSHDocVw.DWebBrowserEvents2_BeforeNavigate2Event e)
        {
            if (mTempBrowser != null && sender.Equals(mTempBrowser))
            {
                bTempHandled = true;

                string strUrl = e.uRL.ToString();
                if (IsInternetAccess(strUrl))
                {
                    e.cancel = true;
                    DeferParsedNavigation(strUrl);

                    // should be regenerated by the navigation of 
                    // the common ui.
                    mTempBrowser.Dispose();
                    mTempBrowser = null;
                    return;
                }

                // Painting is suspended during the swap. The old visible browser becomes
                // mTempBrowser, and SwapPageView later swaps it back and disposes the popup.
                Redraw = false;
                GenerateThumbnail(axWebBrowser1);

                AxWebBrowser axTemp = axWebBrowser1;
                axWebBrowser1 = mTempBrowser;
                mTempBrowser = axTemp;

                return;
            }

            // The interactive browser shows scrollbars while it is on an http URL and hides them
            // again when it returns to a non-http one.
            if (IsIABrowser(sender as AxWebBrowser))
            {
                if (m_bHideScrollbar)
                {
                    if (IsInternetAccess(e.uRL.ToString()))
                    {
                        m_bHideScrollbar = false;
                    }
                }
                else
                {
                    if (!IsInternetAccess(e.uRL.ToString()) && !m_bHideScrollbar)
                    {
                        m_bHideScrollbar = true;
                    }
                }
            }

            // A URL that already has a thumbnail in m_slUrlList is shown by SwapPageView and its
            // navigation cancelled, so the same page is never recorded twice.
            if (mIABrowser != null && sender.Equals(mIABrowser))
            {
                string url = e.uRL.ToString();

                if (m_slUrlList.Contains(url))
                {
                    SwapPageView(url);
                    e.cancel = true;
                    return;
                }

                // Navigations not started by a NewWindow2 window pass through without being
                // recorded or shown to the parser.
                if (!m_bNewWindowCreated)
                    return;

                // The URL is recorded and the current page captured as a thumbnail. The spare
                // browser then becomes visible with painting off while the optional "loadingPage"
                // child is shown.
                m_slUrlList.Add(url);
                GenerateThumbnail(axWebBrowser1);

                SetReDraw(mIABrowser, false);

                SwapBrowser();
                if (Children.Contains("loadingPage"))
                {
                    UIObject loadingPage = Children["loadingPage"] as UIObject;
                    if (loadingPage != null)
                    {
                        loadingPage.Visible = true;
                    }
                }

                // The parser sees the navigation last and may still cancel it through the by-ref
                // flag.
                if (m_iaImpl.Parser != null)
                    m_iaImpl.Parser.BeforeNavigate(e.uRL.ToString(), (int)e.flags, e.targetFrameName.ToString(), ref e.cancel);
                return;
            }

            base.WebBrowser_BeforeNavigate (sender, e);
        }

        /// <summary>
        /// The temp-popup case is handled first: the original browser returns on screen, the popup
        /// is disposed, and redraw is restored.
        /// </summary>
        public override void SwapPageView(string strUrl)
        {
            if (mTempBrowser != null && bTempHandled)
            {
                Redraw = false;

                GenerateThumbnail(axWebBrowser1);
                AxWebBrowser axTemp = axWebBrowser1;
                axWebBrowser1 = mTempBrowser;
                mTempBrowser = axTemp;
                mTempBrowser.Dispose();
                mTempBrowser = null;

                Redraw = true;
                bTempHandled = false;
                return;
            }

            // Raised for the duration of the switch and cleared at the end, so navigations started
            // here count as new-window navigations.
            m_bNewWindowCreated = true;

            // Example: while the interactive page is visible and the user picks another thumbnail
            // URL, the spare browser is swapped in and navigated. Picking the interactive page's
            // own URL does nothing.
            if (IsIABrowser(axWebBrowser1))
            {
                if (!strUrl.Equals(mIAPageUrl))
                {
                    SwapBrowser();
                    BrowseTo(strUrl);
                }
            }
            else
            {
                // From an extra page, choosing the interactive page URL swaps back and resizes;
                // choosing another URL navigates the current extra browser, after taking its
                // thumbnail.
                if (strUrl.Equals(mIAPageUrl))
                {
                    GenerateThumbnail(axWebBrowser1);
                    SwapBrowser();
                    ResizeRelative(ResourceManager.theResourceManager.ResizeEngine);
                }
                else if (!strUrl.Equals(axWebBrowser1.LocationURL))
                {
                    GenerateThumbnail(axWebBrowser1);
                    BrowseTo(strUrl);
                }
            }

            m_bNewWindowCreated = false;
        }

        /// <summary>
        /// When the interactive browser is visible and a spare exists, the spare is navigated. The
        /// DeferNavigate handler is then removed so it fires once for this request.
        /// </summary>
        protected override void DeferredNavigation(string url)
        {
            if (mIABrowser != null && IsIABrowser(axWebBrowser1))
            {
                BrowseToInThisBrowser(url, mIABrowser);
                D3DApp.theApp.DeferNavigate -= new D3DApp.DeferNavigationHanlder(DeferredNavigation);
                return;
            }

            base.DeferredNavigation(url);
        }

        /// <summary>
        /// The spare browser is disposed only while PlayState is PLAY. The thumbnail count is
        /// zeroed and base cleanup is run only when there were thumbnails.
        /// </summary>
        public override void CloseThumbnailPages()
        {
            if (mIABrowser != null && !mIABrowser.IsDisposed && D3DApp.theApp.CurrentState.DMXExperience.PlayState == PlayerState.PLAY)
            {
                UnAdvise(mIABrowser);
                mIABrowser.Dispose();
                mIABrowser = null;
            }
            
            m_bHideScrollbar = true;

            if (m_nCurImageCnt == 0)
                return;

            m_nCurImageCnt = 0;
           
            base.CloseThumbnailPages();
        }

        /// <summary>
        /// Navigate2 takes every argument as a by-ref object. Flags 0 and empty target, post data
        /// and headers give a plain navigation.
        /// </summary>
        private void BrowseToInThisBrowser(string strUrl, AxWebBrowser browser)
        {
            object Url         = (object)strUrl;
            object Flags       = (object)0;
            object TargetFrame = (object)"";
            object PostData    = (object)"";
            object Headers     = (object)"";
            browser.Navigate2(ref Url, ref Flags, ref TargetFrame, ref PostData, ref Headers);
        }

        /// <summary>
        /// WM_SETREDRAW with 0 suspends painting of the browser window and with 1 resumes it; a
        /// null browser is ignored.
        /// </summary>
        private void SetReDraw(AxWebBrowser browser, bool bReDraw)
        {
            if (browser != null)
            {
                SendMessage(browser.Handle, WM_SETREDRAW, ((bReDraw==true) ? 1 : 0), 0);
            }
        }
        /// <summary>
        /// Keys are dropped while stopped or while the experience is NOTMYPLAYER. Arrows move the
        /// menu highlight, and Return or Space activates the highlighted button.
        /// </summary>
        protected void IADVDMenuNavigation(int nKey)
        {
            if (D3DApp.theApp.CurrentState.DMXExperience.PlayState == PlayerState.STOP ||
                D3DApp.theApp.CurrentState.DMXExperience.PlayState == PlayerState.NOTMYPLAYER)
            {
                return;
            }

            switch (nKey)
            {
                case VKEY_UP:
                    m_iaImpl.Up();
                    break;
                case VKEY_DOWN:
                    m_iaImpl.Down();
                    break;
                case VKEY_LEFT:
                    m_iaImpl.Left();
                    break;
                case VKEY_RIGHT:
                    m_iaImpl.Right();
                    break;
                case VKEY_RETURN:
                case VKEY_SPACE:
                    m_iaImpl.ActivateButton();
                    break;
            }
        }

        /// <summary>
        /// Real back navigation happens only when back navigation is allowed and PlayState compares
        /// at or below STOP in the enum's numeric order; otherwise the pane asks the application to
        /// clean up.
        /// </summary>
        public override void GoBackBrowser()
        {
            ShowTwoFootPrompt = false;

            if (m_bBackNavigation && D3DApp.theApp.CurrentState.DMXExperience.PlayState <= PlayerState.STOP)
            {
                base.GoBackBrowser();
                return;
            }

            CleanUp();
        }

        /// <summary>
        /// The 0x0402 message is posted, not sent, so this call returns before the main window acts
        /// on it.
        /// </summary>
        public override void CleanUp()
        {
            PostMessage(D3DApp.theApp.Handle, 0x0402, 0, 0);
        }

        /// <summary>
        /// Exchanges the visible and spare browsers. Painting is left off here, and the play button
        /// is then set from whichever browser ended up hidden.
        /// </summary>
        private void SwapBrowser()
        {
            Redraw = false;

            AxWebBrowser temp = axWebBrowser1;
            axWebBrowser1 = mIABrowser;
            mIABrowser = temp;

            App.DMXView dmxView = DMXApp.theDMXApp.View as App.DMXView;
            // If the hidden browser is not the interactive one, the interactive page is now
            // visible: the hidden extra page is blanked and play is enabled. Otherwise play is
            // disabled while an extra page shows.
            if (!IsIABrowser(mIABrowser))
            {
                BrowseToInThisBrowser("about:blank", mIABrowser);
                if (dmxView != null)
                    dmxView.ControlPane.SetPlayerButtonStatus("transport.play", true, true);
            }
            else
            {
                if (dmxView != null)
                    dmxView.ControlPane.SetPlayerButtonStatus("transport.play", false, true);
            }
        }

        /// <summary>
        /// Returns true whenever no handle has been captured yet. Once one has, only a live browser
        /// with that exact handle matches, and null or disposed browsers return false.
        /// </summary>
        private bool IsIABrowser(AxWebBrowser browser)
        {
            if (mIABrowserHandle <= 0)
                return true;

            if (browser != null && !browser.IsDisposed)
            {
                return browser.Handle.ToInt32().Equals(mIABrowserHandle); 
            }

            return false;
        }

        /// <summary>
        /// Called when a page closes itself by script. An extra page is swapped out for the
        /// interactive browser, and the result is always true.
        /// </summary>
        protected override bool OnScriptClose(bool bIsChildWindow)
        {
            if (!IsIABrowser(axWebBrowser1))
            {
                SwapBrowser();
                ResizeRelative(ResourceManager.theResourceManager.ResizeEngine);
            }

            // The URL passed is axWebBrowser1.LocationURL as it stands after any swap above, and
            // the returned count replaces m_nCurImageCnt.
            if (m_removeImageFromList != null)
                m_nCurImageCnt = m_removeImageFromList(axWebBrowser1.LocationURL);

            if (m_slUrlList != null && m_slUrlList.Count > 0)
            {
                m_slUrlList.Remove(axWebBrowser1.LocationURL);
            }

            return true;
        }
        private bool IsInternetAccess(string url)
        {
            return url.IndexOf("http:") >= 0;
        }

        /// <summary>
        /// Mirrors the spare browser's back/forward availability onto the application's navigation
        /// buttons.
        /// </summary>
        private void mIABrowser_CommandStateChange(object sender, DWebBrowserEvents2_CommandStateChangeEvent e)
        {
            D3DApp.theApp.View.SetNavigatingState(e.command, e.enable);
        }

        #region overrride methods

        /// <summary>
        /// For arrow, Return and Space keydowns: with a list open the key goes to the main window
        /// synchronously, during playback it drives menu navigation, and otherwise the base handles
        /// it.
        /// </summary>
        public override bool UnhandledChar(ref tagMSG lpmsg)
        {
            if (lpmsg.message == WM_KEYDOWN)
            {
                if (lpmsg.wParam == VKEY_RIGHT   ||
                    lpmsg.wParam == VKEY_LEFT    ||
                    lpmsg.wParam == VKEY_UP      ||
                    lpmsg.wParam == VKEY_DOWN    ||
                    lpmsg.wParam == VKEY_RETURN  ||
                    lpmsg.wParam == VKEY_SPACE
                    )
                {
                    if (m_bListExisted)
                    {
                        BrowserPane.SendMessage(D3DApp.theApp.Handle, (int)lpmsg.message, (int)lpmsg.wParam, (int)lpmsg.lParam);
                    }
                    else if (D3DApp.theApp.CurrentState.DMXExperience.PlayState == PlayerState.PLAY)
                    {
                        IADVDMenuNavigation((int)lpmsg.wParam);
                    }
                    else
                    {
                        return base.UnhandledChar(ref lpmsg);
                    }
                    // Returning true marks the key as consumed so the browser does not act on it
                    // as well.
                    return true;
                }
            }
            return base.UnhandledChar(ref lpmsg);
        }

        public override void SetFocus()
        {
            base.SetFocus();
        }
        public override void KillFocus()
        {
            base.KillFocus();
        }
        /// <summary>
        /// Unsubscribes first and stops playback, so no state or mute callbacks arrive during
        /// teardown.
        /// </summary>
        protected override void Destroy()
        {
            D3DApp.theApp.Volume.OnVolumeMute -= new VolumeControl.VolumeMuteHandler(OnVolumeMute);
            D3DApp.theApp.CurrentState.DMXExperience.StateChanged -= new Experience.StateChangedHandler( OnIAStateChanged);
            Stop();

            App.DMXView app = DMXApp.theDMXApp.View as App.DMXView;
            // When the view is not an App.DMXView the method returns here, before the browser
            // disposal, the animation restore and base.Destroy.
            if ( app == null )
                return;

            if (mIABrowser != null && !mIABrowser.IsDisposed)
            {
                UnAdvise(mIABrowser);
                mIABrowser.Dispose();
                mIABrowser = null;
            }
            

            // Recover the animation setting.
            SettingArgu.EnableAnimation = m_bOldEnabled;
            base.Destroy();
            // After the base teardown, both browser navigation buttons are disabled before device
            // resources are released.
            D3DApp.theApp.View.SetNavigatingState(SHDocVw.CommandStateChangeConstants.CSC_NAVIGATEFORWARD, false);
            D3DApp.theApp.View.SetNavigatingState(SHDocVw.CommandStateChangeConstants.CSC_NAVIGATEBACK, false);
            D3DApp.theApp.ReleaseDeviceAndResources();
        }

        #endregion

        #region control function of DVD player
        /// <summary>
        /// Opens the first menu the current UOPs allow, checked in the order title, root,
        /// subpicture, audio, angle, chapter. Failures are only traced.
        /// </summary>
        public virtual void Menu()
        {
            try
            {
                if (m_iaImpl != null)
                {
                    if (m_parser.titlemenu())
                        m_iaImpl.Menu(1);
                    else if (m_parser.rootmenu())
                        m_iaImpl.Menu(2);
                    else if (m_parser.subpicturesmenu())
                        m_iaImpl.Menu(5);
                    else if (m_parser.audiomenu())
                        m_iaImpl.Menu(4);
                    else if (m_parser.anglemenu())
                        m_iaImpl.Menu(6);
                    else if (m_parser.chaptermenu())
                        m_iaImpl.Menu(3);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// The UOP value is traced even when prevPG throws.
        /// </summary>
        public virtual void PreviousChapter()
        {
            if (m_iaImpl == null)
                return;

            try
            {
                m_iaImpl.prevPG();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
            Trace.WriteLine("the uops(previous) is " + m_parser.uops.ToString());
        }
        public virtual void NextChapter()
        {
            if (m_iaImpl == null)
                return;
            try
            {
                m_iaImpl.nextPG();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }
        public void Play(string strCdPath)
        {
            if (m_iaImpl == null)
                return;
            try
            {
                m_iaImpl.play(strCdPath);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }


        }
        /// <summary>
        /// PlayState becomes PAUSE only if pause() returned without throwing.
        /// </summary>
        public virtual void Pause()
        {
            if (m_iaImpl == null)
                return;
            try
            {
                m_iaImpl.pause();
                D3DApp.theApp.CurrentState.DMXExperience.PlayState = PlayerState.PAUSE;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }

            Trace.WriteLine("the uops(pause) is " + m_parser.uops.ToString());
        }
        public virtual void Eject(string szDrive)
        {
        }
        public void Stop()
        {
            if (m_iaImpl == null)
                return;
            try
            {
                m_iaImpl.stop();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }

            Trace.WriteLine("the uops(stop) is "+m_parser.uops.ToString());
        }
        public virtual void Rewind()
        {
            if (m_iaImpl == null)
                return;
            try
            {
                //rewind 2x
                m_iaImpl.rewind(2);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }
        public virtual void FF()
        {
            if (m_iaImpl == null)
                return;
            try
            {
                //fastforward 2x
                m_iaImpl.fastForward(2);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        public virtual void Left()
        {
        }

        public virtual void Right()
        {
        }

        public virtual void Up()
        {
        }

        public virtual void Down()
        {
        }

        public void LanguageMenu()
        {
            try
            {
                if (m_iaImpl != null)
                    m_iaImpl.Menu(4);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        public virtual void VolumeUp()
        {
        }
        public virtual void VolumeDown()
        {
        }

        public void SubtitleMenu()
        {
            try
            {
                if (m_iaImpl != null)
                    m_iaImpl.Menu(5);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }
        public virtual string Ratings()
        {
            string strRatings = "";
            return strRatings;
        }

        public virtual string Title()
        {
            string strTitle = "";
            return strTitle;
        }

        /// <summary>
        /// Cycles the angle with wraparound: angle 2 of 3 becomes 0. If the total is 0, the modulo
        /// throws DivideByZeroException, which is traced.
        /// </summary>
        public virtual void NextAngel()
        {
            if (m_iaImpl == null)
                return;
            try
            {
                int numAngle = m_iaImpl.AngleNumber;
                m_iaImpl.AngleNumber = (numAngle + 1) % m_iaImpl.TotalNumAngle;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Getter and setter swallow every exception, including a null m_iaImpl, so a failed read
        /// returns 0 and a failed write does nothing.
        /// </summary>
        public int CurrentSubpictureIndex
        {
            get
            {
                int nIndex = 0;
                try
                {
                    nIndex = m_iaImpl.SubpictureNumber;
                }
                catch
                { }
                
                return nIndex;
            }

            set
            {
                try
                {
                    m_iaImpl.SubpictureNumber = value;
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Same contract as CurrentSubpictureIndex, applied to the audio stream number.
        /// </summary>
        public int CurrenAudioLanguageIndex
        {
            get
            {
                int nIndex = 0;
                try
                {
                    nIndex = m_iaImpl.AudioNumber;
                }
                catch
                { }
                return nIndex;
            }

            set
            {
                try
                {
                    m_iaImpl.AudioNumber = value;
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Same contract as CurrentSubpictureIndex, applied to the angle number.
        /// </summary>
        public int CurrentAngleIndex
        {
            get
            {
                int nIndex = 0;
                try
                {
                    nIndex = m_iaImpl.AngleNumber;
                }
                catch
                { }
                return nIndex;
            }

            set
            {
                try
                {
                    m_iaImpl.AngleNumber = value;
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Same wraparound as NextAngel: audio stream 1 of 2 becomes 0, and a zero total is caught
        /// and traced.
        /// </summary>
        public virtual void NextAudio()
        {
            if (m_iaImpl == null)
                return;
            try
            {
                int numAudio = m_iaImpl.AudioNumber;
                m_iaImpl.AudioNumber = (numAudio + 1) % m_iaImpl.TotalNumAudio;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        public virtual void NextSubpicture()
        {
            if (m_iaImpl == null)
                return;
            try
            {
                int numSubpicture = m_iaImpl.SubpictureNumber;
                m_iaImpl.SubpictureNumber = (numSubpicture + 1) % m_iaImpl.TotalNumSubpicture;
                // Raised only after the new subpicture was set without an exception.
                mbSubpChanged = true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }
        public virtual long Duration()
        {
            long duration = 0;
            return duration;
        }
        public virtual long State
        {
            get
            {
                return -1;
            }
            
        }
        public virtual bool AllowRendering()
        {
            return true;
        }
        public virtual int MediaPosition
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }
        #endregion

        
        /// <summary>
        /// Example: chapter 3 of 5 gives true, and chapter 5 of 5 or a one-chapter title gives
        /// false.
        /// </summary>
        public bool NextButtonEnable
        {
            get
            {
                bool bEnable = true;
                bEnable = (m_iaImpl.TotalNumChaptersInTitle > 1) && (m_iaImpl.ChapterNumber < m_iaImpl.TotalNumChaptersInTitle);
                return bEnable;
            }
        }

        public bool PrevButtonEnable
        {
            get
            {
                bool bEnable = true;
                // True from chapter 2 onward.
                bEnable = (m_iaImpl.ChapterNumber > 1);
                return bEnable;
            }
        }


        private void DVDInformation(bool bEnable)
        {
        }

        /// <summary>
        /// Sets the four chapter and scan transport buttons: previous and next from the chapter
        /// properties, fast-forward and rewind from the current UOPs.
        /// </summary>
        private void SetNavigationButtons()
        {
            App.DMXView view = DMXApp.theDMXApp.View as App.DMXView;
            if (view != null)
            {
                view.ControlPane.SetPlayerButtonStatus("transport.trackback", PrevButtonEnable, true);
                view.ControlPane.SetPlayerButtonStatus("transport.trackfwd", NextButtonEnable, true);
                view.ControlPane.SetPlayerButtonStatus("transport.trackff", m_parser.ff(), true);
                view.ControlPane.SetPlayerButtonStatus("transport.trackrew", m_parser.rr(), true);
            }
            
        }

        //* Utility function for UIDVDMenuDialog *//
        public int TotalNumAudio()
        {
            // Returns 0 when m_iaImpl is null or the query throws; the same pattern is used by
            // TotalNumAngle and TotalNumSubpicture.
            int nTotal = 0;
            try
            {
                if (m_iaImpl != null)
                    nTotal = m_iaImpl.TotalNumAudio;
            }
            catch(Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
            return nTotal;
        }

        //* Interface for UIDVDMenuDialog Audio list *//
        public string AudioLanguageByIndex(int index)
        {
            // Returns an empty string when m_iaImpl is null; an exception from the lookup is not
            // caught here.
            string strLan = string.Empty;
            if (m_iaImpl != null)
            {
                strLan = m_iaImpl.AudioLanguageByIndex(index);
            }
            return strLan;
        }

        public int TotalNumAngle()
        {
            int nTotal = 0;
            try
            {
                if (m_iaImpl != null)
                    nTotal = m_iaImpl.TotalNumAngle;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
            return nTotal;
        }

        public int TotalNumSubpicture()
        {
            int nTotal = 0;
            try
            {
                if (m_iaImpl != null)
                    nTotal = m_iaImpl.TotalNumSubpicture;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
            return nTotal;
        }

        //* Interface for UIDVDMenuDialog Subtitle list *//
        public string SubpictureLanguageByIndex(int index)
        {
            string strLan = string.Empty;
            if (m_iaImpl != null)
            {
                strLan = m_iaImpl.SubpictureLanguageByIndex(index);
            }
            return strLan;
        }

        /// <summary>
        /// The getter is false when SubpictureNumber equals 99 or the read throws. The setter
        /// forwards to EnableSubpicture and ignores failures.
        /// </summary>
        public bool SubpictureState
        {
            get
            {
                bool bEnable = false;
                try
                {
                    bEnable = (m_iaImpl.SubpictureNumber != 99);
                }
                catch
                {
                    bEnable = false;
                }
                
                return bEnable;
            }
            set
            {
                try
                {
                    m_iaImpl.EnableSubpicture(value);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Initialize the 
        /// 1.audio language by index
        /// 2.Subtitle language by index
        /// </summary>
        public void InitializeLanguage()
        {
            // Maps the saved setting indexes through the language tables. Audio is applied only
            // for a nonzero id and subtitles for a non-negative id, and any failure, such as an
            // out-of-range index, ends the method silently, so an audio failure also skips the
            // subtitle step.
            try
            {
                // Initial the audio language
                int nLangID = 2048;
                int nIndex = SettingArgu.DVDSetting_Language_Audio;
                LanguageClass language = SettingDialog.LangInfo.AudioLanguages[nIndex] as LanguageClass;
                nLangID = language.languageID;
                
                if (nLangID != 0)
                {
                    m_iaImpl.SetAudioLanguage(nLangID);
                }

                // Initial the subtitle language
                nIndex = SettingArgu.DVDSetting_Language_Subtitles;
                language = SettingDialog.LangInfo.SubtitleLanguages[nIndex] as LanguageClass;
                nLangID = language.languageID;
                                
                if (nLangID >= 0)
                {
                    m_iaImpl.SetSubpictureLanguage(nLangID);
                }
            }
            catch (Exception)
            {
            }
        }

        public void InitializeClosedCaption()
        {
            try
            {
                // Mode 0 turns captions off, mode 1 turns them on, and mode 2 ties them to the
                // current mute state; any other value leaves captions as they are.
                switch (SettingArgu.DVDSetting_Video_Closed_Caption)
                {
                    case 0:
                        m_iaImpl.SetClosedCaption(false);
                        break;

                    case 1:
                        m_iaImpl.SetClosedCaption(true);
                        break;

                    case 2:
                        bool bCC = ((AudioMixer)D3DApp.theApp.Volume).GetMute();
                        m_iaImpl.SetClosedCaption(bCC);
                        break;
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Keeps captions in step with mute only while the setting is mode 2, so muting shows
        /// captions and unmuting hides them.
        /// </summary>
        private void OnVolumeMute(bool isMute)
        {
            // Diable mute closed caption setting.
            if (SettingArgu.DVDSetting_Video_Closed_Caption != 2)
                return;

            if (m_iaImpl != null)
                m_iaImpl.SetClosedCaption(isMute);
        }

        //UOPS callback function
        private void OnUops(int nUops)
        {
            
             // Stored before anything is queried, so the parser's checks below and in
             // SetNavigationButtons see the new value. Values of zero or below are stored but
             // trigger no button update.
             m_parser.uops = nUops;
            if (nUops > 0)
            {
                if (D3DApp.theApp.CurrentState.DMXExperience.PlayState != PlayerState.STOP )
                {
                    SetNavigationButtons();
                    DVDInformation(true);
                }
                // The pause button follows the UOPs only during playback.
                if (D3DApp.theApp.CurrentState.DMXExperience.PlayState == PlayerState.PLAY )
                {
                    App.DMXView view = DMXApp.theDMXApp.View as App.DMXView;
                    if (view == null)
                        return;
                    view.ControlPane.SetPlayerButtonStatus("transport.pause", m_parser.pause(), true);
                    
                }
            }


        }

        //state callback
        private void OnIAStateChanged(object sender, StateChangedEventArgs e)
        {
            // Maps each experience state to a fixed set of toolbar button states. The TITLEMENU,
            // ROOT and STOP branches return without posting when the view is not an App.DMXView.
            if (e.State == Experience.State.TITLEMENU)
            {
                App.DMXView view = DMXApp.theDMXApp.View as App.DMXView;
                if ( view == null)
                    return;

                ToolbarButtonState.theToolbarButtonState.PlayButtonEnable = true;
                ToolbarButtonState.theToolbarButtonState.PauseButtonEnable = false;
                ToolbarButtonState.theToolbarButtonState.FFButtonEnable = true;
                ToolbarButtonState.theToolbarButtonState.RRButtonEnable = false;
                ToolbarButtonState.theToolbarButtonState.StopButtonEnable = true;
                ToolbarButtonState.theToolbarButtonState.PrevButtonEnable = false;
                ToolbarButtonState.theToolbarButtonState.NextButtonEnable = false;

            }
            else if (e.State == Experience.State.ROOT)
            {
                App.DMXView view = DMXApp.theDMXApp.View as App.DMXView;
                if ( view == null )
                    return;

                ToolbarButtonState.theToolbarButtonState.PlayButtonEnable = true;
                ToolbarButtonState.theToolbarButtonState.PauseButtonEnable = false;
                ToolbarButtonState.theToolbarButtonState.FFButtonEnable = false;
                ToolbarButtonState.theToolbarButtonState.RRButtonEnable = true;
                ToolbarButtonState.theToolbarButtonState.StopButtonEnable = true;
                ToolbarButtonState.theToolbarButtonState.PrevButtonEnable = false;
                ToolbarButtonState.theToolbarButtonState.NextButtonEnable = false;

            }
            else if (e.State == Experience.State.PLAY)
            {
                // Entering playback reapplies caption and language settings and disables browser
                // back/forward while the disc plays.
                InitPlayer();
                D3DApp.theApp.View.SetBrowserNavigationButtons(false);
                
                ToolbarButtonState.theToolbarButtonState.PlayButtonEnable = false;
                ToolbarButtonState.theToolbarButtonState.PauseButtonEnable = true;
                ToolbarButtonState.theToolbarButtonState.FFButtonEnable = true;
                ToolbarButtonState.theToolbarButtonState.RRButtonEnable = true;
                ToolbarButtonState.theToolbarButtonState.StopButtonEnable = true;
                ToolbarButtonState.theToolbarButtonState.PrevButtonEnable = true;
                ToolbarButtonState.theToolbarButtonState.NextButtonEnable = true;
            }
            else if (e.State == Experience.State.PAUSE)
            {
                ToolbarButtonState.theToolbarButtonState.PlayButtonEnable = true;
                ToolbarButtonState.theToolbarButtonState.PauseButtonEnable = false;
                ToolbarButtonState.theToolbarButtonState.FFButtonEnable = false;
                ToolbarButtonState.theToolbarButtonState.RRButtonEnable = false;
                ToolbarButtonState.theToolbarButtonState.StopButtonEnable = false;
                ToolbarButtonState.theToolbarButtonState.PrevButtonEnable = false;
                ToolbarButtonState.theToolbarButtonState.NextButtonEnable = false;
            }
            else if (e.State == Experience.State.STOP)
            {
                // Browser navigation is re-enabled before the view check, so it happens even when
                // the method returns early.
                D3DApp.theApp.View.SetBrowserNavigationButtons(true);
                App.DMXView view = DMXApp.theDMXApp.View as App.DMXView;
                if ( view == null )
                    return;
                ToolbarButtonState.theToolbarButtonState.PlayButtonEnable = true;
                ToolbarButtonState.theToolbarButtonState.PauseButtonEnable = false;
                ToolbarButtonState.theToolbarButtonState.FFButtonEnable = false;
                ToolbarButtonState.theToolbarButtonState.RRButtonEnable = false;
                ToolbarButtonState.theToolbarButtonState.StopButtonEnable = false;
                ToolbarButtonState.theToolbarButtonState.NextButtonEnable = false;
                ToolbarButtonState.theToolbarButtonState.PrevButtonEnable = false;
                ToolbarButtonState.theToolbarButtonState.DVDMenuButtonEnable = false;
                ToolbarButtonState.theToolbarButtonState.MenuButtonEnable = false;

            }
            // Posted so the main window applies the button states set above; unlisted states reach
            // only this line.
            PostMessage(D3DApp.theApp.Handle, (int)NativeMethods.WindowMessage.SetToolbarButtons, (int)0, 0);
        }

        /// <summary>
        /// Creates the COM player object only to give it the browser's window handle as its parent,
        /// then releases it at once; nothing happens if the visible browser is missing or disposed.
        /// </summary>
        public override void InitPCFVideo()
        {
            try
            {
                if (axWebBrowser1 == null || axWebBrowser1.IsDisposed)
                    return;

                BelleNex.IAPlayerClass player = new BelleNex.IAPlayerClass();
                player.IAParentWindow = base.BrowserHandle.ToInt32();

                if (System.Runtime.InteropServices.Marshal.IsComObject(player)) System.Runtime.InteropServices.Marshal.ReleaseComObject(player);
                player = null;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Enlarge fills the height and adopts the given rectangle. Shrink ignores its argument and
        /// reassigns the current OriginalRect to itself.
        /// </summary>
        public override void Enlarge(Rectangle rect)
        {
            m_bFillHeight = true;
            this.OriginalRect = rect;
        }

        public override void Shrink(Rectangle rect)
        {
            m_bFillHeight = false;
            this.OriginalRect = this.OriginalRect;
        }

        //set up engine
        public void LaunchUpgradeApp(string strPath, string strCmd)
        {
            // Asks for confirmation first; cancelling runs CleanUp instead of installing.
            string caption   = ResourceManager.theResourceManager.GetString(ResourceManager.StringSource.UICommonString, "InterActual.install.notice.caption");
            string content   = ResourceManager.theResourceManager.GetString(ResourceManager.StringSource.UICommonString, "InterActual.install.notice.content");
            DialogResult res = MessageBox.Show(content, caption, MessageBox.DMXMessageBoxButtons.OKCancel, 0);
            
            if (res == DialogResult.OK)
            {
                if(ExeDetector.IsExecutionDisabled(strPath)) // we need to disable 64bit autorun.exe so we won't invoke installer twice.
                {
                    caption   = D3DApp.theApp.Name;
                    content   = ResourceManager.theResourceManager.GetString(ResourceManager.StringSource.UICommonString, "error.exe.disabled.in64bitmachine");
                    MessageBox.Show(content, caption, MessageBox.DMXMessageBoxButtons.OK, 0);
                }
                else
                {
                    // The path and command are stored for launch when the application exits, and a
                    // posted Escape message starts that exit.
                    D3DApp.theApp.LaunchOnExitExe = strPath;
                    D3DApp.theApp.LaunchOnExitExeCmd = strCmd;
                    PostMessage(D3DApp.theApp.Handle, (int)NativeMethods.WindowMessage.Escape, 0, 0);
                }
            }
            else
            {
                CleanUp();
            }

        }

        /// <summary>
        /// Closed captions are always reapplied, but languages only until the user has cycled
        /// subtitles with NextSubpicture.
        /// </summary>
        public override void InitPlayer()
        {
            InitializeClosedCaption();
            if (!mbSubpChanged)
                InitializeLanguage();
        }

    }
}
