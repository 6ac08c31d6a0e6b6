/*
 * Base pane for browsing a folder of thumbnails held in a DMXThumbList. Loaded first lets
 * VerbAndNounPane find the verb buttons. It then subscribes to the list's folder, selection,
 * double-click and missing file or directory events, and wires the select-all and deselect-all
 * buttons. Each path that changes the selection writes the new count to the SelectedCount hook.
 * Destroy removes the handlers again. m_list is not assigned in this class, yet Loaded
 * dereferences it, so it must be non-null when Loaded runs.
 */
using System;
using System.IO;
using System.Collections; 
using System.Collections.Specialized;
using System.Xml;

using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using static CommonUIManaged.Engine.Category;
using CommonUIManaged.PlugIn;

using VelmeNix.Controls;
using VelmeNix.App;
using VelmeNix.View;

namespace VelmeNix.Panes
{
    public class DMXThumbPane:VerbAndNounPane
    {
        /// <summary>
        /// Static, so a single stack is shared by every instance of this class and its subclasses.
        /// </summary>
        static protected Stack m_paneStack = new Stack();

        protected string m_nPlayTips = null;
        protected DMXThumbList m_list;
        protected ViewManager m_nViewManager = null;
        protected string m_nHomeDirectory = null;
        protected string m_nRegistryPath = null;
        protected string[]  supportExtCollection ;
        protected Text m_nSelectedNumber = null;
        protected ButtonGroup m_nSortGroup = null;
        /// <summary>
        /// Holds the flag from the last FolderChanged event. Together with the selection count it
        /// decides whether play is enabled.
        /// </summary>
        protected bool bEmptyFolder = false;
        public string HomeDirectory
        {
            get
            {
                return m_nHomeDirectory;
            }
            set
            {
                m_nHomeDirectory = value;
            }
        }
        public string RegistryPath
        {
            get
            {
                return m_nRegistryPath;
            }
            set
            {
                m_nRegistryPath = value;
            }
        }
        /// <summary>
        /// 获（设）取选择数目
        /// </summary>
        protected virtual int SelectedCount
        {
            // A setter-only hook whose base version ignores the value. Subclasses override it to
            // show the count, and every selection handler here writes to it.
            set { }
        }
        /// <summary>
        /// 获（设）取选择文件
        /// </summary>
        public StringCollection SelectedThumbList
        {
            get { return m_list.GetSelectedStrings(); }
            set
            {
                // The selection is applied to the list before the count is pushed. A null value
                // throws when Count is read.
                m_list.Setselectstring( value );
                SelectedCount = value.Count;
            }
        }
        public DMXThumbPane( UIObject parent, XmlNode node, int iAssembly ):base( parent, node, iAssembly )
        {

        }
        /// <summary>
        /// 载入资源和绑定函数
        /// </summary>
        public override void Loaded()
        {
            // base.Loaded must run first so that the verb buttons used by RegisterButton and
            // OnFolderChanged have been looked up.
            base.Loaded();
            RegisterThumbList();
            RegisterButton();
            RegisterForRemoteButtons();
            SelectedCount = m_list.selectstring.Count;
        }
        /// <summary>
        /// 刷新Pane
        /// </summary>
        public void ReloadList()
        {
            // Only sets a flag. Unlike the Redraw calls in the error handlers, it does not redraw
            // at once.
            m_list.NeedRedraw = true;
        }
        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Destroy()
        {
            // Removal works with a new delegate because delegate equality compares the target and
            // the method.
            m_list.FolderChanged -= new DMXThumbList.FolderChangedDelegate( OnFolderChanged );
            m_list.ItemSelectChanged -= new EventHandler( OnItemSelectedChanged );
            m_list.ItemDoubleClicked -= new EventHandler( OnItemDoubleClick );
            Button m_button = this[ "select.all.button" ] as Button;
            if ( m_button != null )
            {
                m_button.Click -= new EventHandler( OnSelectedAll );
            }
            m_button = this[ "deselect.all.button" ] as Button;
            if ( m_button != null )
            {
                m_button.Click -= new EventHandler( OnDeSelectedAll );
            }
            base.Destroy();
        }
        protected void SetNumberInFolder()
        {
            if ( m_nSelectedNumber != null )
            {
                m_nSelectedNumber.Name = m_list.NumberInFolder;
            }
        }
        /// <summary>
        /// 绑定thumblist的事件函数
        /// </summary>
        protected virtual void RegisterThumbList()
        {
            // The sort group is fetched before ViewManager is built, because the ViewManager
            // constructor takes it.
            m_nSortGroup = this[ "top.sort" ] as ButtonGroup;

            if ( m_list != null )
            {
                m_list.FolderChanged += new DMXThumbList.FolderChangedDelegate( OnFolderChanged );
                m_nViewManager = new ViewManager( m_list, m_nSortGroup, this );	// after FolderChanged is heard: it shows the first folder
                m_list.ItemSelectChanged += new EventHandler( OnItemSelectedChanged );
                m_list.ItemDoubleClicked += new EventHandler( OnItemDoubleClick );
                //添加文件已经不存在后的处理函数
                m_list.NoFileExist += new DMXThumbList.NoFileExistHandler(NoFileExistinList);
                m_list.NoDirectoryExist += new FileBrowser.NoDirectoryExistHandler( NoDirectoryExist );
            }
            // The supported extensions come back as one backslash-separated string. For example,
            // "jpg\bmp" becomes { "jpg", "bmp" }. This line runs outside the null check on m_list.
            this.supportExtCollection = m_list.GetSupportExt().Split( '\\' );
        }
        protected virtual void RegisterButton()
        {
            // m_services, m_acquire and m_export were set by VerbAndNounPane.Loaded. Any of them
            // may be null if the layout lacks that button.
            m_nSelectedNumber = this["selected.number.title"] as Text;
            if ( m_services != null )
            {
                m_services.PlugInPaneXML = "ServicesPluginMenu.xml";
            }
            if ( m_acquire != null )
            {
                m_acquire.PlugInPaneXML = "AquirePluginMenu.xml";
            }
            if ( m_export != null )
            {
                m_export.PlugInPaneXML = "ExportPluginMenu.xml";
            }
            Button m_button = this["select.all.button"] as Button;
            if ( m_button != null )
            {
                m_button.Click += new EventHandler( OnSelectedAll );
            }
            m_button = this["deselect.all.button"] as Button;
            if ( m_button != null )
            {
                m_button.Click += new EventHandler( OnDeSelectedAll );
            }
        }

        /// <summary>
        /// 当前视图是否不是选择列表
        /// </summary>
        public virtual bool NoSelectedView
        {
            get
            {
                // Needs the "top.sort" group. It returns true for every view ID except
                // "view.selected".
                return m_nSortGroup.CurrentSelectedID != "view.selected";
            }
        }

        //以上方法是公共相应方法

        //以下方法是特殊情况相应方法

        #region		ThumbPane的响应
        /// <summary>
        /// 文件夹改变的响应函数
        /// </summary>
        /// <param name="arg"></param>
        protected virtual void OnFolderChanged( bool arg )
        {			
            // arg becomes bEmptyFolder. The control pane is refreshed only when that flag flips,
            // for example from false to true. Play stays enabled for an empty folder while at
            // least one item is still selected.
            int num = m_list.GetSelectedStrings().Count;

            SelectedCount = num;
            ShowNavigation( false );

            bool bOldEmptyFolder = bEmptyFolder;
            bEmptyFolder = arg;

            if ( bOldEmptyFolder != bEmptyFolder )
            {
                CommonUIManaged.D3DApp.theApp.View.RefreshControlPaneState();
            }

            // Uses the same rule as GetControlPanePlayButtonState, so the button and the control
            // pane agree.
            m_playall.Enabled = (!bEmptyFolder || num > 0 );

        }

        /// <summary>
        /// 项目选择改变的响应函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnItemSelectedChanged( object sender, EventArgs e )
        {
						
            // The count comes from the sender rather than m_list. A sender that is not a ListBoxWS
            // makes theList null.
            ListBoxWS theList = sender as ListBoxWS;
            SelectedCount = theList.GetSelectedStrings().Count;		
        }

        /// <summary>
        /// 双击，必须重载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnItemDoubleClick( object sender, EventArgs e )
        {
        }

        /// <summary>
        /// 没有目录存在的响应函数
        /// </summary>
        /// <param name="path">路径</param>
        protected virtual void NoDirectoryExist( string path )
        {
            String Message;
            Message = String.Format( ResourceManager.theResourceManager.GetString(0, "title.no.directory.exist"), path );
            // When the home directory exists, the user is told about the missing path and the list
            // goes back home. Otherwise the application exits.
            if ( true == Directory.Exists( HomeDirectory ) )
            {
                MessageBox.Show(Message,
                null,
                MessageBox.DMXMessageBoxButtons.Ok,
                0);

                m_list.CurrentPath = m_nHomeDirectory;
                m_list.Redraw();
            }
            else
            {
                // The home-directory message is still formatted with the missing path, not with
                // HomeDirectory.
                Message = String.Format( ResourceManager.theResourceManager.GetString(0, "title.no.home.directory"), path );
                MessageBox.Show(Message,
                null,
                MessageBox.DMXMessageBoxButtons.Ok,
                0);
                // Application.Exit stops the Windows Forms message loops after the message box
                // closes.
                System.Windows.Forms.Application.Exit();
            }
        }

        /// <summary>
        /// 文件列表不存在响应函数
        /// </summary>
        /// <param name="path">列表中不存在文件的路径</param>
        protected virtual void NoFileExistinList(string path)
        {
            String Message;
            Message = String.Format(ResourceManager.theResourceManager.GetString(0, "title.no.file.exist"), path);
            MessageBox.Show(Message,
                null,
                MessageBox.DMXMessageBoxButtons.Ok,
                0);
            //刷新列表状态
            m_list.Redraw();
            // After the missing file is reported, the list is redrawn and the ViewManager reloads
            // to match the current folder.
            m_nViewManager.Reload();
        }

        /// <summary>
        /// 显示导航信息
        /// </summary>
        public virtual void ShowNavigation( bool isSelectedView )
        {
            // The selected view shows the home directory as its navigation text. Any other view
            // shows the list's current path.
            if ( true == isSelectedView )
            {
                SetNavigationInformation( m_nHomeDirectory );
            }
            else
            {
                String NewPath = m_list.CurrentPath;
                SetNavigationInformation( NewPath );
            }
        }
        #endregion

        #region		刷新Pane的响应
        /// <summary>
        /// 取消选择所有的 Picture 的函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnDeSelectedAll( object sender, EventArgs e )
        {
            m_list.DeselectAll();
            // The count is read back from the list after the change rather than worked out by
            // hand.
            SelectedCount = m_list.GetSelectedStrings().Count;
        }
        /// <summary>
        /// 全选的响应函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnSelectedAll( object sender, EventArgs e )
        {
            m_list.SelectAll();
            SelectedCount = m_list.GetSelectedStrings().Count;
        }
        #endregion

        //以下方法均为辅助方法

        protected virtual void Commit()
        {
            m_nViewManager.Commit();
        }

        public override void  ShowPane()
        {
            base.ShowPane();

            // If the player is a BasicPlayer whose ReloadFile flag is set, the list is marked for
            // redraw when the pane is shown.
            BasicPlayer Play = CommonUIManaged.D3DApp.theApp.player as BasicPlayer;
            if ( null != Play )
            {
                if ( Play.ReloadFile == true )
                {
                    m_list.NeedRedraw = true;
                }
            }
        }
        /// <summary>
        /// 获得播放（PlayAll）按钮的状态
        /// </summary>
        /// <returns></returns>
        public override ButtonState GetControlPanePlayButtonState()
        {
            // Returns normal when the folder is not empty or something is selected. For example,
            // an empty folder with 0 selected falls back to the base state.
            int nSelectedFileNumber = m_list.GetSelectedStrings().Count;
            if ( false == bEmptyFolder || nSelectedFileNumber > 0 )
            {
                return ButtonState.normal;
            }
            else
            {
                return base.GetControlPanePlayButtonState();
            }
        }
    }
}
