/*
 * Declares the COM coclass for a slideshow player. Every method is an extern runtime call
 * dispatched by DispId into the native object, and ISonicTexturePlayerEvents is its event source.
 * The slide list lives in the native object: AddSlide, RemoveSlide and RemoveAll change it, and
 * GetCount reads it. Playback, navigation and output placement are separate calls on that same
 * object. The DispIds are not contiguous, and each one must match the native type library.
 */
namespace BelleNex {

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ClassInterface(ClassInterfaceType.None), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ComSourceInterfaces("BelleNex.ISonicTexturePlayerEvents\0\0"), Guid("C11C8FDE-A62B-4758-A67D-557C2A63264E")]
public partial class SlideshowPlayerClass : ISlideshowPlayer, SlideshowPlayer, ISonicTexturePlayerEvents_Event {
    /// <summary>
    /// Slides are added as Slide interface objects, but RemoveSlide identifies a slide by its path
    /// string instead.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
    public virtual extern void AddSlide([In, MarshalAs(UnmanagedType.Interface)] Slide pSlide);
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
    public virtual extern void RemoveSlide([In, MarshalAs(UnmanagedType.BStr)] string szPath);
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
    public virtual extern void RemoveAll();
    /// <summary>
    /// The count comes from the native list, so it reflects every earlier AddSlide, RemoveSlide and
    /// RemoveAll call.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
    public virtual extern int GetCount();
    /// <summary>
    /// Play, Pause and Stop take no arguments, and the native player carries out each transition.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
    public virtual extern void Play();
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
    public virtual extern void Pause();
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
    public virtual extern void Stop();
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)]
    public virtual extern void Next();
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
    public virtual extern void Prev();
    /// <summary>
    /// Up, Down, left, right and Enter are argument-free navigation commands. left and right keep
    /// their lowercase names, and C# callers must match that case exactly.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)]
    public virtual extern void Up();
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(15)]
    public virtual extern void Down();
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(16)]
    public virtual extern void left();
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(17)]
    public virtual extern void right();
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(18)]
    public virtual extern void Enter();
    /// <summary>
    /// hParent is passed as a 32-bit uint, so a window handle must be converted to that width
    /// before the call. rDst is the destination rectangle.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(19)]
    public virtual extern void Window([In] uint hParent, [In] tagRECT rDst);
    /// <summary>
    /// The rectangle is passed by value as a tagRECT.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(20)]
    public virtual extern void SetVideoRect([In] tagRECT lpRect);
    /// <summary>
    /// lpSurface carries a pointer value in a uint and dwColorKey a color key. rSrc is a
    /// floating-point source rectangle and fDiffuse a float factor.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(22)]
    public virtual extern void OverlaySurface([In] uint lpSurface, [In] uint dwColorKey, [In] RECTF rSrc, [In] float fDiffuse);
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(23)]
    public virtual extern void RemoveOverlay();
    /// <summary>
    /// The device pointer is passed as a 32-bit int. SetDirect3DProp uses DispId 24 and
    /// ChangeDirect3DProp uses DispId 25.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(24)]
    public virtual extern void SetDirect3DProp([In] int lp3DDevice);
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(25)]
    public virtual extern void ChangeDirect3DProp([In] int lp3DDevice);
    /// <summary>
    /// inSlide is passed unchanged to the native player; the managed side does no range check.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(26)]
    public virtual extern void SeekToSlide([In] int inSlide);
}

}
