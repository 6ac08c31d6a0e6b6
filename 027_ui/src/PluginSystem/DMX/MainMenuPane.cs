/*
 * Drives the main menu pane: it wires the fixed category buttons to the view's launch methods,
 * swaps the focus icon, and keeps the plugin list in sync with the Plugins folder. A
 * FileSystemWatcher on *.dmx files only raises a flag while the pane is visible. The list is then
 * refreshed in RenderChildren, so the reload happens in the render pass rather than on the
 * watcher's thread. The watcher is created in the constructor but starts raising events only at
 * the end of Loaded.
 */
using System;
using System.Xml;
using System.Drawing;

using Microsoft.Win32;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.PlugIn;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

using DMX.Controls;
using VelmeNix.Plugin;

using Bitmap = CommonUIManaged.UIObjects.Bitmap;

namespace DMX
{
	/// <summary>
	/// This is the class for proper handling the starting DMXPane defined
	/// in DMXAPP.xml
	/// </summary>
	public class MainMenuPane : Pane
	{
		private Button UpBtn;
        private Button DownBtn;

 		public bool NeedReloadPlugins
		{
			get { return m_bNeedReloadPlugins; }
			set { m_bNeedReloadPlugins = value; }
		}

		/// <summary>
		/// Showing the pane also records the main menu as the app's current location, which other
		/// panes read to decide context.
		/// </summary>
		public override bool Visible
		{
			get { return base.Visible; }
			set
			{
				base.Visible = value;
				if (value)
				{
					D3DApp.theApp.CurrentLocation = new LocationKey(Category.CategoryID.MainMenu, LocationKey.Verb.None);
				}
			}
		}

		// For focus changed animation
		private Bitmap m_visibleIcon = null;
		/// <summary>
		/// Watches the Plugins folder beneath the current working directory for *.dmx files being
		/// written, created, deleted or renamed.
		/// </summary>
		private System.IO.FileSystemWatcher watcher = null;
		/// <summary>
		/// Set from watcher callbacks and cleared in RenderChildren after the list refresh.
		/// </summary>
		private bool m_bNeedReloadPlugins = false;

		public MainMenuPane(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			if (watcher == null)
			{
				string strCurrentDir = System.IO.Directory.GetCurrentDirectory() + @"\Plugins";
				watcher = new System.IO.FileSystemWatcher();
				watcher.Path = strCurrentDir;
				watcher.NotifyFilter = System.IO.NotifyFilters.LastWrite
					| System.IO.NotifyFilters.FileName
					| System.IO.NotifyFilters.DirectoryName;
				watcher.Filter = "*.dmx";
				watcher.Changed += new System.IO.FileSystemEventHandler(OnChanged);
				watcher.Created += new System.IO.FileSystemEventHandler(OnChanged);
				watcher.Deleted += new System.IO.FileSystemEventHandler(OnChanged);
			}		
		}

		/// <summary>
		/// Runs on a watcher thread, so it only sets the flag; changes made while the menu is
		/// hidden are ignored here and picked up by the refresh in ShowPane.
		/// </summary>
		private void OnChanged(object source, System.IO.FileSystemEventArgs e)
		{
			if (Visible)
			{
				NeedReloadPlugins = true;
			}
		}

		/// <summary>
		/// Refreshing before base.RenderChildren lets the updated plugin list be drawn in the same
		/// frame; it assumes the "mainmenu.list" child exists.
		/// </summary>
		public override void RenderChildren(Device device)
		{
			if (NeedReloadPlugins)
			{
				MainMenuList list = m_children["mainmenu.list"] as MainMenuList;
				list.Refresh();
				NeedReloadPlugins = false;
			}
			base.RenderChildren (device);
		}

		public override void HidePane()
		{
			base.HidePane ();
		}

		/// <summary>
		/// Refreshes the list on every show so theme changes take effect, then runs a DVD
		/// auto-launch that was held back and clears the F1 block.
		/// </summary>
		public override void ShowPane()
		{
			base.ShowPane ();
			MainMenuList list = m_children["mainmenu.list"] as MainMenuList;
			if (list != null)
				list.Refresh(); //in order to reload themes
			if (DMXApp.theApp.bBlockDVDAutoLaunch)
			{
				DMXApp.theApp.ResetAutoLaunchDVD();
				DMXApp.theApp.View.LaunchDVD(null);
			}
			if (DMXApp.theApp.bBlockF1Key)
			{
				DMXApp.theApp.bBlockF1Key = false;
			}
		}

		/// <summary>
		/// The up/down buttons must be looked up before RecalUpDownBtnPosition, which moves them.
		/// </summary>
		public override void Loaded()
		{
			Button btn = this["pictures"] as Button;
            UpBtn = m_children["up.button"] as Button;
            DownBtn = m_children["down.button"] as Button;
            if (UpBtn != null)
                UpBtn.Click += new EventHandler(OnUpBtnClicked);
            if (DownBtn != null)
                DownBtn.Click += new EventHandler(OnDownBtnClicked);
            RecalUpDownBtnPosition();
			if (btn != null)
			{
				btn.Click += new EventHandler(OnPicturesClicked);
				btn.FocusSet += new EventHandler(this.OnButtonFocused);
			}

			btn = this["music"] as Button;
			if (btn != null)
			{
				btn.Click += new EventHandler(OnMusicClicked);
				btn.FocusSet += new EventHandler(this.OnButtonFocused);
			}

			btn = this["movies"] as Button;
			if (btn != null)
			{
				btn.Click += new EventHandler(OnMoviesClicked);
				btn.FocusSet += new EventHandler(this.OnButtonFocused);
			}

			btn = this["applications"] as Button;
			if (btn != null)
			{
				btn.Click += new EventHandler(OnApplicationsClicked);
				btn.FocusSet += new EventHandler(this.OnButtonFocused);
			}

			btn = this["extras"] as Button;
			if (btn != null)
			{
				btn.Click += new EventHandler(OnExtrasClicked);
				btn.FocusSet += new EventHandler(this.OnButtonFocused);
			}

			btn = this["settings"] as Button;
			if (btn != null)
			{
				btn.Click += new EventHandler(OnSettingsClicked);
				btn.FocusSet += new EventHandler(this.OnButtonFocused);
			}

			btn = this["help"] as Button;
			if (btn != null)
			{
				btn.Click += new EventHandler(OnHelpClicked);
				btn.FocusSet += new EventHandler(this.OnButtonFocused);
			}
			// Navigation wrap-around is set up before base.Loaded, and the watcher is enabled only
			// once all children are wired.
			SetupNavigationRewind();
			base.Loaded();
			if (watcher != null)
				watcher.EnableRaisingEvents = true;
		}
        /// <summary>
        /// Places the up button just above, and the down button at, the vertical midpoint of the
        /// visible list rows. Example: top 100, cell height 40, 5 rows gives 100 + 40*5/2 = 200, so
        /// a 30-pixel-high up button moves to y 170 and the down button to y 200. The
        /// multiplication happens before the integer division.
        /// </summary>
        private void RecalUpDownBtnPosition()
        {
            MainMenuList list = m_children["mainmenu.list"] as MainMenuList;
            int moviePosY = 0;
            if (list != null)
            {
                int nRows = list.RowsPerPage;
                moviePosY = list.OriginalRect.Top + list.CellSize.Height *nRows/ 2;
                if (UpBtn != null)
                    UpBtn.OriginalRect = new Rectangle(UpBtn.OriginalRect.X, moviePosY - UpBtn.OriginalRect.Height, UpBtn.OriginalRect.Width, UpBtn.OriginalRect.Height);
                if (DownBtn != null)
                    DownBtn.OriginalRect = new Rectangle(DownBtn.OriginalRect.X, moviePosY, DownBtn.OriginalRect.Width, DownBtn.OriginalRect.Height);
            }
        }
        public void SetUpDownBtnVisible(bool visible)
        {
            if (UpBtn != null)
                UpBtn.Visible = visible;
            if (DownBtn != null)
                DownBtn.Visible = visible;
        }
		/// <summary>
		/// Makes focus wrap: pressing left on music moves to help, and right on help moves back to
		/// music.
		/// </summary>
		protected void SetupNavigationRewind()
		{
			Button m=this["music"] as Button;
			Button h=this["help"] as Button;
			if(m!=null && h!=null)
			{
				m.UpdateNeighborInfo(h, NeighborInfo.Direction.left);
				h.UpdateNeighborInfo(m, NeighborInfo.Direction.right);
			}
		}
        /// <summary>
        /// StepFunction(true) scrolls the list up one step and false scrolls it down.
        /// </summary>
        public void OnUpBtnClicked(object o, EventArgs e)
        {
            MainMenuList list = m_children["mainmenu.list"] as MainMenuList;
            if (list != null)
                list.StepFunction(true);
        }
        public void OnDownBtnClicked(object o, EventArgs e)
        {
            MainMenuList list = m_children["mainmenu.list"] as MainMenuList;
            if (list != null)
                list.StepFunction(false);
        }
		public void OnPicturesClicked(object o, EventArgs e)
		{
			VelmeNix.App.DMXView dmx_view = DMXApp.theDMXApp.View as VelmeNix.App.DMXView;
			dmx_view.LaunchPictures();
		}

		public void OnMusicClicked(object o, EventArgs e)
		{
			VelmeNix.App.DMXView dmx_view = DMXApp.theDMXApp.View as VelmeNix.App.DMXView;
			dmx_view.LaunchMusic(null);
		}

		public void OnMoviesClicked(object o, EventArgs e)
		{
			VelmeNix.App.DMXView dmx_view = DMXApp.theDMXApp.View as VelmeNix.App.DMXView;
			dmx_view.LaunchMovies(null);
		}

		public void OnSettingsClicked(object o, EventArgs e)
		{
			VelmeNix.App.DMXView dmx_view = DMXApp.theDMXApp.View as VelmeNix.App.DMXView;
			dmx_view.LaunchSettings();
		}

		public void OnApplicationsClicked(object o, EventArgs e)
		{
			VelmeNix.App.DMXView dmx_view = DMXApp.theDMXApp.View as VelmeNix.App.DMXView;
			dmx_view.LaunchApplications();
		}

		public void OnExtrasClicked(object o, EventArgs e)
		{
			VelmeNix.App.DMXView dmx_view = DMXApp.theDMXApp.View as VelmeNix.App.DMXView;
			dmx_view.LaunchExtras();
		}

		public void OnHelpClicked(object o, EventArgs e)
		{
			VelmeNix.App.DMXView dmx_view = DMXApp.theDMXApp.View as VelmeNix.App.DMXView;
			dmx_view.LaunchHelp();
		}

		/// <summary>
		/// Keeps at most one category icon visible, tracked in m_visibleIcon. The previous icon is
		/// hidden and its animation reset, and the icon for the newly focused button is loaded on
		/// first use if not preloaded. Its animations then restart as it is shown. An unrecognised
		/// button ID leaves no icon visible.
		/// </summary>
		public void OnButtonFocused(object o, EventArgs e)
		{
			Button btn = o as Button;
			Bitmap bitmap = null;

			if (btn != null)
			{
				// In order to search faster, I compare the string through its reference first
				switch (btn.ID)
				{
					case "music":
						bitmap = this["music.icon"] as Bitmap;
						break;
						 
					case "pictures":
						bitmap = this["pictures.icon"] as Bitmap;
						break;

					case "movies":
						bitmap = this["movies.icon"] as Bitmap;
						break;

					case "applications":
						bitmap = this["applications.icon"] as Bitmap;
						break;

					case "extras":
						bitmap = this["extras.icon"] as Bitmap;
						break;

					case "settings":
						bitmap = this["settings.icon"] as Bitmap;
						break;

					case "help":
						bitmap = this["help.icon"] as Bitmap;
						break;
				}

				if (bitmap != null && !bitmap.Preload)
				{
					bitmap.LoadImage();
				}

				// Set visible property of the icon
				if (m_visibleIcon != null)
				{
					m_visibleIcon.Visible = false;
					m_visibleIcon.ResetAnimations();
				}

				if (bitmap != null)
				{
					bitmap.ResetAnimations();
					bitmap.Visible = true;
				}
				m_visibleIcon = bitmap;
			}
		}
	}
}
