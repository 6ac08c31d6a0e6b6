/*
 * Reads application settings from the Windows registry as static properties, and each property
 * opens its key afresh on every access. User preferences come from the General\GeneralApp subkey
 * under RegistryParentPath in HKEY_CURRENT_USER and map string flags to booleans. Hidden tuning
 * values come from the Preference subkey under RegistryLocalMachinePath in HKEY_LOCAL_MACHINE and
 * are parsed as integers. Every getter swallows exceptions and returns a fixed default, and
 * TimeDump is the only property that can also write its value.
 */
using System;
using Microsoft.Win32;
using CommonUIManaged.Utility;

namespace CommonUIManaged.Engine
{
	public class GetSettingValue
	{
		#region Show Debugging Data

		public static bool StartUpFullScreen
		{
			get
			{
				bool isFullScreen;

				try
				{
					string szSubParentPath = @SettingArgu.RegistryParentPath + "\\General\\GeneralApp";
					// The key is opened with write access although it is only read here. An
					// exception while opening, such as denied write access, sends control to the
					// catch, which reports full screen.
					RegistryKey rkSubParentPath = Registry.CurrentUser.OpenSubKey(szSubParentPath, true);

					if (rkSubParentPath != null)
					{
						string str = rkSubParentPath.GetValue("winstate") as string;
						// Only the string 0 means full screen; 1, any other text, or a non-string
						// value that the as cast turns into null all fall to false.
						switch (str)
						{
							case "0":
							{
								isFullScreen = true;
								break;
							}
							case "1":
							{
								isFullScreen = false;
								break;
							}
							default:
							{
								isFullScreen = false;
								break;
							}
						}
					}
					else
					{
						isFullScreen = false;
					}
				}
				catch
				{
					// A missing key gives false, but an exception gives true.
					isFullScreen = true;
				}

				return(isFullScreen);
			}
		}

		public static int ForceCompatibilityMode
		{
			get
			{
				try
				{
					string szSubParentPath = @SettingArgu.RegistryLocalMachinePath + "\\Preference";
					RegistryKey rkSubParentPath = Registry.LocalMachine.OpenSubKey(szSubParentPath, false);

					if (rkSubParentPath != null)
					{
						// A missing value yields the empty string and returns 0. A non-string
						// value such as a DWORD becomes null through as, so Length throws and the
						// catch also returns 0; text such as abc fails Int32.Parse the same way.
						string compatibilityFlag = rkSubParentPath.GetValue("ForceCompatibility","") as string;
						if (compatibilityFlag.Length > 0)
						{
							return Int32.Parse(compatibilityFlag);
						}
					}
					return(0);
				}
				catch
				{
					return(0);
				}
			}
		}

		/// <summary>
		/// Parses registry for hidden setting called UseFullScreenExclusiveMode
		/// </summary>
		public static int UseFullScreenExclusiveMode
		{
			get
			{
				try
				{
					// Major version 6 or higher returns 0 before any registry access, so the
					// stored value only matters on older systems.
					int osMajorVersion = System.Environment.OSVersion.Version.Major;

					// if the version is windows Vista(6) or higher do not set full screen mode
					if (osMajorVersion >= 6)
					{
						return(0);
					}

					string szSubParentPath = @SettingArgu.RegistryLocalMachinePath + "\\Preference";
					RegistryKey rkSubParentPath = Registry.LocalMachine.OpenSubKey(szSubParentPath, false);

					if (rkSubParentPath != null)
					{
						string n = rkSubParentPath.GetValue("UseFullScreenExclusiveMode","") as string;
						if (n.Length > 0)
						{
							return Int32.Parse(n);
						}
					}
					return(0);
				}
				catch
				{
					return(0);
				}
			}
		}

		/// <summary>
		/// Parses registry for hidden setting called ShowDroppedFrames
		/// </summary>
		public static int ShowDroppedFrames
		{
			get
			{
				try
				{
					string szSubParentPath = @SettingArgu.RegistryLocalMachinePath + "\\Preference";
					RegistryKey rkSubParentPath = Registry.LocalMachine.OpenSubKey(szSubParentPath, false);

					if (rkSubParentPath != null)
					{
						string n = rkSubParentPath.GetValue("ShowDroppedFrames","") as string;
						if (n.Length > 0)
						{
							return Int32.Parse(n);
						}
					}
					return(0);
				}
				catch
				{
					return(0);
				}
			}
		}

		/// <summary>
		/// Parses registry for hidden setting called BDAV_FSE_OK
		/// </summary>
		/// <returns>container of the ok flag</returns>
		public static int BDAV_FSE_OK
		{
			get
			{
				try
				{
					string szSubParentPath = @SettingArgu.RegistryLocalMachinePath + "\\Preference";
					RegistryKey rkSubParentPath = Registry.LocalMachine.OpenSubKey(szSubParentPath, false);

					if (rkSubParentPath != null)
					{
						string strOk = rkSubParentPath.GetValue("BDAV_FSE_OK","") as string;
						if (strOk.Length > 0)
						{
							return Int32.Parse(strOk);
						}
					}
					// Unlike the other Preference values, this one defaults to 1 when it is
					// absent, empty or unreadable.
					return(1);
				}
				catch
				{
					return(1);
				}
			}
		}

		/// <summary>
		/// Parses registry for hidden setting called VideoStallWaitPeriod
		/// </summary>
		/// <returns>Amount of msecs to wait if video stalled</returns>
		public static int VideoStallWaitPeriod
		{
			get
			{
				try
				{
					string szSubParentPath = @SettingArgu.RegistryLocalMachinePath + "\\Preference";
					RegistryKey rkSubParentPath = Registry.LocalMachine.OpenSubKey(szSubParentPath, false);

					if (rkSubParentPath != null)
					{
						string strOk = rkSubParentPath.GetValue("VideoStallWaitPeriod","") as string;
						if (strOk.Length > 0)
						{
							return Int32.Parse(strOk);
						}
					}
					// The default is 100 for a missing, empty, non-string or unparsable value.
					return(100);
				}
				catch
				{
					return(100);
				}
			}
		}


		/// <summary>
		/// Parses registry for hidden setting called DebugVideo
		/// </summary>
		public static int DebugVideoMode
		{
			get
			{
				try
				{
					string szSubParentPath = @SettingArgu.RegistryLocalMachinePath + "\\Preference";
					RegistryKey rkSubParentPath = Registry.LocalMachine.OpenSubKey(szSubParentPath, false);

					if (rkSubParentPath != null)
					{
						string strOk = rkSubParentPath.GetValue("DebugVideo","") as string;
						if (strOk.Length > 0)
						{
							return Int32.Parse(strOk);
						}
					}
					return(0);
				}
				catch
				{
					return(0);
				}
			}
		}

		public static int WaitVerticalBlank
		{
			get
			{
				try
				{
					string szSubParentPath = @SettingArgu.RegistryLocalMachinePath + "\\Preference";
					RegistryKey rkSubParentPath = Registry.LocalMachine.OpenSubKey(szSubParentPath, false);

					if (rkSubParentPath != null)
					{
						string optionStr = rkSubParentPath.GetValue("WaitVerticalBlank","") as string;
						// The parsed value is returned as is, with no range check; a stored -5
						// comes back as -5.
						if (optionStr.Length > 0)
						{
							return Int32.Parse(optionStr);
						}
					}
					return(0);
				}
				catch
				{
					return(0);
				}
			}
		}


		public static int WaitVerticalBlankSleepTime
		{
			get
			{
				try
				{
					string szSubParentPath = @SettingArgu.RegistryLocalMachinePath + "\\Preference";
					RegistryKey rkSubParentPath = Registry.LocalMachine.OpenSubKey(szSubParentPath, false);

					if (rkSubParentPath != null)
					{
						string optionStr = rkSubParentPath.GetValue("WaitVerticalBlankSleepTime","") as string;
						if (optionStr.Length > 0)
						{
							return Int32.Parse(optionStr);
						}
					}
					return(0);
				}
				catch
				{
					return(0);
				}
			}
		}

		
		public static int WaitVerticalBlankJumpTime
		{
			get
			{
				try
				{
					string szSubParentPath = @SettingArgu.RegistryLocalMachinePath + "\\Preference";
					RegistryKey rkSubParentPath = Registry.LocalMachine.OpenSubKey(szSubParentPath, false);

					if (rkSubParentPath != null)
					{
						string optionStr = rkSubParentPath.GetValue("WaitVerticalBlankJumpTime","") as string;
						if (optionStr.Length > 0)
						{
							return Int32.Parse(optionStr);
						}
					}
					return(0);
				}
				catch
				{
					return(0);
				}
			}
		}

		#endregion

		public static bool ShutDownQuitDMXOnly
		{
			get
			{
				bool shutdown;

				try
				{
					string szSubParentPath = @SettingArgu.RegistryParentPath + "\\General\\GeneralApp";
					RegistryKey rkSubParentPath = Registry.CurrentUser.OpenSubKey(szSubParentPath, true);

					if (rkSubParentPath != null)
					{
						string str = rkSubParentPath.GetValue("shutdown") as string;
						// The default is the reverse of StartUpFullScreen: only the string 1 gives
						// false, while 0, other text, a non-string value, a missing key or an
						// exception all give true.
						switch (str)
						{
							case "0":
							{
								shutdown = true;
								break;
							}
							case "1":
							{
								shutdown = false;
								break;
							}
							default:
							{
								shutdown = true;
								break;
							}
						}
					}
					else
					{
						shutdown = true;
					}
				}
				catch
				{
					shutdown = true;
				}

				return(shutdown);
			}
		}



		public static bool DisplayNeedAnimation
		{
			get
			{
				bool display;

				try
				{
					string szSubParentPath = @SettingArgu.RegistryParentPath + "\\General\\GeneralApp";
					RegistryKey rkSubParentPath = Registry.CurrentUser.OpenSubKey(szSubParentPath, true);

					if (rkSubParentPath != null)
					{
						string str = rkSubParentPath.GetValue("display") as string;
						// Same mapping as ShutDownQuitDMXOnly: only the string 1 gives false, and
						// everything else, including errors, gives true.
						switch (str)
						{
							case "0":
							{
								display = true;
								break;
							}
							case "1":
							{
								display = false;
								break;
							}
							default:
							{
								display = true;
								break;
							}
						}
					}
					else
					{
						display = true;
					}	
				}
				catch
				{
					display = true;
				}

				return(display);
			}
		}

		/// <summary>
		/// Both accessors use the timedump value in the user key and ignore every failure.
		/// </summary>
		public static string TimeDump
		{
			get
			{
				try
				{
					string szSubParentPath = @SettingArgu.RegistryParentPath + "\\General\\GeneralApp";
					RegistryKey rkSubParentPath = Registry.CurrentUser.OpenSubKey(szSubParentPath, true);

					if (rkSubParentPath != null)
					{
						string str = rkSubParentPath.GetValue("timedump","") as string;
						// A non-string value becomes null and falls through to the empty-string
						// return below.
						if (str != null) return(str);
					}
				}
				catch
				{}

				return("");
			}
			set
			{
				try
				{
					string szSubParentPath = @SettingArgu.RegistryParentPath + "\\General\\GeneralApp";
					RegistryKey rkSubParentPath = Registry.CurrentUser.OpenSubKey(szSubParentPath, true);

					// A missing key is not created, so the write does nothing. A string value is
					// stored as a registry string the getter can read back, and a null value
					// throws and is swallowed.
					if (rkSubParentPath != null)
					{
						rkSubParentPath.SetValue("timedump", value);
					}
				}
				catch
				{}
			}
		}
	}//public class GetSettingValue
}//namespace CommonUIManaged.Engine
