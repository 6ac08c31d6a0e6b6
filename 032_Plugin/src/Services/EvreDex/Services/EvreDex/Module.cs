/*
 * Forwards native router callbacks to a managed IRouterReceivable object, and supplies raw-memory
 * helpers for the native containers that hold receivers and sinks. Each dispatcher reads a 32-bit
 * GCHandle value stored 4 bytes into a managed_router_receiver, checks that the handle has a
 * target, and passes its arguments to the matching Fire_ method. The jw helpers keep such a handle
 * at offset 0: dtz allocates it, dub retargets it, duc and dud read it, and dua frees it, so each
 * handle from dtz stays allocated until dua runs. Most other methods treat std.jx and std.kc as
 * three 32-bit pointers at offsets 4, 8 and 12 (first element, one past the last element, end of
 * storage) over 4-byte elements. On that layout they provide iterator arithmetic, size and
 * capacity, allocation, filling and memmove-based copying, plus teardown of a linked node tree
 * reached through std.kd.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal unsafe partial class Module
{
    /// <summary>
    /// Rebuilds the GCHandle from the int at byte offset 4 of the native receiver. If the handle
    /// has no target the callback is dropped; otherwise Fire_Exit is raised. All the dispatchers
    /// below follow this same pattern, differing only in the Fire_ method and the arguments they
    /// pass on.
    /// </summary>
    public static void dsy(managed_router_receiver* h)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
        // A handle allocated with a null target, or retargeted to null through dub, ends up here
        // and causes no event.
        if (gCHandle.Target != null)
        {
            GCHandle gCHandle2 = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
            ((IRouterReceivable)gCHandle2.Target).Fire_Exit();
        }
    }

    /// <summary>
    /// Passes the native PGC number through unchanged.
    /// </summary>
    public static void dsz(managed_router_receiver* h, int PGCNum)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
        if (gCHandle.Target != null)
        {
            GCHandle gCHandle2 = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
            ((IRouterReceivable)gCHandle2.Target).Fire_PGCEvent(PGCNum);
        }
    }

    /// <summary>
    /// The three ints are forwarded in the same order they arrive: track, elapsed time, total time.
    /// </summary>
    public static void dta(managed_router_receiver* h, int nTrack, int nElapsedTime, int nTotalTime)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
        if (gCHandle.Target != null)
        {
            GCHandle gCHandle2 = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
            ((IRouterReceivable)gCHandle2.Target).Fire_TrackTime(nTrack, nElapsedTime, nTotalTime);
        }
    }

    public static void dtb(managed_router_receiver* h, int nGroup)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
        if (gCHandle.Target != null)
        {
            GCHandle gCHandle2 = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
            ((IRouterReceivable)gCHandle2.Target).Fire_TitleGroupEvent(nGroup);
        }
    }

    public static void dtc(managed_router_receiver* h, int nSlide)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
        if (gCHandle.Target != null)
        {
            GCHandle gCHandle2 = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
            ((IRouterReceivable)gCHandle2.Target).Fire_SlideEvent(nSlide);
        }
    }

    public static void dtd(managed_router_receiver* h, int nAudio)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
        if (gCHandle.Target != null)
        {
            GCHandle gCHandle2 = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
            ((IRouterReceivable)gCHandle2.Target).Fire_AudioEvent(nAudio);
        }
    }

    public static void dte(managed_router_receiver* h, int nTrack)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
        if (gCHandle.Target != null)
        {
            GCHandle gCHandle2 = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
            ((IRouterReceivable)gCHandle2.Target).Fire_TrackEvent(nTrack);
        }
    }

    public static void dtf(managed_router_receiver* h, int nSubpic)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
        if (gCHandle.Target != null)
        {
            GCHandle gCHandle2 = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
            ((IRouterReceivable)gCHandle2.Target).Fire_SubpictureEvent(nSubpic);
        }
    }

    /// <summary>
    /// Both values go to a single Fire_ParentalEvent call, parental value first and then country.
    /// </summary>
    public static void dtg(managed_router_receiver* h, int nParental, int nCountry)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
        if (gCHandle.Target != null)
        {
            GCHandle gCHandle2 = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
            ((IRouterReceivable)gCHandle2.Target).Fire_ParentalEvent(nParental, nCountry);
        }
    }

    public static void dth(managed_router_receiver* h, int nError)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
        if (gCHandle.Target != null)
        {
            GCHandle gCHandle2 = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
            ((IRouterReceivable)gCHandle2.Target).Fire_ErrorEvent(nError);
        }
    }

    /// <summary>
    /// Forwards a register number and its value as one pair.
    /// </summary>
    public static void dti(managed_router_receiver* h, int nRegister, int nValue)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
        if (gCHandle.Target != null)
        {
            GCHandle gCHandle2 = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
            ((IRouterReceivable)gCHandle2.Target).Fire_GPRMEvent(nRegister, nValue);
        }
    }

    /// <summary>
    /// Takes no data beyond the receiver pointer, so the managed side receives only the
    /// notification itself.
    /// </summary>
    public static void dtj(managed_router_receiver* h)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
        if (gCHandle.Target != null)
        {
            GCHandle gCHandle2 = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
            ((IRouterReceivable)gCHandle2.Target).Fire_CCTextEvent();
        }
    }

    public static void dtk(managed_router_receiver* h, int button)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
        if (gCHandle.Target != null)
        {
            GCHandle gCHandle2 = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
            ((IRouterReceivable)gCHandle2.Target).Fire_MenuButtonEvent(button);
        }
    }

    public static void dtl(managed_router_receiver* h)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
        if (gCHandle.Target != null)
        {
            GCHandle gCHandle2 = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
            ((IRouterReceivable)gCHandle2.Target).Fire_InsertEvent();
        }
    }

    public static void dtm(managed_router_receiver* h)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
        if (gCHandle.Target != null)
        {
            GCHandle gCHandle2 = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
            ((IRouterReceivable)gCHandle2.Target).Fire_EjectEvent();
        }
    }

    /// <summary>
    /// The raw IUnknown pointer is handed to managed code as is. No reference count is changed
    /// here.
    /// </summary>
    public static void dtn(managed_router_receiver* h, IUnknown* pUnk)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
        if (gCHandle.Target != null)
        {
            GCHandle gCHandle2 = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
            ((IRouterReceivable)gCHandle2.Target).Fire_Reregister(pUnk);
        }
    }

    public static void dto(managed_router_receiver* h, int nAngles)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
        if (gCHandle.Target != null)
        {
            GCHandle gCHandle2 = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
            ((IRouterReceivable)gCHandle2.Target).Fire_NumberAngles(nAngles);
        }
    }

    public static void dtp(managed_router_receiver* h, int nStatus)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
        if (gCHandle.Target != null)
        {
            GCHandle gCHandle2 = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
            ((IRouterReceivable)gCHandle2.Target).Fire_InternetConnectionStatus(nStatus);
        }
    }

    public static void dtq(managed_router_receiver* h, int nMode)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
        if (gCHandle.Target != null)
        {
            GCHandle gCHandle2 = (GCHandle)new IntPtr(*(int*)((byte*)h + 4));
            ((IRouterReceivable)gCHandle2.Target).Fire_CurrentMode(nMode);
        }
    }

    /// <summary>
    /// Ignores its output pointer and returns a fixed negative value, which COM reads as a failed
    /// HRESULT, so nothing is written through the argument.
    /// </summary>
    public static int dts(router_event_sink* h, uint* __unnamed000)
    {
        return -2147467263;
    }

    /// <summary>
    /// Returns the same fixed failure HRESULT without writing to the ITypeInfo output.
    /// </summary>
    public static int dtt(router_event_sink* h, uint __unnamed000, uint __unnamed001, ITypeInfo** __unnamed002)
    {
        return -2147467263;
    }

    /// <summary>
    /// Returns the same fixed failure HRESULT and leaves the output array untouched.
    /// </summary>
    public static int dtv(router_event_sink* h, _GUID* __unnamed000, ushort** __unnamed001, uint __unnamed002, uint __unnamed003, int* __unnamed004)
    {
        return -2147467263;
    }

    /// <summary>
    /// Fills a jw with a freshly allocated handle that has no target. The int-sized handle value is
    /// written to offset 0, and the handle must later be released with dua.
    /// </summary>
    [SpecialName]
    public static jw* dtz(jw* h)
    {
        GCHandle o = GCHandle.Alloc(null);
        *(int*)h = ((IntPtr)o).ToInt32();
        return h;
    }

    /// <summary>
    /// Allocates a new handle that keeps t reachable and stores its value at offset 0 of h.
    /// </summary>
    [SpecialName]
    public static jw* dtz(jw* h, IRouterReceivable t)
    {
        GCHandle o = GCHandle.Alloc(t);
        *(int*)h = ((IntPtr)o).ToInt32();
        return h;
    }

    /// <summary>
    /// Copying a jw allocates a second, independent handle to the same target, so h and r must each
    /// be freed separately with dua.
    /// </summary>
    [SpecialName]
    public static jw* dtz(jw* h, jw* r)
    {
        GCHandle o = GCHandle.Alloc(((GCHandle)new IntPtr(*(int*)r)).Target);
        *(int*)h = ((IntPtr)o).ToInt32();
        return h;
    }

    /// <summary>
    /// Frees the handle and writes 0 back, so the slot no longer holds the value of a freed handle.
    /// </summary>
    public static void dua(jw* h)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)h);
        gCHandle.Free();
        *(int*)h = 0;
    }

    /// <summary>
    /// Assignment reuses the handle h already owns and only changes its target to r's target; no
    /// handle is allocated or freed.
    /// </summary>
    [SpecialName]
    public static jw* dub(jw* h, jw* r)
    {
        IRouterReceivable target = (IRouterReceivable)((GCHandle)new IntPtr(*(int*)r)).Target;
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)h);
        gCHandle.Target = target;
        return h;
    }

    /// <summary>
    /// Reads the current target of the stored handle; the result is null when the handle has no
    /// target.
    /// </summary>
    public static IRouterReceivable duc(jw* h)
    {
        return (IRouterReceivable)((GCHandle)new IntPtr(*(int*)h)).Target;
    }

    public static IRouterReceivable dud(jw* h)
    {
        return (IRouterReceivable)((GCHandle)new IntPtr(*(int*)h)).Target;
    }

    /// <summary>
    /// begin: copies the first-element pointer at offset 4 into the iterator.
    /// </summary>
    public static std.jx.iterator* due(std.jx* h, std.jx.iterator* o)
    {
        *(int*)o = *(int*)((byte*)h + 4);
        return o;
    }

    /// <summary>
    /// end: copies the one-past-last pointer at offset 8.
    /// </summary>
    public static std.jx.iterator* duf(std.jx* h, std.jx.iterator* o)
    {
        *(int*)o = *(int*)((byte*)h + 8);
        return o;
    }

    /// <summary>
    /// An iterator is just a raw element pointer, so dereferencing it returns that pointer.
    /// </summary>
    public static router_receiver** dui(std.jx.iterator* h)
    {
        return (router_receiver**)(*(int*)h);
    }

    [SpecialName]
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool duk(std.jx.const_iterator* h, std.jx.const_iterator* _Right)
    {
        return *(int*)h == *(int*)_Right;
    }

    [SpecialName]
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool dul(std.jx.const_iterator* h, std.jx.const_iterator* _Right)
    {
        return *(int*)h != *(int*)_Right;
    }

    /// <summary>
    /// Compares the addresses as unsigned values, which matches their order in memory within one
    /// buffer.
    /// </summary>
    [SpecialName]
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool dum(std.jx.const_iterator* h, std.jx.const_iterator* _Right)
    {
        return (uint)(*(int*)h) < (uint)(*(int*)_Right);
    }

    /// <summary>
    /// Capacity: storage end at offset 12 minus first at offset 4, divided by 4 bytes per element.
    /// For example, first 0x1000 and end 0x1010 give 16 &gt;&gt; 2 = 4. A vector with no buffer
    /// (first == 0) reports 0 without subtracting.
    /// </summary>
    public static uint dun(std.jx* h)
    {
        uint num = (uint)(*(int*)((byte*)h + 4));
        int result;
        if (num == 0)
        {
            result = 0;
        }
        else
        {
            result = (*(int*)((byte*)h + 12) - (int)num) >> 2;
        }
        return (uint)result;
    }

    /// <summary>
    /// Size: the same calculation but using the last pointer at offset 8, so first 0x1000 and last
    /// 0x1008 give 2 elements.
    /// </summary>
    public static uint duo(std.jx* h)
    {
        uint num = (uint)(*(int*)((byte*)h + 4));
        int result;
        if (num == 0)
        {
            result = 0;
        }
        else
        {
            result = (*(int*)((byte*)h + 8) - (int)num) >> 2;
        }
        return (uint)result;
    }

    public static void duq(std.jx* h, router_receiver** _First, router_receiver** _Last)
    {
    }

    /// <summary>
    /// Writes _Count copies of *_Val starting at _Ptr and returns the address just past them. For
    /// example, a count of 3 returns _Ptr + 12.
    /// </summary>
    public static router_receiver** dur(std.jx* h, router_receiver** _Ptr, uint _Count, router_receiver** _Val)
    {
        std._Scalar_ptr_iterator_tag __unnamed003 = default(std._Scalar_ptr_iterator_tag);
        dvo(_Ptr, _Count, _Val, (std.jy*)h, __unnamed003);
        return (router_receiver**)((int)(_Count * 4u) + (int)_Ptr);
    }

    [SpecialName]
    public static std.jx.iterator* dus(std.jx.iterator* h, router_receiver** _Ptr)
    {
        *(int*)h = (int)_Ptr;
        return h;
    }

    /// <summary>
    /// Pre-increment: moves forward one 4-byte element.
    /// </summary>
    public static std.jx.iterator* duj(std.jx.iterator* h)
    {
        *(int*)h = *(int*)h + 4;
        return h;
    }

    public static router_receiver** dut(std.jx.const_iterator* h)
    {
        return (router_receiver**)(*(int*)h);
    }

    [SpecialName]
    public static std.jx.const_iterator* dux(std.jx.const_iterator* h, router_receiver** _Ptr)
    {
        *(int*)h = (int)_Ptr;
        return h;
    }

    /// <summary>
    /// Largest element count whose byte size still fits in 32 bits: 1073741823 * 4 = 4294967292.
    /// </summary>
    public static uint duy(std.jx* h)
    {
        return 1073741823u;
    }

    /// <summary>
    /// Releases the buffer with the module's delete; the element count argument is not used.
    /// </summary>
    public static void dva(std.jy* h, router_receiver** _Ptr, uint __unnamed001)
    {
        Module.delete(_Ptr);
    }

    /// <summary>
    /// Allocates room for _Count 4-byte elements without initializing them.
    /// </summary>
    public static router_receiver** dvb(std.jy* h, uint _Count)
    {
        return (router_receiver**)Module.@new(_Count * 4u);
    }

    /// <summary>
    /// Advances by _Off elements, so an offset of 3 moves the pointer 12 bytes; a negative offset
    /// moves it backward.
    /// </summary>
    public static std.jx.iterator* dvc(std.jx.iterator* h, int _Off)
    {
        *(int*)h = *(int*)h + (_Off << 2);
        return h;
    }

    /// <summary>
    /// Element distance: the byte difference shifted right by 2, so pointers 12 bytes apart give 3.
    /// </summary>
    public static int dvd(std.jx.const_iterator* h, std.jx.const_iterator* _Right)
    {
        return (*(int*)h - *(int*)_Right) >> 2;
    }

    public static uint dve(std.jy* h)
    {
        return 1073741823u;
    }

    /// <summary>
    /// Adds a default scalar-pointer tag so that the memmove-based dvn overload is chosen.
    /// </summary>
    public static router_receiver** dvf(router_receiver** _First, router_receiver** _Last, router_receiver** _Dest)
    {
        std._Scalar_ptr_iterator_tag __unnamed003 = default(std._Scalar_ptr_iterator_tag);
        return dvn(_First, _Last, _Dest, __unnamed003);
    }

    public static void dvg(router_receiver** _First, router_receiver** _Last, std.jy* _Al)
    {
    }

    public static void dvh(router_receiver** _First, uint _Count, router_receiver** _Val, std.jy* _Al)
    {
        std._Scalar_ptr_iterator_tag __unnamed003 = default(std._Scalar_ptr_iterator_tag);
        dvo(_First, _Count, _Val, _Al, __unnamed003);
    }

    public static router_receiver** dvi(std.jx* h, router_receiver** _First, router_receiver** _Last, router_receiver** _Ptr)
    {
        std._Scalar_ptr_iterator_tag __unnamed003 = default(std._Scalar_ptr_iterator_tag);
        return dvs(_First, _Last, _Ptr, (std.jy*)h, __unnamed003);
    }

    /// <summary>
    /// Assigns *_Val to every slot in [_First, _Last). An empty range writes nothing.
    /// </summary>
    public static void dvj(router_receiver** _First, router_receiver** _Last, router_receiver** _Val)
    {
        if (_First != _Last)
        {
            do
            {
                *(int*)_First = *(int*)_Val;
                _First = (router_receiver**)((byte*)_First + 4);
            }
            while (_First != _Last);
        }
    }

    public static router_receiver** dvk(router_receiver** _First, router_receiver** _Last, router_receiver** _Dest)
    {
        std._Scalar_ptr_iterator_tag __unnamed003 = default(std._Scalar_ptr_iterator_tag);
        return dvq(_First, _Last, _Dest, __unnamed003);
    }

    public static router_receiver** dvl(uint _Count, router_receiver** __unnamed001)
    {
        return (router_receiver**)Module.@new(_Count * 4u);
    }

    /// <summary>
    /// Returns an empty tag value; only its type matters, for choosing the scalar-pointer
    /// overloads.
    /// </summary>
    public static std._Scalar_ptr_iterator_tag dvm(router_receiver** __unnamed000, router_receiver** __unnamed001)
    {
        return default(std._Scalar_ptr_iterator_tag);
    }

    /// <summary>
    /// Rounds the byte span down to whole elements and copies with memmove, so overlapping ranges
    /// are handled. Returns _Dest plus the bytes copied, the end of the destination range.
    /// </summary>
    public static router_receiver** dvn(router_receiver** _First, router_receiver** _Last, router_receiver** _Dest, std._Scalar_ptr_iterator_tag __unnamed003)
    {
        uint num = (uint)((((int)_Last - (int)_First) >> 2) * 4);
        return (router_receiver**)((byte*)Module.memmove(_Dest, _First, num) + (int)num);
    }

    public static void dvg(router_receiver** _First, router_receiver** _Last, std.jy* _Al, std._Scalar_ptr_iterator_tag __unnamed003)
    {
    }

    /// <summary>
    /// Uses the same count-driven fill as dvr. A zero count leaves memory untouched because the
    /// loop is guarded before its first pass.
    /// </summary>
    public static void dvo(router_receiver** _First, uint _Count, router_receiver** _Val, std.jy* __unnamed003, std._Scalar_ptr_iterator_tag __unnamed004)
    {
        if (_Count > 0u)
        {
            uint num = _Count;
            router_receiver** ptr = _First;
            do
            {
                *(int*)ptr = *(int*)_Val;
                ptr = (router_receiver**)((byte*)ptr + 4);
                num = (uint)((int)(num - 1u));
            }
            while (num > 0u);
        }
    }

    public static router_receiver** dvp(router_receiver** _First, router_receiver** _Last, router_receiver** _Dest, std.jy* _Al)
    {
        std._Scalar_ptr_iterator_tag __unnamed003 = default(std._Scalar_ptr_iterator_tag);
        return dvs(_First, _Last, _Dest, _Al, __unnamed003);
    }

    /// <summary>
    /// Backward copy: the range ends at _Dest rather than starting there. Copying 2 elements writes
    /// the 8 bytes [_Dest - 8, _Dest) and returns _Dest - 8, the new start of the range.
    /// </summary>
    public static router_receiver** dvq(router_receiver** _First, router_receiver** _Last, router_receiver** _Dest, std._Scalar_ptr_iterator_tag __unnamed003)
    {
        uint num = (uint)((((int)_Last - (int)_First) >> 2) * 4);
        return (router_receiver**)Module.memmove((byte*)_Dest - num, _First, num);
    }

    public static void dvr(router_receiver** _First, uint _Count, router_receiver** _Val)
    {
        if (_Count > 0u)
        {
            uint num = _Count;
            do
            {
                *(int*)_First = *(int*)_Val;
                _First = (router_receiver**)((byte*)_First + 4);
                num = (uint)((int)(num - 1u));
            }
            while (num > 0u);
        }
    }

    /// <summary>
    /// Same as dvn; the allocator argument is accepted but not used.
    /// </summary>
    public static router_receiver** dvs(router_receiver** _First, router_receiver** _Last, router_receiver** _Dest, std.jy* __unnamed003, std._Scalar_ptr_iterator_tag __unnamed004)
    {
        uint num = (uint)((((int)_Last - (int)_First) >> 2) * 4);
        return (router_receiver**)((byte*)Module.memmove(_Dest, _First, num) + (int)num);
    }

    /// <summary>
    /// Reinterprets the sink pointer as IUnknown at the same address, with no offset adjustment and
    /// no AddRef.
    /// </summary>
    public static IUnknown* dvu(router_event_sink* h)
    {
        return (IUnknown*)h;
    }

    public static IUnknown* dvv(router_event_sink* h)
    {
        return (IUnknown*)h;
    }

    /// <summary>
    /// Setter: stores the 32-bit value at byte offset 40 of the sink, which the getter below reads
    /// back.
    /// </summary>
    public static void dvx(router_event_sink* h, uint value)
    {
        *(int*)((byte*)h + 40) = (int)value;
    }

    public static uint dvx(router_event_sink* h)
    {
        return *(uint*)((byte*)h + 40);
    }

    /// <summary>
    /// Sets the first pointer-sized field to zero.
    /// </summary>
    [SpecialName]
    public static RouterHandler* dxu(RouterHandler* h)
    {
        *(int*)h = 0;
        return h;
    }

    [SpecialName]
    public static ATL.kf* dxx(ATL.kf* h)
    {
        *(int*)h = 0;
        return h;
    }

    /// <summary>
    /// Returns the interface pointer held in the first field of the ATL.ki.
    /// </summary>
    public static IITXRouter* dya(ATL.ki* h)
    {
        return *(IITXRouter**)h;
    }

    public static ATL.ku* dyb(ATL.ki* h)
    {
        return (ATL.ku*)(*(int*)h);
    }

    /// <summary>
    /// begin for std.kd: copies the pointer at offset 4 into the iterator.
    /// </summary>
    public static std.kd.iterator* dyf(std.kd* h, std.kd.iterator* o)
    {
        *(int*)o = *(int*)((byte*)h + 4);
        return o;
    }

    /// <summary>
    /// Starts an empty std.kc with null first, last and end pointers, a state that dzh and dzi
    /// report as 0.
    /// </summary>
    [SpecialName]
    public static std.kc* dyh(std.kc* h)
    {
        *(int*)((byte*)h + 4) = 0;
        *(int*)((byte*)h + 8) = 0;
        *(int*)((byte*)h + 12) = 0;
        return h;
    }

    /// <summary>
    /// Deletes the buffer if there is one, then nulls all three pointers. A second call finds 0 and
    /// deletes nothing.
    /// </summary>
    public static void dyi(std.kc* h)
    {
        uint num = (uint)(*(int*)((byte*)h + 4));
        if (num != 0)
        {
            Module.delete((void*)num);
        }
        *(int*)((byte*)h + 4) = 0;
        *(int*)((byte*)h + 8) = 0;
        *(int*)((byte*)h + 12) = 0;
    }

    public static std.kc.iterator* dyj(std.kc* h, std.kc.iterator* o)
    {
        *(int*)o = *(int*)((byte*)h + 4);
        return o;
    }

    public static std.kc.iterator* dyk(std.kc* h, std.kc.iterator* o)
    {
        *(int*)o = *(int*)((byte*)h + 8);
        return o;
    }

    /// <summary>
    /// Increments the 32-bit counter at offset 4 and returns the new value, so a counter at 1
    /// returns 2.
    /// </summary>
    public static uint dyo(ATL.kb* h)
    {
        *(int*)((byte*)h + 4) = *(int*)((byte*)h + 4) + 1;
        return *(uint*)((byte*)h + 4);
    }

    public static ATL.kb** dyr(std.kc.iterator* h)
    {
        return (ATL.kb**)(*(int*)h);
    }

    [SpecialName]
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool dyt(std.kc.const_iterator* h, std.kc.const_iterator* _Right)
    {
        return (uint)(*(int*)h) < (uint)(*(int*)_Right);
    }

    [SpecialName]
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool dyv(std.kd.const_iterator* h, std.kd.const_iterator* _Right)
    {
        return *(int*)h != *(int*)_Right;
    }

    public static void dyy(std.jx* h)
    {
        uint num = (uint)(*(int*)((byte*)h + 4));
        if (num != 0)
        {
            Module.delete((void*)num);
        }
        *(int*)((byte*)h + 4) = 0;
        *(int*)((byte*)h + 8) = 0;
        *(int*)((byte*)h + 12) = 0;
    }

    [SpecialName]
    public static ATL.kg* dyz(ATL.kg* h)
    {
        *(int*)h = 0;
        return h;
    }

    /// <summary>
    /// Frees a node tree. For each node, it first recurses into the subtree linked at offset 8,
    /// then follows the link at offset 0 to the next node. Before that node is deleted, ebv is
    /// called on it. Traversal stops at a node whose byte at offset 45 is non-zero, and that node
    /// is neither destroyed nor deleted.
    /// </summary>
    public static void dzb(std.kd* h, std.kl._Node* _Rootnode)
    {
        std.kl._Node* ptr = _Rootnode;
        if (*(sbyte*)((byte*)_Rootnode + 45) == 0)
        {
            do
            {
                Module.dzb(h, *(std.kl._Node**)((byte*)ptr + 8));
                ptr = *(std.kl._Node**)ptr;
                Module.ebv(_Rootnode);
                Module.delete(_Rootnode);
                _Rootnode = ptr;
            }
            while (*(sbyte*)((byte*)ptr + 45) == 0);
        }
    }

    /// <summary>
    /// The three methods below return addresses of fields in the node held at offset 4 of std.kd:
    /// its offset 0, offset 8 and offset 4 respectively.
    /// </summary>
    public static std.kl._Node** dzc(std.kd* h)
    {
        return (std.kl._Node**)(*(int*)((byte*)h + 4));
    }

    public static std.kl._Node** dzd(std.kd* h)
    {
        return (std.kl._Node**)(*(int*)((byte*)h + 4) + 8);
    }

    public static std.kl._Node** dze(std.kd* h)
    {
        return (std.kl._Node**)(*(int*)((byte*)h + 4) + 4);
    }

    [SpecialName]
    public static std.kj* dzg(std.kj* h)
    {
        return h;
    }

    /// <summary>
    /// Capacity of std.kc, with the same layout and the same empty-buffer check as dun.
    /// </summary>
    public static uint dzh(std.kc* h)
    {
        uint num = (uint)(*(int*)((byte*)h + 4));
        int result;
        if (num == 0)
        {
            result = 0;
        }
        else
        {
            result = (*(int*)((byte*)h + 12) - (int)num) >> 2;
        }
        return (uint)result;
    }

    public static uint dzi(std.kc* h)
    {
        uint num = (uint)(*(int*)((byte*)h + 4));
        return (uint)((num == 0) ? 0 : ((*(int*)((byte*)h + 8) - (int)num) >> 2));
    }

    /// <summary>
    /// Clears the three pointers first, so a zero request leaves an empty vector and returns false
    /// without allocating. Counts above 1073741823 call eai before anything is allocated. For
    /// example, a capacity of 3 allocates 12 bytes and sets first = last = base and end = base +
    /// 12.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool dzk(std.kc* h, uint _Capacity)
    {
        *(int*)((byte*)h + 4) = 0;
        *(int*)((byte*)h + 8) = 0;
        *(int*)((byte*)h + 12) = 0;
        bool result;
        if (_Capacity == 0u)
        {
            result = false;
        }
        else
        {
            if (_Capacity > 1073741823u)
            {
                Module.eai(h);
            }
            uint num = _Capacity * 4u;
            int num2 = (int)Module.@new(num);
            *(int*)((byte*)h + 4) = num2;
            *(int*)((byte*)h + 8) = num2;
            *(int*)((byte*)h + 12) = (int)num + num2;
            result = true;
        }
        return result;
    }

    public static void dzl(std.kc* h, ATL.kb** _First, ATL.kb** _Last)
    {
    }

    public static void dzm(std.kc* h)
    {
        uint num = (uint)(*(int*)((byte*)h + 4));
        if (num != 0)
        {
            Module.delete((void*)num);
        }
        *(int*)((byte*)h + 4) = 0;
        *(int*)((byte*)h + 8) = 0;
        *(int*)((byte*)h + 12) = 0;
    }

    /// <summary>
    /// Fills _Count slots of ATL.kb pointers from *_Val through ecg and returns the address past
    /// them, _Ptr + _Count * 4.
    /// </summary>
    public static ATL.kb** dzn(std.kc* h, ATL.kb** _Ptr, uint _Count, ATL.kb** _Val)
    {
        std._Scalar_ptr_iterator_tag __unnamed003 = default(std._Scalar_ptr_iterator_tag);
        Module.ecg(_Ptr, _Count, _Val, (std.kk*)h, __unnamed003);
        return (ATL.kb**)((int)(_Count * 4u) + (int)_Ptr);
    }

    /// <summary>
    /// Ignores the allocator and initializes nothing.
    /// </summary>
    [SpecialName]
    public static std.km* dzo(std.km* h, std.kk* _Al)
    {
        return h;
    }

    [SpecialName]
    public static std.kk* dzp(std.kk* h)
    {
        return h;
    }

    [SpecialName]
    public static std.kc.iterator* dzq(std.kc.iterator* h, ATL.kb** _Ptr)
    {
        *(int*)h = (int)_Ptr;
        return h;
    }

    /// <summary>
    /// Pre-increment of a std.kc iterator by one 4-byte element.
    /// </summary>
    public static std.kc.iterator* dys(std.kc.iterator* h)
    {
        *(int*)h = *(int*)h + 4;
        return h;
    }

    public static ATL.kb** dzr(std.kc.const_iterator* h)
    {
        return (ATL.kb**)(*(int*)h);
    }

    [SpecialName]
    public static std.kd.iterator* dzs(std.kd.iterator* h, std.kl._Node* _Pnode)
    {
        *(int*)h = (int)_Pnode;
        return h;
    }

    /// <summary>
    /// Moves to the next node by calling eav on the same storage viewed as a const iterator.
    /// </summary>
    public static std.kd.iterator* dyu(std.kd.iterator* h)
    {
        Module.eav((std.kd.const_iterator*)h);
        return h;
    }

    [SpecialName]
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool dzt(std.kd.const_iterator* h, std.kd.const_iterator* _Right)
    {
        return *(int*)h == *(int*)_Right;
    }

    /// <summary>
    /// Same release and reset as dyi, applied to the std.jx layout.
    /// </summary>
    public static void dzu(std.jx* h)
    {
        uint num = (uint)(*(int*)((byte*)h + 4));
        if (num != 0)
        {
            Module.delete((void*)num);
        }
        *(int*)((byte*)h + 4) = 0;
        *(int*)((byte*)h + 8) = 0;
        *(int*)((byte*)h + 12) = 0;
    }

    /// <summary>
    /// Nulls the first field, leaving the ATL.ki holding no pointer.
    /// </summary>
    [SpecialName]
    public static ATL.ki* dzv(ATL.ki* h)
    {
        *(int*)h = 0;
        return h;
    }
}
