/*
 * Lets the user pick home folders for music, pictures and movies and stores them in SettingArgu.
 * Loaded binds the nine title, path and button controls and hides or shifts the rows that depend
 * on which plugins are present. It then hooks the three buttons to folder pickers and loads the
 * stored paths, with system-folder defaults. Each HomePath property keeps its path in a field and
 * copies it to the matching path text's Name, so the display follows every accepted change. OnOK
 * writes the three fields back whether or not they changed.
 */
using System;
using System.Xml;
using System.Drawing;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

using VelmeNix;
using VelmeNix.Controls;
using VelmeNix.Panes;

namespace DMX.Panes
{
	/// <summary>
	/// GeneralSettingLocation
	/// </summary>
	public class GeneralSettingLocation : SettingItemPane
	{
		/// <summary>
		/// Bound in Loaded; ResetPosition dereferences them directly, so it needs each control it
		/// touches to be present in the layout.
		/// </summary>
		private Text m_title_music = null;
		private Text m_title_picture = null;
		private Text m_title_movie = null;
		private Text m_txtFolder_music = null;
		private Text m_txtFolder_picture = null;
		private Text m_txtFolder_movie = null;
		private Button m_btn_music = null;
		private Button m_btn_picture = null;
		private Button m_btn_movie = null;

		#region Update Variables
		/// <summary>
		/// Start as empty strings rather than null, so the Equals test in each setter and the
		/// Length tests in InitRegister work before any path is loaded.
		/// </summary>
		private string m_szHomePath_music = "";
		private string m_szHomePath_picture = "";
		private string m_szHomePath_movie = "";
		protected string MusicHomePath
		{
			set
			{
				// A null value is ignored and the previous path stays; an equal value returns
				// early and leaves the text untouched.
				if (value == null)
					return;
				if (m_szHomePath_music.Equals(value) == true)
					return;

				m_szHomePath_music = value;
				// Before Loaded binds the text control, the path is still stored and only the
				// display update is skipped.
				if (m_txtFolder_music == null)
					return;
				m_txtFolder_music.Name = m_szHomePath_music;

			}
			get
			{
				return m_szHomePath_music;
			}
		}

		protected string PictureHomePath
		{
			set
			{
				if (value == null)
					return;
				if (m_szHomePath_picture.Equals(value) == true)
					return;

				m_szHomePath_picture = value;
				if (m_txtFolder_picture == null)
					return;
				m_txtFolder_picture.Name = m_szHomePath_picture;
			}
			get
			{
				return m_szHomePath_picture;
			}
		}

		protected string MovieHomePath
		{
			set
			{
				if (value == null)
					return;
				if (m_szHomePath_movie.Equals(value) == true)
					return;

				m_szHomePath_movie = value;
				if (m_txtFolder_movie == null)
					return;
				m_txtFolder_movie.Name = m_szHomePath_movie;
			}
			get
			{
				return m_szHomePath_movie;
			}
		}

		#endregion

		#region Constructor/Desctructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent.</param>
		/// <param name="node">Node.</param>
		/// <param name="iAssembly">Assembly.</param>
		public GeneralSettingLocation(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}
		#endregion
		#region For Update with
		/// <summary>
		/// Reset display position according to installation.
		/// </summary>
		private void ResetPosition()
		{
			// Pos counts the rows kept visible so far; each shown row is moved up by 140 for every
			// hidden row above it.
			int Pos = 0;
			if (DMXApp.theDMXApp.DMXPluginApp.WithMusicPlugin() == false)
			{ //music plugin
				m_title_music.Visible = false;
				m_txtFolder_music.Visible = false;
				m_btn_music.Visible = false;
			}
			else
			{
				Pos++;
			}

			if (DMXApp.theDMXApp.DMXPluginApp.WithPicturePlugin() == false)
			{ //Picture plugin
				m_title_picture.Visible = false;
				m_txtFolder_picture.Visible = false;
				m_btn_picture.Visible = false;
			}
			else 
			{
				// Pos is 0 only when the music row is hidden; then 140*(0-1) = -140 moves the
				// picture row into the first slot.
				if (Pos < 1)
				{
					Rectangle rc = m_title_picture.OriginalRect;
					rc.Offset(0, 140 * (Pos - 1));
					m_title_picture.OriginalRect = rc;

					rc = m_txtFolder_picture.OriginalRect;
					rc.Offset(0, 140 * (Pos - 1));
					m_txtFolder_picture.OriginalRect = rc;

					rc = m_btn_picture.OriginalRect;
					rc.Offset(0, 140 * (Pos - 1));
					m_btn_picture.OriginalRect = rc;
				}
				Pos++;
			}

			if (DMXApp.theDMXApp.DMXPluginApp.WithMoviePlugin() == false)
			{ //Movie plugin
				m_title_movie.Visible = false;
				m_txtFolder_movie.Visible = false;
				m_btn_movie.Visible = false;
			}
			else
			{
				// With Pos 0 (music and picture hidden) the offset is 140*(0-2) = -280; with Pos 1
				// it is -140; with Pos 2 the row keeps its place.
				if (Pos <2)
				{
					Rectangle rc = m_title_movie.OriginalRect;
					rc.Offset(0, 140 * (Pos - 2));
					m_title_movie.OriginalRect = rc;

					rc = m_txtFolder_movie.OriginalRect;
					rc.Offset(0, 140 * (Pos - 2));
					m_txtFolder_movie.OriginalRect = rc;

					rc = m_btn_movie.OriginalRect;
					rc.Offset(0, 140 * (Pos - 2));
					m_btn_movie.OriginalRect = rc;
				}
			}
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// OnLoaded
		/// </summary>
		public override void Loaded()
		{
			m_title_music = m_children["musictitle"] as Text;
			m_title_picture = m_children["picturetitle"] as Text;
			m_title_movie = m_children["movietitle"] as Text;

			m_txtFolder_music = m_children["musicpathinfo"] as Text;
			m_txtFolder_picture = m_children["picturepathinfo"] as Text;
			m_txtFolder_movie = m_children["moviepathinfo"] as Text;

			m_btn_music = m_children["musicselect.button"] as Button;
			m_btn_picture = m_children["pictureselect.button"] as Button;
			m_btn_movie = m_children["movieselect.button"] as Button;

			// The controls are bound before InitRegister, so the HomePath setters can show the
			// loaded paths in the text controls.
			ResetPosition();
			RegisterButton();
			InitRegister();
			base.Loaded();
		}

		protected void RegisterButton()
		{
			if (m_btn_music != null)
				m_btn_music.Click += new System.EventHandler(OnMusicSelectFolder);
			if (m_btn_picture != null)
				m_btn_picture.Click += new System.EventHandler(OnPictureSelectFolder);
			if (m_btn_movie != null)
				m_btn_movie.Click += new System.EventHandler(OnMovieSelectFolder);
		}

		protected void OnMusicSelectFolder(object o, EventArgs e)
		{
			// The current directory is saved here and restored at the end, so the folder picker
			// leaves the process working directory as it found it.
			string ori = System.Environment.CurrentDirectory;//Record current path
			string res = (string)ResourceManager.theResourceManager.GetString(0, "selectfolder.string");
			// The picker opens at the current music path and uses a title read from resource set
			// 0.
			FileFolderSelector10.FileSelectorSetting.DefaultDirectory = MusicHomePath;
			FileFolderSelector10.FileSelectorSetting.SelectorTitle = res;
			FileSelectorResult folderResult;
			FileFolderSelector10.BrowseForFolder(D3DApp.theApp, out folderResult);
			// Only Result 1 updates the path; any other value leaves it unchanged.
			if (folderResult.Result == 1)
			{
				MusicHomePath = folderResult.CurrentFolder;
			}
			//Reset current path
			System.Environment.CurrentDirectory = ori;
		}

		/// <summary>
		/// Same flow as OnMusicSelectFolder, applied to the picture path.
		/// </summary>
		protected void OnPictureSelectFolder(object o, EventArgs e)
		{
			string ori = System.Environment.CurrentDirectory;//Record current path
			string res = (string)ResourceManager.theResourceManager.GetString(0, "selectfolder.string");
			FileFolderSelector10.FileSelectorSetting.DefaultDirectory = PictureHomePath;
			FileFolderSelector10.FileSelectorSetting.SelectorTitle = res;
			FileSelectorResult folderResult;
			FileFolderSelector10.BrowseForFolder(D3DApp.theApp, out folderResult);
			if (folderResult.Result == 1)
			{
				PictureHomePath = folderResult.CurrentFolder;
			}
			//Reset current path
			System.Environment.CurrentDirectory = ori;
		}

		/// <summary>
		/// Same flow as OnMusicSelectFolder, applied to the movie path.
		/// </summary>
		protected void OnMovieSelectFolder(object o, EventArgs e)
		{
			string ori = System.Environment.CurrentDirectory;//Record current path
			string res = (string)ResourceManager.theResourceManager.GetString(0, "selectfolder.string");
			FileFolderSelector10.FileSelectorSetting.DefaultDirectory = MovieHomePath;
			FileFolderSelector10.FileSelectorSetting.SelectorTitle = res;
			FileSelectorResult folderResult;
			FileFolderSelector10.BrowseForFolder(D3DApp.theApp, out folderResult);
			if (folderResult.Result == 1)
			{
				MovieHomePath = folderResult.CurrentFolder;
			}
			//Reset current path
			System.Environment.CurrentDirectory = ori;
		}

		/// <summary>
		/// Rebuild location pane
		/// </summary>
		public void InitRegister()
		{
			//Music
			MusicHomePath = SettingArgu.MusicSetting_General_HomeDirectory;
			// An empty stored value falls back to the user's Music folder; a null one is ignored
			// by the setter, so Length then reads the previous field value.
			if (MusicHomePath.Length == 0)
				MusicHomePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyMusic);
			//Picture
			PictureHomePath = SettingArgu.PictureSetting_General_HomeDirectory;
			if (PictureHomePath.Length == 0)
				PictureHomePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
			//Movie
			MovieHomePath = SettingArgu.MovieSetting_General_HomeDirectory;
			// With no stored movie path, the default is the Documents folder and a localized
			// folder name joined by a backslash.
			if (MovieHomePath.Length == 0)
				MovieHomePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) +
					                       "\\" + ResourceManager.theResourceManager.GetString(Assembly,"myvideos.home.default");
		}
		/// <summary>
		/// OnOk
		/// </summary>
		/// <param name="o">Object.</param>
		/// <param name="e">The event.</param>
		protected override void OnOK(object o, System.EventArgs e)
		{
			// All three paths are written, including unchanged ones, before the base handler runs.
			SettingArgu.MusicSetting_General_HomeDirectory = MusicHomePath;
			SettingArgu.PictureSetting_General_HomeDirectory = PictureHomePath;
			SettingArgu.MovieSetting_General_HomeDirectory = MovieHomePath;
			base.OnOK(o, e);
		}
		#endregion
	}
}
