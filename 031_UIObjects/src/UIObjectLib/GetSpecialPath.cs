using System;
using System.Runtime.InteropServices;
using System.Text;


namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Folder constants and the shell32 entry point for resolving special folder paths.
	/// </summary>
	public class GetSpecialPath
	{
		
		//
		// Special Folder Constants
		//
		public const int CSIDL_COMMON_MUSIC            = 0x0035; //Common music directory
		public const int CSIDL_COMMON_PICTURES         = 0x0036; //Common pictures directory
		public const int CSIDL_COMMON_VIDEO			   = 0x0037; // Common videos
		public static readonly int CSIDL_MYVIDEO = 14;

		/// <summary>
		/// The StringBuilder passed as lpszPath needs a capacity of at least MAX_PATH characters.
		/// </summary>
		public const int MAX_PATH 					   = 260;
		
		// Interface library functions below

		[DllImport("shell32.dll", EntryPoint="SHGetSpecialFolderPath", CharSet=CharSet.Auto, SetLastError=true)]
		public static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner,StringBuilder lpszPath,
			int nFolder, bool fCreate);

		public GetSpecialPath()
		{
		}
	}
}
