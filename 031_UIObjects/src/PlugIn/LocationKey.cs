/*
 * Describes where and how a plug-in entry appears: a category page plus a verb, with button,
 * selection and tooltip text, a texture, a category name, an argument and a callback. Every value
 * sits behind a plain get/set property with no validation and no derived state, so callers fill in
 * only the fields they use.
 */
namespace CommonUIManaged.PlugIn {
    using System;

    public class LocationKey {
        /// <summary>
        /// Callback signature taking a single object; the key only stores the callback in
        /// PluginLoad and never calls it itself.
        /// </summary>
        public delegate void PluginLoadDelegate(object arg);

        /// <summary>
        /// ACQUIRE through ADVANCED_EDIT take the sequential values 0 to 10. Every later name
        /// either reuses one of those values or has an explicit number, so several names compare
        /// equal and aliases of one value cannot be separate switch cases.
        /// </summary>
        public enum Verb {
            NONE=-1,
            ACQUIRE=0,
            PLAYALL,
            SORT,
            EDIT,
            EXPORT,
            RESERVED,
            SETTINGS,
            HELP,
            SERVICES,
            CDRIPSHORTCUT,
            ADVANCED_EDIT,
            None = NONE, Nothing = NONE, Unknown = NONE, Reserved_Not_Set = NONE,
            Acquire = ACQUIRE, PlayAll = PLAYALL, Edit = EDIT, vb_Edit = EDIT, Export = EXPORT, Reserved = RESERVED,
            Settings = SETTINGS, Help = HELP, Services = SERVICES, Advanced = ADVANCED_EDIT,
            /// <summary>
            /// Play, PLAY, vb_Play and Select all equal PLAYALL (1), while PERFORM and View equal
            /// CDRIPSHORTCUT (9).
            /// </summary>
            Play = PLAYALL, PLAY = Play, vb_Play = Play, Select = PLAYALL, PERFORM = CDRIPSHORTCUT, View = CDRIPSHORTCUT,
            /// <summary>
            /// Explicit numbers leave gaps: nothing uses 11, 12 or 19 to 23. Show is 13 and Delete
            /// is 24, while Organize, Print, Primary and Update reuse EXPORT, RESERVED and ACQUIRE.
            /// </summary>
            Show = 13, Go = 14, Create = 15, New = 16, Open = 17, OpenWith = 18,
            Organize = EXPORT, Print = RESERVED, Primary = ACQUIRE, Update = ACQUIRE, Delete = 24, Convert = 25, Burn = 26, Generic = 27, Other = 28,
            Music = 29, Pictures = 30, Movies = 31, Applications = 32, Extras = 33,
        }

        /// <summary>
        /// A new key starts with page NONE and verb NONE (-1) until a constructor or setter
        /// replaces them.
        /// </summary>
        protected   Engine.Category.CategoryID   m_page = Engine.Category.CategoryID.NONE;
        protected   Verb  m_action = Verb.NONE;
        protected   string       m_buttonText;
        protected   string       m_selectionText;
        protected   PluginLoadDelegate          m_delegate = null;
        /// <summary>
        /// Backs Handled; this class only stores the flag and never reads or changes it itself.
        /// </summary>
        protected   bool                        m_bHandling = false;
        protected   object                      m_arg;
        protected   Engine.DirectUITexture      m_texture;
        protected   string                      m_tiptitle = "";
        protected   string                      m_tipcontent = "";
        protected   string                      m_CatName = "";
        
        public      string         CatName { get { return m_CatName;  } set { m_CatName = value; } }
        public      string         Tip_Title { get { return m_tiptitle; } set { m_tiptitle = value; } }
        public      string         Tip_Content { get { return m_tipcontent; } set { m_tipcontent = value; } }
        public      Engine.DirectUITexture Texture { get { return m_texture; } set { m_texture = value; } }
        public      Engine.Category.CategoryID    Page      { get { return m_page; }      set { m_page = value; }     }
        public      Verb            Action      { get { return m_action; }       set { m_action = value; }  }
        public      string          ButtonText  { get { return m_buttonText; }   set { m_buttonText = value; }   }
        public      string          SelectionText  { get { return m_selectionText; }   set { m_selectionText= value; }   }
        public      PluginLoadDelegate PluginLoad  { get { return m_delegate; }    set { m_delegate= value; }   } 
        public      object          Argument    { get { return m_arg; } set { m_arg = value; }}
        public      bool            Handled     { get { return m_bHandling; } set { m_bHandling = value; }}
        public  LocationKey() {}
        public  LocationKey(Engine.Category.CategoryID page, Verb action) {
                                                    // Sets only the page and verb. Button and selection
                                                    // text, texture, callback and argument stay null,
                                                    // and the tooltip strings and CatName stay empty.
                                                    m_page = page; m_action = action;
                                }
    }

}
