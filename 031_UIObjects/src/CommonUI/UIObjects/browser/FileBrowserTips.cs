/*
 * Builds tooltip title and body text for thumbnail buttons in the file browser. The text depends
 * on the button's Type, and the labels come from the resource manager. Files show their shell type
 * name and size, folders and drive roots show a label, and any other type gets the up-level
 * tooltip.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using CommonUIManaged.Engine;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for FileBrowserTips.
	/// </summary>
	public class FileBrowserTips : CommonUIManaged.Engine.ITipsGenerator
	{
		/// <summary>
		/// Asks the shell for the type name of the path. A zero return means no information, so the
		/// localized "string.Unknown" from assembly 0 is used instead.
		/// </summary>
		private string GetFileType (string path)
		{
			IntPtr hImgLarge = IntPtr.Zero;
			SHFILEINFO shinfo = new SHFILEINFO();
			hImgLarge = Win32.SHGetFileInfo(path, 0,  ref shinfo,(uint)Marshal.SizeOf(shinfo), (uint)MISC.SHGFI_TYPENAME);
			if ( hImgLarge != IntPtr.Zero)
			{
				return shinfo.szTypeName;
			}
			else
			{
				return ResourceManager.theResourceManager.GetString(0, "string.Unknown");
			}
		}

		public FileBrowserTips()
		{
		}

		/// <summary>
		/// Both outputs start empty, so a button that is not a ThumbButton gets an empty title and
		/// empty contents.
		/// </summary>
		public void Generate(int assembly, Button button, out string title, out string contents)
		{
			title = "";
			contents = "";
			ThumbButton b = button as ThumbButton;
			if ( b != null ) {

				switch ( b.Type ) {
					case "file":
					{
						// Length/1024 is integer division done before the conversion to double, so
						// sizes are whole kilobytes rounded down: a 1536-byte file shows 1.
						double fLength = b.FileInfo.Length/1024;
						title = b.FileInfo.Name;
						contents = GetFileType(b.FileInfo.FullName);
						contents += ResourceManager.theResourceManager.GetString(assembly, "tips.filebrowse.file");
						contents += ", ";
						contents += fLength.ToString();
						contents += ResourceManager.theResourceManager.GetString(assembly, "tips.filebrowse.kb");
					}
						break;
					case "direct":
					{
						title = b.DirectoryInfo.Name;
						// A directory with no parent is a drive root, which gets the drive label
						// appended to its title and no body text.
						if (b.DirectoryInfo.Parent == null) {
							title += ResourceManager.theResourceManager.GetString(assembly, "tips.filebrowse.driver");
							contents = "";
							}
						else {
							contents = ResourceManager.theResourceManager.GetString(assembly, "tips.filebrowse.folder");
							}
					}
						break;
					case "DVD":
					{
						title = b.DirectoryInfo.Name;
						contents = ResourceManager.theResourceManager.GetString (assembly, "disktype.video.dvd");
					}
						break;
					// Any other type, such as the up-level entry, uses the up-level strings, and
					// missing resources become empty strings.
					default:
						title = ResourceManager.theResourceManager.GetString(assembly, "tips.filebrowse.uplevel.title");
						if (title == null) title = "";
						contents = ResourceManager.theResourceManager.GetString(assembly, "tips.filebrowse.uplevel.content");
						if (contents == null) contents = "";
                        break;
				}
			}
		}
	}
}
