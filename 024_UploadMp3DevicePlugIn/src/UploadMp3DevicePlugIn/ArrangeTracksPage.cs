/*
 * Lets the user choose which of the selected music tracks to copy to the portable player, grouped
 * by artist, album or genre. Loaded binds the skin's combo box, upload list, select buttons and
 * capacity bar. ReceiveSession then gives the session's selected-tracks handler to the list,
 * selects every track and, if the device answers as ready, shows its used and free space. Next
 * collects the file names of the ticked tracks into the session's UploadFileList for the uploading
 * page.
 */
using System;
using System.Xml;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;

namespace UploadMp3Device
{
	/// <summary>
	/// Summary description for ArrangeTracksPage.
	/// </summary>
	public class ArrangeTracksPage : WizardPage
	{
		public ArrangeTracksPage(UIObject parent, XmlNode node, int iAssembly): base(parent,node, iAssembly)
		{
		}

		public override void Loaded()
		{
			base.Loaded();
			m_strInstruction = ResourceManager.theResourceManager.GetString(Assembly, "arrange.tracks.instruction");
			m_strSubTitle = ResourceManager.theResourceManager.GetString(Assembly, "arrange.tracks.title");
			mArrange = this["arrange.track"] as ComboBox;
			// The order of these three entries fixes the indexes OnArrange switches on: 0 is
			// artist, 1 is album and 2 is genre.
			mArrange.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "arrange.tracks.sort.artist"));
			mArrange.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "arrange.tracks.sort.album"));
			mArrange.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "arrange.tracks.sort.genre"));
			mArrange.SelectionChanged += new EventHandler(OnArrange);
			mList = this["upload.list"] as UploadList;
			// Next stays enabled only while at least one track is ticked; see OnSelectChanged.
			mList.ItemSelectChanged += new EventHandler(OnSelectChanged);

			Button b = this["select.all"] as Button;
			b.Click += new EventHandler(OnSelectAll);
			b = this["deselect.all"] as Button;
			b.Click += new EventHandler(OnDeSelectAll);
			mBitBudget = this["bit.budget"] as BitBudget;

		}

		public override void ReceiveSession(WizardSession s)
		{
			mSession = s as UploadSession;
			mList.Receive(mSession.GetMediaHandler());
			// Starts in artist grouping; OnArrange rebuilds the list whenever the combo box raises
			// SelectionChanged.
			mArrange.SelectedIndex = 0;
			mList.SelectAll();

			TaltaRoMediaHandler p = mSession.GetTaltaRoMediaHandler();
			bool ready = false;
			// Check mounted here, put up a dialog box if not connected
			try
			{
				// Any exception from the readiness query counts as not ready, so a missing or
				// failing device leads to the dialog below rather than an error.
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
				// Back and Next are both disabled, so the wizard cannot move on from this page
				// without a device.
				BackEnabled = false;
				NextEnabled = false;
				return;
			}

			ulong freeSpace = p.GetFreeSpace();
			// Used space is total minus free; for example, a total of 1000 with 300 free fills the
			// bar to 700 of 1000.
			mBitBudget.UpdateMediaSize(p.GetTotalSpace() - freeSpace, p.GetTotalSpace(), true);
			mBitBudget.SetText(mBitBudget.GetSizeText(freeSpace) + ResourceManager.theResourceManager.GetString(Assembly, "Mp3Device.Connected"));
		}

		private void OnArrange(object sender, EventArgs e)
		{
			switch (mArrange.SelectedIndex)
			{
				case 0:
					mList.ViewArtist();
					break;

				case 1:
					mList.ViewAlbum();
					break;

				case 2:
					mList.ViewGenre();
					break;

				default:
					break;
			}
		}

		protected void OnSelectAll(object sender, EventArgs e)
		{
			mList.SelectAll();
		}

		protected void OnDeSelectAll(object sender, EventArgs e)
		{
			mList.DeSelectAll();
		}

		private CDCollection GetSelectedTracks()
		{
			CDCollection selectedTracks = new CDCollection();
			// Walks the list's selection cursor. The loop ends at the first null result, which
			// includes any selected item that is not a TrackButton.
			TrackButton button = mList.GetFirstSelectedItem() as TrackButton;
			while (button != null)
			{
				selectedTracks.AddTrack(button.Track);
				button = mList.GetNextSelectedItem() as TrackButton;
			}

			return selectedTracks;
		}

		protected void OnSelectChanged(object sender, EventArgs e)
		{
			NextEnabled = (mList.GetSelectedCount() > 0);
		}

		public override bool Next()
		{
			System.Collections.Specialized.StringCollection files = new System.Collections.Specialized.StringCollection();
			CDCollection selectedTracks = GetSelectedTracks();
			// Only file names go into the session, and UploadingPage passes this collection to
			// BeginWrite.
			foreach (MediaTrack track in selectedTracks)
			{
				files.Add(track.FileName);
			}

			mSession.UploadFileList = files;
			return true;
		}
	
		private ComboBox mArrange;
		private UploadList mList;
		private UploadSession mSession;
		private BitBudget mBitBudget;
	}
}
