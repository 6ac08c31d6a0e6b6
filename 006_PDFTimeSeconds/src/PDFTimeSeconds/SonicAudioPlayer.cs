/*
 * Exposes a creatable COM audio player. new creates the object from its Guid, and each extern
 * method forwards to it through the player interfaces, while ComSourceInterfaces names the event
 * interface whose events reach managed code through ISonicAudioPlayerEvents_Event. Media items
 * travel as IWMPMedia: the methods that add a file or create media return one, and the methods
 * that set, play from, or add to and remove from playlists and the library take one. Collections
 * travel the same way, with a MediaList from get_CDCollection or get_Media feeding
 * PlayCDCollection and a PlayList from get_AudioCollection feeding NewPlaylist.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AudioPlayerLib
{
	[ComImport]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("14E86BCC-F492-4FED-B108-597E0D22189B")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ComSourceInterfaces("AudioPlayerLib.ISonicAudioPlayerEvents\0\0")]
	public partial class SonicAudioPlayerClass : ISonicAudioPlayer, SonicAudioPlayer, ISonicAudioPlayerEvents_Event
	{
		/// <summary>
		/// The object is passed by reference in both directions as an IUnknown, so after the call
		/// the variable may hold a different object than the one passed in.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		public virtual extern void MediaPlayer([In, Out] [MarshalAs(UnmanagedType.IUnknown)] ref object pMediaPlayer);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		public virtual extern void Play();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		public virtual extern void Pause();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		public virtual extern void NextTrack();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(5)]
		public virtual extern void PrevTrack();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		public virtual extern void Stop();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(7)]
		public virtual extern void FF();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(8)]
		public virtual extern void Rew();

		/// <summary>
		/// Returns a PlayList whose strings can be enumerated or edited and then handed to
		/// NewPlaylist.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(9)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern PlayList get_AudioCollection([In] [MarshalAs(UnmanagedType.BStr)] string szColName);

		/// <summary>
		/// Takes a category and a collection name as two BSTRs and returns a MediaList, the type
		/// that PlayCDCollection accepts.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(10)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern MediaList get_Media([In] [MarshalAs(UnmanagedType.BStr)] string pCategory, [In] [MarshalAs(UnmanagedType.BStr)] string pColl);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(11)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern MediaList get_CDCollection();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(12)]
		public virtual extern void SetMedia([In] [MarshalAs(UnmanagedType.Interface)] IWMPMedia lpMedia);

		/// <summary>
		/// Selects a playlist by category and name as two strings, unlike SetMedia, which takes a
		/// single IWMPMedia item.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(13)]
		public virtual extern void SetPlaylist([In] [MarshalAs(UnmanagedType.BStr)] string szCategory, [In] [MarshalAs(UnmanagedType.BStr)] string szPlaylistName);

		/// <summary>
		/// FHidden only hides this method from type library browsing, and managed callers can still
		/// call it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(14)]
		public virtual extern void PlayURL([MarshalAs(UnmanagedType.BStr)] string szUrl);

		/// <summary>
		/// Takes an IWMPMedia item, such as one returned by AddFileToMediaLibrary or NewMedia, with
		/// default in-only marshaling.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(15)]
		public virtual extern void PlayCDFrom([MarshalAs(UnmanagedType.Interface)] IWMPMedia szMedia);

		/// <summary>
		/// Takes the new playlist's name and a PlayList of strings, such as one filled through
		/// PlayListClass.Add.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(19)]
		public virtual extern void NewPlaylist([In] [MarshalAs(UnmanagedType.BStr)] string szName, [In] [MarshalAs(UnmanagedType.Interface)] PlayList pColl);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(20)]
		public virtual extern void FlashDirectories();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(21)]
		public virtual extern void PlayCDCollection([In] [MarshalAs(UnmanagedType.Interface)] MediaList pMedia);

		/// <summary>
		/// Returns the IWMPMedia for the file, which can then go to SetMedia, AppendTrackToPlayList
		/// or RemoveTrackFromMediaLibrary.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(25)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IWMPMedia AddFileToMediaLibrary([In] [MarshalAs(UnmanagedType.BStr)] string szFileName);

		/// <summary>
		/// Names the playlist by string and passes the track as an IWMPMedia, the same pair that
		/// RemoveTrackFromPlayList takes.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(26)]
		public virtual extern void AppendTrackToPlayList([In] [MarshalAs(UnmanagedType.BStr)] string szName, [In] [MarshalAs(UnmanagedType.Interface)] IWMPMedia lpMedia);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(27)]
		public virtual extern void RemoveTrackFromPlayList([In] [MarshalAs(UnmanagedType.BStr)] string szName, [In] [MarshalAs(UnmanagedType.Interface)] IWMPMedia lpMedia);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(28)]
		public virtual extern void RemoveTrackFromMediaLibrary([In] [MarshalAs(UnmanagedType.Interface)] IWMPMedia spMedia);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(29)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IWMPMedia NewMedia([In] [MarshalAs(UnmanagedType.BStr)] string szFileName);
	}
}
