using System;
using System.Collections.Specialized;
using CommonUIManaged.Engine;
using SimpleBurnEngineManaged;

namespace CommonUIManaged.Utility
{
	// The lists the disc settings panes of My Videos, My Music and My Pictures fill their combo boxes from
	// (the disc settings themselves are in SetSetting.DiscSettings.cs).
	public partial class SettingArgu
	{
		// The recorders the burn engine finds, by the name the wizards select them by (Burner.GetRecordingDevices);
		// CanBurnDVD(index) answers for the same list.
		public static StringCollection GetRecorders(VideoAndSlideshowBurner burner)
		{
			// Drivers and DriversCapability are rebuilt together and stay parallel:
			// DriversCapability[i] is "DVD" or "CD" for Drivers[i].
			Drivers.Clear();
			DriversCapability.Clear();
			if (burner != null)
			{
				uint count = burner.DeviceCount;
				for (uint i = 0; i < count; ++i)
				{
					BurnDevice device = burner.GetDevice(i);
					// A device that burns neither kind is skipped, so a list index is not a burner
					// device index.
					if (device == null || !(device.CanBurnCD || device.CanBurnDVD))
						continue;
					Drivers.Add(device.Vendor);
					DriversCapability.Add(device.CanBurnDVD ? "DVD" : "CD");
				}
			}
			// The caller gets a copy, so changing it leaves Drivers as it is.
			StringCollection list = new StringCollection();
			foreach (string driver in Drivers)
				list.Add(driver);
			return list;
		}

		// The menu styles of all style sets under the installed style path, in set order.
		public static StringCollection GetMenuStyles(VideoAndSlideshowBurner burner)
		{
			// MenuList holds each set's styles one after another, in m_listStyles order.
			// GetStyleThumb relies on that order to find an index's set.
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
					// A failed load is only traced, so the list comes back empty.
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
				// Example: with sets of 3 and 4 styles, index 5 falls in the second set, after
				// nFirst reaches 3. This assumes GetStyleList returns the same count it did when
				// MenuList was filled.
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
