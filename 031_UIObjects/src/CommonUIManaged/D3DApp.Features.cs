using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CommonUIManaged.Engine;

namespace CommonUIManaged
{
	/// <summary>
	/// The features the licence turns on (asked of SARWrapper, which answers from the activation), and the program's
	/// start/drive state the panes share.
	/// </summary>
	public partial class D3DApp
	{
		public bool IsMP3CDBurningEnabled { get { return SARWrapper.IsFeatureEnable("MP3CDBurning"); } }
		public bool IsSlideshowBurningEnabled { get { return SARWrapper.IsFeatureEnable("SlideshowBurning"); } }
		public bool IsBurnToDVDJukeboxEnabled { get { return SARWrapper.IsFeatureEnable("BurnToDVDJukebox"); } }
		public bool IsRippingCDEnabled { get { return SARWrapper.IsFeatureEnable("RippingCD"); } }
		public bool IsAllAudioBitRatesModeEnabled { get { return SARWrapper.IsFeatureEnable("AllAudioBitRatesMode"); } }
		public bool IsAllTransitionsModeEnabled { get { return SARWrapper.IsFeatureEnable("AllTransitionsMode"); } }
		public bool IsOpenFileEnable { get { return SARWrapper.IsFeatureEnable("OpenFile"); } }
		public bool IsRegistrationForced { get { return SARWrapper.IsFeatureEnable("ForceRegistration"); } }

		/// <summary>The program was started by AutoRun (a disc was inserted).</summary>
		public bool bAutoLaunch { get; set; }

		/// <summary>Lets a disc launch again once the start-up wizard that blocked it is done.</summary>
		public void ResetAutoLaunchDVD()
		{
			bBlockDVDAutoLaunch = false;
		}

		/// <summary>
		/// A DVD movie the shell's AutoPlay handed to the program (AutoRunHandler's message; the program window plays audio
		/// discs itself): unless the start-up wizard blocks it, the window is told to launch the disc (1033 with the disc's
		/// path, which the window frees).
		/// </summary>
		private void AutoLaunchDVD(AutoRunHandler.AutoRunHandler autoRun)
		{
			if ((autoRun.Type & (uint)AutoRunHandler.AutoRunHandler.AutoRunType.DVDMOVIE) != 0 && !bBlockDVDAutoLaunch)
				PostMessage(Handle, 1033, IntPtr.Zero, System.Runtime.InteropServices.Marshal.StringToHGlobalUni(autoRun.Path));
		}

		private const int WM_DEVICECHANGE = 0x0219, DBT_DEVICEARRIVAL = 0x8000, DBT_DEVICEREMOVECOMPLETE = 0x8004, DBT_DEVTYP_VOLUME = 2;

		/// <summary>
		/// WM_DEVICECHANGE: a disc came into or left the drives of a volume's unit mask (DEV_BROADCAST_VOLUME). Unless the drive
		/// is busy (SetIgnoreDeviceChangeMsg), the drive list is read again (DriverControl.DriverChanged keeps only the letters
		/// of Environment.GetLogicalDrives, which under Mono are mount points), the panes are told (a removal waits while the
		/// open dialog is up: MediaRemove), and the window through 1048 (wParam: arrived; the drive's name, which it frees).
		/// </summary>
		private void DeviceChanged(Message m)
		{
			int eventType = m.WParam.ToInt32();
			if ((eventType != DBT_DEVICEARRIVAL && eventType != DBT_DEVICEREMOVECOMPLETE) || m.LParam == IntPtr.Zero || Marshal.ReadInt32(m.LParam, 4) != DBT_DEVTYP_VOLUME)
				return;
			int units = Marshal.ReadInt32(m.LParam, 12);
			for (int unit = 0; unit < 26; unit++)
			{
				string drive = (char)('A' + unit) + ":\\";
				if ((units & (1 << unit)) == 0 || bIgnoreDeivced(drive))
					continue;
				DriverControl.InitDriverList();
				if (eventType == DBT_DEVICEARRIVAL)
					RaiseNewMediaArrived(drive);
				else if (OpenDialog)
				{
					MediaRemove = true;
					DriverLetter = drive;
				}
				else
					RaiseMediaRemoved(drive);
				PostMessage(Handle, 1048, (IntPtr)(eventType == DBT_DEVICEARRIVAL ? 1 : 0), Marshal.StringToHGlobalUni(drive));
			}
		}

		/// <summary>The drive whose removal waits until the open dialog closes (MediaRemove).</summary>
		public string DriverLetter { get; set; }

		/// <summary>Tells the panes that a drive's medium is gone.</summary>
		public void RemoveMedia(object sender, string drive)
		{
			if (MediaRemoved != null)
				MediaRemoved(sender, drive);
		}

		private string m_ignoredDevice = "";

		/// <summary>While a drive is busy (ripping), its medium changes are not the user's: they are ignored.</summary>
		public void SetIgnoreDeviceChangeMsg(string device, bool bIgnore)
		{
			m_ignoredDevice = bIgnore && device != null ? device : "";
		}

		public bool bIgnoreDeivced(string drive)
		{
			return m_ignoredDevice.Length > 0 && drive != null && drive.Length > 0
				&& char.ToUpperInvariant(drive[0]) == char.ToUpperInvariant(m_ignoredDevice[0]);
		}

		/// <summary>Puts the tooltip background behind the information text the view shows over the picture.</summary>
		public void SetTooltipBackground()
		{
			if (TooltipBg == null || VideoInfo == null)
				return;
			TooltipBg.OriginalRect = VideoInfo.OriginalRect;
			TooltipBg.Visible = VideoInfo.Visible;
		}
	}
}
