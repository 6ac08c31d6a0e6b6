internal partial class Module {
    /// <summary>
    /// Native functions bound as unmanaged entry points with PreserveSig, so results such as
    /// HRESULTs and BOOLs arrive as plain ints and are not turned into exceptions;
    /// SuppressUnmanagedCodeSecurity skips the security stack walk on each call, and every
    /// declaration below carries these same two attributes.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe int GetRunningObjectTable(uint p0, IRunningObjectTable** p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe int CreateClassMoniker(_GUID* p0, IMoniker** p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe int memcmp(void* p0, void* p1, uint p2);
    /// <summary>
    /// InterlockedIncrement and InterlockedDecrement change a shared int atomically and return the
    /// new value; AddRef below uses the increment on the handler's count.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe int InterlockedIncrement(int* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe int InterlockedDecrement(int* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe void delete(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe void* @new(uint p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe void* memmove(void* p0, void* p1, uint p2);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe uint wcslen(ushort* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe void StringBaseLengthError(std._String_base* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern int __CxxQueryExceptionSize();
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe int __CxxDetectRethrow(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe void StringBaseRangeError(std._String_base* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe void ReleaseNative(void* p0);
    /// <summary>
    /// ANSI PostMessage queues message p1 for window p0 with wParam p2 and lParam p3 and returns
    /// without waiting; AllowAutoPlay calls it with both parameters set to 0.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe int PostMessageA(HWND__* p0, uint p1, uint p2, int p3);
    /// <summary>
    /// RegisterWindowMessageA returns a system-wide message id for an ANSI name, and the same name
    /// gives the same id in every process.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe uint RegisterWindowMessageA(sbyte* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe uint strlen(sbyte* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe PConfigFeatures* ConfigFeaturesConstruct(PConfigFeatures* p0, sbyte* p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe int _DllMainCRTStartup(void* p0, uint p1, void* p2);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern void Sleep(uint p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe int InterlockedExchange(int* p0, int p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern uint GetCurrentThreadId();
    /// <summary>
    /// LoadLibraryA and FreeLibrary form a pair: each successful load must be matched by one free
    /// of the returned handle before the module can unload.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe HINSTANCE__* LoadLibraryA(sbyte* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe int FreeLibrary(HINSTANCE__* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe CScreenSaverCtl* ScreenSaverCtlConstruct(CScreenSaverCtl* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe void ScreenSaverCtlDisable(CScreenSaverCtl* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe void ScreenSaverCtlEnable(CScreenSaverCtl* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe void LockitDestroy(std._Lockit* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe std._Lockit* LockitConstruct(std._Lockit* p0, int p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe void ExceptionDestroy(exception* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe exception* ExceptionCopy(exception* p0, exception* p1);
    /// <summary>
    /// Increments the int at byte offset 76 of the handler, its reference count, with an atomic
    /// add, then returns the value read back from that same slot.
    /// </summary>
    public static unsafe uint AddRef(AutoPlayHandler* handler) {
        int* refCount = (int*)((nint)handler + 76);
        InterlockedIncrement(refCount);
        return (uint)(*refCount);
    }
    /// <summary>
    /// Decides whether an AutoPlay event goes ahead and, if so, records it and notifies a window.
    /// Content with bit 8 is refused when the int at offset 84 is 0, and content with bit 4 is
    /// refused when the int at offset 88 is 0; these are the values AutoRunType names DVDMOVIE and
    /// AUDIOCD. Example: a dwContentType of 12 with offset 84 holding 0 returns 0 at the first
    /// test, before offset 88 is looked at.
    /// </summary>
    public static unsafe int AllowAutoPlay(AutoPlayHandler* handler, ushort* pszPath, uint dwContentType, ushort* pszLabel, uint dwSerialNumber) {
        int result = 0;
        if ((dwContentType & 8u) != 0u && *(int*)((nint)handler + 84) == 0) {
            return 0;
        }
        if ((dwContentType & 4u) != 0u && *(int*)((nint)handler + 88) == 0) {
            return 0;
        }
        // The int at offset 68 is the target window handle. With no window, nothing is stored and
        // the result stays 0. The fields are written before the post so they are in place when the
        // message is sent.
        if (*(int*)((nint)handler + 68) != 0) {
            // Path text goes into the wide string at offset 4 and the label into the one at offset
            // 36, with lengths measured by wcslen, so both must be null-terminated. The content
            // type lands at offset 32 and the serial number at 64, the slots that the getters
            // below read.
            WideStringAssign((std.WideString*)((nint)handler + 4), pszPath, wcslen(pszPath));
            *(int*)((nint)handler + 32) = (int)dwContentType;
            WideStringAssign((std.WideString*)((nint)handler + 36), pszLabel, wcslen(pszLabel));
            *(int*)((nint)handler + 64) = (int)dwSerialNumber;
            // The message id comes from offset 72, and wParam and lParam are both 0, so the
            // message carries no event data itself and the details are only available from the
            // handler's fields.
            PostMessageA((HWND__*)(nint)(*(int*)((nint)handler + 68)), (uint)(*(int*)((nint)handler + 72)), 0u, 0);
            result = 1;
        }
        return result;
    }
    /// <summary>
    /// Returns a pointer to the path text. The wide string at offset 4 keeps its text inline after
    /// a 4-byte header when its capacity, at string offset 24, is below 8; otherwise those same
    /// bytes hold a heap pointer. Example: a capacity of 7 returns handler + 8, and a capacity of
    /// 20 returns the address stored at handler + 8.
    /// </summary>
    public static unsafe ushort* GetPath(AutoPlayHandler* handler) {
        nint path = (nint)handler + 4;
        nint text;
        if (8u <= (uint)(*(int*)(path + 24))) {
            text = *(int*)(path + 4);
        } else {
            text = path + 4;
        }
        return (ushort*)text;
    }
    /// <summary>
    /// Applies the same layout test as GetPath to the label string at offset 36; the returned
    /// pointer points into the handler's storage, not at a copy.
    /// </summary>
    public static unsafe ushort* GetLabel(AutoPlayHandler* handler) {
        nint label = (nint)handler + 36;
        nint text;
        if (8u <= (uint)(*(int*)(label + 24))) {
            text = *(int*)(label + 4);
        } else {
            text = label + 4;
        }
        return (ushort*)text;
    }
    /// <summary>
    /// Both getters read back the raw ints that AllowAutoPlay stored, offset 32 for the content
    /// type and offset 64 for the serial number, reinterpreted as unsigned.
    /// </summary>
    public static unsafe uint GetContentType(AutoPlayHandler* handler) {
        return (uint)(*(int*)((nint)handler + 32));
    }
    public static unsafe uint GetSerialNumber(AutoPlayHandler* handler) {
        return (uint)(*(int*)((nint)handler + 64));
    }
    /// <summary>
    /// Frees the heap buffer only when the capacity is 8 or more, and has to test the capacity
    /// before overwriting it. It then resets to an empty inline string: capacity 7, size 0, and a
    /// terminating zero in the first character slot.
    /// </summary>
    public static unsafe void WideStringTidy(std.WideString* str) {
        if (8u <= (uint)(*(int*)((nint)str + 24))) {
            delete((void*)(nint)(*(int*)((nint)str + 4)));
        }
        *(int*)((nint)str + 24) = 7;
        *(int*)((nint)str + 20) = 0;
        *(short*)((nint)str + 4) = 0;
    }
    /// <summary>
    /// Measures _Ptr with wcslen and passes that length on to the three-argument overload, so _Ptr
    /// must be non-null and null-terminated.
    /// </summary>
    public static unsafe std.WideString* WideStringAssign(std.WideString* str, ushort* _Ptr) {
        return WideStringAssign(str, _Ptr, wcslen(_Ptr));
    }
    /// <summary>
    /// Tells whether _Ptr points into the string's current characters, from the text start up to
    /// start plus size times 2 bytes, with the end excluded. Example: inline text at address 1000
    /// with size 3 gives an end of 1006, so 1004 is inside and 1006 is not. Only the used length
    /// counts, not the spare capacity.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool WideStringInside(std.WideString* str, ushort* _Ptr) {
        nint buffer = (nint)str + 4;
        uint capacity = (uint)(*(int*)((nint)str + 24));
        nint start = 8u <= capacity ? *(int*)buffer : buffer;
        if ((nuint)(nint)_Ptr < (nuint)start) {
            return false;
        }
        nint end = start + *(int*)((nint)str + 20) * 2;
        return (nuint)(nint)_Ptr < (nuint)end;
    }
    /// <summary>
    /// Narrow counterpart of the wide-string read: the inline buffer holds up to 15 chars plus a
    /// terminator, so a capacity of 16 or more means the bytes at offset 4 are a heap pointer.
    /// </summary>
    public static unsafe sbyte* NarrowStringCStr(std.NarrowString* str) {
        nint text;
        if (16u <= (uint)(*(int*)((nint)str + 24))) {
            text = *(int*)((nint)str + 4);
        } else {
            text = (nint)str + 4;
        }
        return (sbyte*)text;
    }
    /// <summary>
    /// Performs the same reset as WideStringTidy with the narrow limits: it frees the buffer when
    /// the capacity is 16 or more, then sets capacity 15, size 0 and a zero first byte.
    /// </summary>
    public static unsafe void NarrowStringTidy(std.NarrowString* str) {
        if (16u <= (uint)(*(int*)((nint)str + 24))) {
            delete((void*)(nint)(*(int*)((nint)str + 4)));
        }
        *(int*)((nint)str + 24) = 15;
        *(int*)((nint)str + 20) = 0;
        *(sbyte*)((nint)str + 4) = 0;
    }
    /// <summary>
    /// Puts the storage into the empty inline state first, so the object is valid before
    /// NarrowStringAssign runs. _Ptr is then measured with strlen and must be null-terminated.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.NarrowString* NarrowStringConstruct(std.NarrowString* str, sbyte* _Ptr) {
        *(int*)((nint)str + 24) = 15;
        *(int*)((nint)str + 20) = 0;
        *(sbyte*)((nint)str + 4) = 0;
        uint length = strlen(_Ptr);
        NarrowStringAssign(str, _Ptr, length);
        return str;
    }
    /// <summary>
    /// Matches the second half of the constructor: strlen gives the length, and the three-argument
    /// overload receives it.
    /// </summary>
    public static unsafe std.NarrowString* NarrowStringAssign(std.NarrowString* str, sbyte* _Ptr) {
        uint length = strlen(_Ptr);
        return NarrowStringAssign(str, _Ptr, length);
    }
    /// <summary>
    /// Returns the C string of the narrow string embedded at offset 12 of the error object. The
    /// pointer points into that object and is only good while the object lives.
    /// </summary>
    public static unsafe sbyte* LogicErrorWhat(std.logic_error* error) {
        return NarrowStringCStr((std.NarrowString*)((nint)error + 12));
    }
    /// <summary>
    /// Copy construction: the empty inline state comes first, then an assign from _Right starting
    /// at position 0 with a count of uint.MaxValue, which sets no upper limit on how much of _Right
    /// is taken.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.NarrowString* NarrowStringConstruct(std.NarrowString* str, std.NarrowString* _Right) {
        *(int*)((nint)str + 24) = 15;
        *(int*)((nint)str + 20) = 0;
        *(sbyte*)((nint)str + 4) = 0;
        NarrowStringAssign(str, _Right, 0u, uint.MaxValue);
        return str;
    }
}
