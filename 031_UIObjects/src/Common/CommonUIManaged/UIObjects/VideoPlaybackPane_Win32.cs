/*
 * Declares the shell32 SHGetFileInfoW import with its flag constants, plus an EventArgs type that
 * carries a surface bitmap, a path and an image for thumbnail rendering. The flags are combined
 * with bitwise OR, so SHGFI_ICON with SHGFI_SMALLICON gives 0x101.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Drawing;

namespace CommonUIManaged.UIObjects
{
	public partial class Win32
	{
		[DllImport("shell32.dll", EntryPoint="SHGetFileInfoW", CharSet=CharSet.Unicode)]
		public static extern IntPtr SHGetFileInfo(
			string pszPath,
			uint dwFileAttributes,
			ref SHFILEINFO psfi,
			uint cbSizeFileInfo,
			uint uFlags);

		public const uint SHGFI_ICON =             0x000000100;     // get icon
		/// <summary>
		/// It is zero, so a large icon is what you get when SHGFI_SMALLICON is not set.
		/// </summary>
		public const uint SHGFI_LARGEICON =        0x000000000;     // get large icon
		public const uint SHGFI_SMALLICON =        0x000000001;     // get small icon
		public const uint SHGFI_SHELLICONSIZE =    0x000000004;
		public const uint SHGFI_TYPENAME  =        0x000000400;     // get type name
		public const uint SHGFI_DISPLAYNAME =      0x000000200;     // get display name
	}
	public class RenderThumbArgments : EventArgs
	{
		protected Bitmap m_surface;
		protected string m_szPath;
		protected System.Drawing.Bitmap m_bitmap;

		/// <summary>
		/// The references are stored as given; nothing in this class disposes them.
		/// </summary>
		public RenderThumbArgments(Bitmap surface, string szPath,System.Drawing.Bitmap hBitmap)
		{
			m_surface = surface;
			m_szPath = szPath;
			m_bitmap = hBitmap;
		}

		public Bitmap Surface
		{
			get { return m_surface; }
		}

		public string Path
		{
			get { return m_szPath; }
		}

		public System.Drawing.Bitmap Image
		{
			get{ return m_bitmap; }
		}
	}
}
