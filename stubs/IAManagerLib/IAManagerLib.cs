// Stand-in for IAManagerLib, the interop of the InterActual Manager COM server (IAManager.dll) that tells the
// player whether a DVD carries InterActual enhanced content and where its start page is.
// Here the manager keeps what the player registers (GUID, key, player names, systems parameters) and looks for the
// enhanced content's start page on the enhanced drive (a folder): InterActual\index.htm or index.html. The aspect is
// reported as 0 (unknown). Its components are this stand-in itself, so no component install is ever required.
// A drive letter ("F:\") is the device stand-ins' drive folder of that letter (SIMPLEBURNENGINE_DEVICES, else <program
// folder>\Devices), its disc in the folder's disc\.
using System;
using System.Collections;
using System.IO;

namespace IAManagerLib
{
	public enum SystemsParameters
	{
		SYSTEMSPARAMETER_SYSTEM_TYPE,
		SYSTEMSPARAMETER_LANGUAGE,
		SYSTEMSPARAMETER_WINNT_SP_SUPPORT,
		SYSTEMSPARAMETER_GRAPHICS_AREA_XSIZE,
		SYSTEMSPARAMETER_GRAPHICS_AREA_YSIZE,
		SYSTEMSPARAMETER_ALLOW_BANNER_DISPLAY,
		SYSTEMSPARAMETER_CURRENT_DRIVE,
		SYSTEMSPARAMETER_ALLOW_GRAPHICS_MODE,
		SYSTEMSPARAMETER_ALLOW_FULLSCREEN
	}

	public class ManagerClass
	{
		private string m_guid, m_registryKey, m_playerName, m_defaultPlayerName, m_drive;
		private readonly Hashtable m_parameters = new Hashtable();

		public void RegisterWithManager(string guid, string registryKey) { m_guid = guid; m_registryKey = registryKey; }
		public void SetIAPlayerName(string name) { m_playerName = name; }
		public void SetDefaultIAPlayerName(string name) { m_defaultPlayerName = name; }
		public void SetSystemsParameters(SystemsParameters parameter, string value) { m_parameters[parameter] = value; }
		public void SetEnhancedDrive(string drive) { m_drive = drive; }

		/// <summary>0 when a component install is required (with its path and command); nonzero when none is.</summary>
		public int isComponentInstallRequired(string path, out string installPath, out string installCommand)
		{
			installPath = "";
			installCommand = "";
			return 1;
		}

		public void GetEnhancedURL(out string url, out int height, out int width)
		{
			url = null;
			height = 0;
			width = 0;
			if (m_drive == null) return;
			string root = m_drive.TrimEnd('\\', '/'), devices = Environment.GetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES");
			if (root.Length == 2 && root[1] == ':')
				root = Path.Combine(Path.Combine(string.IsNullOrEmpty(devices) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Devices") : devices, root.Substring(0, 1)), "disc");
			else
				root = m_drive;
			foreach (string page in new string[] { "index.htm", "index.html" })
			{
				string file = Path.Combine(Path.Combine(root, "InterActual"), page);
				if (File.Exists(file))
				{
					url = new Uri(Path.GetFullPath(file)).AbsoluteUri;
					return;
				}
			}
		}
	}
}
