/*
 * Bridges managed code to a native burn engine: the extern declarations send calls into unmanaged
 * functions, and the hand-written helpers read and write fields of native objects at fixed byte
 * offsets. The helpers named ...Vector treat the object at self as three 32-bit slots at offsets
 * 4, 8 and 12, holding the first element, one past the last element and one past the reserved
 * space. Their size, iterator, destroy and release routines all depend on that layout. Callback
 * helpers recover managed handlers from GCHandle values kept at a fixed slot and forward each
 * event to them. Every pointer is stored and read as a 32-bit int, so these offsets hold only in a
 * 32-bit process.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module
{
	/// <summary>
	/// None of the externs in this class has a managed body. MethodImplOptions.Unmanaged with
	/// PreserveSig sends the call straight to the native function, with the signature exactly as
	/// declared. SuppressUnmanagedCodeSecurity skips the runtime's unmanaged-code permission stack
	/// walk on each call. Pointers cross unchanged, so every native object passed in must stay
	/// valid for the whole call.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyException(exception* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyString(std.f* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* StringCStr(std.f* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void delete(void* memory);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void FreeMemory(void* memory);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _com_issue_error(int hresult);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyWString(std.p* self);

	/// <summary>
	/// GetCodePageFilePath fills its second argument and reports success as a one-byte bool through
	/// MarshalAs U1. Whenever it returns false, the path setters below copy the original path into
	/// that field instead.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool GetCodePageFilePath(std.p* path, std.p* codePagePath);

	/// <summary>
	/// AssignWString writes into an existing std.p and returns self. The setters,
	/// LibLoaderGetModulePath and CopyWStringsBackward use it. The getters instead use
	/// ConstructWString on the caller's result storage.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.p* AssignWString(std.p* self, std.p* other);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe SimpleBurnEngine.AudioCDBurner* ConstructAudioCDBurner(SimpleBurnEngine.AudioCDBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* @new(uint size);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void __CxxUnregisterExceptionObject(void* exceptionObject, int state);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe SonicException* ConstructSonicException(SonicException* self, exception* inner);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxRegisterExceptionObject(void* exceptionPointers, void* storage);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void AudioCDBurnerAddTrack(SimpleBurnEngine.AudioCDBurner* self, SimpleBurnEngine.AudioCDBurner.TrackInfo* track);

	/// <summary>
	/// ConstructWString has three overloads: from a ushort text pointer, from another std.p, and
	/// with no source. The getters in this class all use the std.p-to-std.p form to fill a caller's
	/// result.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.p* ConstructWString(std.p* self, ushort* text);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe SimpleBurnEngine.AudioCDBurner.TrackInfo* ConstructAudioCDTrackInfo(SimpleBurnEngine.AudioCDBurner.TrackInfo* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int __CxxQueryExceptionSize();

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxDetectRethrow(void* exceptionPointers);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxExceptionFilter(void* exceptionPointers, void* type, int adjectives, void* handler);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void AudioCDBurnerRemoveTrack(SimpleBurnEngine.AudioCDBurner* self, std.p* path);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void AudioCDBurnerClear(SimpleBurnEngine.AudioCDBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint AudioCDBurnerGetTrackCount(SimpleBurnEngine.AudioCDBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern double AudioCDBurnerGetTotalTime(SimpleBurnEngine.AudioCDBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void LockStreamBuffer(std.v* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.v* GetStreamBuffer(std.ai* stream);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void UnlockStreamBuffer(std.v* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.f* ConstructString(std.f* self, std.f* other);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern exception* ConstructException(exception* self, exception* other);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void _CxxThrowException(void* exceptionObject, _s__ThrowInfo* throwInfo);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.f* ConstructString(std.f* self, sbyte* text);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.f* AppendString(std.f* self, sbyte* text);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.p* AppendWString(std.p* self, std.p* other);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.p* ConstructWString(std.p* self, std.p* other);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.p* AppendWString(std.p* self, ushort* text);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* LocalFree(void* memory);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool StreamIsGood(std.ios_base* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool IsUncaughtException();

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.m* AcquireLocale(std.m* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.m* GetStreamLocale(std.ai* stream);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void ReleaseLocale(std.m* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int StreamWidth(std.ios_base* self, int width);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void StreamSetState(std.ai* self, int state, bool reraise);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool ValuesEqual(int* left, int* right);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int GetEndOfFile();

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int StreamWidth(std.ios_base* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint StringLength(std.f* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern sbyte* StringAt(std.f* self, uint index);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern sbyte StreamFill(std.ai* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int StreamBufferPutChar(std.v* self, sbyte ch);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int StreamFlags(std.ios_base* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern exception* ConstructException(exception* self);

	/// <summary>
	/// format and standard are passed through as plain ints. No managed code in this class limits
	/// them to a known set of values.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern SimpleBurnEngine.AudioDVDBurner* ConstructAudioDVDBurner(SimpleBurnEngine.AudioDVDBurner* self, int format, int standard);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void ASDiscBurnerSetStyle(SimpleBurnEngine.ASDiscBurner* self, std.p* styleName, std.p* themeName);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern HBITMAP__* ASDiscBurnerCreatePreview(SimpleBurnEngine.ASDiscBurner* self, std.p* styleName, std.p* themeName, uint width, uint height);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void AudioDVDBurnerAddTrack(SimpleBurnEngine.AudioDVDBurner* self, SimpleBurnEngine.AudioDVDBurner.TrackInfo* track);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern SimpleBurnEngine.AudioDVDBurner.TrackInfo* ConstructAudioDVDTrackInfo(SimpleBurnEngine.AudioDVDBurner.TrackInfo* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void AudioDVDBurnerRemoveTrack(SimpleBurnEngine.AudioDVDBurner* self, std.p* path);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void AudioDVDBurnerClear(SimpleBurnEngine.AudioDVDBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint AudioDVDBurnerGetTrackCount(SimpleBurnEngine.AudioDVDBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern double AudioDVDBurnerGetTotalTime(SimpleBurnEngine.AudioDVDBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void ASDiscBurnerGetStylesets(SimpleBurnEngine.ASDiscBurner* self, std.bc* stylesets);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern ushort* WStringCStr(std.p* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern double BurnDeviceGetCapacity(SimpleBurnEngine.BurnDevice* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.p* ConstructWString(std.p* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern SimpleBurnEngine.DataBurner* ConstructDataBurner(SimpleBurnEngine.DataBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DataBurnerAddFile(SimpleBurnEngine.DataBurner* self, SimpleBurnEngine.DataBurner.FileInfo* file);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DataBurnerRemoveFile(SimpleBurnEngine.DataBurner* self, std.p* path);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DataBurnerClear(SimpleBurnEngine.DataBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint DataBurnerGetFileCount(SimpleBurnEngine.DataBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void InitializeEngine();

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void GetEngineFolder(std.p* folder);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern SimpleBurnEngine.DeviceManager* GetDeviceManager();

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint DeviceManagerGetDeviceCount(SimpleBurnEngine.DeviceManager* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern SimpleBurnEngine.BurnDevice* DeviceManagerGetDevice(SimpleBurnEngine.DeviceManager* self, uint index);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool FolderExists(std.p* path);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern SonicSemaphore* ConstructSemaphore(SonicSemaphore* self, uint initialCount, uint maximumCount);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern SimpleBurnEngine.DeviceManager.DeviceStatusHandler* ConstructDeviceStatusHandler(SimpleBurnEngine.DeviceManager.DeviceStatusHandler* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DestroyDeviceStatusHandler(SimpleBurnEngine.DeviceManager.DeviceStatusHandler* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DestroySemaphore(SonicSemaphore* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DeviceManagerAddStatusHandler(SimpleBurnEngine.DeviceManager* self, SimpleBurnEngine.DeviceManager.DeviceStatusHandler* handler);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DeviceManagerRemoveStatusHandler(SimpleBurnEngine.DeviceManager* self, SimpleBurnEngine.DeviceManager.DeviceStatusHandler* handler);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DeviceManagerGetDevices(SimpleBurnEngine.DeviceManager* self, std.bh* devices);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint DiscBurnerGetDeviceCount(SimpleBurnEngine.DiscBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern SimpleBurnEngine.BurnDevice* DiscBurnerGetDevice(SimpleBurnEngine.DiscBurner* self, uint index);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DiscBurnerSetDevice(SimpleBurnEngine.DiscBurner* self, SimpleBurnEngine.BurnDevice* device);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool DiscBurnerGetTestMode(SimpleBurnEngine.DiscBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DiscBurnerSetTestMode(SimpleBurnEngine.DiscBurner* self, bool value);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern ulong DiscBurnerGetSizeLimit(SimpleBurnEngine.DiscBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DiscBurnerSetSizeLimit(SimpleBurnEngine.DiscBurner* self, ulong value);

	/// <summary>
	/// Has the same shape as the managed getters below: a result pointer goes in and a std.p
	/// pointer comes out.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.p* DiscBurnerGetVolumeName(SimpleBurnEngine.DiscBurner* self, std.p* result);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DiscBurnerSetVolumeName(SimpleBurnEngine.DiscBurner* self, std.p* name);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DiscBurnerSetStatusHandler(SimpleBurnEngine.DiscBurner* self, SimpleBurnEngine.DeviceManager.DeviceStatusHandler* handler);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern SimpleBurnEngine.DiscBurner.BurnProgressHandler* ConstructBurnProgressHandler(SimpleBurnEngine.DiscBurner.BurnProgressHandler* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DiscBurnerGetDevices(SimpleBurnEngine.DiscBurner* self, std.bh* devices);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern SimpleBurnEngine.DiscReader* ConstructDiscReader(SimpleBurnEngine.DiscReader* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint DiscReaderGetDeviceCount(SimpleBurnEngine.DiscReader* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern SimpleBurnEngine.BurnDevice* DiscReaderGetDevice(SimpleBurnEngine.DiscReader* self, uint index);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DiscReaderSetDevice(SimpleBurnEngine.DiscReader* self, SimpleBurnEngine.BurnDevice* device);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DiscReaderSetFormat(SimpleBurnEngine.DiscReader* self, int format);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int DiscReaderGetFormat(SimpleBurnEngine.DiscReader* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DiscReaderSetOutputFolder(SimpleBurnEngine.DiscReader* self, std.p* folder);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.p* DiscReaderGetOutputFolder(SimpleBurnEngine.DiscReader* self, std.p* result);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DiscReaderRead(SimpleBurnEngine.DiscReader* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DestroyDiscReader(SimpleBurnEngine.DiscReader* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* memmove(void* destination, void* source, uint count);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern SimpleBurnEngine.DiscReader.ReadProgressHandler* ConstructReadProgressHandler(SimpleBurnEngine.DiscReader.ReadProgressHandler* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DiscReaderGetDevices(SimpleBurnEngine.DiscReader* self, std.bh* devices);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DiscReaderSetSelectedTracks(SimpleBurnEngine.DiscReader* self, std.bo* indices);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DiscReaderGetFormatNames(SimpleBurnEngine.DiscReader* self, std.bn* names);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DiscReaderGetOutputFiles(SimpleBurnEngine.DiscReader* self, std.bn* files);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DiscReaderGetTracks(SimpleBurnEngine.DiscReader* self, std.bm* tracks);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern WinLibLoader* ConstructLibLoader(WinLibLoader* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern WinLibLoader* ConstructLibLoader(WinLibLoader* self, std.p* modulePath);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool LibLoaderLoad(WinLibLoader* self, std.p* modulePath);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool LibLoaderFindModule(WinLibLoader* self, std.p* moduleName);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern SimpleBurnEngine.MP3CDBurner* ConstructMP3CDBurner(SimpleBurnEngine.MP3CDBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void MP3CDBurnerAddFile(SimpleBurnEngine.MP3CDBurner* self, SimpleBurnEngine.MP3CDBurner.MP3Info* file);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern SimpleBurnEngine.MP3CDBurner.MP3Info* ConstructMP3Info(SimpleBurnEngine.MP3CDBurner.MP3Info* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void MP3CDBurnerRemoveFile(SimpleBurnEngine.MP3CDBurner* self, std.p* path);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void MP3CDBurnerClear(SimpleBurnEngine.MP3CDBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint MP3CDBurnerGetFileCount(SimpleBurnEngine.MP3CDBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int PlayerGetType(SimpleBurnEngine.PortableAudioPlayer* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern ulong PlayerGetTotalSpace(SimpleBurnEngine.PortableAudioPlayer* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern ulong PlayerGetFreeSpace(SimpleBurnEngine.PortableAudioPlayer* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern SimpleBurnEngine.PortableAudioPlayerManager* ConstructPlayerManager(SimpleBurnEngine.PortableAudioPlayerManager* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint PlayerManagerGetPlayerCount(SimpleBurnEngine.PortableAudioPlayerManager* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern SimpleBurnEngine.PortableAudioPlayer* PlayerManagerGetPlayer(SimpleBurnEngine.PortableAudioPlayerManager* self, uint index);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void PlayerManagerSetPlayer(SimpleBurnEngine.PortableAudioPlayerManager* self, SimpleBurnEngine.PortableAudioPlayer* player);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void PlayerManagerRefresh(SimpleBurnEngine.PortableAudioPlayerManager* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DestroyPlayerManager(SimpleBurnEngine.PortableAudioPlayerManager* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern SimpleBurnEngine.PortableAudioPlayerManager.ProgressHandler* ConstructPlayerProgressHandler(SimpleBurnEngine.PortableAudioPlayerManager.ProgressHandler* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void PlayerManagerAddStatusHandler(SimpleBurnEngine.PortableAudioPlayerManager* self, SimpleBurnEngine.PortableAudioPlayerManager.DeviceStatusHandler* handler);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void PlayerManagerRemoveStatusHandler(SimpleBurnEngine.PortableAudioPlayerManager* self, SimpleBurnEngine.PortableAudioPlayerManager.DeviceStatusHandler* handler);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void PlayerManagerGetPlayers(SimpleBurnEngine.PortableAudioPlayerManager* self, std.bx* players);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void PlayerManagerTransferFiles(SimpleBurnEngine.PortableAudioPlayerManager* self, std.bn* files);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void PlayerManagerRemoveFiles(SimpleBurnEngine.PortableAudioPlayerManager* self, std.bn* files);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void PlayerManagerGetArtists(SimpleBurnEngine.PortableAudioPlayerManager* self, std.bn* artists);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void PlayerManagerGetAlbums(SimpleBurnEngine.PortableAudioPlayerManager* self, std.bn* albums, std.p* filter, int filterType);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void PlayerManagerGetGenres(SimpleBurnEngine.PortableAudioPlayerManager* self, std.bn* genres);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void PlayerManagerGetPlaylists(SimpleBurnEngine.PortableAudioPlayerManager* self, std.bn* playlists);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void PlayerManagerGetTracks(SimpleBurnEngine.PortableAudioPlayerManager* self, std.bz* tracks, std.p* filter, int filterType);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern SonicException* ConstructSonicException(SonicException* self, SonicException* other);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.f* AssignNarrowString(std.f* self, std.q* other);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ThrowError(int code);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void ThrowErrorWithMessage(int code, std.q* message);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.q* NarrowWString(std.q* result, std.p* text);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DestroyStyleset(SimpleBurnEngine.Styleset* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void StylesetGetThemes(SimpleBurnEngine.Styleset* self, std.bn* themes);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern SimpleBurnEngine.VideoAndSlideshowBurner* ConstructVideoBurner(SimpleBurnEngine.VideoAndSlideshowBurner* self, int format, int standard);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool VideoBurnerGetWidescreen(SimpleBurnEngine.VideoAndSlideshowBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void VideoBurnerSetWidescreen(SimpleBurnEngine.VideoAndSlideshowBurner* self, bool value);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool ASDiscBurnerGetMenuEnabled(SimpleBurnEngine.ASDiscBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern double VideoBurnerGetSlideDuration(SimpleBurnEngine.VideoAndSlideshowBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint VideoBurnerGetTransition(SimpleBurnEngine.VideoAndSlideshowBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void VideoBurnerSetSlideDuration(SimpleBurnEngine.VideoAndSlideshowBurner* self, double seconds);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void VideoBurnerSetTransition(SimpleBurnEngine.VideoAndSlideshowBurner* self, uint transition);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int GetDefaultTransition();

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void VideoBurnerAddVideo(SimpleBurnEngine.VideoAndSlideshowBurner* self, std.p* path, std.p* title);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void VideoBurnerAddMusic(SimpleBurnEngine.VideoAndSlideshowBurner* self, std.p* path);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint VideoBurnerGetVideoCount(SimpleBurnEngine.VideoAndSlideshowBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern double VideoBurnerGetTransitionDuration(SimpleBurnEngine.VideoAndSlideshowBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void VideoBurnerSetTransitionDuration(SimpleBurnEngine.VideoAndSlideshowBurner* self, double seconds);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void VideoBurnerSetMusicVolume(SimpleBurnEngine.VideoAndSlideshowBurner* self, double volume);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void VideoBurnerSetStartTime(SimpleBurnEngine.VideoAndSlideshowBurner* self, long time);

	/// <summary>
	/// The colour goes by value as a PiRGBColor struct, while the other VideoBurner setters pass
	/// pointers or scalars.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void VideoBurnerSetBackgroundColor(SimpleBurnEngine.VideoAndSlideshowBurner* self, SimpleBurnEngine.VideoAndSlideshowBurner.PiRGBColor color);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool VideoBurnerGetPanZoom(SimpleBurnEngine.VideoAndSlideshowBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void VideoBurnerSetPanZoom(SimpleBurnEngine.VideoAndSlideshowBurner* self, bool value);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool VideoBurnerIsReady(SimpleBurnEngine.VideoAndSlideshowBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.p* VideoBurnerGetMenuTitle(SimpleBurnEngine.VideoAndSlideshowBurner* self, std.p* result);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void VideoBurnerSetMenuTitle(SimpleBurnEngine.VideoAndSlideshowBurner* self, std.p* title);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void ASDiscBurnerSetStyleIndex(SimpleBurnEngine.ASDiscBurner* self, int index);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int ASDiscBurnerGetStyleIndex(SimpleBurnEngine.ASDiscBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern double VideoBurnerGetTotalTime(SimpleBurnEngine.VideoAndSlideshowBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void VideoBurnerRemoveVideo(SimpleBurnEngine.VideoAndSlideshowBurner* self, std.p* path);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint VideoBurnerGetMusicCount(SimpleBurnEngine.VideoAndSlideshowBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void VideoBurnerRemoveMusic(SimpleBurnEngine.VideoAndSlideshowBurner* self, std.p* path);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void VideoBurnerRemoveSlide(SimpleBurnEngine.VideoAndSlideshowBurner* self, std.p* path);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint VideoBurnerGetSlideCount(SimpleBurnEngine.VideoAndSlideshowBurner* self);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void VideoBurnerAddVideo(SimpleBurnEngine.VideoAndSlideshowBurner* self, SimpleBurnEngine.VideoAndSlideshowBurner.AssetInfo* asset);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void VideoBurnerAddSlide(SimpleBurnEngine.VideoAndSlideshowBurner* self, SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo* slide);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void VideoBurnerGetSlides(SimpleBurnEngine.VideoAndSlideshowBurner* self, std.ci* slides);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int RegisterCleanup(void* target, uint size, void* source);

	/// <summary>
	/// Reaches the std.f object stored 12 bytes into the logic_error and returns what StringCStr
	/// gives for it. This method copies no text itself.
	/// </summary>
	public static unsafe sbyte* LogicErrorWhat(std.logic_error* self)
	{
		return StringCStr((std.f*)((byte*)self + 12));
	}

	/// <summary>
	/// Sets both path fields of a CD track. The value at offset 0 gets path as given, and the value
	/// at offset 28 gets what GetCodePageFilePath produces from it.
	/// </summary>
	public static unsafe void AudioCDTrackSetPath(SimpleBurnEngine.AudioCDBurner.TrackInfo* self, std.p* path)
	{
		AssignWString((std.p*)self, path);
		// Offset 28 is one std.p further on. It is the same 28-byte stride that WStringVectorSize
		// divides by and WStringIteratorIncrement steps by.
		std.p* ptr = (std.p*)((byte*)self + 28);
		// When the conversion reports false, the second field gets a straight copy of path. Both
		// fields are then set from the same input, and the second one never keeps an older value.
		if (!GetCodePageFilePath(path, ptr))
		{
			AssignWString(ptr, path);
		}
	}

	/// <summary>
	/// The duration sits at offset 56, right after the two 28-byte path fields at 0 and 28. The
	/// value is stored as given, so negative or NaN seconds are not rejected here.
	/// </summary>
	public static unsafe void AudioCDTrackSetDuration(SimpleBurnEngine.AudioCDBurner.TrackInfo* self, double seconds)
	{
		*(double*)((byte*)self + 56) = seconds;
	}

	/// <summary>
	/// Unlike the CD track setter, this stores only the path at offset 0 and runs no
	/// GetCodePageFilePath step.
	/// </summary>
	public static unsafe void AudioDVDTrackSetPath(SimpleBurnEngine.AudioDVDBurner.TrackInfo* self, std.p* path)
	{
		AssignWString((std.p*)self, path);
	}

	/// <summary>
	/// The DVD track text fields follow one another every 28 bytes: path at 0, album art at 28,
	/// artist at 56, title at 84, album at 112 and genre at 140.
	/// </summary>
	public static unsafe void AudioDVDTrackSetAlbumArt(SimpleBurnEngine.AudioDVDBurner.TrackInfo* self, std.p* albumArt)
	{
		AssignWString((std.p*)((byte*)self + 28), albumArt);
	}

	public static unsafe void AudioDVDTrackSetArtist(SimpleBurnEngine.AudioDVDBurner.TrackInfo* self, std.p* artist)
	{
		AssignWString((std.p*)((byte*)self + 56), artist);
	}

	public static unsafe void AudioDVDTrackSetTitle(SimpleBurnEngine.AudioDVDBurner.TrackInfo* self, std.p* title)
	{
		AssignWString((std.p*)((byte*)self + 84), title);
	}

	public static unsafe void AudioDVDTrackSetAlbum(SimpleBurnEngine.AudioDVDBurner.TrackInfo* self, std.p* album)
	{
		AssignWString((std.p*)((byte*)self + 112), album);
	}

	public static unsafe void AudioDVDTrackSetGenre(SimpleBurnEngine.AudioDVDBurner.TrackInfo* self, std.p* genre)
	{
		AssignWString((std.p*)((byte*)self + 140), genre);
	}

	/// <summary>
	/// Stores a new sort method at offset 272 and clears the byte at offset 116, but only when the
	/// value actually changes. Example: with 2 stored, passing 2 touches nothing, while passing 1
	/// stores 1 and sets that byte to 0. The test is an exact int comparison, with no range check
	/// on sortMethod.
	/// </summary>
	public static unsafe void AudioDVDBurnerSetSortMethod(SimpleBurnEngine.AudioDVDBurner* self, int sortMethod)
	{
		if (*(int*)((byte*)self + 272) != sortMethod)
		{
			*(int*)((byte*)self + 272) = sortMethod;
			*((byte*)self + 116) = 0;
		}
	}

	/// <summary>
	/// Clears the three slots at offsets 4, 8 and 12 to mark an empty object with no block. The
	/// word at offset 0 is not written here, so it keeps whatever value it had.
	/// </summary>
	[SpecialName]
	public static unsafe std.bc* StylesetVectorConstruct(std.bc* self)
	{
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
		return self;
	}

	/// <summary>
	/// Frees the element block when the first-element slot is non-zero, then zeroes all three
	/// slots, so a second call finds 0 and frees nothing. The elements are Styleset pointers, and
	/// only the block holding them is released. The Stylesets they point to are not destroyed here.
	/// </summary>
	public static unsafe void StylesetVectorTidy(std.bc* self)
	{
		uint num = (uint)*(int*)((byte*)self + 4);
		if (num != 0)
		{
			// num holds the block address read before the call. The three slots are cleared
			// afterwards whether or not anything was freed.
			delete((void*)num);
		}
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
	}

	/// <summary>
	/// Begin and End copy the first-element and end slots into the caller's iterator and return it.
	/// On an empty object both are 0, so a loop driven by StylesetIteratorNotEqual stops before its
	/// first step.
	/// </summary>
	public static unsafe std.bc.iterator* StylesetVectorBegin(std.bc* self, std.bc.iterator* iterator)
	{
		*(int*)iterator = *(int*)((byte*)self + 4);
		return iterator;
	}

	public static unsafe std.bc.iterator* StylesetVectorEnd(std.bc* self, std.bc.iterator* iterator)
	{
		*(int*)iterator = *(int*)((byte*)self + 8);
		return iterator;
	}

	/// <summary>
	/// Counts elements as the byte distance from the first-element slot to the end slot, shifted
	/// right by 2 for 4-byte pointers. In C# the shift binds looser than the minus, so the
	/// subtraction runs first. Example: a first slot of 0x1000 and an end slot of 0x100C give 12
	/// bytes, which is 3 elements. A zero first slot returns 0 without reading the end slot.
	/// </summary>
	public static unsafe uint StylesetVectorSize(std.bc* self)
	{
		uint num = (uint)*(int*)((byte*)self + 4);
		int result;
		if (num == 0)
		{
			result = 0;
		}
		else
		{
			result = *(int*)((byte*)self + 8) - (int)num >> 2;
		}
		return (uint)result;
	}

	/// <summary>
	/// Returns the iterator's stored address as a Styleset**, which is a pointer to the slot. The
	/// caller dereferences once more to get the Styleset pointer itself.
	/// </summary>
	public static unsafe SimpleBurnEngine.Styleset** StylesetIteratorDeref(std.bc.const_iterator* self)
	{
		return (SimpleBurnEngine.Styleset**)(*(int*)self);
	}

	/// <summary>
	/// Steps one 4-byte slot forward with no bound check. Only the comparison against End stops a
	/// loop.
	/// </summary>
	public static unsafe std.bc.const_iterator* StylesetIteratorIncrement(std.bc.const_iterator* self)
	{
		*(int*)self = *(int*)self + 4;
		return self;
	}

	/// <summary>
	/// Compares the two stored addresses as raw ints and returns true exactly when they differ.
	/// Nothing else is checked.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool StylesetIteratorNotEqual(std.bc.const_iterator* self, std.bc.const_iterator* _Right)
	{
		int result;
		if (*(int*)self == *(int*)_Right)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Copies the std.p at offset 8 into the caller's result through ConstructWString and returns
	/// that same result pointer. The device strings sit 28 bytes apart: name at 8, vendor at 36,
	/// model at 64 and revision at 92. Each getter passes its device field only as the source.
	/// </summary>
	public static unsafe std.p* BurnDeviceGetName(SimpleBurnEngine.BurnDevice* self, std.p* result)
	{
		// result is saved before the call, so the method returns the caller's pointer whatever
		// ConstructWString returns.
		std.p* ptr = result;
		ConstructWString(result, (std.p*)((byte*)self + 8));
		return ptr;
	}

	public static unsafe std.p* BurnDeviceGetVendor(SimpleBurnEngine.BurnDevice* self, std.p* result)
	{
		std.p* ptr = result;
		ConstructWString(result, (std.p*)((byte*)self + 36));
		return ptr;
	}

	public static unsafe std.p* BurnDeviceGetModel(SimpleBurnEngine.BurnDevice* self, std.p* result)
	{
		std.p* ptr = result;
		ConstructWString(result, (std.p*)((byte*)self + 64));
		return ptr;
	}

	public static unsafe std.p* BurnDeviceGetRevision(SimpleBurnEngine.BurnDevice* self, std.p* result)
	{
		std.p* ptr = result;
		ConstructWString(result, (std.p*)((byte*)self + 92));
		return ptr;
	}

	/// <summary>
	/// Sets the source-path pair of a data file entry. path goes to offset 0, and the
	/// GetCodePageFilePath form goes to offset 28, with a plain copy when the conversion returns
	/// false.
	/// </summary>
	public static unsafe void DataFileSetSourcePath(SimpleBurnEngine.DataBurner.FileInfo* self, std.p* path)
	{
		AssignWString((std.p*)self, path);
		std.p* ptr = (std.p*)((byte*)self + 28);
		if (!GetCodePageFilePath(path, ptr))
		{
			AssignWString(ptr, path);
		}
	}

	/// <summary>
	/// Follows the same pattern for the disc-path pair at offsets 56 and 84. A FileInfo therefore
	/// holds four consecutive 28-byte string fields.
	/// </summary>
	public static unsafe void DataFileSetDiscPath(SimpleBurnEngine.DataBurner.FileInfo* self, std.p* path)
	{
		AssignWString((std.p*)((byte*)self + 56), path);
		std.p* ptr = (std.p*)((byte*)self + 84);
		if (!GetCodePageFilePath(path, ptr))
		{
			AssignWString(ptr, path);
		}
	}

	/// <summary>
	/// The 32-bit value at offset 4 holds a GCHandle in IntPtr form; converting it back and reading
	/// Target recovers the managed DeviceStatusHandler. A zero slot makes the GCHandle conversion
	/// throw InvalidOperationException. A target of another type makes the cast throw
	/// InvalidCastException.
	/// </summary>
	public static unsafe SimpleBurnEngineManaged.DeviceManager.DeviceStatusHandler LocalDeviceStatusHandlerGetTarget(SimpleBurnEngineManaged.LocalDeviceStatusHandler* self)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 4));
		return (SimpleBurnEngineManaged.DeviceManager.DeviceStatusHandler)gCHandle.Target;
	}

	/// <summary>
	/// Frees the GCHandle stored at self and then writes 0 there. The managed object can then be
	/// collected, and the slot no longer holds a freed handle. A second call on the zeroed slot
	/// throws from the GCHandle conversion instead of freeing twice.
	/// </summary>
	public static unsafe void DeviceStatusHandleFree(ao* self)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)self);
		gCHandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Points the handle already stored at self to value without allocating a new one, so the slot
	/// must already hold a live handle. The slot keeps the same handle value; only the object the
	/// handle refers to changes.
	/// </summary>
	[SpecialName]
	public static unsafe ao* DeviceStatusHandleAssign(ao* self, SimpleBurnEngineManaged.DeviceManager.DeviceStatusHandler value)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)self);
		gCHandle.Target = value;
		return self;
	}

	/// <summary>
	/// Reads the target back from the slot at self with the same conversion as
	/// LocalDeviceStatusHandlerGetTarget, which reads its slot at offset 4 instead.
	/// </summary>
	public static unsafe SimpleBurnEngineManaged.DeviceManager.DeviceStatusHandler DeviceStatusHandleGet(ao* self)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)self);
		return (SimpleBurnEngineManaged.DeviceManager.DeviceStatusHandler)gCHandle.Target;
	}

	/// <summary>
	/// The DeviceVector helpers repeat the StylesetVector pattern with BurnDevice pointers. They
	/// use the same three slots and the same 4-byte stride, and Tidy frees only the pointer block,
	/// not the devices.
	/// </summary>
	[SpecialName]
	public static unsafe std.bh* DeviceVectorConstruct(std.bh* self)
	{
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
		return self;
	}

	public static unsafe void DeviceVectorTidy(std.bh* self)
	{
		uint num = (uint)*(int*)((byte*)self + 4);
		if (num != 0)
		{
			delete((void*)num);
		}
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
	}

	/// <summary>
	/// The iterator receives the raw first-element address. On an empty object it is 0, the same
	/// value End produces, so the loop body never runs.
	/// </summary>
	public static unsafe std.bh.iterator* DeviceVectorBegin(std.bh* self, std.bh.iterator* iterator)
	{
		*(int*)iterator = *(int*)((byte*)self + 4);
		return iterator;
	}

	public static unsafe std.bh.iterator* DeviceVectorEnd(std.bh* self, std.bh.iterator* iterator)
	{
		*(int*)iterator = *(int*)((byte*)self + 8);
		return iterator;
	}

	public static unsafe uint DeviceVectorSize(std.bh* self)
	{
		uint num = (uint)*(int*)((byte*)self + 4);
		int result;
		if (num == 0)
		{
			result = 0;
		}
		else
		{
			// Example: a first slot of 0x2000 and an end slot of 0x2008 give 8 bytes, which
			// shifted right by 2 is 2 devices.
			result = *(int*)((byte*)self + 8) - (int)num >> 2;
		}
		return (uint)result;
	}

	/// <summary>
	/// Returns a pointer to the slot, not the BurnDevice. Dereference once more to reach the
	/// device.
	/// </summary>
	public static unsafe SimpleBurnEngine.BurnDevice** DeviceIteratorDeref(std.bh.const_iterator* self)
	{
		return (SimpleBurnEngine.BurnDevice**)(*(int*)self);
	}

	/// <summary>
	/// Adds 4 bytes, one pointer slot. This matches the shift by 2 in DeviceVectorSize, so counting
	/// and iterating agree.
	/// </summary>
	public static unsafe std.bh.const_iterator* DeviceIteratorIncrement(std.bh.const_iterator* self)
	{
		*(int*)self = *(int*)self + 4;
		return self;
	}

	/// <summary>
	/// True exactly when the two raw addresses differ, so the loop stops when the iterator reaches
	/// End.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool DeviceIteratorNotEqual(std.bh.const_iterator* self, std.bh.const_iterator* _Right)
	{
		int result;
		if (*(int*)self == *(int*)_Right)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Points the existing GCHandle at offset 4 to a new managed handler. Passing null leaves the
	/// handle with no target, and LocalDeviceStatusHandlerGetTarget then returns null.
	/// </summary>
	public static unsafe void LocalDeviceStatusHandlerSetTarget(SimpleBurnEngineManaged.LocalDeviceStatusHandler* self, SimpleBurnEngineManaged.DeviceManager.DeviceStatusHandler handler)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 4));
		gCHandle.Target = handler;
	}

	/// <summary>
	/// Retargets the GCHandle at offset 4 that every BurnProgressOn method reads. With a null
	/// handler, each of those callbacks throws NullReferenceException when it calls the handler.
	/// </summary>
	public static unsafe void BurnProgressSetTarget(SimpleBurnEngineManaged.LocalBurnProgressHandler* self, SimpleBurnEngineManaged.DiscBurner.BurnProgressHandler handler)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 4));
		gCHandle.Target = handler;
	}

	/// <summary>
	/// Passes the address of offset 4 to BurnProgressHandleGet, which reads the same slot its
	/// sibling callbacks read inline. It then wraps the native text pointer in a new managed
	/// SonicText before calling OnMessage.
	/// </summary>
	public static unsafe void BurnProgressOnMessage(SimpleBurnEngineManaged.LocalBurnProgressHandler* self, SonicText* sonicText)
	{
		BurnProgressHandleGet((ap*)((byte*)self + 4)).OnMessage(new SimpleBurnEngineManaged.SonicText(sonicText));
	}

	/// <summary>
	/// Forwards the progress value unchanged. No scaling or clamping happens here, so the handler
	/// receives exactly the double the caller passed.
	/// </summary>
	public static unsafe void BurnProgressOnProgress(SimpleBurnEngineManaged.LocalBurnProgressHandler* self, double progress)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 4));
		((SimpleBurnEngineManaged.DiscBurner.BurnProgressHandler)gCHandle.Target).OnProgress(progress);
	}

	/// <summary>
	/// Casts the native int straight to CompletionCode. C# enum casts do not check the value, so a
	/// code with no named member still reaches OnComplete as an unnamed enum value.
	/// </summary>
	public static unsafe void BurnProgressOnComplete(SimpleBurnEngineManaged.LocalBurnProgressHandler* self, int code)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 4));
		((SimpleBurnEngineManaged.DiscBurner.BurnProgressHandler)gCHandle.Target).OnComplete((SimpleBurnEngineManaged.DiscBurner.BurnProgressHandler.CompletionCode)code);
	}

	/// <summary>
	/// Wraps the error text the same way as BurnProgressOnMessage and routes it to OnError instead.
	/// </summary>
	public static unsafe void BurnProgressOnError(SimpleBurnEngineManaged.LocalBurnProgressHandler* self, SonicText* sonicText)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 4));
		((SimpleBurnEngineManaged.DiscBurner.BurnProgressHandler)gCHandle.Target).OnError(new SimpleBurnEngineManaged.SonicText(sonicText));
	}

	/// <summary>
	/// Carries no data; it only looks up the handler and calls OnInsertMedia.
	/// </summary>
	public static unsafe void BurnProgressOnInsertMedia(SimpleBurnEngineManaged.LocalBurnProgressHandler* self)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 4));
		((SimpleBurnEngineManaged.DiscBurner.BurnProgressHandler)gCHandle.Target).OnInsertMedia();
	}

	/// <summary>
	/// bEnable arrives as a one-byte bool through MarshalAs U1 and is forwarded as is.
	/// </summary>
	public static unsafe void BurnProgressOnCancelEnabled(SimpleBurnEngineManaged.LocalBurnProgressHandler* self, [MarshalAs(UnmanagedType.U1)] bool bEnable)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 4));
		((SimpleBurnEngineManaged.DiscBurner.BurnProgressHandler)gCHandle.Target).OnCancelEnabled(bEnable);
	}

	/// <summary>
	/// Reads the GCHandle at self, which callers pass as the handler object plus 4, and casts its
	/// target to BurnProgressHandler.
	/// </summary>
	public static unsafe SimpleBurnEngineManaged.DiscBurner.BurnProgressHandler BurnProgressHandleGet(ap* self)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)self);
		return (SimpleBurnEngineManaged.DiscBurner.BurnProgressHandler)gCHandle.Target;
	}

	/// <summary>
	/// The bit rate is a 32-bit int at offset 48, reinterpreted as uint on read and on write, so
	/// every uint value round-trips. Setting 4294967295 stores -1 and reads back as 4294967295.
	/// </summary>
	public static unsafe uint DiscReaderGetBitRate(SimpleBurnEngine.DiscReader* self)
	{
		return (uint)*(int*)((byte*)self + 48);
	}

	public static unsafe void DiscReaderSetBitRate(SimpleBurnEngine.DiscReader* self, uint bitRate)
	{
		*(int*)((byte*)self + 48) = (int)bitRate;
	}

	/// <summary>
	/// The VBR flag is the single byte at offset 52. The getter treats any non-zero byte as true,
	/// and the setter writes the managed bool as one byte.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool DiscReaderGetVbr(SimpleBurnEngine.DiscReader* self)
	{
		return *((byte*)self + 52) != 0;
	}

	public static unsafe void DiscReaderSetVbr(SimpleBurnEngine.DiscReader* self, [MarshalAs(UnmanagedType.U1)] bool vbr)
	{
		*(bool*)((byte*)self + 52) = vbr;
	}

	/// <summary>
	/// Retargets the GCHandle at offset 4 that every ReadProgressOn method reads. A null handler
	/// makes those callbacks throw NullReferenceException.
	/// </summary>
	public static unsafe void ReadProgressSetTarget(SimpleBurnEngineManaged.LocalReadProgressHandler* self, SimpleBurnEngineManaged.DiscReader.ReadProgressHandler handler)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 4));
		gCHandle.Target = handler;
	}

	/// <summary>
	/// Reads the handler through ReadProgressHandleGet at self plus 4. The track index is forwarded
	/// as a plain int with no range check.
	/// </summary>
	public static unsafe void ReadProgressOnBeginTrack(SimpleBurnEngineManaged.LocalReadProgressHandler* self, int index)
	{
		ReadProgressHandleGet((bs*)((byte*)self + 4)).OnBeginTrack(index);
	}

	/// <summary>
	/// Wraps the native text pointer in a new managed SonicText before calling OnMessage, the same
	/// way the burn progress callbacks do.
	/// </summary>
	public static unsafe void ReadProgressOnMessage(SimpleBurnEngineManaged.LocalReadProgressHandler* self, SonicText* sonicText)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 4));
		((SimpleBurnEngineManaged.DiscReader.ReadProgressHandler)gCHandle.Target).OnMessage(new SimpleBurnEngineManaged.SonicText(sonicText));
	}

	public static unsafe void ReadProgressOnProgress(SimpleBurnEngineManaged.LocalReadProgressHandler* self, double progress)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 4));
		((SimpleBurnEngineManaged.DiscReader.ReadProgressHandler)gCHandle.Target).OnProgress(progress);
	}

	/// <summary>
	/// The int code becomes a ReadProgressHandler CompletionCode by an unchecked enum cast, so
	/// values without a name pass through.
	/// </summary>
	public static unsafe void ReadProgressOnComplete(SimpleBurnEngineManaged.LocalReadProgressHandler* self, int code)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 4));
		((SimpleBurnEngineManaged.DiscReader.ReadProgressHandler)gCHandle.Target).OnComplete((SimpleBurnEngineManaged.DiscReader.ReadProgressHandler.CompletionCode)code);
	}

	public static unsafe void ReadProgressOnError(SimpleBurnEngineManaged.LocalReadProgressHandler* self, SonicText* sonicText)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 4));
		((SimpleBurnEngineManaged.DiscReader.ReadProgressHandler)gCHandle.Target).OnError(new SimpleBurnEngineManaged.SonicText(sonicText));
	}

	/// <summary>
	/// Looks up the same slot as the other read callbacks and calls OnInsertMedia with no
	/// arguments.
	/// </summary>
	public static unsafe void ReadProgressOnInsertMedia(SimpleBurnEngineManaged.LocalReadProgressHandler* self)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 4));
		((SimpleBurnEngineManaged.DiscReader.ReadProgressHandler)gCHandle.Target).OnInsertMedia();
	}

	/// <summary>
	/// Destroys the DiscReader in place, then frees its memory only when bit 0 of __flags is set.
	/// Flags 0 tears down an object whose storage the caller still owns, and flags 1 also releases
	/// it. self is returned either way, and after a freeing call it must not be dereferenced.
	/// </summary>
	public static unsafe void* DiscReaderDeletingDestructor(SimpleBurnEngine.DiscReader* self, uint __flags)
	{
		DestroyDiscReader(self);
		// Only bit 0 is tested. Any other bits in __flags have no effect on this path.
		if ((__flags & 1u) != 0u)
		{
			delete(self);
		}
		return self;
	}

	/// <summary>
	/// The IntVector helpers use the same three-slot layout with 4-byte int elements. Construct
	/// only clears offsets 4, 8 and 12.
	/// </summary>
	[SpecialName]
	public static unsafe std.bo* IntVectorConstruct(std.bo* self)
	{
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
		return self;
	}

	public static unsafe void IntVectorTidy(std.bo* self)
	{
		uint num = (uint)*(int*)((byte*)self + 4);
		if (num != 0)
		{
			delete((void*)num);
		}
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
	}

	[SpecialName]
	public static unsafe std.bm* TrackVectorConstruct(std.bm* self)
	{
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
		return self;
	}

	/// <summary>
	/// Unlike the pointer vectors, the elements here are 84-byte TrackInfo values held in the
	/// block. DestroyTrackRange tears them down one by one before the block is freed.
	/// </summary>
	public static unsafe void TrackVectorTidy(std.bm* self)
	{
		uint num = (uint)*(int*)((byte*)self + 4);
		if (num != 0)
		{
			std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
			// The end slot at offset 8 bounds the constructed elements. Space past it, up to the
			// address at offset 12, holds no elements and is not destroyed. The delete below reads
			// offset 4 again, which still equals num.
			DestroyTrackRange((SimpleBurnEngine.DiscReader.TrackInfo*)num, (SimpleBurnEngine.DiscReader.TrackInfo*)(*(int*)((byte*)self + 8)), (std.bq*)self, tag);
			delete((void*)(*(int*)((byte*)self + 4)));
		}
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
	}

	/// <summary>
	/// Begin and End fill the caller's iterator from offsets 4 and 8. Iterating to End visits
	/// exactly TrackVectorSize elements because both use the 84-byte stride.
	/// </summary>
	public static unsafe std.bm.iterator* TrackVectorBegin(std.bm* self, std.bm.iterator* iterator)
	{
		*(int*)iterator = *(int*)((byte*)self + 4);
		return iterator;
	}

	public static unsafe std.bm.iterator* TrackVectorEnd(std.bm* self, std.bm.iterator* iterator)
	{
		*(int*)iterator = *(int*)((byte*)self + 8);
		return iterator;
	}

	/// <summary>
	/// Track elements are 84 bytes, which is not a power of two, so the byte distance is divided
	/// rather than shifted.
	/// </summary>
	public static unsafe uint TrackVectorSize(std.bm* self)
	{
		uint num = (uint)*(int*)((byte*)self + 4);
		int result;
		if (num == 0)
		{
			result = 0;
		}
		else
		{
			// Example: 168 bytes between the first and end slots, divided by 84, give 2 tracks.
			result = *(int*)((byte*)self + 8) - (int)num;
			result /= 84;
		}
		return (uint)result;
	}

	[SpecialName]
	public static unsafe std.bn* WStringVectorConstruct(std.bn* self)
	{
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
		return self;
	}

	/// <summary>
	/// Destroys each 28-byte element with DestroyWStringRange, frees the block, then zeroes all
	/// three slots, so a repeat call does nothing.
	/// </summary>
	public static unsafe void WStringVectorTidy(std.bn* self)
	{
		uint num = (uint)*(int*)((byte*)self + 4);
		if (num != 0)
		{
			std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
			DestroyWStringRange((std.p*)num, (std.p*)(*(int*)((byte*)self + 8)), (std.br*)self, tag);
			delete((void*)(*(int*)((byte*)self + 4)));
		}
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
	}

	public static unsafe std.bn.iterator* WStringVectorBegin(std.bn* self, std.bn.iterator* iterator)
	{
		*(int*)iterator = *(int*)((byte*)self + 4);
		return iterator;
	}

	public static unsafe std.bn.iterator* WStringVectorEnd(std.bn* self, std.bn.iterator* iterator)
	{
		*(int*)iterator = *(int*)((byte*)self + 8);
		return iterator;
	}

	/// <summary>
	/// Example: 84 bytes between the first and end slots, divided by the 28-byte stride, give 3
	/// strings. An empty object with first slot 0 returns 0 at once.
	/// </summary>
	public static unsafe uint WStringVectorSize(std.bn* self)
	{
		uint num = (uint)*(int*)((byte*)self + 4);
		int result;
		if (num == 0)
		{
			result = 0;
		}
		else
		{
			result = *(int*)((byte*)self + 8) - (int)num;
			result /= 28;
		}
		return (uint)result;
	}

	/// <summary>
	/// Reads the GCHandle at self, which ReadProgressOnBeginTrack passes as the handler object plus
	/// 4, and casts its target to ReadProgressHandler.
	/// </summary>
	public static unsafe SimpleBurnEngineManaged.DiscReader.ReadProgressHandler ReadProgressHandleGet(bs* self)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)self);
		return (SimpleBurnEngineManaged.DiscReader.ReadProgressHandler)gCHandle.Target;
	}

	/// <summary>
	/// The element lives in the block itself, so the stored address is returned as the TrackInfo
	/// pointer with no extra indirection.
	/// </summary>
	public static unsafe SimpleBurnEngine.DiscReader.TrackInfo* TrackIteratorDeref(std.bm.const_iterator* self)
	{
		return (SimpleBurnEngine.DiscReader.TrackInfo*)(*(int*)self);
	}

	/// <summary>
	/// Steps 84 bytes, matching the divisor in TrackVectorSize and the stride in DestroyTrackRange.
	/// All three must agree, or a loop steps past End without ever equalling it.
	/// </summary>
	public static unsafe std.bm.const_iterator* TrackIteratorIncrement(std.bm.const_iterator* self)
	{
		*(int*)self = *(int*)self + 84;
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool TrackIteratorNotEqual(std.bm.const_iterator* self, std.bm.const_iterator* _Right)
	{
		int result;
		if (*(int*)self == *(int*)_Right)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Returns the element's address directly as a std.p pointer, because DestroyWStringRange shows
	/// the elements stored one after another in the block rather than behind pointers.
	/// </summary>
	public static unsafe std.p* WStringIteratorDeref(std.bn.const_iterator* self)
	{
		return (std.p*)(*(int*)self);
	}

	/// <summary>
	/// Steps by 28 bytes, the stride also used by WStringVectorSize, DestroyWStringRange and
	/// CopyWStringsBackward.
	/// </summary>
	public static unsafe std.bn.const_iterator* WStringIteratorIncrement(std.bn.const_iterator* self)
	{
		*(int*)self = *(int*)self + 28;
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool WStringIteratorNotEqual(std.bn.const_iterator* self, std.bn.const_iterator* _Right)
	{
		int result;
		if (*(int*)self == *(int*)_Right)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Counts the same way as the other 4-byte vectors: the byte distance shifted right by 2, or 0
	/// when the first slot is 0.
	/// </summary>
	public static unsafe uint IntVectorSize(std.bo* self)
	{
		uint num = (uint)*(int*)((byte*)self + 4);
		int result;
		if (num == 0)
		{
			result = 0;
		}
		else
		{
			result = *(int*)((byte*)self + 8) - (int)num >> 2;
		}
		return (uint)result;
	}

	/// <summary>
	/// Sets the slots to an empty, unallocated state, then reserves room for _Capacity ints.
	/// Afterwards the first and end slots both point at the new block, and the capacity slot points
	/// just past it.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool IntVectorAllocate(std.bo* self, uint _Capacity)
	{
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
		// A zero capacity returns false and leaves every slot 0, with nothing allocated.
		if (_Capacity == 0)
		{
			return false;
		}
		// 1073741823 is the largest count whose byte size, the count times 4, still fits in 32
		// bits (4294967292). Larger counts go to lv before the multiplication below.
		if (1073741823u < _Capacity)
		{
			lv(self);
		}
		// Example: _Capacity 10 gives 40 bytes. If @new returns 0x5000, the slots become 0x5000,
		// 0x5000 and 0x5028, so the size is 0 with room for 10 ints.
		uint num = _Capacity * 4;
		int num2 = (int)@new(num);
		*(int*)((byte*)self + 4) = num2;
		*(int*)((byte*)self + 8) = num2;
		*(int*)((byte*)self + 12) = (int)num + num2;
		return true;
	}

	/// <summary>
	/// Tears down the same way as IntVectorTidy. Ints need no per-element destruction, so only the
	/// block is freed before the slots are zeroed.
	/// </summary>
	public static unsafe void IntVectorRelease(std.bo* self)
	{
		uint num = (uint)*(int*)((byte*)self + 4);
		if (num != 0)
		{
			delete((void*)num);
		}
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
	}

	/// <summary>
	/// Fills _Count copies of *_Val starting at _Ptr and returns the address just past them.
	/// Example: _Ptr 0x5000 with a count of 3 returns 0x500C.
	/// </summary>
	public static unsafe int* IntVectorFill(std.bo* self, int* _Ptr, uint _Count, int* _Val)
	{
		std._Scalar_ptr_iterator_tag tag = default(std._Scalar_ptr_iterator_tag);
		UninitializedFillInts(_Ptr, _Count, _Val, (std.bp*)self, tag);
		// _Count * 4 is unsigned 32-bit arithmetic on a byte pointer, so the result lands exactly
		// where the fill loop stopped.
		return (int*)((byte*)_Ptr + _Count * 4);
	}

	public static unsafe void TrackVectorRelease(std.bm* self)
	{
		uint num = (uint)*(int*)((byte*)self + 4);
		if (num != 0)
		{
			std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
			DestroyTrackRange((SimpleBurnEngine.DiscReader.TrackInfo*)num, (SimpleBurnEngine.DiscReader.TrackInfo*)(*(int*)((byte*)self + 8)), (std.bq*)self, tag);
			delete((void*)(*(int*)((byte*)self + 4)));
		}
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool WStringVectorAllocate(std.bn* self, uint _Capacity)
	{
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
		// A zero capacity returns false with all slots 0 and nothing allocated, as in
		// IntVectorAllocate.
		if (_Capacity == 0)
		{
			return false;
		}
		// 153391689 is the largest count whose byte size, the count times 28, still fits in 32
		// bits (4294967292). Larger counts go to lz first.
		if (153391689u < _Capacity)
		{
			lz(self);
		}
		// Example: _Capacity 3 gives 84 bytes, and the capacity slot is set to the block start
		// plus 84.
		uint num = _Capacity * 28;
		int num2 = (int)@new(num);
		*(int*)((byte*)self + 4) = num2;
		*(int*)((byte*)self + 8) = num2;
		*(int*)((byte*)self + 12) = (int)num + num2;
		return true;
	}

	public static unsafe void WStringVectorRelease(std.bn* self)
	{
		uint num = (uint)*(int*)((byte*)self + 4);
		if (num != 0)
		{
			std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
			DestroyWStringRange((std.p*)num, (std.p*)(*(int*)((byte*)self + 8)), (std.br*)self, tag);
			delete((void*)(*(int*)((byte*)self + 4)));
		}
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
	}

	/// <summary>
	/// Destroys the elements in [_First, _Last) without freeing the block or changing any of the
	/// three slots.
	/// </summary>
	public static unsafe void TrackVectorDestroy(std.bm* self, SimpleBurnEngine.DiscReader.TrackInfo* _First, SimpleBurnEngine.DiscReader.TrackInfo* _Last)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		DestroyTrackRange(_First, _Last, (std.bq*)self, tag);
	}

	/// <summary>
	/// Destroys the strings in [_First, _Last) in place. The block and the slots are left as they
	/// were.
	/// </summary>
	public static unsafe void WStringVectorDestroy(std.bn* self, std.p* _First, std.p* _Last)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		DestroyWStringRange(_First, _Last, (std.br*)self, tag);
	}

	/// <summary>
	/// The object at self is passed on as the allocator argument of UninitializedCopyInts, which
	/// returns the destination's end.
	/// </summary>
	public static unsafe int* IntVectorCopy(std.bo* self, std.bo.const_iterator _First, std.bo.const_iterator _Last, int* _Ptr)
	{
		return UninitializedCopyInts(_First, _Last, _Ptr, (std.bp*)self);
	}

	/// <summary>
	/// Moves through MoveInts, so overlapping source and destination are allowed, and returns the
	/// end of the written range.
	/// </summary>
	public static unsafe int* IntVectorMove(std.bo* self, int* _First, int* _Last, int* _Ptr)
	{
		std._Scalar_ptr_iterator_tag tag = default(std._Scalar_ptr_iterator_tag);
		return MoveInts(_First, _Last, _Ptr, (std.bp*)self, tag);
	}

	public static unsafe int* UninitializedCopyInts(std.bo.const_iterator _First, std.bo.const_iterator _Last, int* _Dest, std.bp* _Al)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		return mh(_First, _Last, _Dest, _Al, tag);
	}

	/// <summary>
	/// Writes *_Val into each of _Count consecutive ints, reading *_Val again on every pass. The
	/// loop runs only when _Count is above 0. Example: a count of 3 and a value of 7 leave 7, 7, 7.
	/// </summary>
	public static unsafe void UninitializedFillInts(int* _First, uint _Count, int* _Val, std.bp* allocator, std._Scalar_ptr_iterator_tag tag)
	{
		int* ptr = _First;
		if (0u < _Count)
		{
			uint num = _Count;
			do
			{
				*ptr = *_Val;
				ptr++;
				num--;
			}
			while (num > 0u);
		}
	}

	/// <summary>
	/// Moves the range [_First, _Last) so that it ends at _Dest and returns the new start. memmove
	/// allows overlapping ranges, which lets elements shift toward higher addresses inside one
	/// block. Example: 3 ints give 12 bytes written at _Dest minus 12.
	/// </summary>
	public static unsafe int* CopyIntsBackward(int* _First, int* _Last, int* _Dest, std._Scalar_ptr_iterator_tag tag)
	{
		// _Last - _First is an element count in C# pointer arithmetic, so it is multiplied by 4 to
		// get bytes.
		uint num = (uint)(_Last - _First) * 4u;
		return (int*)memmove((byte*)_Dest - num, _First, num);
	}

	/// <summary>
	/// Calls mj on each 84-byte element from _First up to _Last. The inequality check guards the
	/// do-while, so an empty range does nothing. The distance must be a whole number of elements,
	/// because only exact equality ends the loop.
	/// </summary>
	public static unsafe void DestroyTrackRange(SimpleBurnEngine.DiscReader.TrackInfo* _First, SimpleBurnEngine.DiscReader.TrackInfo* _Last, std.bq* _Al, std._Nonscalar_ptr_iterator_tag tag)
	{
		if (_First != _Last)
		{
			do
			{
				mj(_First);
				_First = (SimpleBurnEngine.DiscReader.TrackInfo*)((byte*)_First + 84);
			}
			while (_First != _Last);
		}
	}

	/// <summary>
	/// Calls DestroyWString on each 28-byte element. The whole-element rule of DestroyTrackRange
	/// applies with a 28-byte step.
	/// </summary>
	public static unsafe void DestroyWStringRange(std.p* _First, std.p* _Last, std.br* _Al, std._Nonscalar_ptr_iterator_tag tag)
	{
		if (_First != _Last)
		{
			do
			{
				DestroyWString(_First);
				_First = (std.p*)((byte*)_First + 28);
			}
			while (_First != _Last);
		}
	}

	/// <summary>
	/// Copies the ints to _Dest with memmove, so overlapping ranges are allowed, and returns the
	/// address just past the copied block. Example: moving 2 ints returns _Dest plus 8 bytes.
	/// </summary>
	public static unsafe int* MoveInts(int* _First, int* _Last, int* _Dest, std.bp* allocator, std._Scalar_ptr_iterator_tag tag)
	{
		uint num = (uint)(_Last - _First) * 4u;
		return (int*)((byte*)memmove(_Dest, _First, num) + num);
	}

	/// <summary>
	/// Copies the std.p at offset 4 of the loader into outModulePath through AssignWString, as the
	/// setters do, rather than through ConstructWString as the getters do.
	/// </summary>
	public static unsafe void LibLoaderGetModulePath(WinLibLoader* self, std.p* outModulePath)
	{
		AssignWString(outModulePath, (std.p*)((byte*)self + 4));
	}

	/// <summary>
	/// The MP3Info text fields sit every 28 bytes: path at 0, title at 28, artist at 56 and album
	/// at 84.
	/// </summary>
	public static unsafe void MP3InfoSetPath(SimpleBurnEngine.MP3CDBurner.MP3Info* self, std.p* path)
	{
		AssignWString((std.p*)self, path);
	}

	public static unsafe void MP3InfoSetTitle(SimpleBurnEngine.MP3CDBurner.MP3Info* self, std.p* title)
	{
		AssignWString((std.p*)((byte*)self + 28), title);
	}

	public static unsafe void MP3InfoSetArtist(SimpleBurnEngine.MP3CDBurner.MP3Info* self, std.p* artist)
	{
		AssignWString((std.p*)((byte*)self + 56), artist);
	}

	public static unsafe void MP3InfoSetAlbum(SimpleBurnEngine.MP3CDBurner.MP3Info* self, std.p* album)
	{
		AssignWString((std.p*)((byte*)self + 84), album);
	}

	/// <summary>
	/// The format is a raw int at offset 124 with no range check. The bit rate follows at 128, and
	/// the VBR and playlist flags take the next two bytes, at 132 and 133.
	/// </summary>
	public static unsafe int MP3CDBurnerGetFormat(SimpleBurnEngine.MP3CDBurner* self)
	{
		return *(int*)((byte*)self + 124);
	}

	public static unsafe void MP3CDBurnerSetFormat(SimpleBurnEngine.MP3CDBurner* self, int format)
	{
		*(int*)((byte*)self + 124) = format;
	}

	/// <summary>
	/// Uses the same signed-to-unsigned reinterpretation as DiscReaderGetBitRate, so every uint
	/// value round-trips through the int field.
	/// </summary>
	public static unsafe uint MP3CDBurnerGetBitRate(SimpleBurnEngine.MP3CDBurner* self)
	{
		return (uint)*(int*)((byte*)self + 128);
	}

	public static unsafe void MP3CDBurnerSetBitRate(SimpleBurnEngine.MP3CDBurner* self, uint bitRate)
	{
		*(int*)((byte*)self + 128) = (int)bitRate;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool MP3CDBurnerGetVbr(SimpleBurnEngine.MP3CDBurner* self)
	{
		return *((byte*)self + 132) != 0;
	}

	public static unsafe void MP3CDBurnerSetVbr(SimpleBurnEngine.MP3CDBurner* self, [MarshalAs(UnmanagedType.U1)] bool vbr)
	{
		*(bool*)((byte*)self + 132) = vbr;
	}

	/// <summary>
	/// Any non-zero byte at offset 133 reads as true. The setter writes the managed bool as one
	/// byte and leaves the VBR flag at 132 untouched.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool MP3CDBurnerGetPlaylist(SimpleBurnEngine.MP3CDBurner* self)
	{
		return *((byte*)self + 133) != 0;
	}

	public static unsafe void MP3CDBurnerSetPlaylist(SimpleBurnEngine.MP3CDBurner* self, [MarshalAs(UnmanagedType.U1)] bool playlist)
	{
		*(bool*)((byte*)self + 133) = playlist;
	}

	/// <summary>
	/// The player strings are read from offsets 0, 28, 56 and 84, and each getter copies its field
	/// into the caller's result through ConstructWString.
	/// </summary>
	public static unsafe std.p* PlayerGetName(SimpleBurnEngine.PortableAudioPlayer* self, std.p* result)
	{
		std.p* ptr = result;
		ConstructWString(result, (std.p*)self);
		return ptr;
	}

	public static unsafe std.p* PlayerGetDescription(SimpleBurnEngine.PortableAudioPlayer* self, std.p* result)
	{
		std.p* ptr = result;
		ConstructWString(result, (std.p*)((byte*)self + 28));
		return ptr;
	}

	public static unsafe std.p* PlayerGetManufacturer(SimpleBurnEngine.PortableAudioPlayer* self, std.p* result)
	{
		std.p* ptr = result;
		ConstructWString(result, (std.p*)((byte*)self + 56));
		return ptr;
	}

	public static unsafe std.p* PlayerGetDrive(SimpleBurnEngine.PortableAudioPlayer* self, std.p* result)
	{
		std.p* ptr = result;
		ConstructWString(result, (std.p*)((byte*)self + 84));
		return ptr;
	}

	/// <summary>
	/// This two-argument delete has an empty body, so calling it releases nothing and leaves both
	/// pointers as they were.
	/// </summary>
	public static unsafe void delete(void* memory, void* place)
	{
	}

	/// <summary>
	/// Points the GCHandle at offset 4 to a new progress handler. Every PlayerProgressOn callback
	/// below reads that slot.
	/// </summary>
	public static unsafe void PlayerProgressSetTarget(SimpleBurnEngineManaged.LocalProgressHandler* self, SimpleBurnEngineManaged.PortableAudioPlayerManager.ProgressHandler handler)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 4));
		gCHandle.Target = handler;
	}

	/// <summary>
	/// Reads the handler through PlayerProgressHandleGet at self plus 4, and wraps the native text
	/// in a new managed SonicText before calling OnMessage.
	/// </summary>
	public static unsafe void PlayerProgressOnMessage(SimpleBurnEngineManaged.LocalProgressHandler* self, SonicText* sonicText)
	{
		PlayerProgressHandleGet((cb*)((byte*)self + 4)).OnMessage(new SimpleBurnEngineManaged.SonicText(sonicText));
	}

	public static unsafe void PlayerProgressOnProgress(SimpleBurnEngineManaged.LocalProgressHandler* self, double progress)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 4));
		((SimpleBurnEngineManaged.PortableAudioPlayerManager.ProgressHandler)gCHandle.Target).OnProgress(progress);
	}

	/// <summary>
	/// The int code is cast to CompletionCode without a range check, so values with no name pass
	/// straight through to the handler.
	/// </summary>
	public static unsafe void PlayerProgressOnComplete(SimpleBurnEngineManaged.LocalProgressHandler* self, int code)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 4));
		((SimpleBurnEngineManaged.PortableAudioPlayerManager.ProgressHandler)gCHandle.Target).OnComplete((SimpleBurnEngineManaged.PortableAudioPlayerManager.ProgressHandler.CompletionCode)code);
	}

	public static unsafe void PlayerProgressOnError(SimpleBurnEngineManaged.LocalProgressHandler* self, SonicText* sonicText)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 4));
		((SimpleBurnEngineManaged.PortableAudioPlayerManager.ProgressHandler)gCHandle.Target).OnError(new SimpleBurnEngineManaged.SonicText(sonicText));
	}

	/// <summary>
	/// Reads the GCHandle at offset 4 of the status handler object. A zero slot throws from the
	/// conversion, and a null target comes back as null.
	/// </summary>
	public static unsafe SimpleBurnEngineManaged.PortableAudioPlayerManager.DeviceStatusHandler PlayerStatusHandlerGetTarget(SimpleBurnEngineManaged.PortableAudioPlayerStatusHandler* self)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 4));
		return (SimpleBurnEngineManaged.PortableAudioPlayerManager.DeviceStatusHandler)gCHandle.Target;
	}

	/// <summary>
	/// Follows the same two-step teardown as DiscReaderDeletingDestructor: destroy in place, then
	/// free only when bit 0 of __flags is 1.
	/// </summary>
	public static unsafe void* PlayerManagerDeletingDestructor(SimpleBurnEngine.PortableAudioPlayerManager* self, uint __flags)
	{
		DestroyPlayerManager(self);
		if ((__flags & 1u) != 0u)
		{
			delete(self);
		}
		return self;
	}

	/// <summary>
	/// The PlayerVector helpers hold PortableAudioPlayer pointers with the shared three-slot layout
	/// and a 4-byte stride. Tidy frees only the pointer block, never the players.
	/// </summary>
	[SpecialName]
	public static unsafe std.bx* PlayerVectorConstruct(std.bx* self)
	{
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
		return self;
	}

	public static unsafe void PlayerVectorTidy(std.bx* self)
	{
		uint num = (uint)*(int*)((byte*)self + 4);
		if (num != 0)
		{
			delete((void*)num);
		}
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
	}

	public static unsafe std.bx.iterator* PlayerVectorBegin(std.bx* self, std.bx.iterator* iterator)
	{
		*(int*)iterator = *(int*)((byte*)self + 4);
		return iterator;
	}

	public static unsafe std.bx.iterator* PlayerVectorEnd(std.bx* self, std.bx.iterator* iterator)
	{
		*(int*)iterator = *(int*)((byte*)self + 8);
		return iterator;
	}

	/// <summary>
	/// Example: 16 bytes between the first and end slots, shifted right by 2, give 4 players.
	/// </summary>
	public static unsafe uint PlayerVectorSize(std.bx* self)
	{
		uint num = (uint)*(int*)((byte*)self + 4);
		int result;
		if (num == 0)
		{
			result = 0;
		}
		else
		{
			result = *(int*)((byte*)self + 8) - (int)num >> 2;
		}
		return (uint)result;
	}

	/// <summary>
	/// Reads the GCHandle at self, passed as the progress handler object plus 4, and casts its
	/// target to the player ProgressHandler.
	/// </summary>
	public static unsafe SimpleBurnEngineManaged.PortableAudioPlayerManager.ProgressHandler PlayerProgressHandleGet(cb* self)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)self);
		return (SimpleBurnEngineManaged.PortableAudioPlayerManager.ProgressHandler)gCHandle.Target;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot, so a repeat call fails in the GCHandle conversion
	/// instead of freeing the handle twice.
	/// </summary>
	public static unsafe void PlayerStatusHandleFree(cc* self)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)self);
		gCHandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Changes only the target of the handle already held at self. No handle is allocated, so the
	/// slot must already hold a live one.
	/// </summary>
	[SpecialName]
	public static unsafe cc* PlayerStatusHandleAssign(cc* self, SimpleBurnEngineManaged.PortableAudioPlayerManager.DeviceStatusHandler value)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)self);
		gCHandle.Target = value;
		return self;
	}

	public static unsafe SimpleBurnEngineManaged.PortableAudioPlayerManager.DeviceStatusHandler PlayerStatusHandleGet(cc* self)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)self);
		return (SimpleBurnEngineManaged.PortableAudioPlayerManager.DeviceStatusHandler)gCHandle.Target;
	}

	/// <summary>
	/// Returns a pointer to the slot that holds the player pointer, not the player itself.
	/// </summary>
	public static unsafe SimpleBurnEngine.PortableAudioPlayer** PlayerIteratorDeref(std.bx.const_iterator* self)
	{
		return (SimpleBurnEngine.PortableAudioPlayer**)(*(int*)self);
	}

	public static unsafe std.bx.const_iterator* PlayerIteratorIncrement(std.bx.const_iterator* self)
	{
		*(int*)self = *(int*)self + 4;
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool PlayerIteratorNotEqual(std.bx.const_iterator* self, std.bx.const_iterator* _Right)
	{
		int result;
		if (*(int*)self == *(int*)_Right)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// The PlayerTrackVector helpers keep TrackInfo elements in place, 112 bytes each. Tidy and
	/// Release destroy each one through DestroyPlayerTrackRange before freeing the block.
	/// </summary>
	[SpecialName]
	public static unsafe std.bz* PlayerTrackVectorConstruct(std.bz* self)
	{
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
		return self;
	}

	public static unsafe void PlayerTrackVectorTidy(std.bz* self)
	{
		uint num = (uint)*(int*)((byte*)self + 4);
		if (num != 0)
		{
			std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
			DestroyPlayerTrackRange((SimpleBurnEngine.PortableAudioPlayerManager.TrackInfo*)num, (SimpleBurnEngine.PortableAudioPlayerManager.TrackInfo*)(*(int*)((byte*)self + 8)), (std.cd*)self, tag);
			delete((void*)(*(int*)((byte*)self + 4)));
		}
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
	}

	public static unsafe std.bz.iterator* PlayerTrackVectorBegin(std.bz* self, std.bz.iterator* iterator)
	{
		*(int*)iterator = *(int*)((byte*)self + 4);
		return iterator;
	}

	public static unsafe std.bz.iterator* PlayerTrackVectorEnd(std.bz* self, std.bz.iterator* iterator)
	{
		*(int*)iterator = *(int*)((byte*)self + 8);
		return iterator;
	}

	/// <summary>
	/// Example: 224 bytes between the first and end slots, divided by 112, give 2 tracks. The
	/// divisor must equal the iterator step below.
	/// </summary>
	public static unsafe uint PlayerTrackVectorSize(std.bz* self)
	{
		uint num = (uint)*(int*)((byte*)self + 4);
		int result;
		if (num == 0)
		{
			result = 0;
		}
		else
		{
			result = *(int*)((byte*)self + 8) - (int)num;
			result /= 112;
		}
		return (uint)result;
	}

	/// <summary>
	/// The track lives inside the block, so the stored address itself is the TrackInfo pointer.
	/// </summary>
	public static unsafe SimpleBurnEngine.PortableAudioPlayerManager.TrackInfo* PlayerTrackIteratorDeref(std.bz.const_iterator* self)
	{
		return (SimpleBurnEngine.PortableAudioPlayerManager.TrackInfo*)(*(int*)self);
	}

	/// <summary>
	/// Steps 112 bytes, matching PlayerTrackVectorSize and DestroyPlayerTrackRange.
	/// </summary>
	public static unsafe std.bz.const_iterator* PlayerTrackIteratorIncrement(std.bz.const_iterator* self)
	{
		*(int*)self = *(int*)self + 112;
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool PlayerTrackIteratorNotEqual(std.bz.const_iterator* self, std.bz.const_iterator* _Right)
	{
		int result;
		if (*(int*)self == *(int*)_Right)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Hands the fill to pe and returns _Ptr advanced by _Count elements of 28 bytes. Example: a
	/// count of 4 returns _Ptr plus 112 bytes.
	/// </summary>
	public static unsafe std.p* WStringVectorFill(std.bn* self, std.p* _Ptr, uint _Count, std.p* _Val)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		pe(_Ptr, _Count, _Val, (std.br*)self, tag);
		return (std.p*)((byte*)_Ptr + _Count * 28u);
	}

	public static unsafe void PlayerTrackVectorRelease(std.bz* self)
	{
		uint num = (uint)*(int*)((byte*)self + 4);
		if (num != 0)
		{
			std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
			DestroyPlayerTrackRange((SimpleBurnEngine.PortableAudioPlayerManager.TrackInfo*)num, (SimpleBurnEngine.PortableAudioPlayerManager.TrackInfo*)(*(int*)((byte*)self + 8)), (std.cd*)self, tag);
			delete((void*)(*(int*)((byte*)self + 4)));
		}
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
	}

	/// <summary>
	/// Destroys the tracks in [_First, _Last) in place. The block and the three slots are not
	/// touched.
	/// </summary>
	public static unsafe void PlayerTrackVectorDestroy(std.bz* self, SimpleBurnEngine.PortableAudioPlayerManager.TrackInfo* _First, SimpleBurnEngine.PortableAudioPlayerManager.TrackInfo* _Last)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		DestroyPlayerTrackRange(_First, _Last, (std.cd*)self, tag);
	}

	public static unsafe std.p* WStringVectorCopy(std.bn* self, std.bn.const_iterator _First, std.bn.const_iterator _Last, std.p* _Ptr)
	{
		return UninitializedCopyWStrings(_First, _Last, _Ptr, (std.br*)self);
	}

	public static unsafe std.p* WStringVectorMove(std.bn* self, std.p* _First, std.p* _Last, std.p* _Ptr)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		return pi(_First, _Last, _Ptr, (std.br*)self, tag);
	}

	public static unsafe std.p* UninitializedCopyWStrings(std.bn.const_iterator _First, std.bn.const_iterator _Last, std.p* _Dest, std.br* _Al)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		return ph(_First, _Last, _Dest, _Al, tag);
	}

	/// <summary>
	/// Copies [_First, _Last) backward so that it ends at _Dest, assigning from the last element
	/// toward the first. Walking backward lets the destination overlap the tail of the source when
	/// elements shift to higher addresses. Example: two strings with _Dest at D write D minus 28,
	/// then D minus 56, and return D minus 56.
	/// </summary>
	public static unsafe std.p* CopyWStringsBackward(std.p* _First, std.p* _Last, std.p* _Dest, std._Nonscalar_ptr_iterator_tag tag)
	{
		if (_First != _Last)
		{
			do
			{
				_Last = (std.p*)((byte*)_Last - 28);
				_Dest = (std.p*)((byte*)_Dest - 28);
				AssignWString(_Dest, _Last);
			}
			while (_Last != _First);
		}
		return _Dest;
	}

	/// <summary>
	/// Calls pj on each 112-byte element from _First to _Last. The range must span a whole number
	/// of elements, because only exact equality ends the loop.
	/// </summary>
	public static unsafe void DestroyPlayerTrackRange(SimpleBurnEngine.PortableAudioPlayerManager.TrackInfo* _First, SimpleBurnEngine.PortableAudioPlayerManager.TrackInfo* _Last, std.cd* _Al, std._Nonscalar_ptr_iterator_tag tag)
	{
		if (_First != _Last)
		{
			do
			{
				pj(_First);
				_First = (SimpleBurnEngine.PortableAudioPlayerManager.TrackInfo*)((byte*)_First + 112);
			}
			while (_First != _Last);
		}
	}

	/// <summary>
	/// When the int at offset 24 is 16 or more, the word at offset 4 is treated as a pointer to a
	/// separate block and freed. Otherwise offset 4 starts bytes held inside the object. Either way
	/// the object is then reset to 15 at offset 24, 0 at offset 20 and a 0 byte at offset 4.
	/// </summary>
	public static unsafe void NarrowStringRelease(std.q* self)
	{
		// Example: a value of 15 at offset 24 skips the delete, while 31 frees the block whose
		// address is at offset 4.
		if (16u <= (uint)*(int*)((byte*)self + 24))
		{
			delete((void*)(*(int*)((byte*)self + 4)));
		}
		*(int*)((byte*)self + 24) = 15;
		*(int*)((byte*)self + 20) = 0;
		*((byte*)self + 4) = 0;
	}

	/// <summary>
	/// Returns the object to its inline form while keeping its first _Newsize bytes. When _Built is
	/// true and offset 24 shows a separate block, those bytes move from the block into the inline
	/// area at offset 4, and the block is freed. Then 15, _Newsize and a terminating 0 byte are
	/// written. The inline area runs from offset 4 to 20, so _Newsize must be at most 15.
	/// </summary>
	public static unsafe void NarrowStringTidy(std.q* self, [MarshalAs(UnmanagedType.U1)] bool _Built, uint _Newsize)
	{
		if (_Built && 16u <= (uint)*(int*)((byte*)self + 24))
		{
			byte* buffer = (byte*)self + 4;
			// The block address is read out of the inline area before CopyBytes overwrites that
			// same area. Reversing the two steps would lose the pointer.
			byte* heap = (byte*)(*(int*)buffer);
			// With _Newsize 0 nothing is copied and the terminator lands at offset 4. With 5, five
			// bytes are copied and the terminator lands at offset 9.
			if (0u < _Newsize)
			{
				CopyBytes(buffer, heap, _Newsize);
			}
			delete(heap);
		}
		*(int*)((byte*)self + 24) = 15;
		*(int*)((byte*)self + 20) = (int)_Newsize;
		*((byte*)self + 4 + _Newsize) = 0;
	}

	/// <summary>
	/// Copies _Count bytes forward from _First2 to _First1, one at a time, and returns the start of
	/// the destination. A count of 0 copies nothing. A forward copy gives the right result only
	/// when the destination does not overlap the later part of the source.
	/// </summary>
	public static unsafe byte* CopyBytes(byte* _First1, byte* _First2, uint _Count)
	{
		byte* ptr = _First1;
		if (0u < _Count)
		{
			uint num = _Count;
			do
			{
				*ptr = *_First2;
				ptr++;
				_First2++;
				num--;
			}
			while (num > 0u);
		}
		return _First1;
	}

	/// <summary>
	/// The styleset name is read from offset 8 and copied into the caller's result.
	/// </summary>
	public static unsafe std.p* StylesetGetName(SimpleBurnEngine.Styleset* self, std.p* result)
	{
		std.p* ptr = result;
		ConstructWString(result, (std.p*)((byte*)self + 8));
		return ptr;
	}

	/// <summary>
	/// The use-folder flag is one byte at offset 212, and the output folder string follows at
	/// offset 216. Any non-zero byte reads as true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool ASDiscBurnerGetUseFolder(SimpleBurnEngine.ASDiscBurner* self)
	{
		return *((byte*)self + 212) != 0;
	}

	public static unsafe void ASDiscBurnerSetUseFolder(SimpleBurnEngine.ASDiscBurner* self, [MarshalAs(UnmanagedType.U1)] bool folder)
	{
		*(bool*)((byte*)self + 212) = folder;
	}

	public static unsafe std.p* ASDiscBurnerGetOutputFolder(SimpleBurnEngine.ASDiscBurner* self, std.p* result)
	{
		std.p* ptr = result;
		ConstructWString(result, (std.p*)((byte*)self + 216));
		return ptr;
	}

	/// <summary>
	/// Slides use the same pair as the other path setters: path at 0 and the GetCodePageFilePath
	/// form at 28, with a plain copy when the conversion returns false.
	/// </summary>
	public static unsafe void SlideSetPath(SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo* self, std.p* inFilePath)
	{
		AssignWString((std.p*)self, inFilePath);
		std.p* ptr = (std.p*)((byte*)self + 28);
		if (!GetCodePageFilePath(inFilePath, ptr))
		{
			AssignWString(ptr, inFilePath);
		}
	}

	/// <summary>
	/// StreamInfo repeats the same two-field layout and fallback as SlideSetPath.
	/// </summary>
	public static unsafe void StreamSetPath(SimpleBurnEngine.VideoAndSlideshowBurner.StreamInfo* self, std.p* inFilePath)
	{
		AssignWString((std.p*)self, inFilePath);
		std.p* ptr = (std.p*)((byte*)self + 28);
		if (!GetCodePageFilePath(inFilePath, ptr))
		{
			AssignWString(ptr, inFilePath);
		}
	}

	/// <summary>
	/// The title string lives at offset 336. The getter copies it into result, and the setter
	/// assigns into it in place.
	/// </summary>
	public static unsafe std.p* VideoBurnerGetTitle(SimpleBurnEngine.VideoAndSlideshowBurner* self, std.p* result)
	{
		std.p* ptr = result;
		ConstructWString(result, (std.p*)((byte*)self + 336));
		return ptr;
	}

	public static unsafe void VideoBurnerSetTitle(SimpleBurnEngine.VideoAndSlideshowBurner* self, std.p* title)
	{
		AssignWString((std.p*)((byte*)self + 336), title);
	}

	/// <summary>
	/// The archive and loop flags are single bytes at offsets 364 and 366. Any non-zero byte reads
	/// as true, and the byte at 365 between them is not touched.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool VideoBurnerGetArchiveSlides(SimpleBurnEngine.VideoAndSlideshowBurner* self)
	{
		return *((byte*)self + 364) != 0;
	}

	public static unsafe void VideoBurnerSetArchiveSlides(SimpleBurnEngine.VideoAndSlideshowBurner* self, [MarshalAs(UnmanagedType.U1)] bool archiveSlides)
	{
		*(bool*)((byte*)self + 364) = archiveSlides;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool VideoBurnerGetLoop(SimpleBurnEngine.VideoAndSlideshowBurner* self)
	{
		return *((byte*)self + 366) != 0;
	}

	public static unsafe void VideoBurnerSetLoop(SimpleBurnEngine.VideoAndSlideshowBurner* self, [MarshalAs(UnmanagedType.U1)] bool loop)
	{
		*(bool*)((byte*)self + 366) = loop;
	}

	/// <summary>
	/// The SlideVector helpers keep SlideInfo elements in place, 128 bytes each. Tidy and Release
	/// destroy every element through DestroySlideRange before freeing.
	/// </summary>
	[SpecialName]
	public static unsafe std.ci* SlideVectorConstruct(std.ci* self)
	{
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
		return self;
	}

	public static unsafe void SlideVectorTidy(std.ci* self)
	{
		uint num = (uint)*(int*)((byte*)self + 4);
		if (num != 0)
		{
			std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
			DestroySlideRange((SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo*)num, (SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo*)(*(int*)((byte*)self + 8)), (std.ck*)self, tag);
			delete((void*)(*(int*)((byte*)self + 4)));
		}
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
	}

	/// <summary>
	/// 128 is a power of two, so here the byte distance is shifted right by 7 instead of divided.
	/// Example: 384 bytes give 3 slides.
	/// </summary>
	public static unsafe uint SlideVectorSize(std.ci* self)
	{
		uint num = (uint)*(int*)((byte*)self + 4);
		int result;
		if (num == 0)
		{
			result = 0;
		}
		else
		{
			result = *(int*)((byte*)self + 8) - (int)num >> 7;
		}
		return (uint)result;
	}

	public static unsafe void SlideVectorRelease(std.ci* self)
	{
		uint num = (uint)*(int*)((byte*)self + 4);
		if (num != 0)
		{
			std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
			DestroySlideRange((SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo*)num, (SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo*)(*(int*)((byte*)self + 8)), (std.ck*)self, tag);
			delete((void*)(*(int*)((byte*)self + 4)));
		}
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
	}

	/// <summary>
	/// Hands the fill to qt and returns _Ptr advanced by _Count slides of 128 bytes. Example: a
	/// count of 2 returns _Ptr plus 256.
	/// </summary>
	public static unsafe SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo* SlideVectorFill(std.ci* self, SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo* _Ptr, uint _Count, SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo* _Val)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		qt(_Ptr, _Count, _Val, (std.ck*)self, tag);
		return (SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo*)((byte*)_Ptr + _Count * 128u);
	}

	public static unsafe void SlideVectorDestroy(std.ci* self, SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo* _First, SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo* _Last)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		DestroySlideRange(_First, _Last, (std.ck*)self, tag);
	}

	/// <summary>
	/// Passes the move to qw and returns whatever end address it gives back.
	/// </summary>
	public static unsafe SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo* SlideVectorMove(std.ci* self, SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo* _First, SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo* _Last, SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo* _Ptr)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		return qw(_First, _Last, _Ptr, (std.ck*)self, tag);
	}

	/// <summary>
	/// Calls qg on each 128-byte slide from _First to _Last. As in the other range destroyers, the
	/// range must hold whole elements, because only exact equality ends the loop.
	/// </summary>
	public static unsafe void DestroySlideRange(SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo* _First, SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo* _Last, std.ck* _Al, std._Nonscalar_ptr_iterator_tag tag)
	{
		if (_First != _Last)
		{
			do
			{
				qg(_First);
				_First = (SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo*)((byte*)_First + 128);
			}
			while (_First != _Last);
		}
	}

	/// <summary>
	/// Uses the same backward walk as CopyWStringsBackward with a 128-byte step, copying each slide
	/// through qs and returning the new start of the destination. Example: three slides ending at D
	/// return D minus 384.
	/// </summary>
	public static unsafe SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo* CopySlidesBackward(SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo* _First, SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo* _Last, SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo* _Dest, std._Nonscalar_ptr_iterator_tag tag)
	{
		if (_First != _Last)
		{
			do
			{
				_Last = (SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo*)((byte*)_Last - 128);
				_Dest = (SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo*)((byte*)_Dest - 128);
				qs(_Dest, _Last);
			}
			while (_Last != _First);
		}
		return _Dest;
	}
}
