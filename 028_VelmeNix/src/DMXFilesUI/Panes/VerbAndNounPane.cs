using System;
using System.Collections.Specialized;
using System.Xml;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using static CommonUIManaged.Engine.Category;
using CommonUIManaged.PlugIn;
using VelmeNix.Controls;
using VelmeNix.App;

namespace VelmeNix.Panes
{
    /// <summary>
    /// Base pane for the verb buttons and the noun toolbar. Each control is looked up by its layout
    /// ID and may be absent, so every use is guarded by a null check.
    /// </summary>
    public class VerbAndNounPane:PaneWithTips
    {
        protected bool AllButtonStates
        {
            // Only Edit and Export follow this flag. The other verbs are left as they are.
            set
            {
                if ( m_edit != null  )
                {
                    m_edit.Enabled = value;
                }
                if ( m_export != null  )
                {
                    m_export.Enabled = value;
                }
            }
        }
        protected VerbButton m_acquire = null;
        protected VerbButton m_playall = null;
        protected ComboBox m_sort = null;
        protected VerbButton m_edit = null;
        protected VerbButton m_export = null;
        protected VerbButton m_reserved = null;
        protected VerbButton m_settings = null;
        protected VerbButton m_help = null;
        protected VerbButton m_services = null;
        protected NounToolbar m_nouns = null;

        public VerbAndNounPane( UIObject parent, XmlNode node, int iAssembly ):base( parent, node, iAssembly )
        {
        }

        /// <summary>
        /// Overridde from base class.
        /// This method performs tasks that need to happen after the verb pane is setup.
        /// </summary>
        public override void Loaded()
        {
            // A control missing from the layout, or of another type, leaves its field null.
            m_acquire = this[ "acquire.button" ] as VerbButton;
            m_playall = this[ "play.button" ] as VerbButton;
            m_sort		= this[ "sort.combo" ] as ComboBox;
            m_edit = this[ "edit.button" ] as VerbButton;
            m_export = this[ "export.button" ] as VerbButton;
            m_reserved = this[ "reserved.button" ] as VerbButton;
            m_settings = this[ "settings.button" ] as VerbButton;
            m_help = this[ "help.button" ] as VerbButton;
            m_services = this[ "services.button" ] as VerbButton;
            m_nouns = this[ "noun.toolbar" ] as NounToolbar;

            // Handlers and verbs are attached before base.Loaded. Derived panes that call this
            // Loaded first can rely on the fields being filled.
            RegisterButtons();
            MapVerbs();
            base.Loaded();
        }

        /// <summary>
        /// Sets current category on all buttons
        /// </summary>
        /// <param name="m_ID"></param>
        protected virtual void SetCategoryID( CommonUIManaged.Engine.Category.CategoryID m_ID )
        {
            // The sort combo gets no category. The noun toolbar gets the category but no verb.
            if ( m_acquire != null  )
            {
                m_acquire.CategoryID  = m_ID;
            }
            if ( m_playall != null  )
            {
                m_playall.CategoryID = m_ID;
            }
            if ( m_edit != null  )
            {
                m_edit.CategoryID = m_ID;
            }
            if ( m_export != null  )
            {
                m_export.CategoryID = m_ID;
            }
            if ( m_reserved != null  )
            {
                m_reserved.CategoryID = m_ID;
            }
            if ( m_settings != null  )
            {
                m_settings.CategoryID = m_ID;
            }
            if ( m_help != null )
            {
                m_help.CategoryID = m_ID;
            }
            if ( m_services != null )
            {
                m_services.CategoryID = m_ID;
            }
            if ( m_nouns != null )
            {
                m_nouns.CategoryID = m_ID;
            }

        }

        /// <summary>
        /// Maps buttons to their verbs
        /// </summary>
        protected virtual void MapVerbs()
        {
            // m_sort and m_nouns have no verb.
            if ( m_acquire != null  )
            {
                m_acquire.VerbID = LocationKey.Verb.Acquire;
            }
            if ( m_playall != null  )
            {
                m_playall.VerbID = LocationKey.Verb.PlayAll;
            }
            if ( m_edit != null  )
            {
                m_edit.VerbID = LocationKey.Verb.Edit;
            }
            if ( m_export != null  )
            {
                m_export.VerbID = LocationKey.Verb.Export;
            }
            if ( m_reserved != null  )
            {
                m_reserved.VerbID = LocationKey.Verb.Reserved;
            }
            if ( m_settings != null  )
            {
                m_settings.VerbID = LocationKey.Verb.Settings;
            }
            if ( m_help != null  )
            {
                m_help.VerbID = LocationKey.Verb.Help;
            }
            if ( m_services != null  )
            {
                m_services.VerbID = LocationKey.Verb.Services;
            }
        }

        /// <summary>
        /// Registers and event handler with all buttons
        /// </summary>
        protected virtual void RegisterButtons()
        {
            if ( m_acquire != null )
            {
                m_acquire.Click += new EventHandler( OnAcquire );
            }
            if ( m_playall != null )
            {
                m_playall.Click += new EventHandler( OnPlayAll );
            }
            // The sort combo is the only control wired twice, for Click and for SelectionChanged.
            if ( m_sort != null)
            {
                m_sort.Click += new EventHandler( OnSort );
            }
            if ( m_edit != null )
            {
                m_edit.Click += new EventHandler( OnEdit );
            }
            if ( m_export != null )
            {
                m_export.Click += new EventHandler( OnExport );
            }
            if ( m_reserved != null )
            {
                m_reserved.Click += new EventHandler( OnReserved );
            }
            if ( m_settings != null )
            {
                m_settings.Click += new EventHandler( OnSettings );
            }
            if ( m_help != null )
            {
                m_help.Click += new EventHandler( OnHelp );
            }
            if ( m_sort != null )
            {
                m_sort.SelectionChanged += new EventHandler( OnSortSelectionChanged );
            }
            if ( m_services != null )
            {
                m_services.Click += new EventHandler( OnServices );
            }
        }

        /// <summary>
        /// Calls plugin method when acquire verb is clicked. Adds special 
        /// processing to propigate the selected files before plugin processing.
        /// </summary>
        /// <param name="sender">Calling object.</param>
        /// <param name="e">Event args.</param>
        public virtual void OnAcquire( object sender, EventArgs e )
        {
            // The selection is gathered first so the plugins act on the current files. m_acquire
            // is non-null here because this handler is attached only when the button was found.
            SetupSelectedFileList();
            m_acquire.LoadPlugins();
        }

        /// <summary>
        /// Calls plugin method when playall verb is clicked. Adds special processing 
        /// to propigate the selected files before plugin processing.
        /// </summary>
        /// <param name="sender">Calling object.</param>
        /// <param name="e">Event args.</param>
        public virtual void OnPlayAll( object sender, EventArgs e )
        {
            SetupSelectedFileList();
            m_playall.LoadPlugins();
        }

        /// <summary>
        /// Derived classes need to implement this function to get the proper behavior
        /// of sort when selected. 
        /// </summary>
        /// <param name="sender">Calling object.</param>
        /// <param name="e">Event args.</param>
        public virtual void OnSort( object sender, EventArgs e )
        {
        }

        /// <summary>
        /// Calls plugin method when edit verb is clicked. Adds special processing to
        /// propigate the selected files before plugin processing.
        /// </summary>
        /// <param name="sender">Calling object.</param>
        /// <param name="e">Event args.</param>
        public virtual void OnEdit( object sender, EventArgs e )
        {
            SetupSelectedFileList();
            m_edit.LoadPlugins();
        }

        /// <summary>
        /// Calls plugin method when export verb is clicked. Adds special processing 
        /// to propigate the selected files before plugin processing.
        /// </summary>
        /// <param name="sender">Calling object.</param>
        /// <param name="e">Event args.</param>
		public virtual void OnExport( object sender, EventArgs e )
		{
            SetupSelectedFileList();
			m_export.LoadPlugins();
		}
		
		/// <summary>
		/// Calls plugin method when Reserved verb is clicked. Adds special processing 
		///to propigate the selected files before plugin processing.
		/// </summary>
		/// <param name="sender">Calling object.</param>
		/// <param name="e">Event args.</param>
		public virtual void OnReserved( object sender, EventArgs e )
		{
            SetupSelectedFileList();
			m_reserved.LoadPlugins();
		}

		/// <summary>
		/// Calls plugin method when settings verb is clicked. Adds special processing
		/// to propigate the selected files before plugin processing.
		/// </summary>
		/// <param name="sender">Calling object.</param>
		/// <param name="e">Event args.</param>
		public virtual void OnSettings( object sender, EventArgs e )
		{
            SetupSelectedFileList();
			m_settings.LoadPlugins();
		}

        /// <summary>
        /// Derived classes need to implement this function to get the proper behavior
        /// of sort when selection has changed. 
        /// </summary>
        /// <param name="sender">Calling object.</param>
        /// <param name="e">Event args.</param>
        public virtual void OnSortSelectionChanged( object sender, EventArgs e )
        {
        }

        /// <summary>
        /// Calls plugin method when help verb is clicked. Adds special processing to
        /// propigate the selected files before plugin processing.
        /// </summary>
        /// <param name="sender">Calling object.</param>
        /// <param name="e">Event args.</param>
        public virtual void OnHelp( object sender, EventArgs e )
		{
            SetupSelectedFileList();
			m_help.LoadPlugins();
		}

		/// <summary>
		/// Calls plugin method when services verb is clicked. Adds special processing to
		/// propigate the selected files before plugin processing.
		/// </summary>
		/// <param name="sender">Calling object.</param>
		/// <param name="e">Event args.</param>
		public virtual void OnServices( object sender, EventArgs e )
		{
            SetupSelectedFileList();
			m_services.LoadPlugins();
		}

        /// <summary>
        /// Derrived classes will need to provide the implementation for the option to
        /// find out what files were selected in the thumbnaillist.
        /// </summary>
        public virtual void SetupSelectedFileList()
        {
        }

        /// <summary>
        /// The base returns null, so callers must handle a null collection.
        /// </summary>
        public virtual StringCollection SelectedFilesUnparsed()
        {
            return null;
        }

        protected virtual void SetNavigationInformation( string name )
        {
            // Looked up on every call. Nothing happens when the layout has no
            // navigating.information text.
            Text NavigationInfo = this[ "navigating.information" ] as Text;;
            if ( NavigationInfo != null )
            {
                NavigationInfo.Name = name;
            }
        }
    }
}
