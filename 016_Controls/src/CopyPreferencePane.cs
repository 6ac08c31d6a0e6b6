/*
 * First wizard page, where the user picks a source drive, output format and quality. Changing the
 * drive reads the CD's artist and album into the session and shows them. Changing the format
 * refills the quality list and greys rates above the allowed limit. Next blocks a greyed choice
 * with an upgrade prompt; otherwise it copies the drive, format and rate into the session.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Xml;

using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;

namespace CDRip
{
    public class CopyPreferencePane : WizardPage
    {
        public CopyPreferencePane(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
        {
        }

        public override void ReceiveSession(WizardSession session)
        {
			mArtist = ResourceManager.theResourceManager.GetString(this.Assembly, "artist");
			mAlbum = ResourceManager.theResourceManager.GetString(this.Assembly, "album");

            this.mSession = session as CopyFromCDSession;

            // The drives are filled and the handler attached before index 0 is selected, so a
            // change event raised by that selection reaches OnDriveChanged.
            mDrives = this.mSession.GetAudioCDDrivers();
            this.mDriveList = this["source.audio.disc.combox"] as ComboBox;
			InitComboBox(mDriveList, this.mDrives);
			this.mDriveList.SelectionChanged += new EventHandler(OnDriveChanged);
            this.mDriveList.SelectedIndex = 0;

			// The quality box must be fetched before the format index is set, because
			// OnFormatChanged fills it.
			this.mQualityList = this["quality.level.combox"] as ComboBox;;
			this.mFormatList = this["copy.format.combox"] as ComboBox;
			StringCollection formatList = this.mSession.GetFormatList();
			InitComboBox(mFormatList, formatList);
			this.mFormatList.SelectionChanged += new EventHandler(OnFormatChanged);
			this.mFormatList.SelectedIndex = 0;

            // Step is 1-based, so step 1 reads entry 0 of each list.
            this.SetInstruction(this.mSession.InstructionStringIDList[this.Step - 1]);
            this.SetSubTitle(mSession.SubTitleStringIDList[this.Step - 1]);
        }

		private void InitComboBox(ComboBox box, StringCollection list)
		{
			box.ClearElements();
			foreach (string str in list)
				box.AddElement(str);
		}

		public override bool Next()
		{
			// Cancel resets quality to the default and stays on the page; the other answer opens
			// the upgrade pane, and the page stays as well.
			if (!this.mQualityList.Validate())
			{
				string thisAppicationName = ResourceManager.theResourceManager.GetString(this.Assembly, "application.name");
				string title = ResourceManager.theResourceManager.GetString(Assembly, "update.deluxe.message.title");
				string content =  ResourceManager.theResourceManager.GetString(Assembly, "update.deluxe.message.text");
				string quality = ResourceManager.theResourceManager.GetString(this.Assembly, "quality.level");
				content = string.Format(content, quality, thisAppicationName, thisAppicationName);
				System.Windows.Forms.DialogResult result = MessageBox.Show(content, title, MessageBox.DMXMessageBoxButtons.ReturnCancel, 0L);
				if (result == System.Windows.Forms.DialogResult.Cancel)
				{
					this.mQualityList.SelectedIndex = this.mSession.GetDefaultQuality();
					return false;
				}
				else
				{
					((D3DApp)DMXApp.theDMXApp).View.SetActivePane("UpgradeDMX.xml");
					return false;
				}
			}
			// This comparison must come before the assignment below: picking a different drive
			// from the stored one discards the saved track selection, while the first pass, with
			// an empty Device, keeps it.
			if (mSession.Device != "")
			{
				if (mSession.Device != this.mDriveList.SelectedItemText)
					mSession.SelectedTrackString = null;
			}

			this.mSession.Device = this.mDriveList.SelectedItemText;
            this.mSession.SetFormat(mFormatList.SelectedItemText);
			this.mSession.SetRate(this.mQualityList.SelectedItemText);

			return true;
		}
		
		private void OnDriveChanged(object sender, EventArgs e)
        {
			MediaHandler handler = this.mSession.GetMediaHandler();

			// mDrives and the combo box share one order, so the selected index maps straight to a
			// drive name.
			String driver = mDrives[mDriveList.SelectedIndex];

            mSession.Artist = handler.GetArtistForCD(driver);
            mSession.Album  = handler.GetAlbumForCD(driver);

			Text text = this["artist"] as Text;
			text.Name = this.mArtist + ": " + this.mSession.Artist;

			text = this["album"] as Text;
			text.Name = this.mAlbum  + ": " + this.mSession.Album;
		}

		private void OnFormatChanged(object sender, EventArgs e)
		{
			String format = this.mFormatList.SelectedItemText;
			StringCollection qualityList = this.mSession.GetQualityList(format);
			InitComboBox(this.mQualityList, qualityList);

			// Example: without all-bit-rates mode the highest allowed index is 0, so MP3 rows 1 to
			// 3 (128, 192 and 320 Kbps) are greyed and 96 Kbps stays.
			for (int i = this.mSession.GetHighestAvailableQuality()+1; i < this.mQualityList.ElementCount; ++i)
			{
				this.mQualityList.GrayElement(i);
			}

			this.mQualityList.SelectedIndex = this.mSession.GetDefaultQuality();
		}

        private ComboBox mDriveList;
        private ComboBox mFormatList;
        private ComboBox mQualityList;

        private CopyFromCDSession mSession;

		private string mArtist;
		private string mAlbum;

        private StringCollection mDrives;
	}
}
