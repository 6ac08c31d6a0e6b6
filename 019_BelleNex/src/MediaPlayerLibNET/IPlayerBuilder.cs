/*
 * A player builder interface for audio renderer and decoder queries. AvailableAudioRender is
 * read-only, while AudioRender and UseDXVA are write-only, so their current values cannot be read
 * back through it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace BelleNex
{
	[ComImport, TypeLibType(4288), Guid("E17C6E7D-C2E0-4423-BB07-34E9D9258FCC")]
	public interface IPlayerBuilder
	{
		/// <summary>
		/// The name comes back as a BSTR and is marshaled to a string.
		/// </summary>
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
		string GetAudioRenderName([In] int index);
		[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
		int GetAudioCapabilities([In] SMP_AUDIO_DECODER_CAPABILITY capability);
		[DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
		int GetDecodeFormatOutput([In] SMP_AUDIO_DECODER_FORMAT audioFormat);
		int AvailableAudioRender { [MethodImpl(MethodImplOptions.InternalCall)] get; }
		int AudioRender { [MethodImpl(MethodImplOptions.InternalCall)] set; }
		bool UseDXVA { [MethodImpl(MethodImplOptions.InternalCall)] set; }
	}
}
