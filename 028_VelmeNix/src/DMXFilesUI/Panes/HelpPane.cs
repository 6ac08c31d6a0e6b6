/*
 * Runs a three-level help browser: a category list, a subcategory or item list, and a browser
 * sub-pane showing one item. The title works as a breadcrumb, such as "default > sub > item". Each
 * Load method decides which level is visible and enabled. When asked to record history, it wraps
 * BackManager Begin, Add and End around a back action that holds a snapshot of the current level.
 * The two nested BackAction classes restore a snapshot by calling the Load methods with recording
 * turned off, so going back pushes no new history. Channel up and down are passed on to the
 * browser sub-pane.
 */
using System;
using System.Xml;
using System.Collections;
using System.Windows.Forms;

using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using static CommonUIManaged.Engine.Category;
using CommonUIManaged.PlugIn;
using VelmeNix.Controls;
using VelmeNix.App;
namespace VelmeNix.Panes
{
    public class HelpPane:Pane
    {
        private Text m_Title = null;
        /// <summary>
        /// The title text captured at load time. It is the root of every breadcrumb.
        /// </summary>
        private string m_defaultText = null;
        /// <summary>
        /// The subcategory name used as the middle breadcrumb part when items or a single item are
        /// shown.
        /// </summary>
        private string m_subText = null;

        private HelpCategoryList m_HelpCatList = null;
        private HelpSubCategoryList m_HelpSubCatList = null;
        /// <summary>
        /// May stay null until LoadSingleHelpItem creates it from HelpBrowserPane.xml.
        /// </summary>
        private HelpBrowserPane m_BrowserPane = null;

        private DMXHelp m_dmxHelp = null;
        /// <summary>
        /// The link last opened in the browser. LoadSingleHelpItem compares against it to avoid
        /// recording a second history entry for the same link.
        /// </summary>
        private string m_previousLink = null;
        public string PreviousLink
        {
            set
            {
                m_previousLink = value;
            }
        }
        public string Title
        {
            set 
            {
                // Writes the text directly and leaves m_subText unchanged.
                m_Title.Name = value;
            }
        }
        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
                if ( true == value )
                {
                    // When the help pane is shown, the browser is made visible only if
                    // HelpTextCanBeSeen is true. After LoadHelpCategories cleared that flag,
                    // showing the pane keeps the browser hidden. Hiding the pane always hides the
                    // browser.
                    if ( null != m_BrowserPane && false == m_BrowserPane.HelpTextCanBeSeen )
                    {
                        bool BrowserPaneVisible = m_BrowserPane.HelpTextCanBeSeen;
                        m_BrowserPane.Visible = BrowserPaneVisible;
                    }
                    else if ( null != m_BrowserPane )
                    {
                        m_BrowserPane.Visible = value;
                    }
                }
                else if ( null != m_BrowserPane )
                {
                    m_BrowserPane.Visible = value;
                }
            }
        }
        public HelpPane( UIObject parent, XmlNode node, int iAssembly ):base( parent, node, iAssembly )
        {

        }
        public override void Loaded()
        {
            // Children are looked up before base.Loaded. The category list is filled from a new
            // DMXHelp.
            m_Title = this[ "help.title" ] as Text;
            m_defaultText = m_Title.Name;
            m_HelpCatList = this[ "help.category.list" ] as HelpCategoryList;
            m_HelpSubCatList = this[ "help.subcategory.list" ] as HelpSubCategoryList;
            m_BrowserPane = this[ "help.browser" ] as HelpBrowserPane;
            m_dmxHelp = new DMXHelp();
            m_HelpCatList.Items = m_dmxHelp.HelpCategories;
            base.Loaded();
        }
        protected override void Destroy()
        {
            base.Destroy();
        }
        /// <summary>
        /// 翻上页
        /// </summary>
        /// <param name="send"></param>
        /// <param name="e"></param>
        public override void OnChannelUp( object send, EventArgs e )
        {
            // Paging is handed to the browser sub-pane.
            m_BrowserPane.OnChannelUp( send, e );
        }
        /// <summary>
        /// 翻下页
        /// </summary>
        /// <param name="send"></param>
        /// <param name="e"></param>
        public override void OnChannelDown( object send, EventArgs e )
        {
            m_BrowserPane.OnChannelDown( send, e );
        }
        public override void ShowPane()
        {
            base.ShowPane();
            if ( null != m_dmxHelp )
            {
                // The help data is refreshed each time the pane is shown.
                m_dmxHelp.Refresh();
            }
        }
        /// <summary>
        /// 装载帮助种类列表
        /// </summary>
        /// <param name="bSetBack">是否在返回栈中保存当前值</param>
        public void LoadHelpCategories( bool bSetBack )
        {
            // The history snapshot is taken from the deepest visible level. If the browser is
            // visible, the current list, link and title are saved. If the subcategory list is
            // visible, the list and title are saved. If only the category list is visible, just
            // the title is saved. If nothing is visible, Begin and End run with nothing added.
            if ( true ==  bSetBack)
            {
                BackManager.theBackManager.Begin();
                //如果是在浏览文件的话
                if ( null != m_BrowserPane )
                {
                    if ( true == m_BrowserPane.Visible )
                    {
                        BackManager.theBackManager.Add( new HelpPaneHelpItemBackAction( m_HelpSubCatList.Items, m_previousLink, m_Title.Name, this ) );
                    }
                    else if ( true == m_HelpSubCatList.Visible )
                    {
                        BackManager.theBackManager.Add( new HelpPaneHelpItemBackAction( m_HelpSubCatList.Items, null, m_Title.Name, this ) );
                    }
                    else if ( true == m_HelpCatList.Visible )
                    {
                        BackManager.theBackManager.Add( new HelpPaneBackAction( m_Title.Name, this ) );
                    }
                }
                else
                {
                    if ( true == m_HelpSubCatList.Visible )
                    {
                        BackManager.theBackManager.Add( new HelpPaneHelpItemBackAction( m_HelpSubCatList.Items, null, m_Title.Name, this ) );
                    }
                    else if ( true == m_HelpCatList.Visible )
                    {
                        BackManager.theBackManager.Add( new HelpPaneBackAction( m_Title.Name, this ) );
                    }
                }
            }

            // Resets the title to its root. m_subText is kept.
            m_Title.Name = m_defaultText;
            if ( null != m_HelpCatList )
            {
                m_HelpCatList.Items = m_dmxHelp.HelpCategories;
                m_HelpCatList.Visible = true;
                m_HelpCatList.Enabled = true;
                m_HelpCatList.SetFocus();
            }

            if ( null != m_HelpSubCatList )
            {
                m_HelpSubCatList.Visible = false;
                m_HelpSubCatList.Enabled = false;
            }

            if ( null != m_BrowserPane )
            {
                m_BrowserPane.Visible = false;
                m_BrowserPane.Enabled = false;
                m_BrowserPane.HelpTextCanBeSeen = false;
            }

            if ( true == bSetBack )
            {
                BackManager.theBackManager.End();
            }
        }
        /// <summary>
        /// 装载帮助内容列表
        /// </summary>
        /// <param name="list">帮助列表</param>
        /// <param name="name">标题</param>
        /// <param name="bForward"></param>
        public void LoadHelpSubCategories( ArrayList list, string name, bool bForward )
        {
            if ( true == bForward )
            {
                BackManager.theBackManager.Begin();
                BackManager.theBackManager.Add( new HelpPaneBackAction( m_Title.Name, this ) );
            }

            // With a name given, for example "Printing" under a "Help" root, the title becomes
            // "Help > Printing" and m_subText becomes "Printing". With no name, as on the back
            // path, m_subText is cut at its last " > ", so "A > B" becomes "A". The title is left
            // for the caller to set.
            if ( null != name && name != "" )
            {
                m_Title.Name = m_defaultText + " > " + name;
                m_subText = name;
            }
            else if ( null != m_subText )
            {
                int idx = m_subText.LastIndexOf( " > " );
                if ( -1 != idx )
                {
                    m_subText = m_subText.Substring( 0, idx );
                }
            }
            if ( null != m_HelpCatList )
            {
                m_HelpCatList.Visible = false;
                m_HelpCatList.Enabled = false;
            }

            if ( null != m_HelpSubCatList )
            {
                // Replaces the list's items. LoadHelpItems instead passes its list through
                // SetHelpItems.
                m_HelpSubCatList.Items = list;
                m_HelpSubCatList.Visible = true;
                m_HelpSubCatList.Enabled = true;
                m_HelpSubCatList.SetFocus();
            }

            if ( null != m_BrowserPane )
            {
                m_BrowserPane.Visible = false;
                m_BrowserPane.Enabled = false;
                m_BrowserPane.HelpTextCanBeSeen = false;
            }

            if ( true == bForward  )
            {
                BackManager.theBackManager.End();
            }
        }
        /// <summary>
        /// 装载帮助分内容列表
        /// </summary>
        /// <param name="list">帮助列表</param>
        /// <param name="name">标题</param>
        /// <param name="bForward"></param>
        public void LoadHelpItems( ArrayList list, string name, bool bForward )
        {
            if ( true == bForward )
            {
                BackManager.theBackManager.Begin();
                // Saves the current list, the previous link and the title. It then sets
                // m_previousLink to "", so the next LoadSingleHelpItem with any non-empty link
                // counts as new and is recorded.
                BackManager.theBackManager.Add( new HelpPaneHelpItemBackAction( m_HelpSubCatList.Items, m_previousLink, m_Title.Name, this ) );
                m_previousLink = "";
            }
            if ( null != name && name != "" )
            {
                if ( null != m_subText )
                {
                    // For example, a root of "Help", an m_subText of "Printing" and a name of
                    // "Setup" give "Help > Printing > Setup".
                    m_Title.Name = m_defaultText + " > " + m_subText + " > " + name;
                }
                else
                {
                    m_Title.Name = m_defaultText + " > " + name;
                }
            }

            if ( null != m_HelpCatList )
            {
                m_HelpCatList.Visible = false;
                m_HelpCatList.Enabled = false;
            }

            if ( null != m_HelpSubCatList )
            {
                m_HelpSubCatList.SetHelpItems( list );
                m_HelpSubCatList.Visible = true;
                m_HelpSubCatList.Enabled = true;
                m_HelpSubCatList.SetFocus();
            }

            if ( null != m_BrowserPane )
            {
                m_BrowserPane.Visible = false;
                m_BrowserPane.Enabled = false;
                m_BrowserPane.HelpTextCanBeSeen = false;
            }

            if ( true == bForward )
            {
                BackManager.theBackManager.End();
            }
        }

        /// <summary>
        /// 在右面显示详细信息
        /// </summary>
        /// <param name="link">链接</param>
        /// <param name="name"></param>
        /// <param name="bForward"></param>
        public void LoadSingleHelpItem(string link, string name, bool bForward)
        {
            // History is recorded only when moving forward to a link other than m_previousLink.
            // Opening the same item twice adds a single entry.
            bool bSetBack = true == bForward && m_previousLink != link;
            if ( bSetBack )
            {
                BackManager.theBackManager.Begin();
                //当前在浏览文件中的话
                if ( null != m_BrowserPane )
                {
                    if ( true == m_BrowserPane.Visible )
                    {
                        BackManager.theBackManager.Add( new HelpPaneHelpItemBackAction( m_HelpSubCatList.Items, m_previousLink, m_Title.Name, this ) );
                    }
                    else if ( true == m_HelpSubCatList.Visible )
                    {
                        BackManager.theBackManager.Add( new HelpPaneHelpItemBackAction( m_HelpSubCatList.Items, null, m_Title.Name, this ) );
                    }
                    else if ( true == m_HelpCatList.Visible )
                    {
                        BackManager.theBackManager.Add( new HelpPaneBackAction( m_Title.Name, this ) );
                    }
                }
                else
                {
                    if ( true == m_HelpSubCatList.Visible )
                    {
                        BackManager.theBackManager.Add( new HelpPaneHelpItemBackAction( m_HelpSubCatList.Items, null, m_Title.Name, this ) );
                    }
                    else if ( true == m_HelpCatList.Visible )
                    {
                        BackManager.theBackManager.Add( new HelpPaneBackAction( m_Title.Name, this ) );
                    }
                }
                m_previousLink = link;
            }

            if ( null != name && name != "" )
            {
                if ( null != m_subText )
                {
                    m_Title.Name = m_defaultText + " > " + m_subText + " > " + name;
                }
                else
                {
                    m_Title.Name = m_defaultText + " > " + name;
                }
            }

            if ( null == m_BrowserPane )
            {
                // Created on first use when no "help.browser" child exists. The "as" cast leaves
                // it null if the created pane is not a HelpBrowserPane.
                m_BrowserPane = CreateSubPane( 0, "HelpBrowserPane.xml" ) as HelpBrowserPane;
            }

            if ( null != m_BrowserPane )
            {
                m_BrowserPane.Visible = true;
                m_BrowserPane.Enabled = true;
                m_BrowserPane.BrowseTo( link );
                // The text is marked as visible only after BrowseTo, which the Visible setter then
                // honours.
                m_BrowserPane.HelpTextCanBeSeen = true;
            }

            if ( bSetBack )
            {
                BackManager.theBackManager.End();
            }
        }
        /// <summary>
        /// 按种类显示帮助
        /// </summary>
        /// <param name="categoryID">种类</param>
        /// <returns></returns>
        public bool LoadCategoryHelp( CategoryID categoryID )
        {
            // The result comes from the category list's lookup by ID.
            return m_HelpCatList.GetHelpByCategoryID( categoryID );
        }
        /// <summary>
        /// 按种类显示帮助
        /// </summary>
        /// <param name="CatName">种类名</param>
        /// <returns></returns>
        public bool LoadCategoryHelp( string CatName )
        {
            // The result comes from the category list's lookup by name.
            return m_HelpCatList.GetHelpByCategoryName( CatName );
        }
        #region backValue
        /// <summary>
        /// 返回值行为
        /// </summary>
        private class HelpPaneBackAction : BackAction
        {
            //所有者
            private HelpPane mParent;
            //返回值
            private string m_oldSubText = null;

            /// <summary>
            /// Saves the title shown before moving forward, along with the owning pane.
            /// </summary>
            public HelpPaneBackAction( string oldText, HelpPane parent )
            {
                m_oldSubText = oldText;
                mParent = parent;
            }
            /// <summary>
            /// Returns to the category list without recording history. It then restores the saved
            /// title unless that title is null or empty.
            /// </summary>
            public bool ExecuteBack()
            {
                mParent.LoadHelpCategories( false );
                if ( null != m_oldSubText && "" != m_oldSubText )
                {
                    mParent.Title = m_oldSubText;
                }
                return true;
            }
            public bool ExecuteBack( bool bForceShow )
            {
                // The forced variant behaves the same as the plain one.
                return ExecuteBack();
            }
            public void Commit()
            {
            }

            public String ActionID()
            {
                // Both back action classes return a single space as their ID.
                return " ";
            }
        }
        /// <summary>
        /// 返回值行为
        /// </summary>
        private class HelpPaneHelpItemBackAction : BackAction
        {
            //所有者
            private HelpPane mParent;
            private ArrayList m_list = null;
            private string m_link = null;
            private string m_oldSubText = null;

            /// <summary>
            /// Saves the list shown, the link open in the browser (null when only the list was
            /// visible), and the title.
            /// </summary>
            public HelpPaneHelpItemBackAction( ArrayList list, string link, string oldText, HelpPane parent )
            {
                m_list = list;
                m_link = link;
                m_oldSubText = oldText;
                mParent = parent;
            }
            /// <summary>
            /// When the back manager is jumping home, it returns through the overload that does
            /// nothing.
            /// </summary>
            public bool ExecuteBack()
            {
                //如果回跳到主面板就直接显示主面板
                if ( true == BackManager.theBackManager.IsJumpToHome )
                {
                    return ExecuteBack( false );
                }

                if ( null != m_list )
                {
                    // The type of the first element picks the loader: a HelpItem means an item
                    // list, and anything else means a subcategory list. An empty list throws
                    // ArgumentOutOfRangeException here.
                    if ( m_list[ 0 ] is HelpItem )
                    {
                        mParent.LoadHelpItems( m_list, null, false );
                    }
                    else
                    {
                        mParent.LoadHelpSubCategories( m_list, null, false );
                    }
                    // The title is restored after loading because a null name makes the loaders
                    // leave the title unchanged.
                    mParent.Title = m_oldSubText;

                    // Clears the previous link, then reopens the saved link with bForward false,
                    // so no new history entry is created.
                    mParent.PreviousLink = null;
                    if ( null != m_link && "" != m_link )
                    {
                        mParent.LoadSingleHelpItem( m_link, null, false );
                    }
                }
                return true;
            }
            public bool ExecuteBack( bool bForceShow )
            {
                // Makes no change and reports success. The jump-home path relies on this.
                return true;
            }
            public void Commit()
            {
            }

            public String ActionID()
            {
                return " ";
            }
        }
        #endregion
    }
}
