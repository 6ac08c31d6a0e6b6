using System;
using System.IO;
using System.Xml;
using Microsoft.Win32;
using ICSharpCode.SharpZipLib.Zip;
using CommonUIManaged.Utility;

namespace DMX.Controls
{
	/// <summary>The start's checks of what the program runs on (DirectX, .NET, Windows Media Player) and their messages.</summary>
	public class VersionCheck
	{
		private const int RequiredWMPMajor = 9;

		/// <summary>A Direct3D adapter is there to draw on.</summary>
		public static bool DirectXVersionCheck()
		{
			try
			{
				return Microsoft.DirectX.Direct3D.Manager.Adapters.Count > 0;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public static bool NetFrameWorkVersionCheck()
		{
			return Environment.Version.Major >= 2;
		}

		/// <summary>The Windows Media Player the installer recorded (PlayerVersion "major,minor,...") is new enough.</summary>
		public static bool WMPVersionCheck()
		{
			RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\MediaPlayer\PlayerUpgrade");
			if (key == null)
				return false;
			string version = key.GetValue("PlayerVersion") as string;
			key.Close();
			if (version == null)
				return false;
			int major;
			return int.TryParse(version.Split(',', '.')[0], out major) && major >= RequiredWMPMajor;
		}

		/// <summary>Shows the skin's string <paramref name="szKey"/> (read from the skin's strings) before the program quits.</summary>
		public static void ErrorMessage(ZipFile skin, string szKey)
		{
			string text = GetSkinString(skin, szKey);
			string caption = GetSkinString(skin, "application.name");
			System.Windows.Forms.MessageBox.Show(text, caption);
		}

		public static void ShowWMAVersionErrorMSG()
		{
			CommonUIManaged.Engine.ResourceManager rm = CommonUIManaged.Engine.ResourceManager.theResourceManager;
			CommonUIManaged.UIObjects.MessageBox.Show(rm.GetString(0, "wmp.version.error"), rm.GetString(0, "application.name"),
				CommonUIManaged.UIObjects.MessageBox.DMXMessageBoxButtons.OK, 0);
		}

		private static string GetSkinString(ZipFile skin, string szKey)
		{
			string lang = DMXSystemUtils.GetLocaleFromLanguageID();
			ZipEntry entry = skin.GetEntry("Strings." + lang + ".xml");
			if (entry == null)
				entry = skin.GetEntry("Strings.ENU.xml");
			if (entry == null)
				return szKey;
			XmlDocument doc = new XmlDocument();
			using (Stream s = skin.GetInputStream(entry))
				doc.Load(s);
			XmlNode node = doc.SelectSingleNode("/*/*[@id='" + szKey + "']");
			return node != null ? node.InnerText : szKey;
		}
	}

	/// <summary>How a DVD picture is fitted to the window (SettingArgu.DVDSetting_Video_Stretch_Mode).</summary>
	public enum StretchMode
	{
		eDVDStretch_Off = 0,
		eDVDStretch_On = 1,
	}
}
