/*
 * Runs the music library's top-level screen. Loaded connects the sort button group to a single
 * text list shared by three views, and to an album list. Each sort choice calls a View method,
 * which fills a view from the media handler and usually switches to it. Entering an item opens a
 * separate pane plugin, passes it the same media handler and selection manager, and sets its
 * breadcrumb text. Refresh, CollectTracks, PlayAll and the play tooltip all branch on which view
 * object mCurrentView holds. The album image cache and the track selection manager are static, so
 * every instance of this pane shares them.
 */
using System;
using System.Collections.Specialized;
using System.Xml;
using Microsoft.DirectX.Direct3D;

using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;

using MyMusic.Controls;
using MyMusic.Engine;
using MyMusic.View;


namespace MyMusic.Plugin
{		
	/// <summary>
	/// Builds on TrackPane, which supplies mTrackList, mTrackView, mCurrentView, mMediaHandler,
	/// mSelectionManager, mNavigation and SwitchView, all used here but not declared here.
	/// </summary>
	public class MyMusicPane:TrackPane
	{
		/// <summary>
		/// Static, so a change affects every pane created later; when true, Loaded checks the album
		/// button once all views exist.
		/// </summary>
		public static bool ShowOnCreated = true;

		/// <summary>
		/// One cache for the whole process: the album list draws from it, and OnEnterArtist hands
		/// it to AlbumPane.
		/// </summary>
		private static ImageCache mAlbumCache = new ImageCache();

		// selection manager
		private static TrackSelectionManagerImpl trackSelection = new TrackSelectionManagerImpl();		

		// xml 파일로 선언되어있다.
		private TextList mTextList; // <named uiobject="text.list" xml="TextList.xml" />
		private AlbumList mAlbumList; // <named uiobject="album.list" xml="MyMusicAlbumList.xml" >
		private AlbumView mAlbumView;
		/// <summary>
		/// mArtistView, mGenreView and mPlaylistView all wrap the same mTextList, so each must be
		/// refilled with Receive before SwitchView shows it.
		/// </summary>
		private NameView mArtistView;
		private NameView mGenreView;
		private NameView mPlaylistView;		
		/// <summary>
		/// Kept apart from the inherited mTrackView so the selection list can be shown without
		/// disturbing the all-tracks view.
		/// </summary>
		private TrackView mSelectedTrackView;	

		// Tips
		private TextListTipsWithContents m_nTipsWithContents = new TextListTipsWithContents();
		private TextListTips m_nTipsNoContents = new TextListTips();


		public MyMusicPane( CommonUIManaged.UIObjects.UIObject parent, XmlNode node, int iAssembly ) : base( parent, node, iAssembly )
		{
		}
	
		public override void Loaded()
		{
			base.Loaded();
			// Init runs before mAlbumList.Init and the views are built, because those read
			// this.mMediaHandler and the selection manager.
			this.Init(new MediaHandlerImpl(),trackSelection);

			((ListBoxWS)mTrackList).ItemSelectChanged += new EventHandler(OnTrackSelectChanged);
			
			mTextList = this["text.list"] as TextList;
			mTextList.Visible = false;

			mAlbumList = this["album.list"] as AlbumList;
			mAlbumList.Visible = false;
			mAlbumList.Init(this.mMediaHandler,mAlbumCache);
	

			// sorting 버튼
			ButtonGroup sortButtons = this["top.sort"] as ButtonGroup;
			// Attached before SetBtnCheck below, so checking a button can route through
			// OnSortChanged.
			sortButtons.SelectionChanged+=new EventHandler(this.OnSortChanged);
			

			mAlbumView = new AlbumView(mAlbumList); 
			mAlbumView.EnterCDAlbum+=new AlbumView.EnterCDAlbumHandler(this.OnEnterCDAlbum);
			mAlbumView.EnterAlbum+=new AlbumView.EnterAlbumHandler(this.OnEnterAlbum);

			mArtistView = new NameView(mTextList);
			mArtistView.EnterName+=new NameView.EnterNameHandler(this.OnEnterArtist);

			mGenreView = new NameView(mTextList);
			mGenreView.EnterName+=new NameView.EnterNameHandler(this.OnEnterGenre);

			mPlaylistView = new NameView(mTextList);
			mPlaylistView.EnterName +=new NameView.EnterNameHandler(this.OnEnterPlaylist);

			mSelectedTrackView = new TrackView(mTrackList,mTrackStatus,this.mSelectAll,this.mDeselectAll,this.Assembly);

			if(ShowOnCreated==true)
				sortButtons.SetBtnCheck("album");
	
			// An empty navigation name marks the top level; OnEnterCDAlbum tests for it to pick
			// the breadcrumb prefix.
			this.mNavigation.Name= "";
			// Both media arrival and removal go to OnMediaChanged; Destroy detaches the same pair.
			D3DApp.theApp.MediaRemoved+=new D3DApp.MediaRemovedHandler(this.OnMediaChanged);
			D3DApp.theApp.NewMediaArrived+=new D3DApp.NewMeidaArrivedHandler(this.OnMediaChanged);
		}

		protected override void Destroy()
		{
			base.Destroy ();
			// A freshly made delegate removes the earlier one because delegates compare by target
			// and method. Without this, the app singleton would keep calling into a destroyed
			// pane.
			D3DApp.theApp.MediaRemoved-=new D3DApp.MediaRemovedHandler(this.OnMediaChanged);
			D3DApp.theApp.NewMediaArrived-=new D3DApp.NewMeidaArrivedHandler(this.OnMediaChanged);
		}

		/// <summary>
		/// Only the album, artist, genre and all-tracks views reload their data. With the playlist
		/// or selected-tracks view current, no branch matches and the existing data is just
		/// redrawn.
		/// </summary>
		public override void Refresh()
		{
			if(this.mCurrentView == this.mAlbumView)
			{
				mAlbumView.Receive(mMediaHandler.GetAllAudioCDDrives(),mMediaHandler.GetAllAlbums());
			}
			else if(this.mCurrentView == this.mArtistView)
			{
				mArtistView.Receive(mMediaHandler.GetAllArtists());
			}
			else if(this.mCurrentView == this.mGenreView)
			{
				mGenreView.Receive(mMediaHandler.GetAllGenres());
			}
			else if(this.mCurrentView == this.mTrackView)
			{
				mTrackView.Receive( mMediaHandler.GetAllTracks(), false, mSelectionManager, true ); // optimization; sort will happen anyway
			}

			mCurrentView.Refresh();
		}
		
		private void ViewAlbum()
		{
			this.mAlbumView.Receive(mMediaHandler.GetAllAudioCDDrives(),mMediaHandler.GetAllAlbums());
			SwitchView(this.mAlbumView);
		}

		private void ViewArtist()
		{
			this.mArtistView.Receive(mMediaHandler.GetAllArtists());
			this.mArtistView.SetTipsGenerator(m_nTipsNoContents);
			SwitchView(this.mArtistView);
		}

		private void ViewGenre()
		{
			this.mGenreView.Receive(mMediaHandler.GetAllGenres());
			this.mGenreView.SetTipsGenerator(m_nTipsNoContents);
			SwitchView(this.mGenreView);
		}

		private void ViewPlaylist()
		{
			this.mPlaylistView.Receive(mMediaHandler.GetAllPlayLists());
			this.mPlaylistView.SetTipsGenerator(m_nTipsWithContents);
			SwitchView(this.mPlaylistView);
		}

		/// <summary>
		/// Unlike the other View methods, this one calls no SwitchView here: the inherited Receive
		/// loads the tracks, then the track view is sorted by name.
		/// </summary>
		private void ViewAllTracks()
		{
			this.Receive(mMediaHandler.GetAllTracks());
			this.mTrackView.SortName(true);
		}

		private void ViewSelectedTracks()
		{
			// Rebuilt from the selection manager each time, so it always shows the current
			// selection.
			this.mSelectedTrackView.Receive(this.mSelectionManager.GetTracks(),false,this.mSelectionManager,false);
			SwitchView(this.mSelectedTrackView);
		}


		/// <summary>
		/// Opens the MP3 pane if IsMP3CD finds any track that is not of type "Audio", and the CD
		/// pane otherwise. Either pane gets Init before its tracks. The breadcrumb starts with the
		/// localized album label at the top level, or the current navigation name below it.
		/// </summary>
		private void OnEnterCDAlbum(string drive)
		{
			TrackPane pane = null;
			CDCollection tracks = mMediaHandler.GetTracksForCD(drive);
			if(IsMP3CD(tracks))
			{
				pane = D3DApp.theApp.SetActivePanePlugin("MP3TrackPane.xml",this.Assembly) as TrackPane;
				pane.Init(this.mMediaHandler,this.mSelectionManager);
				pane.ReceiveMP3Tracks(tracks);
			}
			else
			{
				pane = D3DApp.theApp.SetActivePanePlugin("CDTrackPane.xml",this.Assembly) as TrackPane;
				pane.Init(this.mMediaHandler,this.mSelectionManager);
				pane.ReceiveCDTracks(tracks);
			}


			if(mNavigation.Name=="")
				pane.SetNavigationInfo(ResourceManager.theResourceManager.GetString(this.Assembly,"navigation.string.album")+" > "+"CD:"+mMediaHandler.GetAlbumForCD(drive));
			else
				pane.SetNavigationInfo(mNavigation.Name+" > "+"CD:"+mMediaHandler.GetAlbumForCD(drive));
		}

		/// <summary>
		/// SetActivePanePlugin swaps in the new pane; Init must come before Receive so the new pane
		/// shares this handler and selection.
		/// </summary>
		private void OnEnterAlbum(string album)
		{
			TrackPane pane = D3DApp.theApp.SetActivePanePlugin("TrackPane.xml",this.Assembly) as TrackPane;
			pane.Init(this.mMediaHandler,this.mSelectionManager);
			pane.Receive(mMediaHandler.GetTracksForAlbum(album));
			pane.SetNavigationInfo(ResourceManager.theResourceManager.GetString(this.Assembly,"navigation.string.album")+" > "+album);
		}

		/// <summary>
		/// Artists open an album pane rather than a track pane, and the breadcrumb is the bare
		/// artist name with no category prefix.
		/// </summary>
		private void OnEnterArtist(string artist)
		{
			AlbumPane pane = D3DApp.theApp.SetActivePanePlugin("AlbumPane.xml",this.Assembly) as AlbumPane;
			pane.Init(this.mMediaHandler,this.mSelectionManager);
			pane.Receive(mAlbumCache,artist);
			pane.SetNavigationInfo(artist);
		}

		private void OnEnterGenre(string genre)
		{
			TrackPane pane = D3DApp.theApp.SetActivePanePlugin("TrackPane.xml",this.Assembly) as TrackPane;
			pane.Init(this.mMediaHandler,this.mSelectionManager);
			pane.Receive(mMediaHandler.GetTracksForGenre(genre));
			pane.SetNavigationInfo(ResourceManager.theResourceManager.GetString(this.Assembly,"navigation.string.genre")+" > "+genre);
		}

		private void OnEnterPlaylist(string playlist)
		{
			// This one literal playlist name opens PlaylistPane with no breadcrumb; every other
			// name opens a TrackPane under the playlists label.
			if(playlist == "MUSICMATCH")
			{
				PlaylistPane pane = D3DApp.theApp.SetActivePanePlugin("PlaylistPane.xml",this.Assembly) as PlaylistPane;
				pane.Init(this.mMediaHandler,this.mSelectionManager);
				pane.Receive(mMediaHandler.GetTracksForPlayList(playlist));
			}
			else
			{
				TrackPane pane = D3DApp.theApp.SetActivePanePlugin("TrackPane.xml",this.Assembly) as TrackPane;
				pane.Init(this.mMediaHandler,this.mSelectionManager);
				pane.Receive(mMediaHandler.GetTracksForPlayList(playlist));
				pane.SetNavigationInfo(ResourceManager.theResourceManager.GetString(this.Assembly,"navigation.string.playlists")+" > "+playlist);
			}
		}

		private void OnSortChanged(object sender,EventArgs e)
		{
			ButtonGroup groups = this["top.sort"] as ButtonGroup;

			// Clearing the name returns breadcrumbs to the top level; an unknown button ID still
			// clears it but leaves the view unchanged.
			this.mNavigation.Name = "";

			switch ( groups.CurrentSelectedID )
			{
				case "album":
					ViewAlbum();
					break;
				case "artist":
					ViewArtist();
					break;
				case "genre":
					ViewGenre();
					break;
				case "playlist":
					ViewPlaylist();
					break;
				case "alltracks":
					ViewAllTracks();
					break;
				case "selected.music":
					ViewSelectedTracks();
					break;
				default:
					break;
			}
		}

		public override void ShowPane()
		{
			base.ShowPane();
			// Re-evaluates whether selected.music is enabled whenever the pane is shown, since the
			// selection may have changed elsewhere.
			OnTrackSelectChanged( null, null );
		}

		private void OnTrackSelectChanged( object sender, EventArgs e )
		{
			ButtonGroup groups = this["top.sort"] as ButtonGroup;
			// With 0 selected tracks the button is disabled; with 1 or more it is enabled.
			groups["selected.music"].Enabled = ( mSelectionManager.GetTrackCount() > 0 );
		}

		
		/// <summary>
		/// The album view switches to the CD tip only when at least one audio CD drive exists.
		/// Playlist, artist and genre views always use the no-CD tip. Every other view keeps the
		/// base tip.
		/// </summary>
		protected override void PreSetTooltipToText (string buttonID, ref string title, ref string tip)
		{
			base.PreSetTooltipToText (buttonID, ref title, ref tip);
			if(buttonID=="transport.play" || buttonID=="play.button")
			{
				if(mCurrentView == mAlbumView)
				{
					StringCollection drives = this.mMediaHandler.GetAllAudioCDDrives();
					if(drives.Count!=0)
					{
						tip = ResourceManager.theResourceManager.GetString(this.Assembly,"tips.string.music.play.cd.noselected");
					}
				}
				if(mCurrentView==mPlaylistView || mCurrentView==mArtistView || mCurrentView==mGenreView)
				{
					tip = ResourceManager.theResourceManager.GetString(this.Assembly,"tips.string.music.play.nocd.noselected");
				}
			}
		}

		
		/// <summary>
		/// Sets mIsFromCDDisc to true on every call, whatever the result. An empty collection
		/// returns false, so it is treated as an audio CD.
		/// </summary>
		private bool IsMP3CD(CDCollection tracks)
		{
			this.mIsFromCDDisc = true;
			foreach(MediaTrack t in tracks)
			{
				if(t.FileType!="Audio")
				{
					return true;				
				}
			}
			return false;
		}

	
		/// <summary>
		/// In the album view with a CD present, this plays the first drive's tracks, passing true
		/// as the third argument for an audio CD. Otherwise the base handles it with a null
		/// argument.
		/// </summary>
		public override void PlayAll (object arg)
		{

			if(mCurrentView == mAlbumView)
			{
				StringCollection drives = this.mMediaHandler.GetAllAudioCDDrives();
				if(drives.Count!=0)
				{
					CDCollection tracks = mMediaHandler.GetTracksForCD(drives[0]);
					PlayTracks(tracks,null, !IsMP3CD(tracks));
					return;
				}
			}
			base.PlayAll (null);
			
		}

		/// <summary>
		/// The track views defer to the base. The other known views concatenate each group's tracks
		/// in the order the handler lists the groups. Any other current view returns null, not an
		/// empty collection.
		/// </summary>
		public override CDCollection CollectTracks()
		{
			CDCollection t = new CDCollection();
			if(this.mCurrentView == mTrackView || this.mCurrentView == this.mSelectedTrackView) 
			{			
				t = base.CollectTracks();
			}
			else
			{
				if(this.mCurrentView == mPlaylistView)
				{
					StringCollection playlists = this.mMediaHandler.GetAllPlayLists();
					foreach(string playlist in playlists)
					{
						t.AddRange(mMediaHandler.GetTracksForPlayList(playlist));
					}
				}
				else if(this.mCurrentView == mAlbumView)
				{
					StringCollection albums = this.mMediaHandler.GetAllAlbums();
					foreach(string album in albums)
					{
						t.AddRange(mMediaHandler.GetTracksForAlbum(album));
					}
				}
				else if(this.mCurrentView == mArtistView)
				{
					StringCollection artists = this.mMediaHandler.GetAllArtists();
					foreach(string artist in artists)
					{
						t.AddRange(mMediaHandler.GetTracksForArtist(artist));
					}
				}
				else if(this.mCurrentView == mGenreView)
				{
					StringCollection genres = this.mMediaHandler.GetAllGenres();
					foreach(string genre in genres)
					{
						t.AddRange(mMediaHandler.GetTracksForGenre(genre));
					}
				}
				else
				{
					return null;
				}

			}
			return t;
		}

		/// <summary>
		/// Media 변경이 발생한 경우 AlbumView 갱신
		/// </summary>
		private void OnMediaChanged(object sender, string driveLetter)
		{
			// Only the album view lists drives. The whole drive and album lists are reread, and
			// driveLetter is not used.
			if(mCurrentView == mAlbumView)
			{
				this.mAlbumView.Receive(mMediaHandler.GetAllAudioCDDrives(),mMediaHandler.GetAllAlbums());
				mAlbumView.Refresh();
			}
		}

		public override void RecoverResource()
		{
			// The null check covers calls made before Loaded has assigned the album list.
			if(mAlbumList!=null)
			{
				this.mAlbumList.RecoverResource();
			}
		}

		
		/// <summary>
		/// Both render overrides only delegate to the base.
		/// </summary>
		public override void RenderBackground (Device device)
		{
			base.RenderBackground (device);
		}
	
		public override void RenderChildren (Device device)
		{			
			base.RenderChildren (device);			
		}
	


	}
}
