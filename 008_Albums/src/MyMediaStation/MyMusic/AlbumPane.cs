/*
 * Shows the albums of one artist and opens a track pane for the album the user enters. Loaded
 * finds the album list control, hides it, and wraps it in an AlbumView whose EnterAlbum event
 * leads to OnEnterAlbum. Receive must come after Loaded, because it uses the list and the view
 * that Loaded sets up. It stores the artist, which OnEnterAlbum and CollectTracks read later.
 */
using System;
using VelmeNix.Panes;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using MyMusic.Controls;
using System.Xml;
using MyMusic.Engine;
using MyMusic.View;

namespace MyMusic.Plugin
{
	public class AlbumPane : MusicPane 
	{
		private AlbumList mAlbumList;
		private string mArtist;
		private AlbumView mAlbumView;
		

		public AlbumPane(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		public override void Loaded()
		{
			base.Loaded();
			mAlbumList = this["album.list"] as AlbumList;
			mAlbumList.Visible = false;
			mAlbumView = new AlbumView(mAlbumList);
			mAlbumView.EnterAlbum += new AlbumView.EnterAlbumHandler(OnEnterAlbum);
		}

		public void Receive(ImageCache albumCache, string artist)
		{
			mArtist = artist;

			// The list is given the media handler and image cache before the view gets the albums,
			// and only then does the pane switch to the view.
			mAlbumList.Init(mMediaHandler, albumCache);
			mAlbumView.Receive(mMediaHandler.GetAlbumsForArtist(mArtist));
			SwitchView(mAlbumView);
		}
		

		private void OnEnterAlbum(string album)
		{
			CDCollection tracks = new CDCollection();
			CDCollection trackForAlbum = mMediaHandler.GetTracksForAlbum(album);
			CDCollection trackForArtist = mMediaHandler.GetTracksForArtist(mArtist);
			foreach(MediaTrack track in trackForAlbum)
			{
				// Keeps an album track only if the artist's collection contains it, so tracks by
				// other artists on that album are dropped; the result follows the album
				// collection's order.
				if (trackForArtist.Contains(track))
				{
					tracks.AddTrack(track);
				}
			}

			TrackPane pane = CommonUIManaged.D3DApp.theApp.SetActivePanePlugin("TrackPane.xml", this.Assembly) as TrackPane;
			pane.Init(mMediaHandler, mSelectionManager);
			pane.Receive(tracks);
			// The breadcrumb adds the album to this pane's navigation name, for example "Artist X"
			// becomes "Artist X > Album Y".
			pane.SetNavigationInfo(mNavigation.Name + " > " + album);
		}

		public override CDCollection CollectTracks()
		{
			return mMediaHandler.GetTracksForArtist(mArtist);
		}
	}
}
