/*
 * Tells whether the current user's Explorer policy lists a program's file name under DisallowRun,
 * and holds a key code for the browser panes.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace CommonUIManaged.Utility
{
	/// <summary>Whether the system's policy forbids running a program (Explorer's DisallowRun list).</summary>
	public class ExeDetector
	{
		private const string PolicyPath = "Software\\Microsoft\\Windows\\CurrentVersion\\Policies\\Explorer";

		public static bool IsExecutionDisabled(string exeFilePath)
		{
			string exeName = Path.GetFileName(exeFilePath);
			using (RegistryKey policy = Registry.CurrentUser.OpenSubKey(PolicyPath))
			{
				// The list counts only while the DisallowRun value is nonzero; with no policy key,
				// running is allowed.
				if (policy == null || Convert.ToInt32(policy.GetValue("DisallowRun", 0)) == 0)
					return false;
				using (RegistryKey list = policy.OpenSubKey("DisallowRun"))
				{
					if (list == null)
						return false;
					foreach (string name in list.GetValueNames())
					{
						// Matches only the file name, ignoring case: "C:\x\App.exe" matches a
						// listed "app.exe".
						if (string.Compare(list.GetValue(name) as string, exeName, true) == 0)
							return true;
					}
				}
			}
			return false;
		}
	}

	/// <summary>Key codes the browser panes compare window messages with.</summary>
	public class DPIUtilityWrapper
	{
		public enum Keys : uint
		{
			VK_BROWSER_BACK = 0xA6
		}
	}
}
