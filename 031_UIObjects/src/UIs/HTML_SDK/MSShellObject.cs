using System;
using System.Diagnostics;
using System.IO;

namespace CommonUIManaged.HTML_SDK
{
	/// <summary>The Windows shell as the MCL shortcuts use it: open a file or address, put an Internet shortcut on the desktop.</summary>
	public class MSShellObject
	{
		public static void ShellOpenFile(string sUrl)
		{
			ProcessStartInfo info = new ProcessStartInfo(sUrl);
			info.UseShellExecute = true;
			Process.Start(info);
		}

		public static void CreateInternetShortCut(string sTitle, string sUrl)
		{
			string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
			foreach (char c in Path.GetInvalidFileNameChars())
				sTitle = sTitle.Replace(c, '_');
			File.WriteAllText(Path.Combine(desktop, sTitle + ".url"), "[InternetShortcut]\r\nURL=" + sUrl + "\r\n");
		}
	}
}
