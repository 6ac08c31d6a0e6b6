/*
 * Managed wrapper for one COM coclass that bundles general playback, DVD, VCD, slideshow, DashVR
 * and BDAV player roles behind a single object. Every member is an extern InternalCall stub, so
 * the runtime forwards each call to the native object created from the class GUID and no managed
 * logic runs in between. Events raised by the native object reach .NET handlers through the source
 * interfaces listed on the class and the matching _Event interfaces it implements.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	/// <summary>
	/// ComImport together with the Guid makes `new SonicPlayerClass()` create the native object
	/// through COM. ClassInterfaceType.None means no extra class interface is generated, so callers
	/// reach members only through the interfaces the class implements.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("5EFB0557-1FA8-4537-B1D6-4203354A5B32")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport]
	[ComSourceInterfaces("BelleNex._ISonicPlayerEvents\0BelleNex._IDVDPlayerEvents\0BelleNex._ISlideshowPlayerEvents\0BelleNex._IDashVRPlayerEvents\0BelleNex._IBDAVPlayerEvents\0BelleNex._IRenderlessVideoControlEvents\0\0")]
	public class SonicPlayerClass : ISonicPlayer, SonicPlayer, _ISonicPlayerEvents_Event, IDVDPlayer, ISlideshowPlayer, IDashVRPlayer, IBDAVPlayer, IFilePlayer, IVCDPlayer, _IDVDPlayerEvents_Event, _ISlideshowPlayerEvents_Event, _IDashVRPlayerEvents_Event, _IBDAVPlayerEvents_Event, _IRenderlessVideoControlEvents_Event
	{
		/// <summary>
		/// The path is marshaled as a BSTR, and the window is a 32-bit OLE_HANDLE-typed int. The
		/// DispId is used by late-bound IDispatch callers, while early-bound callers go through the
		/// interface slot.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		public virtual extern void Open([In][MarshalAs(UnmanagedType.BStr)] string path, [In][ComAliasName("stdole.OLE_HANDLE")] int window, [In] uint monitor);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		public virtual extern void Play();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		public virtual extern void Pause();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(5)]
		public virtual extern void Stop();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		public virtual extern void PlayForward([In] double speed);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(7)]
		public virtual extern void PlayBackward(double speed);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(8)]
		public virtual extern void PlayNext();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(9)]
		public virtual extern void PlayPrev();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(10)]
		public virtual extern void PlayAtTime([In] uint time);

		/// <summary>
		/// The fileType value comes from CAPTURED_FILE_TYPE, and dataFormat is passed through as a
		/// raw int. The result comes back as an OLE_HANDLE-typed int rather than a managed object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(11)]
		[return: ComAliasName("stdole.OLE_HANDLE")]
		public virtual extern int CaptureScreen([In] CAPTURED_FILE_TYPE fileType, [In] int dataFormat);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(12)]
		public virtual extern void ReBuild([In] bool isPrimaryMonitor);

		/// <summary>
		/// The native array is marshaled into a new managed double[] on each call, so changing the
		/// returned array has no effect on the player.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(23)]
		public virtual extern double[] GetSpeedRange();

		/// <summary>
		/// From here on the members carry no DispId attribute, unlike the playback members above.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Menu([In] SMP_DVD_MENU Menu);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Resume();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SelectUp();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SelectDown();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SelectLeft();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SelectRight();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Enter();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SelectButton([In] uint button);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ActivateButton();

		/// <summary>
		/// The returned interface pointer is wrapped in a runtime callable wrapper. The caller
		/// keeps a reference on the native audio object until that wrapper is released.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern DVDAudio GetAudio([In] uint index);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern DVDSubpicture GetSubpicture([In] uint index);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern DVDBookmarkEnum GetBookmarks();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void PlayTitle([In] uint title);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void PlayChapter([In] uint chapter);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void RepeatChapter();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void PlayFromLastStopPoint();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void AddSlide([In][MarshalAs(UnmanagedType.Interface)] slide slide);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void RemoveSlide([In][MarshalAs(UnmanagedType.Interface)] slide slide);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void RemoveAll();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern DashVRProgram GetProgram([In] uint index);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern DashVRPlayList GetPlayList([In] uint index);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern BDAVDirectory SelectDirectory([In] uint index);

		/// <summary>
		/// Because this is an explicit implementation, the read-only property is visible only
		/// through an IBDAVPlayer reference and not on SonicPlayerClass itself.
		/// </summary>
		extern BDAVPlaybackStat IBDAVPlayer.CurrentStat
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// These stubs repeat the DVD-style names above, but they are dispatched through
		/// IVCDPlayer's own slots. Casting the object to IVCDPlayer selects them instead of the
		/// public versions.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IVCDPlayer.Menu([In] SMP_DVD_MENU Menu);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IVCDPlayer.Resume();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IVCDPlayer.SelectUp();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IVCDPlayer.SelectDown();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IVCDPlayer.SelectLeft();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IVCDPlayer.SelectRight();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IVCDPlayer.Enter();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IVCDPlayer.SelectButton([In] uint button);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IVCDPlayer.ActivateButton();

		extern uint IVCDPlayer.TotalAudio
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		extern DVDAudio IVCDPlayer.GetAudio([In] uint index);

		/// <summary>
		/// Both the getter and the setter cross into native code. Setting passes a DVDAudio
		/// interface pointer to the player.
		/// </summary>
		extern DVDAudio IVCDPlayer.CurrentAudio
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

		extern uint IVCDPlayer.TotalSubpicture
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		extern DVDSubpicture IVCDPlayer.GetSubpicture([In] uint index);

		extern DVDSubpicture IVCDPlayer.CurrentSubpicture
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

		extern uint IVCDPlayer.TotalAngle
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		extern uint IVCDPlayer.CurrentAngle
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		extern bool IVCDPlayer.ClosedCaption
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		extern uint IVCDPlayer.CCOpacity
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		extern uint IVCDPlayer.DefaultMenuLanguageID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		extern int IVCDPlayer.ParentalLevel
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		/// <summary>
		/// The country value is marshaled as a BSTR in both directions.
		/// </summary>
		extern string IVCDPlayer.ParentalCountry
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// This property has only a setter, so a bookmark path can be handed to the native player
		/// but not read back through IVCDPlayer.
		/// </summary>
		extern string IVCDPlayer.BookmarkFile
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		extern DVDBookmarkEnum IVCDPlayer.GetBookmarks();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IVCDPlayer.PlayTitle([In] uint title);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IVCDPlayer.PlayChapter([In] uint chapter);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IVCDPlayer.RepeatChapter();

		/// <summary>
		/// This flag can be read before calling PlayFromLastStopPoint. Nothing here ties the two
		/// together, so what happens when no stop point exists is left to the native player.
		/// </summary>
		extern bool IVCDPlayer.IsLastStopPointPresent
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IVCDPlayer.PlayFromLastStopPoint();
	}
}
