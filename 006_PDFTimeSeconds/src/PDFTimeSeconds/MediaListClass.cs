/*
 * Wraps a creatable COM collection of IWMPMedia items. Constructing it with new creates the COM
 * object from the class Guid, and each extern method forwards through the implemented interfaces.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AudioPlayerLib
{
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("D430DE23-040B-4274-A8CA-B87CED9978D2")]
	[ClassInterface(ClassInterfaceType.None)]
	public class MediaListClass : IMediaList, MediaList, IEnumerable
	{
		/// <summary>
		/// DispId -4 is the standard new-enumerator member, and the custom marshaler turns the COM
		/// enumerator into an IEnumerator so foreach works.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern IEnumerator GetEnumerator();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		public virtual extern void Add([In] [MarshalAs(UnmanagedType.Interface)] IWMPMedia Value);

		/// <summary>
		/// Index travels as a VARIANT, so the COM object decides how to interpret it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		public virtual extern void Remove([In] [MarshalAs(UnmanagedType.Struct)] object Index);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		public virtual extern void Clear();
	}
}
