using System;
using System.Collections.Specialized;
using CommonUIManaged.Engine;
using Microsoft.Win32;
using SimpleBurnEngineManaged;

namespace CommonUIManaged.Utility
{
	// The disc settings (recorder, disc type, menu style) of the burn wizards and the lists the
	// disc settings panes of My Videos, My Music and My Pictures fill their combo boxes from.
	public partial class SettingArgu
	{
		private static string GetDiscSetting(string disc, string name, string defaultValue)
		{
			string regPath = SettingArgu.RegistryParentPath + "\\General\\" + disc;
			RegistryKey reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true);
			if (reg == null)
			{
				reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regPath);
			}
			string szReturn = reg.GetValue(name) as string;
			if (szReturn == null)
			{
				szReturn = defaultValue;
				reg.SetValue(name, szReturn);
			}
			reg.Close();
			return szReturn;
		}

		private static void SetDiscSetting(string disc, string name, string value)
		{
			string regPath = SettingArgu.RegistryParentPath + "\\General\\" + disc;
			RegistryKey reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true);
			if (reg == null)
			{
				reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regPath);
			}
			reg.SetValue(name, value);
			reg.Close();
		}

		private static string FirstDriver
		{
			get { return Drivers.Count > 0 ? Drivers[0] : ""; }
		}

		public static string GeneralSetting_VideoDisc_DiscDriver
		{
			get { return GetDiscSetting("VideoDisc", "discdriver", FirstDriver); }
			set { SetDiscSetting("VideoDisc", "discdriver", value); }
		}

		public static string GeneralSetting_MusicDisc_DiscDriver
		{
			get { return GetDiscSetting("MusicDisc", "discdriver", FirstDriver); }
			set { SetDiscSetting("MusicDisc", "discdriver", value); }
		}

		// 2 audio CD, 3 MP3 CD, 4 MP3 and WMA CD, 5 WMA CD (MUSICDISKTYPEOFFSET and on)
		public static int GeneralSetting_MusicDisc_DiscType
		{
			get
			{
				int iReturn = Convert.ToInt32(GetDiscSetting("MusicDisc", "disctype", MUSICDISKTYPEOFFSET.ToString()));
				if (iReturn < MUSICDISKTYPEOFFSET || iReturn >= PICTUREDISKTYPEOFFSET)
				{
					iReturn = MUSICDISKTYPEOFFSET;
					SetDiscSetting("MusicDisc", "disctype", iReturn.ToString());
				}
				return iReturn;
			}
			set { SetDiscSetting("MusicDisc", "disctype", value.ToString()); }
		}

		public static string GeneralSetting_VideoDisc_MenuStyle
		{
			get { return GetDiscSetting("VideoDisc", "menustyle", ""); }
			set { SetDiscSetting("VideoDisc", "menustyle", value); }
		}

		public static string GeneralSetting_PictureDisc_MenuStyle
		{
			get { return GetDiscSetting("PictureDisc", "menustyle", ""); }
			set { SetDiscSetting("PictureDisc", "menustyle", value); }
		}

		// The recorders the burn engine finds, by the name the wizards select them by (Burner.GetRecordingDevices);
		// CanBurnDVD(index) answers for the same list.
		public static StringCollection GetRecorders(VideoAndSlideshowBurner burner)
		{
			Drivers.Clear();
			DriversCapability.Clear();
			if (burner != null)
			{
				uint count = burner.DeviceCount;
				for (uint i = 0; i < count; ++i)
				{
					BurnDevice device = burner.GetDevice(i);
					if (device == null || !(device.CanBurnCD || device.CanBurnDVD))
						continue;
					Drivers.Add(device.Vendor);
					DriversCapability.Add(device.CanBurnDVD ? "DVD" : "CD");
				}
			}
			StringCollection list = new StringCollection();
			foreach (string driver in Drivers)
				list.Add(driver);
			return list;
		}

		// The menu styles of all style sets under the installed style path, in set order.
		public static StringCollection GetMenuStyles(VideoAndSlideshowBurner burner)
		{
			MenuList.Clear();
			m_listStyles.Clear();
			Styleset[] stylesets = null;
			if (burner != null && InstalledStylePath.Length > 0)
			{
				try
				{
					burner.LoadStylesets(InstalledStylePath);
					stylesets = burner.GetStylesetList();
				}
				catch (Exception e)
				{
					System.Diagnostics.Trace.WriteLine(e.Message);
				}
			}
			if (stylesets != null)
			{
				foreach (Styleset styleset in stylesets)
				{
					string[] styles = styleset.GetStyleList();
					m_listStyles.Add(styleset);
					MenuList.AddRange(styles);
				}
			}
			StringCollection list = new StringCollection();
			foreach (string style in MenuList)
				list.Add(style);
			return list;
		}

		// The preview of the index-th style of GetMenuStyles, drawn by the burn engine.
		public static DirectUITexture GetStyleThumb(VideoAndSlideshowBurner burner, int index, ushort uWidth, ushort uHeight)
		{
			if (burner == null || index < 0 || index >= MenuList.Count)
				return null;
			int nFirst = 0;
			foreach (Styleset styleset in m_listStyles)
			{
				int nCount = styleset.GetStyleList().Length;
				if (index < nFirst + nCount)
				{
					IntPtr hBitmap = burner.GetStyleThumb(styleset.Name, MenuList[index], (uint)uWidth, (uint)uHeight);
					if (hBitmap == IntPtr.Zero)
						return null;
					System.Drawing.Bitmap bmp = System.Drawing.Image.FromHbitmap(hBitmap);
					return new DirectUITexture(MenuList[index], bmp);
				}
				nFirst += nCount;
			}
			return null;
		}
	}
}
