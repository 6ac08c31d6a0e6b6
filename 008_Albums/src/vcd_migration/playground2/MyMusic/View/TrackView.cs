/*
 * Shows a TrackList together with a status line and select-all and deselect-all buttons. Receive
 * stores the tracks, the selection manager and flags; Refresh loads them into the list, rebuilds
 * it and updates the status. Each selection change recounts the selected tracks from the manager
 * and writes their count, total minutes and, for tracks not from a CD, total megabytes into the
 * status text, hiding it when nothing is selected.
 */
using System;

using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;

using MyMusic.Engine;
using MyMusic.Controls;

namespace MyMusic.View
{
	public class TrackView : MusicView
	{
		private CDCollection mTracks = new CDCollection();

		private TrackList mTrackList;

		private Text mTrackStatus;

		private Button mSelectAll,mDeselectAll;

		private TrackSelectionManager mSelectionManager;

		private bool mShowSize;

		/// <summary>
		/// Localized labels for the status text, looked up once in the constructor.
		/// </summary>
		private string trackString;
		private string minString;
		private string MBString;

		public TrackView(TrackList list, Text status, Button selectAll, Button deselectAll, int stringAssembly) : base(list)
		{
			mTrackList = list;

			mTrackStatus = status;

			mSelectAll = selectAll;

			mDeselectAll = deselectAll;

			trackString = ResourceManager.theResourceManager.GetString(stringAssembly,"track.status.track");
			minString = ResourceManager.theResourceManager.GetString(stringAssembly,"track.status.min");
			MBString = ResourceManager.theResourceManager.GetString(stringAssembly,"track.status.MB");
		}

		protected override void RegisterEvent()
		{
			mTrackList.ItemSelectChanged += new EventHandler(OnItemSelectChanged);

			mSelectAll.Visible = true;
			mSelectAll.Click += new EventHandler(OnSelectAll);

			mDeselectAll.Visible = true;
			mDeselectAll.Click += new EventHandler(OnDeselectAll);
		}

		protected override void ClearEvent()
		{
			mTrackList.ItemSelectChanged -= new EventHandler(OnItemSelectChanged);

			mTrackStatus.Visible = false;

			mSelectAll.Visible = false;
			mSelectAll.Click -= new EventHandler(OnSelectAll);

			mDeselectAll.Visible = false;
			mDeselectAll.Click -= new EventHandler(OnDeselectAll);
		}

		public override void Refresh()
		{
			mTrackList.Receive(mTracks,mSelectionManager);
			mTrackList.Create();

			// Updating the status here brings it in line with the selection that the rebuilt list
			// starts with; mSelectionManager comes from Receive, so Receive must run first.
			OnItemSelectChanged(null,null);
		}

		public void Receive(CDCollection tracks,bool isFromCD, TrackSelectionManager manager,bool needSort)
		{
			mSelectionManager = manager;
			// Sizes are left out of the status line for tracks read from a CD.
			mShowSize = !isFromCD;
			mTrackList.NeedSort = needSort;
			mTracks = tracks;
		}

		public void SortTrack(bool isAscending)
		{
			mTrackList.SortTrack(isAscending);
		}

		public void SortName(bool isAscending)
		{
			mTrackList.SortName(isAscending);
		}
		
		private void OnItemSelectChanged(object sender,EventArgs e)
		{
			// The status always reflects the manager's current selection, not the event arguments,
			// which may be null.
			CDCollection selectedTracks = mSelectionManager.GetTracks();

			if(selectedTracks.Count > 0)
			{
				mTrackStatus.Name = selectedTracks.Count + " " + trackString;

				double totalDuration = 0;

				for(int i = 0; i < selectedTracks.Count; i++)
				{
					totalDuration += selectedTracks[i].DurationTime;
				}

				// The total is truncated to an int before the integer division by 60, so a total
				// of 615.7 becomes 615 and then 10.
				mTrackStatus.Name = mTrackStatus.Name + " - " + (int)totalDuration/60 + " " + minString;
				
				if(mShowSize)
				{
					long length = 0;
					for(int i = 0; i < selectedTracks.Count; i++)
					{
						length += selectedTracks[i].MediaSize;
					}
					// Integer division twice by 1024 gives whole megabytes, so 5,500,000 bytes
					// shows as 5.
					mTrackStatus.Name = mTrackStatus.Name + " - " + length/1024/1024 + " " + MBString;
				}

				mTrackStatus.Visible = true;

			}
			else
			{
				mTrackStatus.Visible = false;
			}
		}

		public void OnSelectAll(object sender,EventArgs e)
		{
			mTrackList.SelectAll();
		}

		private void OnDeselectAll(object sender,EventArgs e)
		{
			mTrackList.DeSelectAll();
		}
	}//class
}
