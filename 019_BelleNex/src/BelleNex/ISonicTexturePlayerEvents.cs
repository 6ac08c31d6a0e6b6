/*
 * Lets .NET code receive a COM player's outgoing calls as ordinary events.
 * ISonicTexturePlayerEvents is the IDispatch interface the player calls back on, and
 * ISonicTexturePlayerEvents_Event restates each callback as a .NET event. Its ComEventInterface
 * attribute makes the runtime build an ISonicTexturePlayerEvents_EventProvider over the player
 * object. The provider looks up the player's connection point for the callback interface once. It
 * then advises a fresh ISonicTexturePlayerEvents_SinkHelper for every handler added, storing the
 * handler and the sink's cookie so a matching remove can unadvise it. When the last sink goes, the
 * connection point is released, and the next add looks it up again.
 */
namespace BelleNex {

using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Written in tlbimp's style from ISonicTexturePlayerEvents_SinkHelper (the source interface of SonicTexturePlayerClass and
// SlideshowPlayerClass). The IID is not in the recovered sources: the Guid below is a placeholder.
[ComImport, Guid("5B0E0F2A-3C51-4C7E-9D0B-6E3B2D7A1F02"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
public interface ISonicTexturePlayerEvents {
    /// <summary>
    /// This is a pure dispinterface, so the player reaches these methods through IDispatch::Invoke
    /// by DispId. The number, not the position, binds each callback, so changing a DispId means
    /// that callback no longer arrives.
    /// </summary>
    [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] void event_BDAV_PlayItemStart(uint a);
    [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] void event_BDAV_PlayListStart(uint a);
    [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] void event_CPRMError(CPRM_ERROR a);
    /// <summary>
    /// Both ints are passed by reference, so the receiving side can write values back that the
    /// player sees after the call returns.
    /// </summary>
    [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] void event_RequestFrameBufferSize(ref int a, ref int b);
    [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] void event_EndActivation(bool a);
    [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] void event_BeginActivation();
    [DispId(7), MethodImpl(MethodImplOptions.InternalCall)] void event_SellarelError(int a);
    [DispId(8), MethodImpl(MethodImplOptions.InternalCall)] void event_StopPresenting();
    [DispId(9), MethodImpl(MethodImplOptions.InternalCall)] void event_StartPresenting();
    [DispId(10), MethodImpl(MethodImplOptions.InternalCall)] void event_drm_done(bool a);
    /// <summary>
    /// USER_ACTION is passed by reference here and in the two bookmark callbacks, so the receiver's
    /// assignment is returned to the player.
    /// </summary>
    [DispId(11), MethodImpl(MethodImplOptions.InternalCall)] void event_drm_individualize(ref USER_ACTION a);
    /// <summary>
    /// b travels as a VARIANT by reference, so whatever object the receiver assigns goes back to
    /// the caller.
    /// </summary>
    [DispId(12), MethodImpl(MethodImplOptions.InternalCall)] void event_drm_acquire_license(string a, ref object b, string c);
    [DispId(13), MethodImpl(MethodImplOptions.InternalCall)] void event_drm_start(bool a);
    [DispId(14), MethodImpl(MethodImplOptions.InternalCall)] void event_render_mode_determined([In, ComAliasName("BelleNex.RENDER_MODE")] RENDER_MODE renderMode);
    [DispId(15), MethodImpl(MethodImplOptions.InternalCall)] void event_bookmark_restart(ref USER_ACTION a);
    [DispId(16), MethodImpl(MethodImplOptions.InternalCall)] void event_bookmark_title(ref USER_ACTION a);
    [DispId(17), MethodImpl(MethodImplOptions.InternalCall)] void event_rate([In] PLAY_RATE newRate);
    [DispId(18), MethodImpl(MethodImplOptions.InternalCall)] void event_slide_changed([In, MarshalAs(UnmanagedType.BStr)] string caption, [In] int slideNum, [In] int slideTotal);
    [DispId(19), MethodImpl(MethodImplOptions.InternalCall)] void event_key(int a, ref int b);
    [DispId(20), MethodImpl(MethodImplOptions.InternalCall)] void event_domain(int a);
    [DispId(21), MethodImpl(MethodImplOptions.InternalCall)] void event_uops([In] int uops);
    [DispId(22), MethodImpl(MethodImplOptions.InternalCall)] void event_time([In] long time, [In] long totalTime);
    [DispId(23), MethodImpl(MethodImplOptions.InternalCall)] void event_chapter(int a);
    [DispId(24), MethodImpl(MethodImplOptions.InternalCall)] void event_title([In] int nTitle);
    /// <summary>
    /// MarshalAs(UnmanagedType.Error) marks the int as an HRESULT. event_user_action's first
    /// parameter is marked the same way.
    /// </summary>
    [DispId(25), MethodImpl(MethodImplOptions.InternalCall)] void event_warning([In, MarshalAs(UnmanagedType.Error)] int event_warning);
    [DispId(26), MethodImpl(MethodImplOptions.InternalCall)] void event_user_action([In, MarshalAs(UnmanagedType.Error)] int event_error, ref USER_ACTION pAction);
    [DispId(27), MethodImpl(MethodImplOptions.InternalCall)] void event_error(int a);
    [DispId(28), MethodImpl(MethodImplOptions.InternalCall)] void event_state([In] GRAPH_STATE new_state);
    /// <summary>
    /// Pointer-sized values are passed by reference, so the receiver can replace either of them.
    /// </summary>
    [DispId(29), MethodImpl(MethodImplOptions.InternalCall)] void event_HandleDeviceChange(ref System.IntPtr a, ref System.IntPtr b);
    [DispId(30), MethodImpl(MethodImplOptions.InternalCall)] void event_PresentImage(ref System.IntPtr a);
    [DispId(31), MethodImpl(MethodImplOptions.InternalCall)] void event_GetMonitorInfo(ref System.IntPtr a);
    [DispId(32), MethodImpl(MethodImplOptions.InternalCall)] void event_Initialize(int a, int b, float c, float d);
}

/// <summary>
/// ComEventInterface pairs this interface with ISonicTexturePlayerEvents. It names
/// ISonicTexturePlayerEvents_EventProvider as the class the runtime creates, passing it the COM
/// object, when handlers are added or removed through the runtime-callable wrapper.
/// ComVisible(false) keeps the interface out of any type library exported from the assembly.
/// </summary>
[ComVisible(false), ComEventInterface(typeof(ISonicTexturePlayerEvents), typeof(ISonicTexturePlayerEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
public interface ISonicTexturePlayerEvents_Event {
    /// <summary>
    /// Each event here needs a matching add and remove in ISonicTexturePlayerEvents_EventProvider.
    /// Its delegate type fixes the signature a handler must have.
    /// </summary>
    event ISonicTexturePlayerEvents_event_BDAV_PlayItemStartEventHandler event_BDAV_PlayItemStart;
    event ISonicTexturePlayerEvents_event_BDAV_PlayListStartEventHandler event_BDAV_PlayListStart;
    event ISonicTexturePlayerEvents_event_CPRMErrorEventHandler event_CPRMError;
    event ISonicTexturePlayerEvents_event_RequestFrameBufferSizeEventHandler event_RequestFrameBufferSize;
    event ISonicTexturePlayerEvents_event_EndActivationEventHandler event_EndActivation;
    event ISonicTexturePlayerEvents_event_BeginActivationEventHandler event_BeginActivation;
    event ISonicTexturePlayerEvents_event_SellarelErrorEventHandler event_SellarelError;
    event ISonicTexturePlayerEvents_event_StopPresentingEventHandler event_StopPresenting;
    event ISonicTexturePlayerEvents_event_StartPresentingEventHandler event_StartPresenting;
    event ISonicTexturePlayerEvents_event_drm_doneEventHandler event_drm_done;
    event ISonicTexturePlayerEvents_event_drm_individualizeEventHandler event_drm_individualize;
    event ISonicTexturePlayerEvents_event_drm_acquire_licenseEventHandler event_drm_acquire_license;
    event ISonicTexturePlayerEvents_event_drm_startEventHandler event_drm_start;
    event ISonicTexturePlayerEvents_event_render_mode_determinedEventHandler event_render_mode_determined;
    event ISonicTexturePlayerEvents_event_bookmark_restartEventHandler event_bookmark_restart;
    event ISonicTexturePlayerEvents_event_bookmark_titleEventHandler event_bookmark_title;
    event ISonicTexturePlayerEvents_event_rateEventHandler event_rate;
    event ISonicTexturePlayerEvents_event_slide_changedEventHandler event_slide_changed;
    event ISonicTexturePlayerEvents_event_keyEventHandler event_key;
    event ISonicTexturePlayerEvents_event_domainEventHandler event_domain;
    event ISonicTexturePlayerEvents_event_uopsEventHandler event_uops;
    event ISonicTexturePlayerEvents_event_timeEventHandler event_time;
    event ISonicTexturePlayerEvents_event_chapterEventHandler event_chapter;
    event ISonicTexturePlayerEvents_event_titleEventHandler event_title;
    event ISonicTexturePlayerEvents_event_warningEventHandler event_warning;
    event ISonicTexturePlayerEvents_event_user_actionEventHandler event_user_action;
    event ISonicTexturePlayerEvents_event_errorEventHandler event_error;
    event ISonicTexturePlayerEvents_event_stateEventHandler event_state;
    event ISonicTexturePlayerEvents_event_HandleDeviceChangeEventHandler event_HandleDeviceChange;
    event ISonicTexturePlayerEvents_event_PresentImageEventHandler event_PresentImage;
    event ISonicTexturePlayerEvents_event_GetMonitorInfoEventHandler event_GetMonitorInfo;
    event ISonicTexturePlayerEvents_event_InitializeEventHandler event_Initialize;
}

/// <summary>
/// These delegates mostly copy the callback parameters. The exceptions are event_drm_individualize,
/// event_bookmark_restart, event_bookmark_title and event_key's second int, which are ref in the
/// callback interface but out here.
/// </summary>
[ComVisible(false)] public delegate void ISonicTexturePlayerEvents_event_BDAV_PlayItemStartEventHandler(uint a);
[ComVisible(false)] public delegate void ISonicTexturePlayerEvents_event_BDAV_PlayListStartEventHandler(uint a);
[ComVisible(false)] public delegate void ISonicTexturePlayerEvents_event_CPRMErrorEventHandler(CPRM_ERROR a);
[ComVisible(false)] public delegate void ISonicTexturePlayerEvents_event_RequestFrameBufferSizeEventHandler(ref int a, ref int b);
[ComVisible(false)] public delegate void ISonicTexturePlayerEvents_event_EndActivationEventHandler(bool a);
[ComVisible(false)] public delegate void ISonicTexturePlayerEvents_event_BeginActivationEventHandler();
[ComVisible(false)] public delegate void ISonicTexturePlayerEvents_event_SellarelErrorEventHandler(int a);
[ComVisible(false)] public delegate void ISonicTexturePlayerEvents_event_StopPresentingEventHandler();
[ComVisible(false)] public delegate void ISonicTexturePlayerEvents_event_StartPresentingEventHandler();
[ComVisible(false)] public delegate void ISonicTexturePlayerEvents_event_drm_doneEventHandler(bool a);
/// <summary>
/// Because the parameter is out, the compiler requires every handler to assign a before it returns.
/// The same holds for the bookmark handlers and for b in the key handler.
/// </summary>
[ComVisible(false)] public delegate void ISonicTexturePlayerEvents_event_drm_individualizeEventHandler(out USER_ACTION a);
[ComVisible(false)] public delegate void ISonicTexturePlayerEvents_event_drm_acquire_licenseEventHandler(string a, ref object b, string c);
[ComVisible(false)] public delegate void ISonicTexturePlayerEvents_event_drm_startEventHandler(bool a);
[ComVisible(false)] public delegate void ISonicTexturePlayerEvents_event_bookmark_restartEventHandler(out USER_ACTION a);
[ComVisible(false)] public delegate void ISonicTexturePlayerEvents_event_bookmark_titleEventHandler(out USER_ACTION a);
[ComVisible(false)] public delegate void ISonicTexturePlayerEvents_event_keyEventHandler(int a, out int b);
[ComVisible(false)] public delegate void ISonicTexturePlayerEvents_event_domainEventHandler(int a);
[ComVisible(false)] public delegate void ISonicTexturePlayerEvents_event_chapterEventHandler(int a);
[ComVisible(false)] public delegate void ISonicTexturePlayerEvents_event_errorEventHandler(int a);
[ComVisible(false)] public delegate void ISonicTexturePlayerEvents_event_HandleDeviceChangeEventHandler(ref System.IntPtr a, ref System.IntPtr b);
[ComVisible(false)] public delegate void ISonicTexturePlayerEvents_event_PresentImageEventHandler(ref System.IntPtr a);
[ComVisible(false)] public delegate void ISonicTexturePlayerEvents_event_GetMonitorInfoEventHandler(ref System.IntPtr a);
[ComVisible(false)] public delegate void ISonicTexturePlayerEvents_event_InitializeEventHandler(int a, int b, float c, float d);

// Connects ISonicTexturePlayerEvents_Event handlers to the COM object's connection point through
// ISonicTexturePlayerEvents_SinkHelper, one sink per handler (as tlbimp's event providers do).
internal sealed class ISonicTexturePlayerEvents_EventProvider : ISonicTexturePlayerEvents_Event, IDisposable {
    /// <summary>
    /// The player object cast to the connection-point container. On a COM object the cast performs
    /// a QueryInterface and throws InvalidCastException if the interface is absent. Dispose does
    /// not clear it, so a later Add can look the connection point up again.
    /// </summary>
    private UCOMIConnectionPointContainer m_ConnectionPointContainer;
    /// <summary>
    /// Null before the first Add and again after Dispose; Add treats null as the signal to call
    /// FindConnectionPoint.
    /// </summary>
    private UCOMIConnectionPoint m_ConnectionPoint;
    /// <summary>
    /// Holds every sink currently advised, each with one handler and its cookie. It is created and
    /// cleared together with m_ConnectionPoint, and Remove treats null as nothing to remove.
    /// </summary>
    private ArrayList m_aEventSinkHelpers;

    public ISonicTexturePlayerEvents_EventProvider(object source) {
        m_ConnectionPointContainer = (UCOMIConnectionPointContainer)source;
    }

    /// <summary>
    /// Attaches one handler: set stores it in the single delegate field of a new sink that matches
    /// the event being added. Holding lock(this) keeps concurrent adds and removes from racing over
    /// the lazy lookup and the list.
    /// </summary>
    private void Add(Action<ISonicTexturePlayerEvents_SinkHelper> set) {
        lock (this) {
            if (m_ConnectionPoint == null) {
                // typeof(...).GUID reads the Guid attribute on ISonicTexturePlayerEvents, so the
                // connection point requested is the one for that IID. A failing HRESULT from
                // FindConnectionPoint surfaces as an exception.
                Guid iid = typeof(ISonicTexturePlayerEvents).GUID;
                m_ConnectionPointContainer.FindConnectionPoint(ref iid, out m_ConnectionPoint);
                m_aEventSinkHelpers = new ArrayList();
            }
            // Every add creates its own sink, even for a handler already attached. Adding h twice
            // to event_chapter advises two sinks, so each player call reaches h twice, and one
            // remove of h detaches only the first sink.
            ISonicTexturePlayerEvents_SinkHelper helper = new ISonicTexturePlayerEvents_SinkHelper();
            int cookie;
            // If Advise throws, the sink has not been stored or listed, so only the
            // connection-point lookup from this call persists.
            m_ConnectionPoint.Advise(helper, out cookie);
            // The cookie is kept on the sink because Unadvise must be given exactly this value.
            helper.m_dwCookie = cookie;
            set(helper);
            m_aEventSinkHelpers.Add(helper);
        }
    }

    /// <summary>
    /// Detaches the first sink whose field for this event equals handler. get reads that field,
    /// which is null on sinks made for other events because Add sets just one field per sink.
    /// Delegate Equals compares target and method, so a new delegate built from the same instance
    /// and method still matches.
    /// </summary>
    private void Remove(Func<ISonicTexturePlayerEvents_SinkHelper, Delegate> get, Delegate handler) {
        lock (this) {
            // With no connection yet, or after Dispose, removing does nothing; so does removing a
            // handler that no sink holds.
            if (m_aEventSinkHelpers == null) return;
            for (int i = 0; i < m_aEventSinkHelpers.Count; i++) {
                ISonicTexturePlayerEvents_SinkHelper helper = (ISonicTexturePlayerEvents_SinkHelper)m_aEventSinkHelpers[i];
                if (get(helper) != null && get(helper).Equals(handler)) {
                    // The loop breaks right after RemoveAt, so the index shift never causes an
                    // entry to be skipped.
                    m_aEventSinkHelpers.RemoveAt(i);
                    m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    // Emptying the list releases the connection point. For example, adding one
                    // handler and then removing it leaves both fields null, and the next Add calls
                    // FindConnectionPoint again.
                    if (m_aEventSinkHelpers.Count == 0) Dispose();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Drops the connection point and resets the list to the not-connected state. With
    /// m_ConnectionPoint already null it does nothing, so repeated calls are harmless. Remove calls
    /// it while already holding the lock.
    /// </summary>
    public void Dispose() {
        if (m_ConnectionPoint != null) {
            // ReleaseComObject decrements the wrapper's reference count on the native connection
            // point.
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
        }
    }

    /// <summary>
    /// Each accessor pair must name the same sink field in add and remove. If the two differed,
    /// Remove would read a field Add never set, and the handler could never be detached.
    /// </summary>
    public event ISonicTexturePlayerEvents_event_BDAV_PlayItemStartEventHandler event_BDAV_PlayItemStart { add { Add(h => h.m_event_BDAV_PlayItemStartDelegate = value); } remove { Remove(h => h.m_event_BDAV_PlayItemStartDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_BDAV_PlayListStartEventHandler event_BDAV_PlayListStart { add { Add(h => h.m_event_BDAV_PlayListStartDelegate = value); } remove { Remove(h => h.m_event_BDAV_PlayListStartDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_CPRMErrorEventHandler event_CPRMError { add { Add(h => h.m_event_CPRMErrorDelegate = value); } remove { Remove(h => h.m_event_CPRMErrorDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_RequestFrameBufferSizeEventHandler event_RequestFrameBufferSize { add { Add(h => h.m_event_RequestFrameBufferSizeDelegate = value); } remove { Remove(h => h.m_event_RequestFrameBufferSizeDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_EndActivationEventHandler event_EndActivation { add { Add(h => h.m_event_EndActivationDelegate = value); } remove { Remove(h => h.m_event_EndActivationDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_BeginActivationEventHandler event_BeginActivation { add { Add(h => h.m_event_BeginActivationDelegate = value); } remove { Remove(h => h.m_event_BeginActivationDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_SellarelErrorEventHandler event_SellarelError { add { Add(h => h.m_event_SellarelErrorDelegate = value); } remove { Remove(h => h.m_event_SellarelErrorDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_StopPresentingEventHandler event_StopPresenting { add { Add(h => h.m_event_StopPresentingDelegate = value); } remove { Remove(h => h.m_event_StopPresentingDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_StartPresentingEventHandler event_StartPresenting { add { Add(h => h.m_event_StartPresentingDelegate = value); } remove { Remove(h => h.m_event_StartPresentingDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_drm_doneEventHandler event_drm_done { add { Add(h => h.m_event_drm_doneDelegate = value); } remove { Remove(h => h.m_event_drm_doneDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_drm_individualizeEventHandler event_drm_individualize { add { Add(h => h.m_event_drm_individualizeDelegate = value); } remove { Remove(h => h.m_event_drm_individualizeDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_drm_acquire_licenseEventHandler event_drm_acquire_license { add { Add(h => h.m_event_drm_acquire_licenseDelegate = value); } remove { Remove(h => h.m_event_drm_acquire_licenseDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_drm_startEventHandler event_drm_start { add { Add(h => h.m_event_drm_startDelegate = value); } remove { Remove(h => h.m_event_drm_startDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_render_mode_determinedEventHandler event_render_mode_determined { add { Add(h => h.m_event_render_mode_determinedDelegate = value); } remove { Remove(h => h.m_event_render_mode_determinedDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_bookmark_restartEventHandler event_bookmark_restart { add { Add(h => h.m_event_bookmark_restartDelegate = value); } remove { Remove(h => h.m_event_bookmark_restartDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_bookmark_titleEventHandler event_bookmark_title { add { Add(h => h.m_event_bookmark_titleDelegate = value); } remove { Remove(h => h.m_event_bookmark_titleDelegate, value); } }
    /// <summary>
    /// The same pattern repeats for every event, and each field named here must exist on
    /// ISonicTexturePlayerEvents_SinkHelper with that event's delegate type.
    /// </summary>
    public event ISonicTexturePlayerEvents_event_rateEventHandler event_rate { add { Add(h => h.m_event_rateDelegate = value); } remove { Remove(h => h.m_event_rateDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_slide_changedEventHandler event_slide_changed { add { Add(h => h.m_event_slide_changedDelegate = value); } remove { Remove(h => h.m_event_slide_changedDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_keyEventHandler event_key { add { Add(h => h.m_event_keyDelegate = value); } remove { Remove(h => h.m_event_keyDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_domainEventHandler event_domain { add { Add(h => h.m_event_domainDelegate = value); } remove { Remove(h => h.m_event_domainDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_uopsEventHandler event_uops { add { Add(h => h.m_event_uopsDelegate = value); } remove { Remove(h => h.m_event_uopsDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_timeEventHandler event_time { add { Add(h => h.m_event_timeDelegate = value); } remove { Remove(h => h.m_event_timeDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_chapterEventHandler event_chapter { add { Add(h => h.m_event_chapterDelegate = value); } remove { Remove(h => h.m_event_chapterDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_titleEventHandler event_title { add { Add(h => h.m_event_titleDelegate = value); } remove { Remove(h => h.m_event_titleDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_warningEventHandler event_warning { add { Add(h => h.m_event_warningDelegate = value); } remove { Remove(h => h.m_event_warningDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_user_actionEventHandler event_user_action { add { Add(h => h.m_event_user_actionDelegate = value); } remove { Remove(h => h.m_event_user_actionDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_errorEventHandler event_error { add { Add(h => h.m_event_errorDelegate = value); } remove { Remove(h => h.m_event_errorDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_stateEventHandler event_state { add { Add(h => h.m_event_stateDelegate = value); } remove { Remove(h => h.m_event_stateDelegate, value); } }
    /// <summary>
    /// Handlers for this event, event_PresentImage and event_GetMonitorInfo get IntPtr parameters
    /// by reference, so a value they assign replaces the one the player passed.
    /// </summary>
    public event ISonicTexturePlayerEvents_event_HandleDeviceChangeEventHandler event_HandleDeviceChange { add { Add(h => h.m_event_HandleDeviceChangeDelegate = value); } remove { Remove(h => h.m_event_HandleDeviceChangeDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_PresentImageEventHandler event_PresentImage { add { Add(h => h.m_event_PresentImageDelegate = value); } remove { Remove(h => h.m_event_PresentImageDelegate, value); } }
    public event ISonicTexturePlayerEvents_event_GetMonitorInfoEventHandler event_GetMonitorInfo { add { Add(h => h.m_event_GetMonitorInfoDelegate = value); } remove { Remove(h => h.m_event_GetMonitorInfoDelegate, value); } }
    /// <summary>
    /// The last pair follows the same rule: the add stores into m_event_InitializeDelegate and the
    /// remove reads the same field.
    /// </summary>
    public event ISonicTexturePlayerEvents_event_InitializeEventHandler event_Initialize { add { Add(h => h.m_event_InitializeDelegate = value); } remove { Remove(h => h.m_event_InitializeDelegate, value); } }
}

}
