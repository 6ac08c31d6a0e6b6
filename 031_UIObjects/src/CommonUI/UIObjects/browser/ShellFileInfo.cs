using System;
using System.Runtime.InteropServices;

namespace CommonUIManaged.UIObjects
{
	/// <summary>The shell's description of a file (SHGetFileInfo's SHFILEINFO).</summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct SHFILEINFO
	{
		public IntPtr hIcon;
		public int iIcon;
		public uint dwAttributes;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
		public string szDisplayName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
		public string szTypeName;
	}

	/// <summary>SHGetFileInfo flags the music lists ask with.</summary>
	public class Win32Flags
	{
		public const uint SHGFI_TYPENAME = 0x000000400;
	}

	/// <summary>SHGetFileInfo flags the file browser asks with.</summary>
	public enum MISC : uint
	{
		SHGFI_TYPENAME = 0x000000400
	}
}
