/*
 * Plays a media file chosen from a menu pane. It sorts the file by its extension, using picture
 * and music extension lists read from the resource manager in the constructor, then sends it down
 * a video, audio or slide-show path. The audio and picture paths first stop whatever is playing,
 * then activate the slide-show pane plugin and give it the parent pane as its caller. While a file
 * is being dispatched, a new-media-arrived handler stays attached; it stops video playback and
 * returns to the previous pane.
 */
using System;
using System.IO;
using System.Reflection;

using Microsoft.DirectX.Direct3D;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.PlugIn;


namespace DVDPlayback.Controls
{
	/// <summary>
	/// Summary description for FilePlayback.
	/// </summary>
	public class FilePlayback
	{
		public DVDMenuPane m_nParentPane = null;

		private enum FileType
		{
			VideoFile = 0,
			AudioFile,
			PictureFile
		};

		#region private members variables
		private VideoPlaybackPane m_nVideoPlaybackPane = null;
		private Audio_SlideShowPane m_nSlideShowPane = null;
		private string[] pictureFilter = null;
		private string[] musicFilter = null;
		#endregion 

		public FilePlayback(DVDMenuPane pane)
		{
			m_nParentPane = pane;
			pictureFilter = GetSupportedExt("picture.files.extensions");
			musicFilter = GetSupportedExt("music.files.extensions");
		}

		/// <summary>
		/// Splits the resource string named by the key on each character of the
		/// "extension.delimiter" resource, so ";" turns "*.jpg;*.png" into {"*.jpg","*.png"}. The
		/// count limit equals the string's length, so it never cuts the split short. Entries must
		/// be in lowercase "*.ext" form to match GetFileType's lookup.
		/// </summary>
		public string[] GetSupportedExt(string extension)
		{
			string szDelimiter = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(0, "extension.delimiter");
			string ext = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(0, extension);

			char[] chars = szDelimiter.ToCharArray();

			return ext.Split(chars, ext.Length);
		}

		/// <summary>
		/// Picture wins if an extension is in both lists. Anything in neither list counts as video,
		/// including a file with no extension, whose lookup key is just "*".
		/// </summary>
		private FileType GetFileType(FileInfo file)
		{
			FileType type = FileType.VideoFile;
			int nIndex = Array.IndexOf(pictureFilter, "*" + file.Extension.ToLower());
			if (nIndex != -1)
			{
				type = FileType.PictureFile;
				return type;
			}

			nIndex = Array.IndexOf(musicFilter, "*" + file.Extension.ToLower());
			if (nIndex != -1)
			{
				type = FileType.AudioFile;
			}

			return type;
		}

		private void OnNewMediaArrived(object sender, string szDrive)
		{
			m_nVideoPlaybackPane.StopPlaying();

			CommonUIManaged.D3DApp.theApp.ShowPreviousPane();

		}

		public void PlayFile(string filename)
		{
			FileInfo file = new FileInfo(filename);

			if (file == null)
			{
				return;
			}

			// The handler is attached only around the synchronous dispatch below and removed right
			// after it.
			CommonUIManaged.D3DApp.theApp.NewMediaArrived +=new CommonUIManaged.D3DApp.NewMeidaArrivedHandler(OnNewMediaArrived);

			switch (GetFileType(file))
			{
				case FileType.VideoFile:
					PlayVideoFile(filename);
					break;
				case FileType.AudioFile:
					PlayAudioFile(filename);
					break;
				case FileType.PictureFile:
					PlayPictureFile(filename);
					break;
			}

			CommonUIManaged.D3DApp.theApp.NewMediaArrived -=new CommonUIManaged.D3DApp.NewMeidaArrivedHandler(OnNewMediaArrived);

		}

		private void PlayAudioFile(string filePath)
		{
			StopPlaying();
			// The pane is looked up by its XML layout name in the parent pane's assembly; if the
			// result is not an Audio_SlideShowPane, nothing plays.
			Audio_SlideShowPane slideShowPane = CommonUIManaged.D3DApp.theApp.SetActivePanePlugin("SlideShowPane.xml", this.m_nParentPane.Assembly) as Audio_SlideShowPane;

			if (slideShowPane == null)
			{
				return;
			}
			
			// The shared audio player is created on first use and registered with the view only
			// when it is created.
			if (D3DApp.AudioPlayer == null)
			{
				D3DApp.AudioPlayer = new AudioPlayer();
				(D3DApp.theApp.View as VelmeNix.App.DMXView).RegisterAudioPlayer();
			}

			if (D3DApp.AudioPlayer != null)
			{	
				slideShowPane.InitialAudio();
				IDMXFollowMe followme = slideShowPane as IDMXFollowMe;
				if (followme != null)
				{
					followme.SetCallerPane(this.m_nParentPane);
				}
				D3DApp.AudioPlayer.PlayURL(filePath);
			}
		}

		private void PlayPictureFile(string filePath)
		{
			StopPlaying();
			this.m_nSlideShowPane = CommonUIManaged.D3DApp.theApp.SetActivePanePlugin("SlideShowPane.xml", this.m_nParentPane.Assembly) as Audio_SlideShowPane;
			IDMXFollowMe followme = this.m_nSlideShowPane;
			if (followme != null)
			{
				followme.SetCallerPane(this.m_nParentPane);
			}
			this.m_nSlideShowPane.InitialSlideShow(filePath);
			m_nSlideShowPane.Play();
		}

		/// <summary>
		/// Stops the current follow-me pane only when it reports follow-me as enabled, then stops
		/// the shared audio player, so a new file does not start over the old one.
		/// </summary>
		private void StopPlaying()
		{

			if (D3DApp.theApp.View.DMXFollowMePane != null)
			{
				IDMXFollowMe followme = D3DApp.theApp.View.DMXFollowMePane as IDMXFollowMe;
				if (followme != null && followme.IsFollowMeEnabled())
				{
					followme.StopPlaying();
				}
			}

			if (D3DApp.AudioPlayer != null)
			{		
				D3DApp.AudioPlayer.Stop();
			}
		}

		private void PlayVideoFile(string filePath)
		{

		}
		
	}
}
