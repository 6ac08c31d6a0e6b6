// Install step of the start command (run script) and of the in-process start harness (tests): writes the installer's
// registry values from a shipped .reg file (REGEDIT4 text), and makes the user's folders Windows always has. Not part of the program.
using System;
using System.IO;
using Microsoft.Win32;

public static class SeedRegistry
{
	/// <summary>Writes the file's values; %INSTALLDIR% becomes <paramref name="installDir"/>. HKLM values always, HKCU ones only when missing.</summary>
	public static void Import(string regFile, string installDir)
	{
		RegistryKey key = null;
		bool onlyMissing = false;
		foreach (string raw in File.ReadAllLines(regFile))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith(";") || line == "REGEDIT4")
				continue;
			if (line.StartsWith("["))
			{
				if (key != null)
					key.Close();
				string path = line.Trim('[', ']');
				int cut = path.IndexOf('\\');
				string hive = path.Substring(0, cut);
				RegistryKey root = hive == "HKEY_LOCAL_MACHINE" ? Registry.LocalMachine : Registry.CurrentUser;
				onlyMissing = root == Registry.CurrentUser;
				key = root.CreateSubKey(path.Substring(cut + 1));
				continue;
			}
			int eq = line.IndexOf("=", StringComparison.Ordinal);
			string name = line.Substring(0, eq).Trim('"');
			string data = line.Substring(eq + 1);
			if (onlyMissing && key.GetValue(name) != null)
				continue;
			if (data.StartsWith("dword:"))
				key.SetValue(name, Convert.ToInt32(data.Substring(6), 16), RegistryValueKind.DWord);
			else
				key.SetValue(name, data.Trim('"').Replace("%INSTALLDIR%", installDir).Replace("\\\\", "\\"));
		}
		if (key != null)
			key.Close();
	}

	/// <summary>Makes the user's folders Windows always has and the program lists (Desktop, Music, Pictures, Videos), where Mono puts them.</summary>
	public static void MakeUserFolders()
	{
		foreach (Environment.SpecialFolder folder in new[] { Environment.SpecialFolder.Desktop, Environment.SpecialFolder.MyMusic, Environment.SpecialFolder.MyPictures, Environment.SpecialFolder.MyVideos })
			Directory.CreateDirectory(Environment.GetFolderPath(folder));
	}

	public static void Main(string[] args)
	{
		Import(args[0], args[1]);
		MakeUserFolders();
	}
}
