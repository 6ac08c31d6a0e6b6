using System;
using System.Drawing;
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
