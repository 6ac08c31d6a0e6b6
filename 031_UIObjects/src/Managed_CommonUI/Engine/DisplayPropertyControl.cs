/*
 * Reads the default display adapter once, in a static constructor: its description, current
 * refresh rate and the refresh rates offered at the current resolution and format. It matches the
 * adapter description against regular-expression patterns, from the resource string
 * "VideoCard.List" or from a caller's list, to decide whether the card is listed as incompatible.
 * DoDeviceReset forces Windows to reapply the current width and height through
 * ChangeDisplaySettings with the reset flag. It retries until the call returns 0, and calls
 * SetTransPanVisible(false) on the view before the reset and SetTransPanVisible(true) after it.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectDraw;

namespace CommonUIManaged.Engine
{
	public sealed class DisplayProperty
	{
		public enum DMDO
		{
			DEFAULT = 0,
			D90 = 1,
			D180 = 2,
			D270 = 3,
		}
		public enum ChangeMode
		{
			/// <summary>
			/// 0x40000000 is the Win32 CDS_RESET flag, which makes Windows apply the settings even
			/// if they equal the current mode. ChangeDisplaySettings returns 0 on success.
			/// </summary>
			ResetAlways = 0x40000000,
			ChangeSuccess = 0
		}
		/// <summary>
		/// Field order and sizes must match the Win32 DEVMODE display layout. CharSet.Auto picks
		/// the Unicode version on NT, so each 32-character name takes 64 bytes. dmSize is filled
		/// from Marshal.SizeOf before the call.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
		private struct DEVMODE
		{
			private const int CCHDEVICENAME = 32;
			private const int CCHFORMNAME = 32;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=CCHDEVICENAME)]
			public string dmDeviceName;
			public short dmSpecVersion;
			public short dmDriverVersion;
			public short dmSize;
			public short dmDriverExtra;
			public int dmFields;
			public int dmPositionX;
			public int dmPositionY;
			public DMDO dmDisplayOrientation;
			public int dmDisplayFixedOutput;
			public short dmColor;
			public short dmDuplex;
			public short dmYResolution;
			public short dmTTOption;
			public short dmCollate;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=CCHFORMNAME)]
			public string dmFormName;
			public short dmLogPixels;
			public int dmBitsPerPel;
			public int dmPelsWidth;
			public int dmPelsHeight;
			public int dmDisplayFlags;
			public int dmDisplayFrequency;
			public int dmICMMethod;
			public int dmICMIntent;
			public int dmMediaType;
			public int dmDitherType;
			public int dmReserved1;
			public int dmReserved2;
			public int dmPanningWidth;
			public int dmPanningHeight;
			/// <summary>
			/// These flags tell Windows which fields to read. The reset code puts only DM_PELSWIDTH
			/// and DM_PELSHEIGHT into dmFields.
			/// </summary>
			public const int DM_DISPLAYFREQUENCY = 0x400000;
			public const int DM_PELSWIDTH        = 0x80000; 
			public const int DM_PELSHEIGHT       = 0x100000;
		}

		[DllImport("user32.dll", CharSet=CharSet.Auto)]  
		static extern int ChangeDisplaySettings([In] ref DEVMODE lpDevMode, int dwFlags);

		/// <summary>
		/// These are filled once by the static constructor and only read afterwards.
		/// </summary>
		static private ArrayList mRefreshRateList;
		static private string mDisplayDesc;
		static private int mCurRefreshRate;
		private DisplayProperty()
		{
		}
		
		static DisplayProperty()
		{
			/*manager 인식이 잘 되었을 경우에만 초기화*/
			mRefreshRateList = new ArrayList();
			// If the managed DirectX types fail to load, the TypeLoadException is caught. The list
			// stays empty, mDisplayDesc stays null and mCurRefreshRate stays 0.
			try
			{
				AdapterInformation adapterInform = Manager.Adapters.Default;
				mDisplayDesc = adapterInform.Information.Description;

				//get current mode
				DisplayMode display_mode = adapterInform.CurrentDisplayMode;
				Format current_format = display_mode.Format;
				mCurRefreshRate = display_mode.RefreshRate;

				//create refresh rate list related with UI display resolution
				foreach (DisplayMode mode in adapterInform.SupportedDisplayModes[current_format])
				{
					// Keeps rates only for modes with the current width, height and format. At
					// 1024x768 this might collect 60 and 75. Equal rates are added again without a
					// check.
					if (mode.Width == display_mode.Width
						&& mode.Height == display_mode.Height
						&& mode.Format == display_mode.Format){	
						mRefreshRateList.Add(mode.RefreshRate);
					}
				}
			}
			catch(System.TypeLoadException){}

		}
		

		static private bool CheckVideoCardIncompatible(string desc)
		{
			// The description entry is used as a regex pattern, not a literal, so an entry such as
			// "Radeon 9.*" matches any description containing that text.
			System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(desc);
			return r.IsMatch(mDisplayDesc);
		}

		public static bool CheckVideoCardIncompatible()
		{
			// With no resource manager the card is treated as incompatible.
			if(ResourceManager.theResourceManager == null)
				return true;

			string descList = ResourceManager.theResourceManager.GetString(0, "VideoCard.List");
			
			// A missing or empty list means no card is listed, so the result is false.
			if(descList == null || descList.Equals(""))
				return false;

			StringCollection sc = FilePathUtil.SplitStringsWithSymbol(descList);

			// Each split entry is tried as a pattern in turn; the first match returns true.
			foreach(string item in sc)
			{
				if(CheckVideoCardIncompatible(item))
				{
					return true;
				}
			}
			
			return false;
		}

		public static bool CheckVideoCardAndOSIncompatible()
		{
			// Only the Japanese Windows culture goes on to check the card list; every other
			// culture returns false at once.
			bool bJpn = System.Globalization.CultureInfo.CurrentCulture.ThreeLetterWindowsLanguageName.Equals("JPN");
			if(!bJpn)
				return false;

			return CheckVideoCardIncompatible();			
		}
		
		public static void DoDeviceReset()
		{
			/*화면 흔들리는 현상으로 인해서 
			 *리셋후에 설정을 마칠 때까지 투명 윈도우를 만들어 
			 *다른 이벤트는 막자*/
			 if(D3DApp.theApp.View != null)
				D3DApp.theApp.View.SetTransPanVisible(false);
			//Note ::: 이 루틴이 호출된 이전에 두 툴의 비동기화된 처리가 끝났다고 가정함
			int a = -1;
			// tries++ < 50 allows at most 50 ChangeDisplaySettings calls, with a 100 ms sleep
			// after each failure, so about 5 seconds in the worst case. Each attempt reads the
			// current width and height again.
			int tries = 0;
			while(a != 0 && tries++ < 50)
			{			
				DisplayProperty.DEVMODE dAuto;
				dAuto =  new DisplayProperty.DEVMODE();
				AdapterInformation adapterInform = Manager.Adapters.Default;
				dAuto.dmPelsHeight = adapterInform.CurrentDisplayMode.Height;
				dAuto.dmPelsWidth = adapterInform.CurrentDisplayMode.Width;
                dAuto.dmFields = DisplayProperty.DEVMODE.DM_PELSWIDTH 
						 | DisplayProperty.DEVMODE.DM_PELSHEIGHT;
                // Windows reads dmSize to know how much of the structure is present, so it must be
                // the marshalled size.
                dAuto.dmSize = (Int16)Marshal.SizeOf(typeof(DisplayProperty.DEVMODE));
				dAuto.dmDisplayFrequency = mCurRefreshRate;
		
				a =ChangeDisplaySettings(ref dAuto, (int)ChangeMode.ResetAlways );		
				if(a != 0)
				{
					System.Threading.Thread.Sleep(100);
				}
			}

			if(D3DApp.theApp.View != null)
				D3DApp.theApp.View.SetTransPanVisible(true);
			
		}

		/// <summary>
		/// Runs the same reset once for every entry that matches the adapter description, so two
		/// matching entries reset twice.
		/// </summary>
		public static void DoDeviceReset(StringCollection desclist)
		{			
			foreach(string item in desclist)
			{
				if(CheckVideoCardIncompatible(item))
				{
					/*화면 흔들리는 현상으로 인해서 
					*리셋후에 설정을 마칠 때까지 투명 윈도우를 만들어 
					*다른 이벤트는 막자*/
					if(D3DApp.theApp.View != null)
						D3DApp.theApp.View.SetTransPanVisible(false);
					//Note ::: 이 루틴이 호출된 이전에 두 툴의 비동기화된 처리가 끝났다고 가정함
					int a = -1;
					int tries = 0;
					while(a != 0 && tries++ < 50)
					{			
						DisplayProperty.DEVMODE dAuto;
						dAuto =  new DisplayProperty.DEVMODE();
						AdapterInformation adapterInform = Manager.Adapters.Default;
						dAuto.dmPelsHeight = adapterInform.CurrentDisplayMode.Height;
						dAuto.dmPelsWidth = adapterInform.CurrentDisplayMode.Width;
						dAuto.dmFields = DisplayProperty.DEVMODE.DM_PELSWIDTH 
							| DisplayProperty.DEVMODE.DM_PELSHEIGHT;
						dAuto.dmSize = (Int16)Marshal.SizeOf(typeof(DisplayProperty.DEVMODE));
						dAuto.dmDisplayFrequency = mCurRefreshRate;
		
						a =ChangeDisplaySettings(ref dAuto, (int)ChangeMode.ResetAlways );		
						if(a != 0)
						{
							System.Threading.Thread.Sleep(100);
						}
					}

					if(D3DApp.theApp.View != null)
						D3DApp.theApp.View.SetTransPanVisible(true);
				}
			}		
		}
	}

}
