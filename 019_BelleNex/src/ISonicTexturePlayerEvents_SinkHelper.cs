/*
 * Receives each ISonicTexturePlayerEvents call and forwards it, with the same arguments, to
 * whichever delegate is stored in the matching public field. Callers wire up handlers by assigning
 * those fields. Each interface method tests its own field for null before invoking it, so an event
 * with no handler is dropped without error. Parameters declared ref flow both ways, so whatever a
 * handler writes goes back to the caller of the interface method. The integer field at the end
 * holds a connection cookie alongside the handlers, and nothing in this class reads or sets it
 * beyond its default of 0.
 */
using System;
using System.Runtime.InteropServices;

namespace BelleNex
{
    /// <summary>
    /// Handles the ISonicTexturePlayerEvents event connections for COM clients
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ISonicTexturePlayerEvents_SinkHelper : ISonicTexturePlayerEvents
    {
        #region "ISonicTexturePlayerEvents EventHandler Delegate Definitions"

        /// <summary>
        /// Each field holds the handler for one interface method. Assigning with = replaces any
        /// handler already stored, while += combines delegates so that every attached handler runs
        /// in order when the event fires.
        /// </summary>
        public ISonicTexturePlayerEvents_event_BDAV_PlayItemStartEventHandler m_event_BDAV_PlayItemStartDelegate = null;

        public ISonicTexturePlayerEvents_event_BDAV_PlayListStartEventHandler m_event_BDAV_PlayListStartDelegate = null;

        public ISonicTexturePlayerEvents_event_CPRMErrorEventHandler m_event_CPRMErrorDelegate = null;

        /// <summary>
        /// The delegate stored here receives both sizes by reference, so it can change them before
        /// control returns.
        /// </summary>
        public ISonicTexturePlayerEvents_event_RequestFrameBufferSizeEventHandler m_event_RequestFrameBufferSizeDelegate = null;

        public ISonicTexturePlayerEvents_event_EndActivationEventHandler m_event_EndActivationDelegate = null;

        public ISonicTexturePlayerEvents_event_BeginActivationEventHandler m_event_BeginActivationDelegate = null;

        public ISonicTexturePlayerEvents_event_SellarelErrorEventHandler m_event_SellarelErrorDelegate = null;

        public ISonicTexturePlayerEvents_event_StopPresentingEventHandler m_event_StopPresentingDelegate = null;

        public ISonicTexturePlayerEvents_event_StartPresentingEventHandler m_event_StartPresentingDelegate = null;

        public ISonicTexturePlayerEvents_event_drm_doneEventHandler m_event_drm_doneDelegate = null;

        public ISonicTexturePlayerEvents_event_drm_individualizeEventHandler m_event_drm_individualizeDelegate = null;

        public ISonicTexturePlayerEvents_event_drm_acquire_licenseEventHandler m_event_drm_acquire_licenseDelegate = null;

        public ISonicTexturePlayerEvents_event_drm_startEventHandler m_event_drm_startDelegate = null;

        public ISonicTexturePlayerEvents_event_render_mode_determinedEventHandler m_event_render_mode_determinedDelegate = null;

        public ISonicTexturePlayerEvents_event_bookmark_restartEventHandler m_event_bookmark_restartDelegate = null;

        public ISonicTexturePlayerEvents_event_bookmark_titleEventHandler m_event_bookmark_titleDelegate = null;

        public ISonicTexturePlayerEvents_event_rateEventHandler m_event_rateDelegate = null;

        public ISonicTexturePlayerEvents_event_slide_changedEventHandler m_event_slide_changedDelegate = null;

        public ISonicTexturePlayerEvents_event_keyEventHandler m_event_keyDelegate = null;

        public ISonicTexturePlayerEvents_event_domainEventHandler m_event_domainDelegate = null;

        public ISonicTexturePlayerEvents_event_uopsEventHandler m_event_uopsDelegate = null;

        public ISonicTexturePlayerEvents_event_timeEventHandler m_event_timeDelegate = null;

        public ISonicTexturePlayerEvents_event_chapterEventHandler m_event_chapterDelegate = null;

        public ISonicTexturePlayerEvents_event_titleEventHandler m_event_titleDelegate = null;

        public ISonicTexturePlayerEvents_event_warningEventHandler m_event_warningDelegate = null;

        public ISonicTexturePlayerEvents_event_user_actionEventHandler m_event_user_actionDelegate = null;

        public ISonicTexturePlayerEvents_event_errorEventHandler m_event_errorDelegate = null;

        public ISonicTexturePlayerEvents_event_stateEventHandler m_event_stateDelegate = null;

        public ISonicTexturePlayerEvents_event_HandleDeviceChangeEventHandler m_event_HandleDeviceChangeDelegate = null;

        public ISonicTexturePlayerEvents_event_PresentImageEventHandler m_event_PresentImageDelegate = null;

        public ISonicTexturePlayerEvents_event_GetMonitorInfoEventHandler m_event_GetMonitorInfoDelegate = null;

        public ISonicTexturePlayerEvents_event_InitializeEventHandler m_event_InitializeDelegate = null;
        #endregion

        /// <summary>
        /// The constructor is internal, so only code in this assembly can create a sink. Every
        /// handler field starts null, which leaves each event a no-op until a handler is assigned.
        /// </summary>
        internal ISonicTexturePlayerEvents_SinkHelper()
        {
        }

        #region "ISonicTexturePlayerEvents Interface Implementation"

        /// <summary>
        /// This is the pattern every method below follows: test the field, then call it with the
        /// same arguments. When the field is null nothing runs and no error is raised. Any
        /// exception a handler throws is not caught here and reaches the caller.
        /// </summary>
        public void event_BDAV_PlayItemStart(uint a)
        {
            if (m_event_BDAV_PlayItemStartDelegate != null)
            {
                m_event_BDAV_PlayItemStartDelegate(a);
            }
        }

        public void event_BDAV_PlayListStart(uint a)
        {
            if (m_event_BDAV_PlayListStartDelegate != null)
            {
                m_event_BDAV_PlayListStartDelegate(a);
            }
        }

        /// <summary>
        /// The CPRM_ERROR value is forwarded as received, with no mapping or range check.
        /// </summary>
        public void event_CPRMError(CPRM_ERROR a)
        {
            if (m_event_CPRMErrorDelegate != null)
            {
                m_event_CPRMErrorDelegate(a);
            }
        }

        /// <summary>
        /// Both sizes go to the handler by reference, so it can overwrite them and the caller sees
        /// the new values. With no handler the caller gets back exactly what it sent; for example,
        /// 1920 and 1080 stay 1920 and 1080.
        /// </summary>
        public void event_RequestFrameBufferSize(ref int a, ref int b)
        {
            if (m_event_RequestFrameBufferSizeDelegate != null)
            {
                m_event_RequestFrameBufferSizeDelegate(ref a, ref b);
            }
        }

        public void event_EndActivation(bool a)
        {
            if (m_event_EndActivationDelegate != null)
            {
                m_event_EndActivationDelegate(a);
            }
        }

        /// <summary>
        /// This event has no arguments, so the delegate is simply called; StopPresenting and
        /// StartPresenting follow the same form.
        /// </summary>
        public void event_BeginActivation()
        {
            if (m_event_BeginActivationDelegate != null)
            {
                m_event_BeginActivationDelegate();
            }
        }

        public void event_SellarelError(int a)
        {
            if (m_event_SellarelErrorDelegate != null)
            {
                m_event_SellarelErrorDelegate(a);
            }
        }

        public void event_StopPresenting()
        {
            if (m_event_StopPresentingDelegate != null)
            {
                m_event_StopPresentingDelegate();
            }
        }

        public void event_StartPresenting()
        {
            if (m_event_StartPresentingDelegate != null)
            {
                m_event_StartPresentingDelegate();
            }
        }

        public void event_drm_done(bool a)
        {
            if (m_event_drm_doneDelegate != null)
            {
                m_event_drm_doneDelegate(a);
            }
        }

        /// <summary>
        /// The interface supplies a by ref, but the handler takes it as out. A handler must
        /// therefore assign a USER_ACTION and cannot see the incoming value. With no handler, a
        /// keeps whatever value the caller passed in.
        /// </summary>
        public void event_drm_individualize(ref USER_ACTION a)
        {
            if (m_event_drm_individualizeDelegate != null)
            {
                // When several handlers are combined, each one assigns a in turn, and the value
                // from the last handler is the one returned.
                m_event_drm_individualizeDelegate(out a);
            }
        }

        /// <summary>
        /// Only b is passed by reference. The two strings go in by value, so a handler that rebinds
        /// them never affects the caller.
        /// </summary>
        public void event_drm_acquire_license(string a, ref object b, string c)
        {
            if (m_event_drm_acquire_licenseDelegate != null)
            {
                m_event_drm_acquire_licenseDelegate(a, ref b, c);
            }
        }

        public void event_drm_start(bool a)
        {
            if (m_event_drm_startDelegate != null)
            {
                m_event_drm_startDelegate(a);
            }
        }

        public void event_render_mode_determined(RENDER_MODE a)
        {
            if (m_event_render_mode_determinedDelegate != null)
            {
                m_event_render_mode_determinedDelegate(a);
            }
        }

        /// <summary>
        /// This uses the same ref-to-out handoff as event_drm_individualize: a handler must set a,
        /// and without a handler the caller's value comes back untouched.
        /// </summary>
        public void event_bookmark_restart(ref USER_ACTION a)
        {
            if (m_event_bookmark_restartDelegate != null)
            {
                m_event_bookmark_restartDelegate(out a);
            }
        }

        /// <summary>
        /// As with event_bookmark_restart, the caller's ref becomes the handler's out, so the
        /// handler decides the returned USER_ACTION without seeing the prior one.
        /// </summary>
        public void event_bookmark_title(ref USER_ACTION a)
        {
            if (m_event_bookmark_titleDelegate != null)
            {
                m_event_bookmark_titleDelegate(out a);
            }
        }

        public void event_rate(PLAY_RATE a)
        {
            if (m_event_rateDelegate != null)
            {
                m_event_rateDelegate(a);
            }
        }

        public void event_slide_changed(string a, int b, int c)
        {
            if (m_event_slide_changedDelegate != null)
            {
                m_event_slide_changedDelegate(a, b, c);
            }
        }

        /// <summary>
        /// a goes in by value, while b is handed over as out. The handler must set b and cannot
        /// read what the caller had there. With no handler, b is returned unchanged.
        /// </summary>
        public void event_key(int a, ref int b)
        {
            if (m_event_keyDelegate != null)
            {
                m_event_keyDelegate(a, out b);
            }
        }

        public void event_domain(int a)
        {
            if (m_event_domainDelegate != null)
            {
                m_event_domainDelegate(a);
            }
        }

        public void event_uops(int a)
        {
            if (m_event_uopsDelegate != null)
            {
                m_event_uopsDelegate(a);
            }
        }

        /// <summary>
        /// Both long values pass straight through; nothing here interprets them or checks their
        /// range.
        /// </summary>
        public void event_time(long a, long b)
        {
            if (m_event_timeDelegate != null)
            {
                m_event_timeDelegate(a, b);
            }
        }

        public void event_chapter(int a)
        {
            if (m_event_chapterDelegate != null)
            {
                m_event_chapterDelegate(a);
            }
        }

        public void event_title(int a)
        {
            if (m_event_titleDelegate != null)
            {
                m_event_titleDelegate(a);
            }
        }

        public void event_warning(int a)
        {
            if (m_event_warningDelegate != null)
            {
                m_event_warningDelegate(a);
            }
        }

        /// <summary>
        /// Unlike the out-based events above, b is passed on as ref. A handler can therefore read
        /// the caller's USER_ACTION before choosing whether to change it.
        /// </summary>
        public void event_user_action(int a, ref USER_ACTION b)
        {
            if (m_event_user_actionDelegate != null)
            {
                m_event_user_actionDelegate(a, ref b);
            }
        }

        public void event_error(int a)
        {
            if (m_event_errorDelegate != null)
            {
                m_event_errorDelegate(a);
            }
        }

        public void event_state(GRAPH_STATE a)
        {
            if (m_event_stateDelegate != null)
            {
                m_event_stateDelegate(a);
            }
        }

        /// <summary>
        /// Both pointers are passed by reference, so a handler may replace either IntPtr and the
        /// new value returns to the caller. The sink itself never dereferences them.
        /// </summary>
        public void event_HandleDeviceChange(ref System.IntPtr a, ref System.IntPtr b)
        {
            if (m_event_HandleDeviceChangeDelegate != null)
            {
                m_event_HandleDeviceChangeDelegate(ref a, ref b);
            }
        }

        /// <summary>
        /// This takes a single pointer by reference, so a handler can swap it and the replacement
        /// flows back. event_GetMonitorInfo below has the same shape.
        /// </summary>
        public void event_PresentImage(ref System.IntPtr a)
        {
            if (m_event_PresentImageDelegate != null)
            {
                m_event_PresentImageDelegate(ref a);
            }
        }

        public void event_GetMonitorInfo(ref System.IntPtr a)
        {
            if (m_event_GetMonitorInfoDelegate != null)
            {
                m_event_GetMonitorInfoDelegate(ref a);
            }
        }

        /// <summary>
        /// Four values are forwarded as they arrive, two ints and two floats, with no validation
        /// here.
        /// </summary>
        public void event_Initialize(int a, int b, float c, float d)
        {
            if (m_event_InitializeDelegate != null)
            {
                m_event_InitializeDelegate(a, b, c, d);
            }
        }
        #endregion

        #region "ConnectionPoint Cookie Value"

        /// <summary>
        /// The field starts at 0 and is public, so code outside this class can store a cookie here
        /// and read it back later. This class never reads or writes it.
        /// </summary>
        public int m_dwCookie = 0;
        #endregion
    }
}
