/*
 * Disc playback control built on BasicPlayer. It supplies the list of playback rates for the
 * loaded disc. For other disc types on a CD drive, it holds a drive lock through two native
 * functions in vxblock.dll. InitPlayer takes the lock before the base player starts and Destroy
 * releases it before base teardown; m_nLockedDriver carries the drive letter between them, with
 * '\0' meaning no lock is held. After init, the DVD audio button is enabled only when more than
 * one audio track is reported.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using BelleNex;
using VelmeNix;
using VelmeNix.App;
using VelmeNix.Panes;
using VelmeNix.Plugin;

namespace VelmeNix.Controls
{
	public class VideoDiscPlayer : BasicPlayer
	{
		private const string CPDVD_PRODUCT_NAME = "DMX";
		/// <summary>
		/// CharSet.Auto with LPTStr marshals the product name and drive letter as ANSI or Unicode
		/// to match the platform; this class passes 1 to lock and 0 to unlock.
		/// </summary>
		[DllImport("vxblock.dll", CharSet = CharSet.Auto)]
			private static extern bool LockUnlockCd(int bLock, char driverLetter,  [MarshalAs(UnmanagedType.LPTStr)]string productName);

		/// <summary>
		/// Called with an 80-character StringBuilder that receives an application name; InitVxBlock
		/// reads that name only when the call returns false.
		/// </summary>
		[DllImport("vxblock.dll", CharSet = CharSet.Auto)]
			private static extern bool QueryCd(char driverLetter, [MarshalAs(UnmanagedType.LPTStr)]StringBuilder applicationName);


        private char m_nLockedDriver = '\0';
		public VideoDiscPlayer(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{

		}

		override protected void SetFullSpeedRate()
		{
			RateInfo.Clear();
			// MPEGROM is tested first, so such a disc never reaches the DVD branch; a disc
			// matching neither leaves RateInfo empty after Clear.
			if(DiskType(Path) == DISC_TYPE.MPEGROM)
			{
				string info = ResourceManager.theResourceManager.GetString(Assembly, "video.playback.info.fastr");
				// Each info string is a format with a placeholder; reverse rates pass the
				// magnitude, so -20 shows as 20 in the fast-reverse text.
				RateInfo.AddRateInfo(-20, String.Format(info, 20));
				RateInfo.AddRateInfo(-10, String.Format(info,10));
				RateInfo.AddRateInfo(-4, String.Format(info,4));
				RateInfo.AddRateInfo(-2, String.Format(info,2));
				RateInfo.AddRateInfo(-1.5, String.Format(info,1.5));
				info = ResourceManager.theResourceManager.GetString(Assembly, "video.playback.info.reverse");
				// MPEGROM gets a plain reverse entry at -1, giving 12 entries in all; the DVD list
				// below has three slow-forward rates instead, giving 14.
				RateInfo.AddRateInfo(-1, info);
				info = ResourceManager.theResourceManager.GetString(Assembly, "video.playback.play.speed");
				RateInfo.AddRateInfo(1, String.Format(info, 1));
				info = ResourceManager.theResourceManager.GetString(Assembly, "video.playback.info.fastf");
				RateInfo.AddRateInfo(1.5, String.Format(info,1.5));
				RateInfo.AddRateInfo(2, String.Format(info,2));
				RateInfo.AddRateInfo(4, String.Format(info,4));
				RateInfo.AddRateInfo(10, String.Format(info,10));
				RateInfo.AddRateInfo(20, String.Format(info,20));

				RateInfo.SetRange(5,6);
			}
			else if( IsValidDVDDisc(Path) )
			{
				string info = ResourceManager.theResourceManager.GetString(Assembly, "video.playback.info.fastr");
				RateInfo.AddRateInfo(-20, String.Format(info, 20));
				RateInfo.AddRateInfo(-10, String.Format(info,10));
				RateInfo.AddRateInfo(-4, String.Format(info,4));
				RateInfo.AddRateInfo(-2, String.Format(info,2));
				RateInfo.AddRateInfo(-1.5, String.Format(info,1.5));
				info = ResourceManager.theResourceManager.GetString(Assembly, "video.playback.info.slowf");
				// Slow rates pass their fractions as strings, so the text shows 1/4 rather than
				// 0.25.
				RateInfo.AddRateInfo(0.25, String.Format(info, "1/4"));
				RateInfo.AddRateInfo(0.5, String.Format(info, "1/2"));
				RateInfo.AddRateInfo(0.75, String.Format(info, "3/4"));
				info = ResourceManager.theResourceManager.GetString(Assembly, "video.playback.play.speed");
				RateInfo.AddRateInfo(1, String.Format(info, 1));
				info = ResourceManager.theResourceManager.GetString(Assembly, "video.playback.info.fastf");
				RateInfo.AddRateInfo(1.5, String.Format(info,1.5));
				RateInfo.AddRateInfo(2, String.Format(info,2));
				RateInfo.AddRateInfo(4, String.Format(info,4));
				RateInfo.AddRateInfo(10, String.Format(info,10));
				RateInfo.AddRateInfo(20, String.Format(info,20));

				RateInfo.SetRange(4,8);
			}
		}

		public override void PreInit()
		{
			// Caches the disc type; only MPEGROM changes m_videoStallWaitPeriod, and other types
			// keep the inherited value.
			m_nCurrentDiscType = axTexturePlayer.DiskType(Path);
			if(m_nCurrentDiscType == DISC_TYPE.MPEGROM)
			{
				m_videoStallWaitPeriod = 2000;
			}
		}

		private void InitVxBlock()
		{
			// DVD video, video CD and MPEGROM discs are never locked, and neither is a path whose
			// first character is not reported as a CD drive.
			if((CurrentDiscType == DISC_TYPE.DVDVIDEO) || (CurrentDiscType == DISC_TYPE.VIDEOCD) || (CurrentDiscType == DISC_TYPE.MPEGROM))
			{
				return;
			}
			// Path[0] is taken as the drive letter; a path starting with D is checked as D:\.
			char driver = Path[0];
			if(!D3DApp.theApp.DriverControl.bIsCDDriver(driver + ":\\"))
			{
				return;
			}
			System.Text.StringBuilder app_name = new System.Text.StringBuilder(80);
			bool bUseVXBlock = true;
			// Any exception from the native calls, including the DLL failing to load, is
			// swallowed; m_nLockedDriver keeps whatever it held and InitPlayer goes on to
			// base.InitPlayer.
			try
			{
                // When QueryCd returns false, the reported owner decides what happens. An owner
                // other than the two accepted names gets a device-in-use message, stops the
                // current pane and leaves no lock. This product's own name skips the lock call but
                // still records the drive.
                if(QueryCd( driver, app_name )== false) 
                {			
					String vxbApp = app_name.ToString();
					if( string.Compare( vxbApp, "Drive Letter Access", true ) != 0 && String.Compare(vxbApp, CPDVD_PRODUCT_NAME, true ) != 0 )
					{
						string msg = string.Format(ResourceManager.theResourceManager.GetString(Assembly, "text.device.is.in.use"), vxbApp);
						CommonUIManaged.UIObjects.MessageBox.Show(msg, null, CommonUIManaged.UIObjects.MessageBox.DMXMessageBoxButtons.OK, 0);
						D3DApp.theApp.View.CurrentPane.OnStop(null, null);
						return;
					}else if(String.Compare(vxbApp, CPDVD_PRODUCT_NAME, true ) == 0 )
					{
						bUseVXBlock = false;
					}
                }
				// When QueryCd returns true, bUseVXBlock stays set, so the lock is attempted.
				if(bUseVXBlock)
				{
					if(LockUnlockCd(1, driver, CPDVD_PRODUCT_NAME))
					{
						m_nLockedDriver = driver;
					}
					else
					{
						// VX block not working any more.(Note: Vistal is one of the occasion, since XP can also use vxu.dll to lock DVD.
						// User may use DVD. Besure player stoped.
						m_nLockedDriver = '\0';
					}
				}
				else
				{
					// We can still rely on VXBlock. since vxblock failed to lock the driver, because it was
					// already locked by our application. There is no need to ask m_nLockedDriver to be reset.
					// Reset may rise the possibility to break the playback. for instance, to lose the context
					// when clicked on "jump"
					// QueryCD may be failed because the driver may be just locked by our program.
					m_nLockedDriver = driver;
				}
            }
			catch(System.Exception)
			{
				
			}
		}

		private void ClearVxBlock()
		{
			try{
				// Unlocks only a recorded drive; if the unlock call fails the letter is kept, so a
				// later call tries again.
				if(m_nLockedDriver != '\0')
				{
					if(LockUnlockCd(0, m_nLockedDriver, CPDVD_PRODUCT_NAME))
					{
						m_nLockedDriver = '\0';
					}
				}
			}
			catch(System.Exception)
			{
				
			}
		}

		protected override void InitPlayer()
		{
			// The lock is taken before base.InitPlayer, and the audio count is read after it, once
			// the base player has started.
			InitVxBlock();
			base.InitPlayer();

			//We asked SydeLia to check whether the current DVD content has multiple audios.
			//If there are more than one audios, Enable this button.
			int audioSize = TotalNumAudio();
			SetDVDButtonStatus("transport.dvdaudio", (audioSize > 1));
		}

		protected void SetDVDButtonStatus(string strButtonID, bool bEnable)
		{
			// Does nothing when the view is not a DMXView.
			DMXView view = DMXApp.theDMXApp.View as DMXView;
			if (view != null)
			{
				view.ControlPane.SetPlayerButtonStatus(strButtonID, bEnable, true );
			}
		}

		protected override void Destroy()
		{
			// Releases the drive before the base player is torn down.
			ClearVxBlock();
			base.Destroy();
		}
	}
}
