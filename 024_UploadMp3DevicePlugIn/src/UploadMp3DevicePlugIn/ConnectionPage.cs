/*
 * First wizard step: it shows whether the portable player is present and lets the user retry or
 * browse the player's tracks. ReceiveSession takes the session's device handler and calls
 * UpdateState, which repaints the button, picture and capacity bar and enables Next only when the
 * device reports ready. The single button changes role with that state: while no device is found
 * it retries through OnConnect, and once one is found it jumps to the track view.
 */
using System;
using System.Xml;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.PlugIn;

namespace UploadMp3Device
{
	/// <summary>
	/// Summary description for ConnectionPage.
	/// </summary>
	public class ConnectionPage : WizardPage
	{
		public ConnectionPage(UIObject parent, XmlNode node, int iAssembly): base(parent,node, iAssembly)
		{
		}

		public override void Loaded()
		{
			base.Loaded();
			m_strInstruction = ResourceManager.theResourceManager.GetString(Assembly, "connection.instruction");
			m_strSubTitle = ResourceManager.theResourceManager.GetString(Assembly, "connection.title");
			mConnect = this["connect"] as Button;
			mDisplay = this["display"] as Bitmap;
			mBitBudget = this["bit.budget"] as BitBudget;
		}

		public override void ReceiveSession(WizardSession session)
		{
			mHandler = (session as UploadSession).GetTaltaRoMediaHandler();
			UpdateState();
		}

		protected override void Destroy()
		{
		}

		private void UpdateState()
		{
			// Both handlers are removed before one is added, so repeated calls leave exactly one
			// click handler and a click never runs both.
			mConnect.Click -= new EventHandler(OnViewTrack);
			mConnect.Click -= new EventHandler(OnConnect);
			if (mHandler.IsReady())
			{
				mConnect.Click += new EventHandler(OnViewTrack);
				mConnect.Name = ResourceManager.theResourceManager.GetString(Assembly, "view.tracks");
				mDisplay.Texture = ResourceManager.theResourceManager.GetTexture(Assembly, "Mp3Device.Connected");

				// Used space is total minus free; for example, 4000 total with 1500 free shows
				// 2500 used.
				mBitBudget.UpdateMediaSize(mHandler.GetTotalSpace() - mHandler.GetFreeSpace(), mHandler.GetTotalSpace(), true);
				mBitBudget.SetText(mBitBudget.GetSizeText(mHandler.GetFreeSpace()) + ResourceManager.theResourceManager.GetString(Assembly, "Mp3Device.Connected"));

				NextEnabled = true;
			}
			else
			{
				mConnect.Click += new EventHandler(OnConnect);
				mConnect.Name = ResourceManager.theResourceManager.GetString(Assembly, "test.connection");
				mDisplay.Texture = ResourceManager.theResourceManager.GetTexture(Assembly, "Mp3Device.NotConnected");
				mBitBudget.SetText(ResourceManager.theResourceManager.GetString(Assembly, "Mp3Device.NotConnected"));
				NextEnabled = false;
			}
		}

		private void OnConnect(object sender, EventArgs e)
		{
			mHandler.Connect();
			// Checks readiness again so the page reflects a device plugged in since the last
			// check.
			UpdateState();
		}

		private void OnViewTrack(object sender, EventArgs e)
		{
			// NextPage points at the track view only while the notification runs and is cleared
			// afterwards, so ordinary Next navigation is not redirected to it.
			NextPage = "ViewTracks.xml";
			if (JumpToAddtionPageNotify != null)
				JumpToAddtionPageNotify.Invoke(null, null);
			NextPage = "";
		}

		private Button mConnect;
		private Bitmap mDisplay;
		private BitBudget mBitBudget;
		private TaltaRoMediaHandler mHandler;
	}
}
