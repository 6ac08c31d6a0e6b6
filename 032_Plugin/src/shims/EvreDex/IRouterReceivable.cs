/*
 * Delivers router notifications to .NET subscribers, with one public event for each kind of
 * notification and a private multicast delegate field behind each event. A caller invokes a Fire_
 * method, which does nothing when the field is null and otherwise calls the matching protected
 * raise_ method. The raise_ method tests the field again and invokes every subscribed handler in
 * the order they were added. Adding, removing and raising are all marked Synchronized, so they
 * serialize on a lock taken on the instance itself, and handlers run while that lock is held. The
 * class also holds a managed_router_receiver, which get_Receiver returns and Dispose releases.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public partial class IRouterReceivable : IDisposable, IComparable
{
    /// <summary>
    /// Stays set until Dispose, which calls its dsl method and then sets the field to null. After
    /// that, get_Receiver returns null and later Dispose calls do nothing.
    /// </summary>
    protected managed_router_receiver m_receiver;

    /// <summary>
    /// Each delegate type fixes the argument list a subscriber receives. Fire_RouterEvent forwards
    /// its two integers unchanged and in the same order, so Fire_RouterEvent(5, 2) calls every
    /// handler as handler(5, 2).
    /// </summary>
    public delegate void __Delegate_RouterEvent(int dvdEvent, int parameter);

    /// <summary>
    /// Most of these delegates return void, so raising them gives the caller no result, only the
    /// side effects of the handlers.
    /// </summary>
    public delegate void __Delegate_TitleEvent(int nTitle);
    public delegate void __Delegate_ChapterEvent(int nChapter);
    /// <summary>
    /// Elapsed time comes first and total time second, and every method that forwards these values
    /// keeps that order.
    /// </summary>
    public delegate void __Delegate_CurrentTimeEvent(int nElapsedTime, int nTotalTime);
    public delegate void __Delegate_AngleEvent(int nCurrentAngle, int nMaxAngle);
    public delegate void __Delegate_StateEvent(int nPlayState);
    public delegate void __Delegate_SpeedStateEvent(int nSpeedState);
    public delegate void __Delegate_MouseEvent(int x, int y, int nButtonState);
    public delegate void __Delegate_UOPsEvent(int nUops);
    public delegate void __Delegate_DomainEvent(int nDomain);
    public delegate void __Delegate_FullScreenEvent(int nFullScreen);
    public delegate void __Delegate_ExitEvent();
    public delegate void __Delegate_PGCEvent(int PGCNum);
    public delegate void __Delegate_TrackTimeEvent(int nTrack, int nElapsedTime, int nTotalTime);
    /// <summary>
    /// These three delegates return int, unlike the rest. When several handlers are subscribed, the
    /// multicast invocation runs them all but yields only the last one's value. With handlers
    /// returning 1 and then 7, the raise_ method returns 7.
    /// </summary>
    public delegate int __Delegate_TitleGroupEvent(int nGroup);
    public delegate int __Delegate_SlideEvent(int nSlide);
    public delegate int __Delegate_AudioEvent(int nAudio);
    public delegate void __Delegate_TrackEvent(int nTrack);
    public delegate void __Delegate_SubpictureEvent(int nSubpic);
    public delegate void __Delegate_ParentalEvent(int nParental, int nCountry);
    public delegate void __Delegate_ErrorEvent(int nError);
    public delegate void __Delegate_GPRMEvent(int nRegister, int nValue);
    public delegate void __Delegate_CCTextEvent();
    public delegate void __Delegate_MenuButtonEvent(int button);
    public delegate void __Delegate_InsertEvent();
    public delegate void __Delegate_EjectEvent();
    /// <summary>
    /// Carries a raw COM interface pointer, so this delegate and every method that passes the
    /// pointer along must be declared unsafe. The pointer goes through untouched and is never
    /// stored or dereferenced here.
    /// </summary>
    unsafe public delegate void __Delegate_ReregisterEvent(IUnknown* pUnk);
    public delegate void __Delegate_NumberAnglesEvent(int nAngles);
    public delegate void __Delegate_InternetConnectionStatusEvent(int nStatus);
    public delegate void __Delegate_CurrentModeEvent(int nMode);
    /// <summary>
    /// This is the only event whose argument is a reference type. The string reaches handlers
    /// exactly as given, and a null string is forwarded too.
    /// </summary>
    public delegate void __Delegate_PlayNavigate(string url);

    /// <summary>
    /// Each backing field is null until its first subscription and goes back to null when its last
    /// handler is removed. Every Fire_ and raise_ null check tests exactly that state.
    /// </summary>
    private __Delegate_RouterEvent m_routerEvent;
    private __Delegate_TitleEvent m_titleEvent;
    private __Delegate_ChapterEvent m_chapterEvent;
    private __Delegate_CurrentTimeEvent m_currentTimeEvent;
    private __Delegate_AngleEvent m_angleEvent;
    private __Delegate_StateEvent m_stateEvent;
    private __Delegate_SpeedStateEvent m_speedStateEvent;
    private __Delegate_MouseEvent m_mouseEvent;
    private __Delegate_UOPsEvent m_uopsEvent;
    private __Delegate_DomainEvent m_domainEvent;
    private __Delegate_FullScreenEvent m_fullScreenEvent;
    private __Delegate_ExitEvent m_exitEvent;
    private __Delegate_PGCEvent m_pgcEvent;
    private __Delegate_TrackTimeEvent m_trackTimeEvent;
    private __Delegate_TitleGroupEvent m_titleGroupEvent;
    private __Delegate_SlideEvent m_slideEvent;
    private __Delegate_AudioEvent m_audioEvent;
    private __Delegate_TrackEvent m_trackEvent;
    private __Delegate_SubpictureEvent m_subpictureEvent;
    private __Delegate_ParentalEvent m_parentalEvent;
    private __Delegate_ErrorEvent m_errorEvent;
    private __Delegate_GPRMEvent m_gprmEvent;
    private __Delegate_CCTextEvent m_ccTextEvent;
    private __Delegate_MenuButtonEvent m_menuButtonEvent;
    private __Delegate_InsertEvent m_insertEvent;
    private __Delegate_EjectEvent m_ejectEvent;
    private __Delegate_ReregisterEvent m_reregisterEvent;
    private __Delegate_NumberAnglesEvent m_numberAnglesEvent;
    private __Delegate_InternetConnectionStatusEvent m_internetConnectionStatusEvent;
    private __Delegate_CurrentModeEvent m_currentModeEvent;
    private __Delegate_PlayNavigate m_playNavigate;
    
    /// <summary>
    /// Returns the current m_receiver, which is null once Dispose has run.
    /// </summary>
    public managed_router_receiver get_Receiver()
    {
        return m_receiver;
    }
    
    /// <summary>
    /// Releases the receiver through the bool overload, then tells the runtime not to finalize this
    /// instance.
    /// </summary>
    public virtual void Dispose()
    {
        Dispose(true);
        // SuppressFinalize takes this object off the finalization queue, so no finalizer runs
        // later for a receiver that has already been released.
        GC.SuppressFinalize(this);
    }
    
    /// <summary>
    /// The bool argument is never read, so every caller gets the same behaviour. The outer null
    /// test makes a repeat call a no-op: the first call runs dsl and clears the field, and a second
    /// call finds null and returns.
    /// </summary>
    public virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool __unnamed000)
    {
        if (m_receiver != null)
        {
            managed_router_receiver h = m_receiver;
            if (h != null)
            {
                // dsl runs before the field is cleared. If it throws, m_receiver stays set and a
                // later Dispose call will try again.
                h.dsl();
                // Module.delete(h): managed, nothing to free
            }
            m_receiver = null;
        }
    }
    
    /// <summary>
    /// Returns 0 for any argument, including null or an object of another type. Any two instances
    /// therefore compare as equal, and a sort treats them all as ties.
    /// </summary>
    public virtual int CompareTo(object __unnamed000) => 0;
    
    /// <summary>
    /// Every Fire_ method has this shape. The null test runs outside the lock, so an event with no
    /// subscribers costs no lock. The raise_ method then takes the instance lock and tests again,
    /// because a handler may have been removed between the two checks.
    /// </summary>
    public void Fire_RouterEvent(int dvdEvent, int parameter)
    {
        if (m_routerEvent != null)
            raise_RouterEvent(dvdEvent, parameter);
    }
    
    public void Fire_Title(int nTitle)
    {
        if (m_titleEvent != null)
            raise_TitleEvent(nTitle);
    }
    
    public void Fire_Chapter(int nChapter)
    {
        if (m_chapterEvent != null)
            raise_ChapterEvent(nChapter);
    }
    
    /// <summary>
    /// Values pass through with no conversion or range check. Fire_CurrentTime(30, 120) calls each
    /// handler as handler(30, 120).
    /// </summary>
    public void Fire_CurrentTime(int nElapsedTime, int nTotalTime)
    {
        if (m_currentTimeEvent != null)
            raise_CurrentTimeEvent(nElapsedTime, nTotalTime);
    }
    
    /// <summary>
    /// Nothing validates the pair, so a current angle larger than the maximum still reaches
    /// handlers unchanged.
    /// </summary>
    public void Fire_Angle(int nCurrentAngle, int nMaxAngle)
    {
        if (m_angleEvent != null)
            raise_AngleEvent(nCurrentAngle, nMaxAngle);
    }
    
    public void Fire_State(int nPlayState)
    {
        if (m_stateEvent != null)
            raise_StateEvent(nPlayState);
    }
    
    public void Fire_SpeedState(int nSpeedState)
    {
        if (m_speedStateEvent != null)
            raise_SpeedStateEvent(nSpeedState);
    }
    
    /// <summary>
    /// The coordinates and button state arrive as three separate integers and are not clamped to
    /// any window or screen.
    /// </summary>
    public void Fire_MouseEvent(int x, int y, int nButtonState)
    {
        if (m_mouseEvent != null)
            raise_MouseEvent(x, y, nButtonState);
    }
    
    public void Fire_UOPS(int nUops)
    {
        if (m_uopsEvent != null)
            raise_UOPsEvent(nUops);
    }
    
    public void Fire_Domain(int nDomain)
    {
        if (m_domainEvent != null)
            raise_DomainEvent(nDomain);
    }
    
    public void Fire_FullScreenEvent(int nFullScreen)
    {
        if (m_fullScreenEvent != null)
            raise_FullScreenEvent(nFullScreen);
    }
    
    /// <summary>
    /// This event and the CCText, Insert and Eject events take no arguments, so handlers learn only
    /// that the notification happened.
    /// </summary>
    public void Fire_Exit()
    {
        if (m_exitEvent != null)
            raise_ExitEvent();
    }
    
    public void Fire_PGCEvent(int PGCNum)
    {
        if (m_pgcEvent != null)
            raise_PGCEvent(PGCNum);
    }
    
    /// <summary>
    /// The track number comes first, then elapsed and total time, matching i1, i2 and i3 in
    /// raise_TrackTimeEvent.
    /// </summary>
    public void Fire_TrackTime(int nTrack, int nElapsedTime, int nTotalTime)
    {
        if (m_trackTimeEvent != null)
            raise_TrackTimeEvent(nTrack, nElapsedTime, nTotalTime);
    }
    
    public void Fire_TitleGroupEvent(int nGroup)
    {
        if (m_titleGroupEvent != null)
            raise_TitleGroupEvent(nGroup);
    }
    
    public void Fire_SlideEvent(int nSlide)
    {
        if (m_slideEvent != null)
            raise_SlideEvent(nSlide);
    }
    
    public void Fire_AudioEvent(int nAudio)
    {
        if (m_audioEvent != null)
            raise_AudioEvent(nAudio);
    }
    
    public void Fire_TrackEvent(int nTrack)
    {
        if (m_trackEvent != null)
            raise_TrackEvent(nTrack);
    }
    
    public void Fire_SubpictureEvent(int nSubpic)
    {
        if (m_subpictureEvent != null)
            raise_SubpictureEvent(nSubpic);
    }
    
    /// <summary>
    /// Level and country are forwarded as a pair in that order. Fire_ParentalEvent(4, 1) gives each
    /// handler (4, 1).
    /// </summary>
    public void Fire_ParentalEvent(int nParental, int nCountry)
    {
        if (m_parentalEvent != null)
            raise_ParentalEvent(nParental, nCountry);
    }
    
    /// <summary>
    /// Error codes pass through as plain ints. Nothing here maps, filters or records them, so
    /// interpreting a code is left entirely to the handlers.
    /// </summary>
    public void Fire_ErrorEvent(int nError)
    {
        if (m_errorEvent != null)
            raise_ErrorEvent(nError);
    }
    
    /// <summary>
    /// The register index comes first and the value second. Fire_GPRMEvent(3, 100) gives each
    /// handler (3, 100).
    /// </summary>
    public void Fire_GPRMEvent(int nRegister, int nValue)
    {
        if (m_gprmEvent != null)
            raise_GPRMEvent(nRegister, nValue);
    }
    
    public void Fire_CCTextEvent()
    {
        if (m_ccTextEvent != null)
            raise_CCTextEvent();
    }
    
    public void Fire_MenuButtonEvent(int button)
    {
        if (m_menuButtonEvent != null)
            raise_MenuButtonEvent(button);
    }
    
    public void Fire_InsertEvent()
    {
        if (m_insertEvent != null)
            raise_InsertEvent();
    }
    
    public void Fire_EjectEvent()
    {
        if (m_ejectEvent != null)
            raise_EjectEvent();
    }
    
    /// <summary>
    /// Because this method is unsafe, only an unsafe context can call it. Only the delegate field
    /// is tested, so a null pointer is forwarded like any other value.
    /// </summary>
    unsafe public void Fire_Reregister(IUnknown* pUnk)
    {
        if (m_reregisterEvent != null)
            raise_ReregisterEvent(pUnk);
    }
    
    public void Fire_NumberAngles(int nAngles)
    {
        if (m_numberAnglesEvent != null)
            raise_NumberAnglesEvent(nAngles);
    }
    
    public void Fire_InternetConnectionStatus(int nStatus)
    {
        if (m_internetConnectionStatusEvent != null)
            raise_InternetConnectionStatusEvent(nStatus);
    }
    
    public void Fire_CurrentMode(int nMode)
    {
        if (m_currentModeEvent != null)
            raise_CurrentModeEvent(nMode);
    }
    
    /// <summary>
    /// Only the delegate field is tested here, so a null or empty url still reaches subscribers.
    /// </summary>
    public void Fire_PlayNavigate(string url)
    {
        if (m_playNavigate != null)
            raise_PlayNavigate(url);
    }
    
    /// <summary>
    /// The custom accessors keep the delegate in a named field that raise_RouterEvent can invoke
    /// directly. Each accessor is Synchronized and therefore locks on this, the same lock the
    /// raise_ method takes.
    /// </summary>
    public event __Delegate_RouterEvent RouterEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            // Delegate.Combine builds a new delegate instead of changing the old one. With a null
            // field it returns value alone. Adding the same handler twice makes it run twice per
            // raise.
            m_routerEvent = (__Delegate_RouterEvent)Delegate.Combine(m_routerEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            // Delegate.Remove takes out only the last matching occurrence and leaves the list
            // unchanged when value is absent. It returns null when the final handler goes, which
            // restores the unsubscribed state.
            m_routerEvent = (__Delegate_RouterEvent)Delegate.Remove(m_routerEvent, value);
        }
    }

    
    /// <summary>
    /// The instance lock is held for the whole invocation, so handlers never run concurrently with
    /// an add or remove on this object. A handler may subscribe or unsubscribe on its own thread,
    /// because Monitor locks are reentrant. Another thread trying to do the same blocks until all
    /// handlers return. If one handler throws, the remaining handlers are skipped and the exception
    /// propagates to the Fire_ caller.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_RouterEvent(int i1, int i2)
    {
        if (m_routerEvent != null)
            m_routerEvent(i1, i2);
    }
    
    public event __Delegate_TitleEvent TitleEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_titleEvent = (__Delegate_TitleEvent)Delegate.Combine(m_titleEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_titleEvent = (__Delegate_TitleEvent)Delegate.Remove(m_titleEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_TitleEvent(int i1)
    {
        // Delegates are immutable, so a handler that adds or removes a subscription during this
        // call changes only the field. The delegate already being invoked runs unchanged, and the
        // change takes effect from the next raise.
        if (m_titleEvent != null)
            m_titleEvent(i1);
    }
    
    public event __Delegate_ChapterEvent ChapterEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_chapterEvent = (__Delegate_ChapterEvent)Delegate.Combine(m_chapterEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_chapterEvent = (__Delegate_ChapterEvent)Delegate.Remove(m_chapterEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_ChapterEvent(int i1)
    {
        if (m_chapterEvent != null)
            m_chapterEvent(i1);
    }
    
    public event __Delegate_CurrentTimeEvent CurrentTimeEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_currentTimeEvent = (__Delegate_CurrentTimeEvent)Delegate.Combine(m_currentTimeEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_currentTimeEvent = (__Delegate_CurrentTimeEvent)Delegate.Remove(m_currentTimeEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_CurrentTimeEvent(int i1, int i2)
    {
        if (m_currentTimeEvent != null)
            m_currentTimeEvent(i1, i2);
    }
    
    public event __Delegate_AngleEvent AngleEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_angleEvent = (__Delegate_AngleEvent)Delegate.Combine(m_angleEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_angleEvent = (__Delegate_AngleEvent)Delegate.Remove(m_angleEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_AngleEvent(int i1, int i2)
    {
        if (m_angleEvent != null)
            m_angleEvent(i1, i2);
    }
    
    /// <summary>
    /// StateEvent and SpeedStateEvent are separate channels: subscribing to one delivers none of
    /// the other's notifications.
    /// </summary>
    public event __Delegate_StateEvent StateEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_stateEvent = (__Delegate_StateEvent)Delegate.Combine(m_stateEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_stateEvent = (__Delegate_StateEvent)Delegate.Remove(m_stateEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_StateEvent(int i1)
    {
        if (m_stateEvent != null)
            m_stateEvent(i1);
    }
    
    public event __Delegate_SpeedStateEvent SpeedStateEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_speedStateEvent = (__Delegate_SpeedStateEvent)Delegate.Combine(m_speedStateEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_speedStateEvent = (__Delegate_SpeedStateEvent)Delegate.Remove(m_speedStateEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_SpeedStateEvent(int i1)
    {
        if (m_speedStateEvent != null)
            m_speedStateEvent(i1);
    }
    
    public event __Delegate_MouseEvent MouseEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_mouseEvent = (__Delegate_MouseEvent)Delegate.Combine(m_mouseEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_mouseEvent = (__Delegate_MouseEvent)Delegate.Remove(m_mouseEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_MouseEvent(int i1, int i2, int i3)
    {
        if (m_mouseEvent != null)
            m_mouseEvent(i1, i2, i3);
    }
    
    public event __Delegate_UOPsEvent UOPsEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_uopsEvent = (__Delegate_UOPsEvent)Delegate.Combine(m_uopsEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_uopsEvent = (__Delegate_UOPsEvent)Delegate.Remove(m_uopsEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_UOPsEvent(int i1)
    {
        if (m_uopsEvent != null)
            m_uopsEvent(i1);
    }
    
    public event __Delegate_DomainEvent DomainEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_domainEvent = (__Delegate_DomainEvent)Delegate.Combine(m_domainEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_domainEvent = (__Delegate_DomainEvent)Delegate.Remove(m_domainEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_DomainEvent(int i1)
    {
        if (m_domainEvent != null)
            m_domainEvent(i1);
    }
    
    public event __Delegate_FullScreenEvent FullScreenEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_fullScreenEvent = (__Delegate_FullScreenEvent)Delegate.Combine(m_fullScreenEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_fullScreenEvent = (__Delegate_FullScreenEvent)Delegate.Remove(m_fullScreenEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_FullScreenEvent(int i1)
    {
        if (m_fullScreenEvent != null)
            m_fullScreenEvent(i1);
    }
    
    /// <summary>
    /// The exit notification runs synchronously on the calling thread, so everything a handler does
    /// in response finishes before Fire_Exit returns.
    /// </summary>
    public event __Delegate_ExitEvent ExitEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_exitEvent = (__Delegate_ExitEvent)Delegate.Combine(m_exitEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_exitEvent = (__Delegate_ExitEvent)Delegate.Remove(m_exitEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_ExitEvent()
    {
        if (m_exitEvent != null)
            m_exitEvent();
    }
    
    public event __Delegate_PGCEvent PGCEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_pgcEvent = (__Delegate_PGCEvent)Delegate.Combine(m_pgcEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_pgcEvent = (__Delegate_PGCEvent)Delegate.Remove(m_pgcEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_PGCEvent(int i1)
    {
        if (m_pgcEvent != null)
            m_pgcEvent(i1);
    }
    
    public event __Delegate_TrackTimeEvent TrackTimeEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_trackTimeEvent = (__Delegate_TrackTimeEvent)Delegate.Combine(m_trackTimeEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_trackTimeEvent = (__Delegate_TrackTimeEvent)Delegate.Remove(m_trackTimeEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_TrackTimeEvent(int i1, int i2, int i3)
    {
        if (m_trackTimeEvent != null)
            m_trackTimeEvent(i1, i2, i3);
    }
    
    public event __Delegate_TitleGroupEvent TitleGroupEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_titleGroupEvent = (__Delegate_TitleGroupEvent)Delegate.Combine(m_titleGroupEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_titleGroupEvent = (__Delegate_TitleGroupEvent)Delegate.Remove(m_titleGroupEvent, value);
        }
    }

    
    /// <summary>
    /// The int is obtained while the lock is still held. With no subscriber the result is 0, which
    /// a caller cannot tell apart from a handler that itself returned 0.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected int raise_TitleGroupEvent(int i1)
    {
        if (m_titleGroupEvent != null)
            return m_titleGroupEvent(i1);
        return 0;
    }
    
    public event __Delegate_SlideEvent SlideEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_slideEvent = (__Delegate_SlideEvent)Delegate.Combine(m_slideEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_slideEvent = (__Delegate_SlideEvent)Delegate.Remove(m_slideEvent, value);
        }
    }

    
    /// <summary>
    /// If a handler throws, no value is returned and the exception leaves this method instead.
    /// Handlers after the throwing one do not run.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected int raise_SlideEvent(int i1)
    {
        if (m_slideEvent != null)
            return m_slideEvent(i1);
        return 0;
    }
    
    public event __Delegate_AudioEvent AudioEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_audioEvent = (__Delegate_AudioEvent)Delegate.Combine(m_audioEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_audioEvent = (__Delegate_AudioEvent)Delegate.Remove(m_audioEvent, value);
        }
    }

    
    /// <summary>
    /// Every handler receives the same input i1. No handler sees another's return value, because
    /// the multicast invocation does not chain results.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected int raise_AudioEvent(int i1)
    {
        if (m_audioEvent != null)
            return m_audioEvent(i1);
        return 0;
    }
    
    public event __Delegate_TrackEvent TrackEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_trackEvent = (__Delegate_TrackEvent)Delegate.Combine(m_trackEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_trackEvent = (__Delegate_TrackEvent)Delegate.Remove(m_trackEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_TrackEvent(int i1)
    {
        if (m_trackEvent != null)
            m_trackEvent(i1);
    }
    
    public event __Delegate_SubpictureEvent SubpictureEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_subpictureEvent = (__Delegate_SubpictureEvent)Delegate.Combine(m_subpictureEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_subpictureEvent = (__Delegate_SubpictureEvent)Delegate.Remove(m_subpictureEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_SubpictureEvent(int i1)
    {
        if (m_subpictureEvent != null)
            m_subpictureEvent(i1);
    }
    
    public event __Delegate_ParentalEvent ParentalEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_parentalEvent = (__Delegate_ParentalEvent)Delegate.Combine(m_parentalEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_parentalEvent = (__Delegate_ParentalEvent)Delegate.Remove(m_parentalEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_ParentalEvent(int i1, int i2)
    {
        if (m_parentalEvent != null)
            m_parentalEvent(i1, i2);
    }
    
    public event __Delegate_ErrorEvent ErrorEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_errorEvent = (__Delegate_ErrorEvent)Delegate.Combine(m_errorEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_errorEvent = (__Delegate_ErrorEvent)Delegate.Remove(m_errorEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_ErrorEvent(int i1)
    {
        if (m_errorEvent != null)
            m_errorEvent(i1);
    }
    
    public event __Delegate_GPRMEvent GPRMEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_gprmEvent = (__Delegate_GPRMEvent)Delegate.Combine(m_gprmEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_gprmEvent = (__Delegate_GPRMEvent)Delegate.Remove(m_gprmEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_GPRMEvent(int i1, int i2)
    {
        if (m_gprmEvent != null)
            m_gprmEvent(i1, i2);
    }
    
    public event __Delegate_CCTextEvent CCTextEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_ccTextEvent = (__Delegate_CCTextEvent)Delegate.Combine(m_ccTextEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_ccTextEvent = (__Delegate_CCTextEvent)Delegate.Remove(m_ccTextEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_CCTextEvent()
    {
        if (m_ccTextEvent != null)
            m_ccTextEvent();
    }
    
    public event __Delegate_MenuButtonEvent MenuButtonEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_menuButtonEvent = (__Delegate_MenuButtonEvent)Delegate.Combine(m_menuButtonEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_menuButtonEvent = (__Delegate_MenuButtonEvent)Delegate.Remove(m_menuButtonEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_MenuButtonEvent(int i1)
    {
        if (m_menuButtonEvent != null)
            m_menuButtonEvent(i1);
    }
    
    public event __Delegate_InsertEvent InsertEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_insertEvent = (__Delegate_InsertEvent)Delegate.Combine(m_insertEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_insertEvent = (__Delegate_InsertEvent)Delegate.Remove(m_insertEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_InsertEvent()
    {
        if (m_insertEvent != null)
            m_insertEvent();
    }
    
    public event __Delegate_EjectEvent EjectEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_ejectEvent = (__Delegate_EjectEvent)Delegate.Combine(m_ejectEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_ejectEvent = (__Delegate_EjectEvent)Delegate.Remove(m_ejectEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_EjectEvent()
    {
        if (m_ejectEvent != null)
            m_ejectEvent();
    }
    
    /// <summary>
    /// A subscriber's handler must take an IUnknown* parameter, so it has to be written in unsafe
    /// code.
    /// </summary>
    public event __Delegate_ReregisterEvent ReregisterEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_reregisterEvent = (__Delegate_ReregisterEvent)Delegate.Combine(m_reregisterEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_reregisterEvent = (__Delegate_ReregisterEvent)Delegate.Remove(m_reregisterEvent, value);
        }
    }

    
    /// <summary>
    /// Every handler gets the same pointer value the caller passed, and this method keeps no copy
    /// after they return.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    unsafe protected void raise_ReregisterEvent(IUnknown* i1)
    {
        if (m_reregisterEvent != null)
            m_reregisterEvent(i1);
    }
    
    /// <summary>
    /// This event is separate from AngleEvent: it carries a single count, while AngleEvent carries
    /// the current and maximum angle together.
    /// </summary>
    public event __Delegate_NumberAnglesEvent NumberAnglesEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_numberAnglesEvent = (__Delegate_NumberAnglesEvent)Delegate.Combine(m_numberAnglesEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_numberAnglesEvent = (__Delegate_NumberAnglesEvent)Delegate.Remove(m_numberAnglesEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_NumberAnglesEvent(int i1)
    {
        if (m_numberAnglesEvent != null)
            m_numberAnglesEvent(i1);
    }
    
    /// <summary>
    /// The status value is forwarded exactly as received, with no translation into named states.
    /// </summary>
    public event __Delegate_InternetConnectionStatusEvent InternetConnectionStatusEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_internetConnectionStatusEvent = (__Delegate_InternetConnectionStatusEvent)Delegate.Combine(m_internetConnectionStatusEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_internetConnectionStatusEvent = (__Delegate_InternetConnectionStatusEvent)Delegate.Remove(m_internetConnectionStatusEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_InternetConnectionStatusEvent(int i1)
    {
        if (m_internetConnectionStatusEvent != null)
            m_internetConnectionStatusEvent(i1);
    }
    
    public event __Delegate_CurrentModeEvent CurrentModeEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_currentModeEvent = (__Delegate_CurrentModeEvent)Delegate.Combine(m_currentModeEvent, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_currentModeEvent = (__Delegate_CurrentModeEvent)Delegate.Remove(m_currentModeEvent, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_CurrentModeEvent(int i1)
    {
        if (m_currentModeEvent != null)
            m_currentModeEvent(i1);
    }
    
    public event __Delegate_PlayNavigate PlayNavigate
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_playNavigate = (__Delegate_PlayNavigate)Delegate.Combine(m_playNavigate, value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_playNavigate = (__Delegate_PlayNavigate)Delegate.Remove(m_playNavigate, value);
        }
    }

    
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_PlayNavigate(string i1)
    {
        // Every handler receives the same string reference. Strings are immutable, so nothing one
        // handler does can change the text later handlers see.
        if (m_playNavigate != null)
            m_playNavigate(i1);
    }
}
