/*
 * Hosts an interactive disc page in a browser pane and forwards the player's transport commands to
 * m_iaImpl. Two or three web browser controls take turns as the visible axWebBrowser1: the main
 * page's browser, an extension-part browser (mIABrowser) and a temporary link browser
 * (mTempBrowser). NewWindow2, BeforeNavigate, SwapPageView and OnScriptClose swap these fields and
 * take thumbnails, and IsIABrowser tells them apart by a window handle captured once. A uops
 * value, pushed in through OnUops after the first DocumentComplete, is kept in m_parser, whose
 * queries then set which transport buttons and menu jumps are enabled. The constructor subscribes
 * to play state changes and turns animation off, and Destroy undoes both, so each instance must be
 * destroyed to restore them.
 */
using System;
using System.Xml;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using CommonUIManaged;
using CommonUIManaged.Utility;
using System.Runtime.InteropServices;
using Microsoft.DirectX.Direct3D;
using System.Windows.Forms;
using System.Drawing;
using AxSHDocVw;
using MsHtmHstInterop;
using CommonUIManaged.UIObjects;
using CommonUIManaged.HTML_SDK;
using CommonUIManaged.Engine;
using VelmeNix.App;
using VelmeNix.Panes;
using Experience = CommonUIManaged.HTML_SDK.Experience;
using Rectangle = System.Drawing.Rectangle;

namespace DVDPlayback.Controls
{
    /// <summary>
    /// Browser pane that adds disc playback and page-swapping behaviour; the shared state below is
    /// read and rewritten by several event handlers, so the order of swaps matters.
    /// </summary>
    public class IAPlayer : BrowserPane
    {
        /// <summary>
        /// Handler for a page closed by script; it gets that page's URL, and its return value
        /// becomes the new thumbnail image count.
        /// </summary>
        public delegate int RemoveImageFromListEvent(string strUrl);

        /// <summary>
        /// The browser not currently shown; after each SwapBrowser it holds whichever of the pair
        /// was visible before.
        /// </summary>
        AxWebBrowser mIABrowser = null;
        /// <summary>
        /// Backing delegate for the RemoveImageFromList event; the synchronized accessors at the
        /// end add to and remove from it.
        /// </summary>
        private RemoveImageFromListEvent mRemoveImageFromList;
        /// <summary>
        /// Holds the latest uops value from OnUops; its query methods decide button states and
        /// which menu Menu jumps to.
        /// </summary>
        protected uops_parser m_parser;
        /// <summary>
        /// URL of the main page when the first new-window request arrived; a later different URL
        /// means the main page changed, and SwapPageView compares against it to swap back.
        /// </summary>
        string mIAPageUrl;
        protected bool mbSubpChanged = false;
        /// <summary>
        /// Handle of the main page browser, captured on the first new-window request; while it is
        /// zero IsIABrowser treats every browser as the main one.
        /// </summary>
        int mIABrowserHandle = 0;
        /// <summary>
        /// Browser created for a link window; bTempHandled is set once it has been swapped into
        /// view so SwapPageView knows to swap it back and dispose it.
        /// </summary>
        AxWebBrowser mTempBrowser = null;
        bool bTempHandled = false;
        /// <summary>
        /// Animation setting saved by the constructor and restored in Destroy.
        /// </summary>
        bool m_bOldEnabled = false;

        public IAPlayer(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
            // Scrollbars start hidden; NewWindow2 and BeforeNavigate later toggle this flag
            // depending on the page type.
            m_bHideScrollbar = true;
            m_bNewWindowEnabled = true;
            m_parser = new uops_parser(0);
            
            // PlayState -1 makes IADVDMenuNavigation ignore keys and lets GoBackBrowser use base
            // back navigation until a state change arrives.
            D3DApp.theApp.CurrentState.DMXExperience.PlayState = -1;
            D3DApp.theApp.CurrentState.DMXExperience.StateChanged += OnIAStateChanged;

            // Save before overwriting, so Destroy can put the user's setting back.
            m_bOldEnabled = SettingArgu.EnableAnimation;
            SettingArgu.EnableAnimation = false;

            // For transport buttons
            if (DMXApp.theDMXApp.View is DMXView view)
            {
                // Custom skip buttons stay disabled while this pane exists.
                view.ControlPane.SetPlayerButtonStatus("transport.customskip.prev", false);
                view.ControlPane.SetPlayerButtonStatus("transport.customskip.next", false);
            }
        }
        protected override void WebBrowser_DocumentComplete(object sender, DWebBrowserEvents2_DocumentCompleteEvent e)
        {
            // The base call runs first; the OnUops handler is added only while OnUopsChange is
            // null, so repeated document loads do not subscribe it twice.
            base.WebBrowser_DocumentComplete(sender, e);
            if ((m_iaImpl != null) && (m_iaImpl.OnUopsChange == null))
                m_iaImpl.OnUopsChange += new IABrowserImpl.UOPsEvent(OnUops);

            ResizeImageList();
        }
        /// <summary>
        /// Decides where a script's window request goes: the first request from the main page
        /// creates and advises mIABrowser, a request after the main page URL changed recreates it,
        /// a link request gets a temporary browser, and requests from any other browser are
        /// cancelled.
        /// </summary>
        protected override void axWebBrowser1_NewWindow2(object sender, DWebBrowserEvents2_NewWindow2Event e)
        {
            bool bReset = false;

            // Once any new window is requested, the scrollbar is no longer hidden.
            if (m_bHideScrollbar)
            {
                m_bHideScrollbar = false;
            }

            if (mIAPageUrl == null)
            {
                mIAPageUrl = axWebBrowser1.LocationURL;
            }
            else if (!mIAPageUrl.Equals(axWebBrowser1.LocationURL) && IsIABrowser(axWebBrowser1))
            {
                // Old IA Page is closed, Unadvise IA Player event on the IA extension part browser, and dispose it
                mIAPageUrl = axWebBrowser1.LocationURL;
                // Marks that the existing extension browser belongs to the previous main page and
                // must be replaced below.
                bReset = true;
            }

            // Captured only once, from whichever browser is visible at the first request;
            // IsIABrowser compares against this value from then on.
            if (mIABrowserHandle == 0)
                mIABrowserHandle = axWebBrowser1.Handle.ToInt32();

            //reject new window request while scripts request
            if (m_nCurImageCnt == 7)
            {
                // With exactly seven thumbnail images held, the request is refused before any
                // browser is created or any flag is changed.
                e.cancel = true;
                return;
            }

            // Set NewWindowCreated to true to handle md:http or md:iag tag
            m_bNewWindowCreated = true;

            // Only requests raised by the visible browser are served; all others fall to the
            // cancel branch.
            if (sender.Equals(axWebBrowser1))
            {
                // Script request new window on main part
                if (mIABrowser == null)
                {
                    // Show extension part preview
                    mIABrowser = CreateNewWebBrowser();
                    // Advise must happen before the new control is handed out, so its events reach
                    // this pane from the first navigation.
                    Advise(mIABrowser);
                    // Returning the new control's Application makes the script's window load into
                    // this hidden browser instead of a top-level window.
                    e.ppDisp = mIABrowser.Application;
                }
                else if (IsIABrowser(sender as AxWebBrowser))
                {
                    // Operate on already exsiting extension part preview
                    if (bReset)
                    {
                        // Events are detached before disposal, and the replacement is advised
                        // before being handed out; mIABrowserHandle is left unchanged.
                        UnAdvise(mIABrowser);
                        mIABrowser.Dispose();
                        mIABrowser = null;
                        mIABrowser = CreateNewWebBrowser();
                        Advise(mIABrowser);
                        Trace.WriteLine("Force IA player to dispose the extend browser and create a new one in current case.");
                    }
                    e.ppDisp = mIABrowser.Application;
                }
                else
                {
                    // Link windows from a main page whose URL contains "popnew" are refused and
                    // the new-window flag is cleared.
                    if (axWebBrowser1.LocationURL.IndexOf("popnew") >= 0)
                    {
                        m_bNewWindowCreated = false;
                        e.cancel = true;
                        return;
                    }

                    // Script request open link window, launch external browser
                    mTempBrowser = CreateNewWebBrowser();
                    // The temporary browser receives the window; its first BeforeNavigate decides
                    // whether it is shown or discarded.
                    e.ppDisp = mTempBrowser.Application;
                }
            }
            else
            {
                // Script request new window or external web site on extension-part preview
                m_bNewWindowCreated = false;
                e.cancel = true;
                return;
            }

            // According to above decision, call IAParse to record the CPE
            if (m_iaImpl.Parser != null)
                m_iaImpl.Parser.NewWindow2(ref e.ppDisp, ref e.cancel);
        }
        protected override void WebBrowser_BeforeNavigate(object sender, DWebBrowserEvents2_BeforeNavigate2Event e)
        {
            // First navigation in the temporary link browser: an http: URL is cancelled, deferred
            // and the browser disposed; anything else swaps the link browser into view, leaving
            // the previous visible browser in mTempBrowser.
            if (mTempBrowser != null && sender.Equals(mTempBrowser))
            {
                bTempHandled = true;

                string url = (string)e.uRL;

                if (IsInternetAccess(url))
                {
                    e.cancel = true;
                    // The deferred URL is later handled by DeferredNavigation, which may route it
                    // into mIABrowser.
                    DeferParsedNavigation(url);
                    mTempBrowser.Dispose();
                    mTempBrowser = null;
					return;
                }

                // hide IA player
                Redraw = false;

                // The thumbnail is taken from the browser about to be hidden, before the fields
                // are swapped.
                GenerateThumbnail(axWebBrowser1);
                AxWebBrowser temp = axWebBrowser1;
                axWebBrowser1 = mTempBrowser;
                mTempBrowser = temp;
                return;
            }
            else if (IsIABrowser(sender as AxWebBrowser))
            {
                // In the main page browser, scrollbars are shown for http: pages and hidden again
                // for any other URL.
                if (m_bHideScrollbar && IsInternetAccess(e.uRL.ToString()))
                {
                    m_bHideScrollbar = false;
                }
                else if (!IsInternetAccess(e.uRL.ToString()) && !m_bHideScrollbar)
                {
                    m_bHideScrollbar = true;
                }
            }

            // Navigation inside the hidden extension browser: a URL seen before is swapped to
            // instead of reloaded; otherwise, if a new window was requested, the URL is recorded,
            // a thumbnail taken and the browsers swapped.
            if (mIABrowser != null && sender.Equals(mIABrowser))
            {
                string url = (string)e.uRL;

                // If already launch this link, go back.
                if (m_slUrlList.Contains(url))
                {
                    // Cancelling after the swap stops a second load of a page already held.
                    SwapPageView(url);
                    e.cancel = true;
                    return;
                }

                // Without a pending new-window request the navigation proceeds in the background
                // with no thumbnail or swap.
                if (!m_bNewWindowCreated)
                    return;

                // Add new link to NavigateList
                m_slUrlList.Add(url);

                // Generate image
                GenerateThumbnail(axWebBrowser1);

                // Hide old browser
                SetReDraw(mIABrowser, false);

                // Swap browser
                SwapBrowser();

                // Show image
                if (Children.Contains("loadingPage"))
                {
                    UIObject loadingPage = Children["loadingPage"] as UIObject;
                    if (loadingPage != null)
                        loadingPage.Visible = true;
                }

                // The parser may set e.cancel, which stops this navigation.
                if (m_iaImpl.Parser != null)
                    m_iaImpl.Parser.BeforeNavigate((string)e.uRL, (int)e.flags, (string)e.targetFrameName, ref e.cancel);
            }
            else
            {
                // Navigations in browsers not handled above get the base pane's behaviour.
                base.WebBrowser_BeforeNavigate(sender, e);
            }
        }
        /// <summary>
        /// Returns to a page by URL: if a link browser is showing, it is swapped out and disposed;
        /// otherwise the pair is swapped or navigated so that strUrl ends up visible. For example,
        /// with the extension browser showing and strUrl equal to mIAPageUrl, a thumbnail is taken
        /// and the main page swapped back; with a different URL not already shown, a thumbnail is
        /// taken and BrowseTo loads it.
        /// </summary>
        public override void SwapPageView(string strUrl)
        {
            if (mTempBrowser != null && bTempHandled)
            {
                // To show original external browser
                Redraw = false;

                GenerateThumbnail(axWebBrowser1);

                AxWebBrowser temp = axWebBrowser1;
                axWebBrowser1 = mTempBrowser;
                mTempBrowser = temp;

                // After the swap mTempBrowser holds the link page, so disposing it discards that
                // page and keeps the original one visible.
                mTempBrowser.Dispose();
                mTempBrowser = null;

                Redraw = true;
                bTempHandled = false;
            }
            else
            {
                // Swap page from History, MediaCenter or Go Back
                m_bNewWindowCreated = true;
                
                // Try to swap page from History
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
                    if (strUrl.Equals(mIAPageUrl))
                    {
                        // Show extension part preview
                        GenerateThumbnail(axWebBrowser1);
                        SwapBrowser();
                        
                        // The main page is resized again after being swapped back into view.
                        ResizeRelative(ResourceManager.theResourceManager.ResizeEngine);
                    }
                    else if (!strUrl.Equals(axWebBrowser1.LocationURL))
                    {
                        // Try to swap page from MeidaCenter or GoBack
                        GenerateThumbnail(axWebBrowser1);
                        BrowseTo(strUrl);
                    }
                }

                m_bNewWindowCreated = false;
            }
        }

        /// <summary>
        /// While the main page is showing and an extension browser exists, the deferred URL is
        /// loaded into that hidden browser and this handler unsubscribes itself, so it acts once;
        /// otherwise the base pane handles it.
        /// </summary>
        protected override void DeferredNavigation(string url)
        {
            if (mIABrowser != null && IsIABrowser(axWebBrowser1))
            {
                BrowseToInThisBrowser(url, mIABrowser);
                D3DApp.theApp.DeferNavigate -= DeferredNavigation;
            }
            else
            {
                base.DeferredNavigation(url);
            }
        }
        /// <summary>
        /// The extension browser is disposed only in IA_EXE_STATE; the base clean-up then runs only
        /// while the image count is nonzero, and the count is reset before calling it.
        /// </summary>
        public override void CloseThumbnailPages()
        {
            if (mIABrowser != null && !mIABrowser.IsDisposed && D3DApp.theApp.CurrentState.DMXExperience.PlayState == (int)Experience.State.IA_EXE_STATE)
            {
                UnAdvise(mIABrowser);
                mIABrowser.Dispose();
                mIABrowser = null;
            }

            m_bHideScrollbar = true;

            // Only clean-up image list once
            if (m_nCurImageCnt == 0)
                return;

            m_nCurImageCnt = 0;

            base.CloseThumbnailPages();
        }

        /// <summary>
        /// Navigates the given browser itself, passing the same empty string as target frame, post
        /// data and headers.
        /// </summary>
        void BrowseToInThisBrowser(string strUrl, AxWebBrowser browser)
        {
            object urlObj = strUrl;
            object zero = 0; //0 to open in this window, 0x1 to open in new one.
            string targetStr = "";
            object targetStrObject = targetStr;

            browser.Navigate2(ref urlObj, ref zero, ref targetStrObject, ref targetStrObject, ref targetStrObject);
        }
        /// <summary>
        /// Arrow, Enter and Space key-down messages go to the app window when a list is shown, or
        /// to disc menu navigation when PlayState is 2; they return true when handled here, and
        /// everything else falls to the base pane.
        /// </summary>
        public override bool UnhandledChar(ref tagMSG lpmsg)
        {
            if (lpmsg.message == 0x0100) // WM_KEYDOWN
            {
                // 0x25,0x26,0x27,0x28(direction keys), 0x0D(enter), 0x20(Space bar)
                int nCode = (int)lpmsg.wParam;
                if (nCode == 0x25 || nCode == 0x26 || nCode == 0x27 || nCode == 0x28 ||
                    nCode == 0x0D || nCode == 0x20 )
                {
                    if ( m_bListExisted )
                    {
                        SendMessage(D3DApp.theApp.Handle, (int)lpmsg.message, (int)lpmsg.wParam, lpmsg.lParam);
                    }
                    else if (D3DApp.theApp.CurrentState.DMXExperience.PlayState == 2)
                    {
                        IADVDMenuNavigation((int)lpmsg.wParam);
                    }
                    else
                    {
                        return base.UnhandledChar(ref lpmsg);
                    }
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
        protected override void Destroy()
        {
            // Unsubscribed first, so no state change reaches this pane while it is being torn
            // down.
            D3DApp.theApp.CurrentState.DMXExperience.StateChanged -= OnIAStateChanged;

            // Stop the player.
            Stop();

            // For transport buttons
            if (!(DMXApp.theDMXApp.View is DMXView))
                return;

            if (mIABrowser != null && !mIABrowser.IsDisposed)
            {
                UnAdvise(mIABrowser);
                mIABrowser.Dispose();
                mIABrowser = null;
            }

            // Restores the animation setting that the constructor saved and turned off.
            SettingArgu.EnableAnimation = m_bOldEnabled;

            base.Destroy();

            // Runs after base.Destroy, so the pane's own clean-up finishes before the device and
            // resources are released.
            D3DApp.theApp.ReleaseDeviceAndResources();
        }

        protected void IADVDMenuNavigation(int nKey)
        {
            // Keys are ignored while PlayState is 0 or the -1 set in the constructor; codes other
            // than the six listed do nothing.
            if (D3DApp.theApp.CurrentState.DMXExperience.PlayState == 0 ||
                D3DApp.theApp.CurrentState.DMXExperience.PlayState == -1)
                return;

            switch (nKey)
            {
                case 0x26: // up
                    m_iaImpl.Up();
                    break;
                case 0x28: // down
                    m_iaImpl.Down();
                    break;
                case 0x25: // left
                    m_iaImpl.Left();
                    break;
                case 0x27: // right
                    m_iaImpl.Right();
                    break;
                case 0x0D:// enter
                case 0x20:// blank
                    m_iaImpl.ActivateButton();
                    break;
            }
        }
        /// <summary>
        /// Base back navigation is used only when back navigation is allowed and PlayState is zero
        /// or below; any other case runs CleanUp instead.
        /// </summary>
        public override void GoBackBrowser()
        {
            ShowTwoFootPrompt = false;

            if (m_bBackNavigation && (D3DApp.theApp.CurrentState.DMXExperience.PlayState <= 0))
            {
                base.GoBackBrowser();
            }
            else
            {
                CleanUp();
            }
        }

        /// <summary>
        /// PostMessage returns without waiting, so the stop happens later on the app window's
        /// message loop.
        /// </summary>
        public override void CleanUp()
        {
            // Stop Media any chance player is running
            PostMessage(D3DApp.theApp.Handle, 1026, 0, 0);
        }

        /// <summary>
        /// Every playback command below returns when m_iaImpl is null and traces, rather than
        /// rethrows, any exception.
        /// </summary>
        public void Play(string strCdPath)
        {
            if (m_iaImpl == null)
                return;
            
            try
            {
                m_iaImpl.play(strCdPath);
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        public void Stop()
        {
            if (m_iaImpl == null)
                return;

            try
            {
                m_iaImpl.stop();
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
            // The uops value is traced even when stop threw.
            Trace.WriteLine("the uops(stop) is " + m_parser.uops);
        }

        /// <summary>
        /// The parser queries are tried in a fixed order and the first one that returns true picks
        /// the menu; if none is true nothing happens.
        /// </summary>
        public virtual void Menu()
        {
            try
            {
                if (m_iaImpl != null)
                {
                    // jump to top menu (title dvd menu)
                    if (m_parser.titlemenu())
                    {
                        m_iaImpl.Menu(1);
                    }
                    // jump to root menu
                    else if (m_parser.rootmenu())
                    {
                        m_iaImpl.Menu(2);
                    }
                    else if (m_parser.subpicturesmenu())
                    {
                        m_iaImpl.Menu(5);
                    }
                    else if (m_parser.audiomenu())
                    {
                        m_iaImpl.Menu(4);
                    }
                    else if (m_parser.anglemenu())
                    {
                        m_iaImpl.Menu(6);
                    }
                    else if (m_parser.chaptermenu())
                    {
                        m_iaImpl.Menu(3);
                    }
                }
            }
            catch (System.Exception e)
            {
                Trace.WriteLine(e.Message);
            }
        }

        public virtual void PreviousChapter()
        {
            if (m_iaImpl == null)
                return;

            try
            {
                m_iaImpl.prevPG();
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
            Trace.WriteLine("the uops(previous) is " + m_parser.uops);
        }
        public virtual void NextChapter()
        {
            if (m_iaImpl == null)
                return;

            try
            {
                m_iaImpl.nextPG();
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }
        public virtual void Pause()
        {
            if (m_iaImpl == null)
                return;

            try
            {
                m_iaImpl.pause();
                // PlayState becomes PAUSE_STATE only when pause did not throw.
                D3DApp.theApp.CurrentState.DMXExperience.PlayState = (int)Experience.State.PAUSE_STATE;
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
            Trace.WriteLine("the uops(pause) is " + m_parser.uops);
        }
        public virtual void Eject(string szDrive)
        {
        }

        public virtual void Rewind()
        {
            if (m_iaImpl == null)
                return;

            try
            {
                // Rewind and FF pass the same argument 2 to m_iaImpl.
                m_iaImpl.rewind(2);
            }
            catch (System.Exception ex)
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
                m_iaImpl.fastForward(2);
            }
            catch (System.Exception ex)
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
        public virtual void VolumeUp()
        {
        }
        public virtual void VolumeDown()
        {
        }
        public virtual string Ratings()
        {
            string strRatings = "";

            return strRatings;
        }
        public virtual string Title()
        {
            string title = "";
            return title;
        }
        /// <summary>
        /// Cycles through angles with wrap-around: angle 2 of 3 gives (2 + 1) % 3 = 0. A total of
        /// zero throws DivideByZeroException, which the catch traces.
        /// </summary>
        public virtual void NextAngel()
        {
            if (m_iaImpl == null)
                return;

            try
            {
                int nAngleNum = m_iaImpl.AngleNumber;
                m_iaImpl.AngleNumber = (nAngleNum + 1) % m_iaImpl.TotalNumAngle;
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }
        public virtual void NextAudio()
        {
            if (m_iaImpl == null)
                return;

            try
            {
                int nAudioNum = m_iaImpl.AudioNumber;
                // Audio streams wrap the same way, for example stream 1 of 2 gives 0.
                m_iaImpl.AudioNumber = (nAudioNum + 1) % m_iaImpl.TotalNumAudio;
            }
            catch (System.Exception ex)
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
                int nSubpictureNum = m_iaImpl.SubpictureNumber;
                m_iaImpl.SubpictureNumber = (nSubpictureNum + 1) % m_iaImpl.TotalNumSubpicture;
                // Set only after the change succeeds; InitPlayer then stops reapplying the
                // language settings, so the user's subtitle choice is kept.
                mbSubpChanged = true;
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// The media queries below return fixed values; State always reports -1 and MediaPosition
        /// ignores writes.
        /// </summary>
        public virtual long Duration()
        {
            long lvalue = 0;

            return lvalue;            
        }
        public virtual long State
        {
            get { return -1; }
        }
        public virtual bool AllowRendering()
        {
            return true;
        }
        public virtual int MediaPosition
        {
            get { return 0; }
            set {}
        }
        /// <summary>
        /// Disabled when the title has at most one chapter or the current chapter is the last: with
        /// 5 chapters, chapter 3 gives true and chapter 5 gives false. m_iaImpl is read without a
        /// null check.
        /// </summary>
        public bool NextButtonEnable
        {
            get
            {
                bool enable = true;
                enable = ((m_iaImpl.TotalNumChaptersInTitle <= 1) || (m_iaImpl.ChapterNumber >= m_iaImpl.TotalNumChaptersInTitle)) ? false : true;

                return enable;
            }
        }
        /// <summary>
        /// Disabled at chapter 1 or below.
        /// </summary>
        public bool PrevButtonEnable
        {
            get
            {
                bool enable = true;
                enable = (m_iaImpl.ChapterNumber <= 1) ? false : true;
                return enable;
            }
        }
        /// <summary>
        /// The subtitle button needs at least one subpicture stream, the audio and camera buttons
        /// need more than one stream, and the camera also needs the parser's angleStreamChange;
        /// passing false disables all four.
        /// </summary>
        void DVDInformation(bool bEnable)
        {
            SetDVDButtonStatus("transport.dvdsubtitle", (bEnable && (TotalNumSubpicture() > 0)));
            SetDVDButtonStatus("transport.dvdaudio", (bEnable && (TotalNumAudio() > 1)));
            SetDVDButtonStatus("transport.dvdcamera", (bEnable && (TotalNumAngle() > 1) && (m_parser.angleStreamChange())));
            SetDVDButtonStatus("transport.dvdmenu", (bEnable));
        }
        void SetDVDButtonStatus(string strButtonID, bool bEnable)
        {
            if (DMXApp.theDMXApp.View is DMXView view)
                view.ControlPane.SetPlayerButtonStatus(strButtonID, bEnable);
        }
        /// <summary>
        /// Chapter buttons come from the chapter counts, and fast-forward and rewind from the
        /// current uops.
        /// </summary>
        void SetNavigationButtons()
        {
            if (DMXApp.theDMXApp.View is DMXView view)
            {
                view.ControlPane.SetPlayerButtonStatus("transport.trackback", PrevButtonEnable);
                view.ControlPane.SetPlayerButtonStatus("transport.trackfwd", NextButtonEnable);
                view.ControlPane.SetPlayerButtonStatus("transport.trackff", m_parser.ff());
                view.ControlPane.SetPlayerButtonStatus("transport.trackrew", m_parser.rr());
            }
        }

        /// <summary>
        /// The three TotalNum helpers return 0 when m_iaImpl is null or the read throws, which
        /// makes DVDInformation disable the matching buttons.
        /// </summary>
        protected int TotalNumAudio()
        {
            int totalNumAudio = 0;
            try
            {
                if (m_iaImpl != null)
                {
                    totalNumAudio = m_iaImpl.TotalNumAudio;
                }
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
            return totalNumAudio;
        }

        protected int TotalNumAngle()
        {
            int totalNumAngle = 0;
            try
            {
                if (m_iaImpl != null)
                {
                    totalNumAngle = m_iaImpl.TotalNumAngle;
                }
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
            return totalNumAngle;
        }

        protected int TotalNumSubpicture()
        {
            int totalNumSubpicture = 0;
            try
            {
                if (m_iaImpl != null)
                {
                    totalNumSubpicture = m_iaImpl.TotalNumSubpicture;
                }
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
            return totalNumSubpicture;
        }
        /// <summary>
        /// The settings indices select entries from the plugin's language lists; the audio language
        /// is applied when its ID is nonzero and the subtitle language only when its ID is
        /// positive. Any exception ends the method silently, so a failure on the audio entry also
        /// skips subtitles.
        /// </summary>
        protected void InitializeLanguage()
        {
            try
            {
                int nLanguageCode = 2048;

                // Audio Language
                int index = SettingArgu.DVDSetting_Language_Audio;
                LanguageClass langClass = DVDPlaybackPlugin.theClass.LangInfo.AudioLanguages[index] as LanguageClass;
                nLanguageCode = langClass.languageID;
                if (nLanguageCode != 0)
                    m_iaImpl.SetAudioLanguage(nLanguageCode);

                // Subtitles
                index = SettingArgu.DVDSetting_Language_Subtitles;
                langClass = DVDPlaybackPlugin.theClass.LangInfo.SubtitleLanguages[index] as LanguageClass;
                nLanguageCode = langClass.languageID;
                if (nLanguageCode > 0)
                    m_iaImpl.SetSubpictureLanguage(nLanguageCode);
            }
            catch (Exception)
            {

            }
        }

        protected void InitializeClosedCaption()
        {
            try
            {
                // Setting values other than 0, 1 and 2 leave closed captions as they are; the mute
                // state is read once, when this runs.
                switch(SettingArgu.DVDSetting_Video_Closed_Caption)
                {
                    case 0: //closed
                        m_iaImpl.SetClosedCaption(false);
                        break;
                    case 1://opened
                        m_iaImpl.SetClosedCaption(true);
                        break;
                    case 2:// only use when speaker is mute
                        bool isMute = D3DApp.theApp.Volume.GetMute();
                        m_iaImpl.SetClosedCaption(isMute);
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stores the value every time, but only a positive uops refreshes buttons: navigation and
        /// DVD buttons outside DEFAULT_STATE, and the pause button in IA_EXE_STATE.
        /// </summary>
        public void OnUops(int nUops)
        {
            m_parser.uops = nUops;

            if (nUops > 0)
            {
                // Set CONTROL NAVIGATION BUTTONS : TRACKFWD/TRACKBACK/TRACKRW/TRACKFF status
                if (D3DApp.theApp.CurrentState.DMXExperience.PlayState != (int)Experience.State.DEFAULT_STATE)
                {
                    SetNavigationButtons();
                    DVDInformation( true );
                }

                if (D3DApp.theApp.CurrentState.DMXExperience.PlayState == (int)Experience.State.IA_EXE_STATE)
                {
                    if (DMXApp.theDMXApp.View is DMXView view)
                        view.ControlPane.SetPlayerButtonStatus("transport.pause", m_parser.pause());
                }
            }
        }

        /// <summary>
        /// Handle state change and configure UI accordingly.
        /// </summary>
        /// <param name="e">The event argument saying which state we're in now.</param>
        private void OnIAStateChanged(object sender, StateChangedEventArgs e)
        {
            // Stop and eject disable pause and enable play; IA_EXE_STATE reapplies player settings
            // and disables browser navigation buttons; DEFAULT_STATE restores browser navigation
            // and disables play, seek and DVD buttons.
            if ((e.State == Experience.State.STOP_STATE) ||
                (e.State == Experience.State.EJECT_STATE))
            {
                if (DMXApp.theDMXApp.View is DMXView view)
                {
                    view.ControlPane.SetPlayerButtonStatus("transport.pause", false, false);
                    view.ControlPane.SetPlayerButtonStatus("transport.play", true);
                }
            }
            else if (e.State == Experience.State.IA_EXE_STATE)
            {
                InitPlayer();
                D3DApp.theApp.View.SetBrowserNavigationButtons(false);
            }
            else if (e.State == Experience.State.DEFAULT_STATE)
            {
                D3DApp.theApp.View.SetBrowserNavigationButtons(true);

                if (DMXApp.theDMXApp.View is DMXView view)
                {
                    view.ControlPane.SetPlayerButtonStatus("transport.play", false);
                    view.ControlPane.SetPlayerButtonStatus("transport.trackff", false);
                    view.ControlPane.SetPlayerButtonStatus("transport.trackrew", false);
                }

                DVDInformation( false );
            }
        }

        public override void InitPCFVideo()
        {
            // Creates the player COM object only to give it the browser's window handle as its
            // parent, then releases it at once; nothing is done when the browser is missing or
            // disposed.
            BelleNex.IAPlayerClass iaPlayer = null;
            try
            {
                if (axWebBrowser1 == null || axWebBrowser1.IsDisposed)
                    return;

                iaPlayer = new BelleNex.IAPlayerClass();
                iaPlayer.IAParentWindow = base.BrowserHandle.ToInt32();
                if (Marshal.IsComObject(iaPlayer)) Marshal.ReleaseComObject(iaPlayer);
                iaPlayer = null;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }
        public override void Enlarge( Rectangle rect )
        {
            // Fill-height is turned on and the given rectangle becomes the original rectangle.
            m_bFillHeight = true;
            OriginalRect = rect;
        }

        public override void Shrink( Rectangle rect )
        {
            m_bFillHeight = false;
            OriginalRect = OriginalRect;
        }

        /// <summary>
        /// After the user confirms, the executable is checked; if it can run, its path and command
        /// line are stored on the app object and a close message is posted to the app window.
        /// Cancelling runs CleanUp instead.
        /// </summary>
        public void LaunchUpgradeApp(string strPath, string strCmd)
        {
            string strCaption = ResourceManager.theResourceManager.GetString(StringTable.Beacon, "InterActual.install.notice.caption");
            string strContent = ResourceManager.theResourceManager.GetString(StringTable.Beacon, "InterActual.install.notice.content");

            DialogResult result = CommonUIManaged.UIObjects.MessageBox.Show(strContent, strCaption, CommonUIManaged.UIObjects.MessageBox.DMXMessageBoxButtons.OKCancel);
            if (result == DialogResult.OK)
            {
                if (ExeDetector.IsExecutionDisabled(strPath) == true)
                {
                    strCaption = D3DApp.theApp.Name;
                    strContent = ResourceManager.theResourceManager.GetString(StringTable.Beacon, "error.exe.disabled.in64bitmachine");
                    CommonUIManaged.UIObjects.MessageBox.Show(strContent, strCaption, CommonUIManaged.UIObjects.MessageBox.DMXMessageBoxButtons.OK);
                    return;
                }

                D3DApp.theApp.LaunchOnExitExe = strPath;
                D3DApp.theApp.LaunchOnExitExeCmd = strCmd;

                // Post close message
                PostMessage(D3DApp.theApp.Handle, 16, 0, 0);
            }
            else
            {
                CleanUp();
            }
        }
        /// <summary>
        /// Closed captions are reapplied on every call, language settings only until the user has
        /// changed subtitles.
        /// </summary>
        public override void InitPlayer()
        {
            InitializeClosedCaption();

            if( mbSubpChanged == false )
                InitializeLanguage();
        }
        /// <summary>
        /// Sends WM_SETREDRAW with 1 or 0 to turn painting on or off; a null browser is ignored.
        /// </summary>
        private void SetReDraw(AxWebBrowser browser, bool bReDraw)
        {
            if (browser != null)
                SendMessage(browser.Handle, WM_SETREDRAW, bReDraw ? 1 : 0, 0);
        }
        /// <summary>
        /// Exchanges the visible browser with mIABrowser. If the browser now hidden is not the main
        /// page, it is sent to about:blank and play is enabled; if it is the main page, play is
        /// disabled. Redraw is turned off here, not back on.
        /// </summary>
        private void SwapBrowser()
        {
            // hide IA player
            Redraw = false;

            AxWebBrowser temp = axWebBrowser1;
            axWebBrowser1 = mIABrowser;
            mIABrowser = temp;

            if (!IsIABrowser(mIABrowser))
            {
                // Stop video
                BrowseToInThisBrowser("about:blank", mIABrowser);

                // When swap back, enable play button
                if (DMXApp.theDMXApp.View is DMXView view)
                    view.ControlPane.SetPlayerButtonStatus("transport.play", true);
                    
            }
            else
            {
                // When swap file preview, disable play button
                if (DMXApp.theDMXApp.View is DMXView view)
                    view.ControlPane.SetPlayerButtonStatus("transport.play", false);
            }
        }
        /// <summary>
        /// A handle of zero or below makes every browser, even null, count as the main one; after
        /// capture, null or disposed browsers never match.
        /// </summary>
        private bool IsIABrowser(AxWebBrowser browser)
        {
            if (mIABrowserHandle <= 0)
                return true;

            if (browser != null && !browser.IsDisposed)
                return browser.Handle.ToInt32().Equals(mIABrowserHandle);

            return false;
        }

        /// <summary>
        /// When an extension page closes itself while showing, the main page is swapped back and
        /// resized before the image and URL lists are updated; the method always returns true.
        /// </summary>
        protected override bool OnScriptClose(bool bIsChildWindow)
        {
            // Script close directly without focus on Extension-Part preview
            if (!IsIABrowser(axWebBrowser1))
            {
                SwapBrowser();
                ResizeRelative(ResourceManager.theResourceManager.ResizeEngine);
            }

            if (mRemoveImageFromList != null)
            {
                // Replaces the image count with the handler's return value; with several handlers
                // only the last one's value is kept.
                m_nCurImageCnt = mRemoveImageFromList(axWebBrowser1.LocationURL);
            }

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
        /// The synchronized accessors lock the instance, so concurrent adds and removes on
        /// mRemoveImageFromList happen one at a time.
        /// </summary>
        public event RemoveImageFromListEvent RemoveImageFromList
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { mRemoveImageFromList += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { mRemoveImageFromList -= value; }
        }
    }
}
