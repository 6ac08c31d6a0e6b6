/*
 * Read-only listing of all tracks already on the device. It is reached from ConnectionPage's
 * view-tracks button, which jumps to ViewTracks.xml, a page outside the plug-in's step list. After
 * the same readiness check the other pages use, it fills a sorted text list with the device's
 * track names and shows used and free space.
 */
using System.Xml;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;

namespace UploadMp3Device
{
	/// <summary>
	/// Summary description for ViewTracksPage.
	/// </summary>
	public class ViewTracksPage : WizardPage
	{
		public ViewTracksPage(UIObject parent, XmlNode node, int iAssembly): base(parent,node, iAssembly)
		{
			m_bNeedStepString = false;
		}

		public override void Loaded()
		{
			base.Loaded();
			SetInstruction("view.tracks.instruction");
			SetSubTitle("view.tracks.title");
			mTrackList = this["track.list"] as TextList;
			mBitBudget = this["bit.budget"] as BitBudget;
		}

		public override void ReceiveSession(WizardSession s)
		{
			TaltaRoMediaHandler p = (s as UploadSession).GetTaltaRoMediaHandler();

			// Check mounted here, put up a dialog box if not connected
			bool ready = false;

			try
			{
				ready = p.IsReady();
			}
			catch
			{
				ready = false;
			}

			if (!ready)
			{
				// Display dialog box
				string text = ResourceManager.theResourceManager.GetString(Assembly, "device.not.ready");
				string title = ResourceManager.theResourceManager.GetString(Assembly, "copy.error");

				MessageBox.Show(text, title, MessageBox.DMXMessageBoxButtons.BUTTONS_OK,0);
				BackEnabled = false;
				NextEnabled = false;
				return;
			}

			mTrackList.NeedSort = true;
			mTrackList.Receive(p.GetAllTracks());
			mTrackList.Create();

			// Used space is total minus free; for example, 2000 total with 500 free shows 1500
			// used.
			mBitBudget.UpdateMediaSize(p.GetTotalSpace() - p.GetFreeSpace(), p.GetTotalSpace(), true);
			mBitBudget.SetText(mBitBudget.GetSizeText(p.GetFreeSpace()) + ResourceManager.theResourceManager.GetString(Assembly, "Mp3Device.Connected"));

		}

		private TextList mTrackList;
		private BitBudget mBitBudget;
	}
}
