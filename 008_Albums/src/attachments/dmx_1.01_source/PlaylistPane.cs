/*
 * Lists the titles of the received tracks through a name view. When one is entered, the pane
 * treats that string as a playlist name and opens the track pane with that playlist's tracks.
 */
using System.Xml;
using System.Collections.Specialized;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;


namespace MyMusic.Plugin
{
	public class PlaylistPane : MusicPane
	{
		TextList mTextList = null;
		MyMusic.View.NameView mPlaylistView = null;

		public PlaylistPane(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}
		
		public override void Loaded()
		{
			base.Loaded();
			
			mTextList = this["playlist"] as TextList;
			mPlaylistView = new MyMusic.View.NameView(mTextList);
			mPlaylistView.EnterName +=new MyMusic.View.NameView.EnterNameHandler(OnEnterPlaylist);
		}

		/// <summary>
		/// Only the titles reach the view; SwitchView then makes it the active view.
		/// </summary>
		public void Receive(CDCollection tracks)
		{
			StringCollection strCol = new StringCollection();

			foreach(MediaTrack track in tracks)
			{
				strCol.Add(track.Title);
			}


			mPlaylistView.Receive(strCol);
			SwitchView(mPlaylistView);
		}

		void OnEnterPlaylist( string playlist )
		{
			TrackPane pane = D3DApp.theApp.SetActivePanePlugin("TrackPane.xml", base.Assembly) as TrackPane;

			// Init is called before Receive and passes this pane's handler and selection manager
			// on.
			pane.Init(base.mMediaHandler, base.mSelectionManager);

			pane.Receive(this.mMediaHandler.GetTracksForPlayList(playlist));
		}
	}
}
