/*
 * Adapts an AlbumList control to the MusicView base, buffering the last album and CD-drive lists
 * until Refresh pushes them into the control and rebuilds it. Clicks on the control are turned
 * into EnterAlbum or EnterCDAlbum callbacks, keyed by the album button's Name or its CDDrive.
 */
using System;
using System.Collections.Specialized;

using CommonUIManaged.UIObjects;

using MyMusic.Engine;
using MyMusic.Controls;

namespace MyMusic.View
{
	public class AlbumView : MusicView
	{
		private AlbumList mAlbumList;

		/// <summary>
		/// Both lists are only stored by Receive and handed to the control on Refresh, so Receive
		/// must run before Refresh for new data to appear.
		/// </summary>
		private StringCollection mLastAlbums = new StringCollection();

		private StringCollection mLastCDList = new StringCollection();
		public delegate void EnterAlbumHandler(string album);
		public EnterAlbumHandler EnterAlbum;

		public delegate void EnterCDAlbumHandler(string drive);
		public EnterCDAlbumHandler EnterCDAlbum;

		public AlbumView(AlbumList list) : base(list)
		{
			mAlbumList = list;
		}

		protected override void RegisterEvent()
		{
			mAlbumList.CDAlbumClick += new EventHandler(OnViewTracksForCDAlbum);
			mAlbumList.AlbumClick += new EventHandler(OnViewTracksForOneAlbum);
		}

		protected override void ClearEvent()
		{
			// Removing a freshly built delegate works because delegates compare equal when they
			// share a target and method.
			mAlbumList.CDAlbumClick -= new EventHandler(OnViewTracksForCDAlbum);
			mAlbumList.AlbumClick -= new EventHandler(OnViewTracksForOneAlbum);

			mAlbumList.Stop();
		}

		public override void Refresh()
		{
			mAlbumList.Receive(mLastCDList, mLastAlbums);
			mAlbumList.Create();
		}

		public void Receive(StringCollection albums)
		{
			// The album-only overload replaces the CD list with an empty one, so the next Refresh
			// shows no CD entries instead of stale ones.
			mLastCDList = new StringCollection();
			mLastAlbums = albums;
		}

		public void Receive(StringCollection CDList,StringCollection albums)
		{
			mLastCDList = CDList;
			mLastAlbums = albums;
		}

		private void OnViewTracksForCDAlbum(object sender, EventArgs e)
		{
			if(EnterCDAlbum != null)
			{
				// The sender must be an AlbumButton, because its CDDrive value is the key passed
				// on to the callback.
				AlbumButton button = sender as AlbumButton;

				EnterCDAlbum(button.CDDrive);
			}
		}

		private void OnViewTracksForOneAlbum(object sender, EventArgs e)
		{
			if(EnterAlbum != null)
			{
				Button button = sender as Button;

				// The button's Name serves as the album key.
				string name = button.Name;

				EnterAlbum(name);
			}
		}

		public void SortName(bool isAscending)
		{
			mAlbumList.SortAlbum(isAscending);
		}
	}
}
