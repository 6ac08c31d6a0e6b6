/*
 * Lets the user pick which CD tracks to copy as a wizard page. ReceiveSession takes the media
 * handler from the session, fills the artist and album labels and builds the track list, restoring
 * any selection saved on the session. Each selection change stores the list's selection string on
 * the session and enables Next only while something is selected. Next passes the session the
 * selected tracks and their 1-based positions in the disc's full track list.
 */
using System;

using System.Xml;

using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;

using CDRip.Controls;

namespace CDRip
{
	public class SelectTrackPane : WizardPage
	{
		private CopyFromCDSession mSession;
		private CDCollection mAllTracks;
		private TrackList mTrackList;
		private MediaHandler mHandler;
		private Text mStatus;
		private string mArtist;
		private string mAlbum;

		public SelectTrackPane(UIObject parent, XmlNode node, int iAssembly): base(parent, node, iAssembly)
		{
			// Detached again in Destroy or once the session's disc is removed.
			CommonUIManaged.D3DApp.theApp.MediaRemoved += new CommonUIManaged.D3DApp.MediaRemovedHandler(OnMediaRemoved);
		}
		protected override void Destroy()
		{
			base.Destroy ();
			CommonUIManaged.D3DApp.theApp.MediaRemoved -= new CommonUIManaged.D3DApp.MediaRemovedHandler(OnMediaRemoved);
		}
		public override void Loaded()
		{
			base.Loaded ();

			mArtist = ResourceManager.theResourceManager.GetString(Assembly, "artist");
			mAlbum = ResourceManager.theResourceManager.GetString(Assembly, "album");
			this["select.all.button"].Click += new EventHandler(OnSelectAll);
			this["deselect.all.button"].Click += new EventHandler(OnDeSelectAll);
			mStatus = this["status"] as Text;
		}
		public override void ReceiveSession(WizardSession session)
		{
			mSession = session as CopyFromCDSession;
			mHandler = mSession.GetMediaHandler();
			
			(this["artist"] as Text).Name = mArtist + ": " + mHandler.GetArtistForCD(mSession.Device);
			(this["album"] as Text).Name = mAlbum + ": " + mHandler.GetAlbumForCD(mSession.Device);
			
			// Step counts from 1, so Step-1 indexes the session's per-step string lists.
			SetInstruction (mSession.InstructionStringIDList[Step-1]);
			SetSubTitle (mSession.SubTitleStringIDList[Step-1]);
		   	NextEnabled = false;
         	InitTrackList();
		}
		protected void InitTrackList()
		{
			mTrackList = this["track.list"] as TrackList;
			mAllTracks = mHandler.GetTracksForCD(mSession.Device);
				
            // A selection kept from an earlier visit is restored before the list is filled and
            // built.
            if(mSession.SelectedTrackString != null)
            {
                mTrackList.selectstring = mSession.SelectedTrackString;
                NextEnabled = (mSession.SelectedTrackString.Count > 0);
            }
				
			mTrackList.Receive(mAllTracks);
			mTrackList.Create();
            mTrackList.ItemSelectChanged += new EventHandler(OnTrackSelectChanged);
		}
		protected void OnSelectAll(object sender, EventArgs e)
		{
			mTrackList.SelectAll();
		}
		protected void OnDeSelectAll(object sender, EventArgs e)
		{
			mTrackList.DeSelectAll();
		}
		public override bool Next()
		{
			// Sized to the selected count; a slot stays 0 if its button's file name matches no
			// track.
			int[] tracks = new int[mTrackList.GetSelectedCount()];
			int cnt = 0;
			
			TrackButton but = mTrackList.GetFirstSelectedItem() as TrackButton;
			
			CDCollection copytracks = new CDCollection(tracks.Length);
			
			while(but != null)
			{
				for(int i = 0; i < mAllTracks.Count; ++i)
				{
					// Tracks are matched by file name and the first match wins; a selected track
					// at index 2 is recorded as 3.
					if(mAllTracks[i].FileName == but.Track.FileName)
					{
						tracks[cnt++] = i+1;
						copytracks.AddTrack(but.Track);
						break;
					}
				}
				
				but = mTrackList.GetNextSelectedItem() as TrackButton;
			}
							
			mSession.SetCopyTrack (copytracks, tracks);

			return true;
		}
		private void OnTrackSelectChanged(object sender, EventArgs e)
		{
			mStatus.Name = mTrackList.GetSelectedCount()+" of "+ (mTrackList.Count-1);
            mSession.SelectedTrackString = mTrackList.selectstring;
			NextEnabled = (mTrackList.GetSelectedCount() > 0);
		}		
		private void OnMediaRemoved(object sender, string driveLetter)
		{
			// Only removal of this session's drive counts; the saved selection and copy tracks are
			// then cleared.
			if(mSession.Device.Equals (driveLetter))
			{
				BackManager.theBackManager.Back();
                mSession.SelectedTrackString = null;
				mSession.SetCopyTrack(null, null);
				CommonUIManaged.D3DApp.theApp.MediaRemoved -= new CommonUIManaged.D3DApp.MediaRemovedHandler(OnMediaRemoved);
			}
		}
	}
}
