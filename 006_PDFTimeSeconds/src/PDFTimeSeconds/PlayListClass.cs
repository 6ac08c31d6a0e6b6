/*
 * Wraps a creatable COM collection of strings behind the PlayList interface, the type that
 * SonicAudioPlayerClass returns from get_AudioCollection and accepts in NewPlaylist. new creates
 * the COM object, and each extern member forwards to it.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AudioPlayerLib
{
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("452922AC-701C-4DD8-9B43-AB3B3FB36CEE")]
	public class PlayListClass : IStringList, PlayList, IEnumerable
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern IEnumerator GetEnumerator();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		public virtual extern void Add([In] [MarshalAs(UnmanagedType.BStr)] string Value);

		/// <summary>
		/// Index is marshaled as a VARIANT, unlike Add, whose value crosses as a BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		public virtual extern void Remove([In] [MarshalAs(UnmanagedType.Struct)] object Index);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		public virtual extern void Clear();
	}
}
