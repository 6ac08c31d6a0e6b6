/*
 * Builds the home menu from seven named verb buttons and routes each one to its handler. Loaded
 * runs the base Loaded first; RegisterButtons then binds each button, sets its category to None
 * and its verb. It subscribes the same-named handler to both Click and SelectionKey, so mouse and
 * key selection behave alike. Settings and music open fixed panes when LoadPlugins returns false,
 * pictures, movies and extras only call LoadPlugins, and applications and help do nothing.
 */
using CommonUIManaged.UIObjects;
using System.Xml;
using static CommonUIManaged.PlugIn.LocationKey;
using CommonUIManaged.PlugIn;
using CommonUIManaged.Utility;
using VelmeNix.Controls;
using CommonUIManaged.Engine;

namespace DMX.Panes
{
	/// <summary>
	/// HomeMenuPane.
	/// </summary>
	public class HomeMenuPane : Pane
	{
		#region Variables
		/// <summary>
		/// Bound in RegisterButtons; a button missing from the layout stays null and gets no
		/// handlers, so its handlers never run.
		/// </summary>
		private VerbButton m_settings = null;
		private VerbButton m_music = null;
		private VerbButton m_pictures = null;
		private VerbButton m_movies = null;
		private VerbButton m_applictions = null;
		private VerbButton m_extras = null;
		private VerbButton m_help = null;
		#endregion

		#region Constructor/Desctructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent.</param>
		/// <param name="node">Node.</param>
		/// <param name="iAssembly">Assembly.</param>
		public HomeMenuPane(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// OnLoaded
		/// </summary>
		public override void Loaded()
		{
			base.Loaded();
			RegisterButtons();
		}
		/// <summary>
		/// Register button
		/// </summary>
		private void RegisterButtons()
		{
			// Lookups go through the pane's indexer rather than m_children.
			m_settings = this["settings.button"] as VerbButton;
			m_music = this["music.button"] as VerbButton;
			m_pictures = this["pictures.button"] as VerbButton;
			m_movies = this["movies.button"] as VerbButton;
			m_applictions = this["applications.button"] as VerbButton;
			m_extras = this["extras.button"] as VerbButton;
			m_help = this["help.button"] as VerbButton;

			if (m_settings != null)
			{
				m_settings.CategoryID = Category.CategoryID.None;
				// The verb is set before the handlers are attached, so it is in place before any
				// click or key selection.
				m_settings.VerbID = Verb.Settings;                          
				m_settings.Click += new System.EventHandler(OnSettings);
				m_settings.SelectionKey += new System.Windows.Forms.KeyEventHandler(OnSettings);
			}

			if (m_music!= null)
			{
				m_music.CategoryID = Category.CategoryID.None;
				m_music.VerbID = Verb.Music;
				m_music.Click +=new System.EventHandler(OnMusic);
				m_music.SelectionKey +=new System.Windows.Forms.KeyEventHandler(OnMusic);
			}

			if (m_pictures!= null)
			{
				m_pictures.CategoryID = Category.CategoryID.None;
				m_pictures.VerbID = Verb.Pictures;
				m_pictures.Click+=new System.EventHandler(OnPictures);
				m_pictures.SelectionKey +=new System.Windows.Forms.KeyEventHandler(OnPictures);
			}

			if (m_movies!= null)
			{
				m_movies.CategoryID = Category.CategoryID.None;
				m_movies.VerbID = Verb.Movies;
				m_movies.Click +=new System.EventHandler(OnMovies);
				m_movies.SelectionKey +=new System.Windows.Forms.KeyEventHandler(OnMovies);
			}

			if (m_applictions!= null)
			{
				m_applictions.CategoryID = Category.CategoryID.None;
				m_applictions.VerbID = Verb.Applications;
				m_applictions.Click+=new System.EventHandler(OnApplications);
				m_applictions.SelectionKey +=new System.Windows.Forms.KeyEventHandler(OnApplications);
			}

			if (m_extras!= null)
			{
				m_extras.CategoryID = Category.CategoryID.None;
				m_extras.VerbID = Verb.Extras;
				m_extras.Click+=new System.EventHandler(OnExtras);
				m_extras.SelectionKey +=new System.Windows.Forms.KeyEventHandler(OnExtras);
			}

			if (m_help!= null)
			{
				m_help.CategoryID = Category.CategoryID.None;
				m_help.VerbID = Verb.Help;
				m_help.Click+=new System.EventHandler(OnHelp);
				m_help.SelectionKey +=new System.Windows.Forms.KeyEventHandler(OnHelp);
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// When LoadPlugins returns false the built-in SettingsPane layout is opened; on true
		/// nothing more is done here.
		/// </summary>
		private void OnSettings(object sender, System.EventArgs e)
		{
			if (!m_settings.LoadPlugins())
				DMXApp.theDMXApp.SetActivePane("SettingsPane.xml");
		}

		/// <summary>
		/// Key variant of the handler above with the same fallback; the overload is chosen by the
		/// delegate type it is subscribed with.
		/// </summary>
		private void OnSettings(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (!m_settings.LoadPlugins())
				DMXApp.theDMXApp.SetActivePane("SettingsPane.xml");
		}

		/// <summary>
		/// Falls back to the MusicMenu layout when LoadPlugins returns false.
		/// </summary>
		private void OnMusic(object sender, System.EventArgs e)
		{
			if (!m_music.LoadPlugins())
				DMXApp.theDMXApp.SetActivePane("MusicMenu.xml");
		}

		private void OnMusic(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (!m_music.LoadPlugins())
				DMXApp.theDMXApp.SetActivePane("MusicMenu.xml");
		}

		/// <summary>
		/// The result of LoadPlugins is ignored, so there is no fallback pane for pictures, movies
		/// or extras.
		/// </summary>
		private void OnPictures(object sender, System.EventArgs e)
		{
			m_pictures.LoadPlugins();
		}

		private void OnPictures(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			m_pictures.LoadPlugins();
		}

		private void OnMovies(object sender, System.EventArgs e)
		{
			m_movies.LoadPlugins();
		}

		private void OnMovies(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			m_movies.LoadPlugins();
		}

		/// <summary>
		/// Subscribed to both events but empty, so the applications button triggers no action.
		/// </summary>
		private void OnApplications(object sender, System.EventArgs e)
		{
		}

		private void OnApplications(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		private void OnExtras(object sender, System.EventArgs e)
		{
			m_extras.LoadPlugins();
		}

		private void OnExtras(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			m_extras.LoadPlugins();
		}

		/// <summary>
		/// Subscribed to both events but empty, so the help button triggers no action.
		/// </summary>
		private void OnHelp(object sender, System.EventArgs e)
		{
		}

		private void OnHelp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}
		#endregion
	}
}
