using System.Collections.Specialized;
using Microsoft.Win32;

namespace CommonUIManaged.Utility
{
	public partial class SettingArgu
	{
		/// <summary>What to do with the InterActual contents of a disc (setting GeneralSetting_DVDPlayer_InteractualContents).</summary>
		public enum InterActiveContents
		{
			Deactivated = 0,
			Activated = 1,
			UserSelect = 2
		}

		/// <summary>The install folder of the PowerDVD player the program starts for some discs.</summary>
		public static string CyberLink_InstallDir
		{
			get { return NordeVel_InstallDir; }
		}

		/// <summary>Forgets the recorders and menu styles read before, so they are read again.</summary>
		public static void ResetParameter()
		{
			// The four lists are cleared together so the parallel pairs stay the same length.
			Drivers.Clear();
			DriversCapability.Clear();
			MenuList.Clear();
			m_listStyles.Clear();
		}

		/// <summary>The disc recorders known to the program.</summary>
		public static StringCollection GetRecordDrivers()
		{
			StringCollection result = new StringCollection();
			foreach (string driver in Drivers)
				result.Add(driver);
			return result;
		}

		/// <summary>
		/// Reads a string from HKCU under RegistryParentPath\General\szDisc, creating the key if
		/// needed. A missing value is written as szDefault, so the first default is kept. A value
		/// stored as a non-string reads as missing and is overwritten.
		/// </summary>
		private static string GetDiscSetting(string szDisc, string szName, string szDefault)
		{
			string regPath = SettingArgu.RegistryParentPath + "\\General\\" + szDisc;
			// Opened writable because the default may be written back.
			RegistryKey reg = Registry.CurrentUser.OpenSubKey(regPath, true);
			if (reg == null)
				reg = Registry.CurrentUser.CreateSubKey(regPath);
			string value = reg.GetValue(szName) as string;
			if (value == null)
			{
				value = szDefault;
				reg.SetValue(szName, value);
			}
			reg.Close();
			return value;
		}

		private static void SetDiscSetting(string szDisc, string szName, string value)
		{
			string regPath = SettingArgu.RegistryParentPath + "\\General\\" + szDisc;
			RegistryKey reg = Registry.CurrentUser.OpenSubKey(regPath, true);
			if (reg == null)
				reg = Registry.CurrentUser.CreateSubKey(regPath);
			reg.SetValue(szName, value);
			reg.Close();
		}

		/// <summary>
		/// Gives "" when no recorder is known. If this is read before GetRecorders fills Drivers,
		/// "" is stored and later reads return it.
		/// </summary>
		private static string FirstRecorder { get { return Drivers.Count > 0 ? Drivers[0] : ""; } }
		private static string FirstMenuStyle { get { return MenuList.Count > 0 ? MenuList[0] : ""; } }

		/// <summary>The recorder video discs are burnt with (the first recorder until the user chooses).</summary>
		public static string GeneralSetting_VideoDisc_DiscDriver
		{
			get { return GetDiscSetting("VideoDisc", "discdriver", FirstRecorder); }
			set { SetDiscSetting("VideoDisc", "discdriver", value); }
		}

		/// <summary>The menu style of video discs.</summary>
		public static string GeneralSetting_VideoDisc_MenuStyle
		{
			get { return GetDiscSetting("VideoDisc", "menustyle", FirstMenuStyle); }
			set { SetDiscSetting("VideoDisc", "menustyle", value); }
		}

		/// <summary>The menu style of picture discs.</summary>
		public static string GeneralSetting_PictureDisc_MenuStyle
		{
			get { return GetDiscSetting("PictureDisc", "menustyle", FirstMenuStyle); }
			set { SetDiscSetting("PictureDisc", "menustyle", value); }
		}

		/// <summary>The recorder music discs are burnt with.</summary>
		public static string GeneralSetting_MusicDisc_DiscDriver
		{
			get { return GetDiscSetting("MusicDisc", "discdriver", FirstRecorder); }
			set { SetDiscSetting("MusicDisc", "discdriver", value); }
		}

		/// <summary>The kind of music disc burnt (a BurnOptions.DISC_TYPE number; the settings list starts at 2).</summary>
		public static int GeneralSetting_MusicDisc_DiscType
		{
			// Convert.ToInt32 throws FormatException if the stored text is not a number.
			get { return System.Convert.ToInt32(GetDiscSetting("MusicDisc", "disctype", "2")); }
			set { SetDiscSetting("MusicDisc", "disctype", value.ToString()); }
		}
	}
}
