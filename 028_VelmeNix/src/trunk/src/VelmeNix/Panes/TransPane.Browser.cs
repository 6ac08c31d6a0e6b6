/*
 * Runs the main window's toolbar. Loaded wires click handlers to child buttons by id, caches
 * button references in fields, marks the home item as selected and shows either maximize or
 * restore from the startup setting. The click handlers pass the work to the application singleton
 * D3DApp.theApp, its DMXView, the play-source control and a shared popup menu. Loaded must run
 * before ShowHomeBtn, SetButtonVisible, MaximizeMainWindow or RestoreMainWindow, because these
 * read the cached fields. The open button's popup menu lists play sources, and OnMenuChecked
 * handles whichever item is picked.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using System.Xml;
using VelmeNix.App;
using VelmeNix.Controls;
using MenuControls;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using Button = CommonUIManaged.UIObjects.Button;
using Bitmap = CommonUIManaged.UIObjects.Bitmap;

namespace VelmeNix.Panes
{
	using View = CommonUIManaged.UIObjects.View;
	//----------------------------------------------------------------------------------
	//	类名：		TransPane
	//
	//	开发日期：	2005/07/28
	//
	//----------------------------------------------------------------------------------
	public class TransPane : ToolBarPane,IFireButtonClickEvent
	{
		/// <summary> 导航转到主页 </summary>
		public void ShowHomeBtn(bool bShow)
		{
			// Each field is checked for null because the "as" lookups in Loaded give null when a
			// child is missing or is not a Button.
			if(homebtn != null)
				homebtn.Visible = bShow;
			if(backbtn != null)
			{
				backbtn.Visible = bShow;
				backbtn.Enabled = BackManager.theBackManager.GetActionCount() > 0;	// while the Back history holds a step
			}
		}
		/// <summary> 显示下一步按钮 </summary>
		public void ShowBrowseNavigationBtn(bool bShow)
		{
			bShow = false;
			if(nextbtn != null)
				//	显示下一步按钮
				nextbtn.Visible = true;
		}

		/// <summary>
		//	设置当前工具项首页为选中状态
		/// </summary>
		public string CurrentSelectItem
		{
			get	{ return mCurrentSelectItem; }
			set
			{
				// SelectButton runs before the new id is stored, so it can still read the old id
				// through CurrentSelectItem and clear that button's selection.
				SelectButton(value);
				mCurrentSelectItem = value;
			}
		}

		/// <summary>
		//	当前工具项的id，用e-remote首页项时根据当前页面选中对应的导航按钮
		/// </summary>
		private string mCurrentSelectItem = "";
		#region	BV01_3218_Add_ModifyNaviButtonName_20100524
		/// <summary>导航回首页按钮</summary>
		CommonUIManaged.UIObjects.Button homebtn = null;
		/// <summary>导航按钮,返回</summary>
		CommonUIManaged.UIObjects.Button backbtn = null;
		/// <summary>导航按钮,添加目录</summary>
		CommonUIManaged.UIObjects.Button openbtn = null;
		/// <summary>导航按钮标题</summary>
		CommonUIManaged.UIObjects.Text title = null;
		#endregion
		#region	BV01_1082_TEST_20100203_Toolbar_wrong_in_1920×1080_Ar-org de-DE-1_574_Arrow
		/// <summary>导航栏首页按钮</summary>
		CommonUIManaged.UIObjects.Button homebutton = null;
		/// <summary>导航栏返回按钮</summary>
		CommonUIManaged.UIObjects.Button backbutton = null;
		/// <summary>导航栏下一步按钮</summary>
		CommonUIManaged.UIObjects.Button nextbutton = null;
		/// <summary>导航栏添加目录按钮</summary>
		CommonUIManaged.UIObjects.Button openbutton = null;
		/// <summary>导航栏设置按钮</summary>
		CommonUIManaged.UIObjects.Button settingbutton = null;
		/// <summary>导航栏帮助按钮</summary>
		CommonUIManaged.UIObjects.Button helpbutton = null;
		#endregion
		/// <summary>导航窗格下一步按钮</summary>
		CommonUIManaged.UIObjects.Button nextbtn = null;
		/// <summary>最大化</summary>
		public static CommonUIManaged.UIObjects.Button maximizebtn = null;
		/// <summary>还原</summary>
		public static CommonUIManaged.UIObjects.Button restorebtn = null;
		//TD10762
		//专辑标题控件：如果专辑名太长，将截断表示
		public static CommonUIManaged.UIObjects.Text label = null;
		//TD11088
		/// <summary>上导航条</summary>
		public static CommonUIManaged.UIObjects.Bitmap topLine = null;

		//----------------------------------------------------------------------------------
		/// <summary> 构造函数 </summary>
		public TransPane(CommonUIManaged.UIObjects.UIObject parent,
			XmlNode node, int iAssembly)
			:base(parent, node, iAssembly)
		{
			//有时候监听不到鼠标事件
			KeepFocusOnNavAway = false;
		}

		//----------------------------------------------------------------------------------
		public override void RenderClient(Microsoft.DirectX.Direct3D.Device device)
		{
			base.RenderClient(device);	
		}

		/// <summary> 所有控件加载 </summary>
		public override void Loaded()
		{
			base.Loaded();
			// Handlers are attached once per Loaded call; a second Loaded on the same instance
			// would subscribe every handler again.
			RegisterButtons();
			// mCurrentSelectItem starts empty, so this first selection only marks home and has no
			// previous button to clear.
			CurrentSelectItem = "toolbar.home";//当前item设为home

			// The layout must define toolbar.topline as a Bitmap, because its result is used below
			// without a null check.
			topLine = this["toolbar.topline"] as Bitmap;
			topLine.Visible = false;
			
			// These fields are static, so every TransPane shares them and the pane loaded last
			// decides which buttons they refer to.
			maximizebtn = this["toolbar.maximize"] as Button;
			restorebtn = this["toolbar.restore"] as Button;
			
			// Two sets of ids exist, such as toolbar.home and toolbar.homebutton. RegisterButtons
			// gives both sets the same handlers.
			homebtn		=	this["toolbar.home"]	as Button;
			backbtn		=	this["toolbar.back"]	as Button;
			openbtn		=	this["toolbar.open"]	as Button;
			label		=	this["toolbar.label"]	as Text;
			#region	BV01_3218_Add_ModifyNaviButtonName_20100524
			title		=	this["toolbar.title"]	as Text;			
			#endregion

			nextbtn             = this["toolbar.next"] as Button;
			#region	BV01_1082_TEST_20100203_Toolbar_wrong_in_1920×1080_Ar-org de-DE-1_574_Arrow
			homebutton			= this["toolbar.homebutton"] as Button;
			backbutton			= this["toolbar.backbutton"] as Button;
			nextbutton			= this["toolbar.nextbutton"] as Button;
			openbutton			= this["toolbar.openbutton"] as Button;
			settingbutton		= this["toolbar.settingbutton"] as Button;
			helpbutton			= this["toolbar.helpbutton"] as Button;
			#endregion
			// nextbtn and backbtn must be present in the layout. SetButtonForward and ShowHomeBtn
			// enable them again later.
			nextbtn.Enabled	= false;	//	压制下一步按钮
			backbtn.Enabled	= false;	//	压制后退按钮
			#region	BV01_877_Need_to_Hide_Next_Button
			//BV01_3106_Add_NavigationButton
			ShowBrowseNavigationBtn(false);
			#endregion

			//	是否启动最大化
			if (GetSettingValue.StartUpFullScreen)
			{
				// Only one of the pair is visible at a time. MaximizeMainWindow and
				// RestoreMainWindow keep the same pairing when the window state changes.
				maximizebtn.Visible	=	false;
				restorebtn.Visible	=	true;
			}
			else
			{
				maximizebtn.Visible	=	true;
				restorebtn.Visible	=	false;
			}
		}

		/// <summary> 
		/// 注册工具栏各按钮的点击回调函数
		/// </summary>
		protected void RegisterButtons()
		{
			// Each id is looked up as a ButtonWithTip, and any child that is missing or of another
			// type is skipped without error. As a result, a layout may define only some of these
			// buttons.
			ButtonWithTip tipbutton = null;

			//	指向回调函数列表
			tipbutton = this["toolbar.home"] as ButtonWithTip;
			if(tipbutton != null)
			{
				tipbutton.Click += new EventHandler(OnHome);	//主页
			}
			
			tipbutton = this["toolbar.back"] as ButtonWithTip;
			if(tipbutton != null)
			{
				tipbutton.Click += new EventHandler(OnBack);	//后退
			}			

			tipbutton = this["toolbar.open"] as ButtonWithTip;
			if(tipbutton != null)
			{
				tipbutton.Click += new EventHandler(OnOpen);	//添加目录
			}

			tipbutton = this["toolbar.setting"] as ButtonWithTip;
			if(tipbutton != null)
			{
				tipbutton.Click += new EventHandler(OnSetting);	//设置
			}

			tipbutton = this["toolbar.help"] as ButtonWithTip;
			if(tipbutton != null)
			{
				tipbutton.Click += new EventHandler(OnHelp);	//帮助
			}
			#region	BV01_1082_TEST_20100203_Toolbar_wrong_in_1920×1080_Ar-org de-DE-1_574_Arrow
			tipbutton = this["toolbar.homebutton"] as ButtonWithTip;
			if(tipbutton != null)
			{
				tipbutton.Click += new EventHandler(OnHome);	//主页
			}
			
			tipbutton = this["toolbar.backbutton"] as ButtonWithTip;
			if(tipbutton != null)
			{
				tipbutton.Click += new EventHandler(OnBack);	//后退
			}			

			tipbutton = this["toolbar.openbutton"] as ButtonWithTip;
			if(tipbutton != null)
			{
				tipbutton.Click += new EventHandler(OnOpen);	//添加目录
			}

			tipbutton = this["toolbar.settingbutton"] as ButtonWithTip;
			if(tipbutton != null)
			{
				tipbutton.Click += new EventHandler(OnSetting);	//设置
			}

			tipbutton = this["toolbar.helpbutton"] as ButtonWithTip;
			if(tipbutton != null)
			{
				tipbutton.Click += new EventHandler(OnHelp);	//帮助
			}
			#endregion
			tipbutton = this["toolbar.music"] as ButtonWithTip;
			if(tipbutton != null)
			{
				tipbutton.Click += new EventHandler(OnMusic);	//音乐
			}

			tipbutton = this["toolbar.pic"] as ButtonWithTip;
			if(tipbutton != null)
			{
				tipbutton.Click += new EventHandler(OnPic);		//图片
			}
			
			tipbutton = this["toolbar.movie"] as ButtonWithTip;
			if(tipbutton != null)
			{
				tipbutton.Click += new EventHandler(OnMovie);	//视频
			}			

			tipbutton = this["toolbar.app"] as ButtonWithTip;
			if(tipbutton != null)
			{
				tipbutton.Click += new EventHandler(OnApp);		//程序
			}

			// <TD.9836>Extra function added.
			tipbutton = this["toolbar.extra"] as ButtonWithTip;
			if(tipbutton != null)
			{
				tipbutton.Click += new EventHandler(OnExtra);	// 额外功能
			}

			tipbutton = this["toolbar.close"] as ButtonWithTip;
			if(tipbutton != null)
			{
				tipbutton.Click += new EventHandler(OnExit);	//  关闭
			}

			tipbutton = this["toolbar.minimize"] as ButtonWithTip;
			if(tipbutton != null)
			{
				tipbutton.Click += new EventHandler(OnMinimize);//  最小化
			}
			
			tipbutton = this["toolbar.maximize"] as ButtonWithTip;
			if(tipbutton != null)
			{
				tipbutton.Click += new EventHandler(OnMaximize);//  回复最大化
			}
			
			// Maximize and restore share OnMaximize, which picks its action from the current
			// window state rather than from which button sent the event.
			tipbutton = this["toolbar.restore"] as ButtonWithTip;
			if(tipbutton != null)
			{
				tipbutton.Click += new EventHandler(OnMaximize);//  回复最大化
			}

			//	将ToolBar的Next按钮和Control Area的Next按钮勾连在一起，
			//  这样ToolBar点击后也能调用Control Area的Next处理
			tipbutton = this["toolbar.next"] as ButtonWithTip;
			if(tipbutton != null)
			{
				tipbutton.Click += new EventHandler(OnNext);//  next
			}
			#region	BV01_1082_TEST_20100203_Toolbar_wrong_in_1920×1080_Ar-org de-DE-1_574_Arrow
			tipbutton = this["toolbar.nextbutton"] as ButtonWithTip;
			if(tipbutton != null)
			{
				tipbutton.Click += new EventHandler(OnNext);//  next
			}
			#endregion
		}

		/// <summary>
		/// The two early returns come before HoldOffRender is set, so they leave rendering
		/// untouched. After that, the empty catch lets the reset at the end run even when the view
		/// calls throw.
		/// </summary>
		protected void OnBack(object o, EventArgs e)
		{
			//Back Button should be disabled when in Split Screen mode
			if ( ! D3DApp.theApp.BackEnabled )
				return ;

			if(D3DApp.player_Presenting)
			{
				// 不知道该页面是那个pane, 必须用发消息的方式, 进入stop模式,
				D3DApp.PostMessage(D3DApp.theApp.Handle, 1042, 0, 0);
				return;
			}
			if (D3DApp.theApp.player != null )
				D3DApp.theApp.player.HoldOffRender = true;
			try
			{
					View _view = UIParent as View;
					//TD.12002 用于区别后退按钮与 Default控制面板上的backButton.

					Button backButton = o as Button;

					// Work is done only when the sender is a Button whose Name differs from the
					// "Web" resource string. Any other sender does nothing beyond the
					// HoldOffRender toggle.
					if (backButton  != null)
					{
						//TD12002
						string backButtonName = ResourceManager.theResourceManager.GetString(this.Assembly,"Web") ;
						if(backButton.Name  != backButtonName)
						{
							if (_view != null)
							{
								_view.ShowToolbars();

								//Launch DMXViewforFollowMe in default.xml;
								bool bShowCurPane = true;
							    IDMXFollowMe dmxFollowMe = _view.CurrentPane as IDMXFollowMe;
								// A current pane that has follow-me enabled is switched into
								// follow-me in place of going back, and a BrowserPane is resized
								// for it. bShowCurPane then stops the step back to the previous
								// pane.
								if(dmxFollowMe!=null &&dmxFollowMe.IsFollowMeEnabled())
								{
									DMXFollowMeManager.theManager.SetToFollowMe(dmxFollowMe);
                                    #region	BV01_6024_Moving_pictures_followMe_is_overlap_with_DMXPlayer
									if(_view.CurrentPane is BrowserPane)
									{    
                                        ((BrowserPane)_view.CurrentPane).ResizeRelative(ResourceManager.theResourceManager.ResizeEngine);
									}
                                    #endregion
									bShowCurPane = false;
								}
							
								if (bShowCurPane)
								_view.ShowPreviousPane();
							}
						}
					}
			}
			catch 
			{
			}

			if (D3DApp.theApp.player != null )
				D3DApp.theApp.player.HoldOffRender = false;
		}

		/// <summary> onHome 按钮得到焦点时的处理函数定义 </summary>
		protected void OnHome(object o, EventArgs e)
		{
			// The current state gets the first chance to handle the key code. The toolbar raises
			// its own Home event only when the state returns false.
			bool result = D3DApp.theApp.CurrentState.OnRemoteEvent( 178 );
			if(result == false)
			{
				View _view = UIParent as View;
				if (_view != null)
				{
					// 返回主页，播片中停止
					if ( D3DApp.theApp.player != null )
					 {
						 // While a player exists, Home goes to the player's parent so playback is
						 // stopped; otherwise it goes to the current pane.
						 D3DApp.theApp.View.RaiseRemoteControlEvent(
												 D3DApp.theApp.player.UIParent,
												 RemoteKeys.RemoteKeys_Home);
					 }
					else				// 退出其他 pane
						 D3DApp.theApp.View.RaiseRemoteControlEvent(_view.CurrentPane, RemoteKeys.RemoteKeys_Home);
				}
			}
		}

		/// <summary> 添加目录按钮点击调出的菜单项 </summary>
		protected void OnOpen(object o, EventArgs e)
		{
			// Create popup menu.
			//	用public静态函数以供在焦点变化时隐藏CURRENT POP_UP菜单
			MenuControls.FlatPopupMenu.thePopMenu = new MenuControls.FlatPopupMenu();
			// Popup the menu for the selected source.
			PlaySourceControl pc				= D3DApp.theApp.PlaySource;
			// There is one radio item per Source_INFO entry, in the SortedList's key order.
			// Entries of any other type add no item.
			SortedList   list			= pc.SourceList;		//	源列表
			string       selectedKey	= pc.SelectedKey;		//	选中源

			//	提取所有源
			foreach (DictionaryEntry entry in list) 
			{
				PlaySourceControl.Source_INFO info = entry.Value as PlaySourceControl.Source_INFO;
				if(info  != null) 
				{
					FlatMenuItem tempItem = new FlatMenuItem();
					if (tempItem != null)  
					{
						tempItem.Text		= info.displayName;					//显示名字
						tempItem.Style		= FlatMenuItemStyle.RadioButton;	//风格
						// At most one item can be checked, the one whose sourceKey equals the
						// control's SelectedKey.
						if (selectedKey == info.sourceKey) 						//	当前源选中
							tempItem.Checked = true;
						// The file and folder entries stay enabled whatever their Enable flag,
						// since OnMenuChecked handles them by opening a dialog instead of
						// switching source.
						tempItem.Enabled	= info.Enable						//	禁用的源如果没有扫描
							|| "ZZ1_File"   == info.sourceKey					//	文件
							|| "ZZ2_Folder" == info.sourceKey;					//	目录
						//	响应回调函数
						tempItem.Click		+= new EventHandler(OnMenuChecked);
					}
					MenuControls.FlatPopupMenu.thePopMenu.MenuItems.Add(tempItem);
				}
			}

			//	设置popmenu的显示位置于此按钮下方
			Rectangle openRect = (o as UIObject).ItemRect;
			// The menu opens at the bottom-left corner of the clicked button, so the sender must
			// be a UIObject.
			MenuControls.FlatPopupMenu.thePopMenu.TrackPopupMenu(D3DApp.theApp, openRect.Left, openRect.Bottom);
		}

		/// <summary> 帮助按钮点击调出的菜单项 </summary>
		protected void OnHelp(object o, EventArgs e) 
		{
			// Create popup menu.
			MenuControls.FlatPopupMenu.thePopMenu = new MenuControls.FlatPopupMenu();

			// 添加提供帮助菜单	
			AddHelpMenu(MenuControls.FlatPopupMenu.thePopMenu.MenuItems);

			//	显示pop_up菜单
			Rectangle helpRect = (o as UIObject).ItemRect;
			MenuControls.FlatPopupMenu.thePopMenu.TrackPopupMenu(D3DApp.theApp, helpRect.Left, helpRect.Bottom);
		}

		/// <summary> 添加帮助菜单 </summary>
		public void AddHelpMenu(FlatMenuItemList menuList)
		{
			// Help Item
			FlatMenuItem helpMenuItem = new FlatMenuItem(); 
			// Three items are appended in a fixed order, with their texts read from this
			// assembly's resources. Their handlers are bound here, so the order of items and
			// handlers must be kept together when edited.
			helpMenuItem.Text = ResourceManager.theResourceManager.GetString(
				this.Assembly, "help.item");
			helpMenuItem.Click += new EventHandler( HelpCenter );
			menuList.Add(helpMenuItem);

			// Help Center Item
			helpMenuItem = new FlatMenuItem(); 
			helpMenuItem.Text = ResourceManager.theResourceManager.GetString(
				this.Assembly, "help.center.item");
			helpMenuItem.Click += new EventHandler( Help );
			menuList.Add(helpMenuItem);

			// About DMX Item
			helpMenuItem = new FlatMenuItem(); 
			helpMenuItem.Text = ResourceManager.theResourceManager.GetString(
				this.Assembly, "about.item");

			// Add click event handler.
			helpMenuItem.Click += new EventHandler( OnAbout );
			menuList.Add(helpMenuItem);
		}

		private void Help(object o, EventArgs e)
		{
			// Opens the application's help file with the default navigation.
			System.Windows.Forms.Help.ShowHelp( D3DApp.theApp, D3DApp.theApp.HelpFilePath);
		}

		private void HelpCenter(object o, EventArgs e)
		{
			System.Windows.Forms.Help.ShowHelp( D3DApp.theApp, D3DApp.theApp.HelpFilePath,
				(HelpNavigator)15, 3000);
		}

		private void OnAbout(object o, EventArgs e)
		{
			// ShowMessageBoxFrm is raised only while the modal dialog is open and is cleared after
			// ShowDialogEx returns. OnSetting uses the same pattern.
			D3DApp.theApp.View.ShowMessageBoxFrm    = true;

			// Create common about dialog
			AboutDialogEx aboutDlg = new AboutDialogEx();
			CommonDialogEx dlg = new CommonDialogEx(aboutDlg);
			dlg.ShowDialogEx();

			D3DApp.theApp.View.ShowMessageBoxFrm  = false;
		}

		/// <summary> 设置按钮点击函数 </summary>
		public void OnSetting(object o, EventArgs e)
		{
			D3DApp.theApp.View.ShowMessageBoxFrm    = true;

			SettingDialog settingDlg = new SettingDialog(this.Assembly);
			CommonDialogEx dlg = new CommonDialogEx(settingDlg);
			if(dlg != null)
				dlg.ShowDialogEx();						//	打开模态设置对话框

			D3DApp.theApp.View.ShowMessageBoxFrm    = false;
		}

		/// <summary> 音乐按钮点击函数 </summary>
		protected void OnMusic(object o, EventArgs e)
		{
			// Assumes the application's View is a DMXView; the launch call is made without a null
			// check.
			DMXView dmxView = D3DApp.theApp.View as DMXView;
			//	TD1484
			dmxView.LaunchMusic(null);
		}

		/// <summary> 图片按钮的处理 </summary>
		protected void OnPic(object o, EventArgs e)
		{
			DMXView dmxView = D3DApp.theApp.View as DMXView;
			dmxView.LaunchPictures();
		}

		/// <summary> 视频按钮处理 </summary>
		protected void OnMovie(object o, EventArgs e)
		{
			DMXView dmxView = D3DApp.theApp.View as DMXView;
			dmxView.LaunchMovies(null);
		}

		/// <summary> 应用程序按钮处理 </summary>
		protected void OnApp(object o, EventArgs e)
		{
			DMXView dmxView = D3DApp.theApp.View as DMXView;
			dmxView.LaunchApplications();
		}

		// <TD.9836>Extra function added.
		/// <summary> Extra按钮处理 </summary>
		protected void OnExtra(object o, EventArgs e)
		{
			DMXView dmxView = D3DApp.theApp.View as DMXView;
			dmxView.LaunchExtras();
		}

		/// <summary> 最小化按钮处理 </summary>
		protected void OnMinimize(object o, EventArgs e)
		{
			D3DApp.theApp.WindowState = FormWindowState.Minimized;
		}

		/// <summary> 全屏 </summary>
		public void MaximizeMainWindow()
		{
			// Button visibility is swapped before the window state changes, so the toolbar shows
			// the control for the next action.
			maximizebtn.Visible	= false;
			restorebtn.Visible	= true;
			D3DApp.theApp.WindowState		= FormWindowState.Maximized;
		}

		/// <summary> 退出全屏 </summary>
		public void RestoreMainWindow()
		{
			maximizebtn.Visible	= true;
			restorebtn.Visible	= false;
			D3DApp.theApp.WindowState		= FormWindowState.Normal;
		}

		/// <summary> 最大化/还原按钮处理 </summary>
		protected void OnMaximize(object o, EventArgs e)
		{
			// Only Normal leads to maximize; Maximized or Minimized both restore. For example, a
			// Minimized window goes to Normal.
			if (D3DApp.theApp.WindowState == FormWindowState.Normal)
				MaximizeMainWindow();
			else
				RestoreMainWindow();

			//	忙碌时记录全屏控制的窗口状态
			if (D3DApp.theApp.View.CurrentPane.bBusy)
				(D3DApp.theApp.View as DMXView).FullScreenModeControl.OldState = D3DApp.theApp.WindowState;
		}

		/// <summary> 关闭按钮处理 </summary>
		public void OnExit(object o, EventArgs e)
		{
			// The player is stopped before Application.Exit so playback does not outlive the
			// message loop.
			if (D3DApp.theApp.player != null)
				D3DApp.theApp.player.Stop();
			Application.Exit();
		}

		/// <summary> 设置指定按钮为选中状态，取消之前的选中按钮 </summary>
		private void SelectButton(string szID)
		{
			// An unknown id leaves the buttons as they are, but the CurrentSelectItem setter still
			// stores it. Example: going from "toolbar.home" to "toolbar.music" clears home and
			// selects music; selecting "toolbar.home" again while it is current clears nothing.
			Button selButton = this[szID] as Button;
			if (selButton != null)
			{
				if (CurrentSelectItem != null && CurrentSelectItem != "")
				{
					// The old button is read from m_children by the stored id, and it is cleared
					// only when it differs from the new one.
					Button oldButton = m_children[CurrentSelectItem] as Button;
					if (oldButton != null && selButton != oldButton)
						oldButton.Selected = false;
				}
				selButton.Selected = true;
			}
		}

		/// <summary> 在工具栏空白处按下鼠标左键时拖动主窗口 </summary>
		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			// Dragging starts only when the hit test returns the pane itself (an empty area), the
			// window is Normal and the left button is pressed. Releasing capture first lets the
			// sent message start the system's window move.
			if (this.FindObjectHit(new Point(e.X, e.Y)) == this
				&& DMXApp.theDMXApp.WindowState == FormWindowState.Normal
				&& e.Button == MouseButtons.Left)
			{
				WindowsOperation.ReleaseCapture();
				//	WM_NCLBUTTONDOWN, HTCAPTION
				WindowsOperation.SendMessage(DMXApp.theDMXApp.Handle, 161, 2, 0);
			}
			// The base handler always runs, including after a drag was started.
			base.OnMouseDown(sender, e);
		}

		/// <summary> 设置按钮可见性 </summary>
		/// <param name="bVisible">按钮是否可见</param>
		public void SetButtonVisible(bool bVisible)
		{
			// Hiding these buttons also puts the parent view into startup-wizard mode, because
			// bStartupWizard is set to the inverse of bVisible.
			Button tButton = this["toolbar.setting"] as Button;
			//	设置可见
			if(tButton != null)
				tButton.Visible = bVisible;

			tButton = this["toolbar.help"] as Button;
			//	设置可见
			if(tButton != null)
				tButton.Visible = bVisible;
			
			// Unlike the lookups above, homebtn, backbtn and the parent DMXView are used without
			// null checks, so Loaded must have run inside a DMXView.
			homebtn.Visible = bVisible;
			backbtn.Visible = bVisible;

			DMXView parent	= UIParent as DMXView;
			parent.bStartupWizard = !bVisible;
		}

		/// <summary> 后退按钮可见性 </summary>
		public void SetButtonBack(bool bVisible)
		{
			// Changes only visibility. Enabled is set by ShowHomeBtn from the Back history count.
			if(backbtn != null)
				backbtn.Visible = bVisible;
		}

		/// <summary> 下一步按钮可用性 </summary>
		public void SetButtonForward(bool bEnabled)
		{
			if(nextbtn != null)
				nextbtn.Enabled = bEnabled;
		}

		//-------------------------------------------
		/// <summary> 当遥控/按键消息起了作用后继续下发的消息 </summary>
		public bool DispatchRemoteControlOrKeyMessage(int nKey)
		{
			bool result = false;

			result = false;

			return result;
		}

		/// <summary>
		/// Base on the Btn ID, Generate Btn Click
		/// </summary>
		/// <param name="btID"></param>
		/// <returns>Return false: Button doesn't exist, cann't generate</returns>
		public bool FireButtonClick(string btID)
		{
			// A toolbar click is simulated by raising the Button's Click event with the button as
			// the sender. This means handlers such as OnBack, which test the sender's type and
			// name, behave as for a real click.
			Button dmxBtn = this[btID] as Button;
			if (dmxBtn != null)
			{
				//raise event
				dmxBtn.RaiseClickEvent(dmxBtn,new EventArgs());
				return true;
			}
			return false;
		}

		protected void OnNext(object o, EventArgs e)
		{ 
			// The view may not be a DMXView at this point, so the null check returns without
			// moving forward.
			DMXView dmxView = D3DApp.theApp.View as DMXView;
			// D38909, Diconnect the USB drive when playing picture.
			if(dmxView == null)
				return;
			
			//Bug ZillaID: 1431
			dmxView.GoForwardNavigation();
		}

		/// <summary>
		/// 自动开启FollowMe
		/// </summary>
		public void TryFollowMe()
		{
			// FollowMe封装在DMXView里面
			DMXView dmxView = D3DApp.theApp.View as DMXView;
			if ( dmxView == null )
				return;
			// Follow-me starts here with the extra false argument. When the current pane offers no
			// follow-me, a current PlaybackPane is stopped instead.
			IDMXFollowMe dmxFollowMe = dmxView.CurrentPane as IDMXFollowMe;
			if ((dmxFollowMe != null ) && dmxFollowMe.IsFollowMeEnabled())
				DMXFollowMeManager.theManager.SetToFollowMe(dmxFollowMe, false);
			else // For TD.5891
			{
				PlaybackPane pp = D3DApp.theApp.View.CurrentPane as PlaybackPane;
				if (pp != null)
					pp.OnStop(null, null);
			} 
		}

		#region	调整大小
		public override void ResizeSelf(ResizeEngine scaler)
		{
			base.ResizeSelf (scaler);
		}
		#endregion
		#region	添加目录的菜单，响应回调处理函数
		///<summary>点菜单后响应函数</summary>
		public void OnMenuChecked(object sender, EventArgs e)
		{
			// The source is found again by the item's display text, so each source needs a unique
			// display name for the right one to be picked.
			FlatMenuItem menuItem = sender as FlatMenuItem;
			if (menuItem != null) 
			{
				PlaySourceControl pc = D3DApp.theApp.PlaySource;
				int iSourceId = pc.GetSourceIDByName(menuItem.Text);		//	转换成unique id	
				PlaySourceControl.Source_INFO pSourceInfo = pc.GetSourceInfo(iSourceId);	//得到源结构
				if (pSourceInfo == null)
				{
					return;
				}
				
				VelmeNix.App.DMXView dmxView = D3DApp.theApp.View as VelmeNix.App.DMXView;

				// Picking "ZZ1_File" pauses playback and opens a modal file dialog while
				// OpenDialog is true. OK selects the file source, shows the playback pane and
				// loads the chosen files.
				if (pSourceInfo.sourceKey == "ZZ1_File") 
				{
					//D38673,D38674
					dmxView.DefaultPlaybackPane.Pause();
					OpenFileDialogEx fileDlg = new OpenFileDialogEx();
					CommonDialogEx dlg = new CommonDialogEx(fileDlg);
					D3DApp.theApp.OpenDialog = true;
					if (dlg.ShowDialogEx() == DialogResult.OK)
					{
						pc.SelectedKey = pSourceInfo.sourceKey;
						D3DApp.theApp.OpenDialog = false;
						ShowDefaultPlaybackPane();
						pc.UpdateFileList(fileDlg.Result, iSourceId);
			
					}
					else
					{
						// On cancel, a removable-media event that arrived while the dialog was
						// open is handled now, and the control pane is refreshed. Playback then
						// resumes.
						if ( D3DApp.theApp.MediaRemove )
						{			//	用户取消由于移动存储器的拔出引起的窗体关闭
							D3DApp.theApp.RemoveMedia(D3DApp.theApp, D3DApp.theApp.DriverLetter);
							D3DApp.theApp.MediaRemove	= false;
							D3DApp.theApp.View.RefreshControlPaneState();
						}
						dmxView.DefaultPlaybackPane.Play();
						D3DApp.theApp.OpenDialog = false;
					}
					return;
				}
		
				// The folder source follows the same pause, dialog and resume pattern, but only
				// the first chosen folder is used.
				if (pSourceInfo.sourceKey == "ZZ2_Folder") 
				{
					//Modify for D38822,D38823,cause : get back the play icon after choosed a directory
					dmxView.DefaultPlaybackPane.Pause();
					FolderBrowserEx folderDlg = new FolderBrowserEx();
					CommonDialogEx dlg = new CommonDialogEx(folderDlg);
					D3DApp.theApp.OpenDialog = true;
					if (dlg.ShowDialogEx() == DialogResult.OK)
					{
						string[] folderArr = folderDlg.Result;
						// An OK result with no folder selected is handled the same way as cancel.
						if (folderArr.Length > 0)
						{
							pc.SelectedKey = pSourceInfo.sourceKey;
							D3DApp.theApp.OpenDialog = false;
							ShowDefaultPlaybackPane();
							pc.UpdateFolderPath(folderArr[0],iSourceId);
						}
						else
						{
							if ( D3DApp.theApp.MediaRemove )
							{			//	用户取消由于移动存储器的拔出引起的窗体关闭
								D3DApp.theApp.RemoveMedia(D3DApp.theApp, D3DApp.theApp.DriverLetter);
								D3DApp.theApp.MediaRemove	= false;
								D3DApp.theApp.View.RefreshControlPaneState();
							}
							dmxView.DefaultPlaybackPane.Play();
							D3DApp.theApp.OpenDialog = false;
						}
					}
					else
					{
						if ( D3DApp.theApp.MediaRemove )
						{			//	用户取消由于移动存储器的拔出引起的窗体关闭
							D3DApp.theApp.RemoveMedia(D3DApp.theApp, D3DApp.theApp.DriverLetter);
							D3DApp.theApp.MediaRemove	= false;
							D3DApp.theApp.View.RefreshControlPaneState();
						}
						dmxView.DefaultPlaybackPane.Play();
						D3DApp.theApp.OpenDialog = false;
					}
					return;
				}

				// Any other source is selected by key, and the play-source control is asked to
				// apply the change.
				pc.SelectedKey	= pSourceInfo.sourceKey;
				pc.PromptSourceChange();
			}
		}

		/// <summary>The opened video plays on the default playback screen: shown (opened anew once closed) over the current pane.</summary>
		private void ShowDefaultPlaybackPane()
		{
			// The pane is activated only when it is not already current, so opening several files
			// in a row does not reload it.
			if (!(D3DApp.theApp.View.CurrentPane is PlaybackDefaultPane))
				D3DApp.theApp.SetActivePane("PlaybackDefaultPane.xml");
		}
		#endregion	
	}
}
