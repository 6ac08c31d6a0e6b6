/*
 * Switches a thumbnail list between a folder view sorted by name or date and a view of only the
 * selected items, driven by a button group's selection. ViewManager listens for selection changes,
 * maps the button ID to a sort type and a lazily created view, then calls Leave on the old view
 * and Enter on the new one so each view can save and restore list paths. Moving between the two
 * view classes pushes a back action that re-checks the previous button. The chosen sort is read
 * from and written to a per-user registry key.
 */
using System;

using VelmeNix.Controls;
using CommonUIManaged.UIObjects;
using VelmeNix.Panes;

namespace VelmeNix.View
{
	public class DMXThumbView
	{
		protected DMXThumbList m_nListInView;

		public DMXThumbView(DMXThumbList list)
		{
			m_nListInView = list;
		}

		public virtual void Enter()
		{

		}

		public virtual void Leave()
		{

		}

		public virtual void Reload()
		{
		}
	}

	public class ViewBySelected : DMXThumbView
	{
		/// <summary>
		/// TopPath as it was before Enter, put back by Leave.
		/// </summary>
		private string m_nLastTop = null;

		public ViewBySelected(DMXThumbList list):base(list)
		{

		}

		public override void Enter()
		{
			base.Enter ();
			this.m_nLastTop = this.m_nListInView.TopPath ;
			// Roots the list at the folder being browsed, then rebuilds it from only the selected
			// entries in ascending order.
			this.m_nListInView.TopPath = this.m_nListInView.CurrentPath ;

			m_nListInView.SetSortOption (FileBrowser.SortType.Ascend, true);
			m_nListInView.CreateByFileList(this.m_nListInView.GetSelectedStrings());
		}

		public override void Leave()
		{
			base.Leave ();
			this.m_nListInView.TopPath = this.m_nLastTop ;
			m_nListInView.Redraw();
		}

		public override void Reload()
		{
			this.m_nListInView.SetSortOption (FileBrowser.SortType.Ascend, true);
			m_nListInView.CreateByFileList(this.m_nListInView.GetSelectedStrings());
		}
	}

	public class ViewBySort : DMXThumbView
	{
		private string m_nLastPath = null;
		private ViewManager m_managed;

		public ViewBySort(DMXThumbList list,ViewManager managed):base(list)
		{
			m_managed = managed;
			// Starts rooted at the home directory, which is also the path the first Enter
			// restores.
			string homePath = m_managed.HomeDirectoryPath;
			this.m_nListInView.TopPath = homePath;
			this.m_nLastPath = homePath;
		}

		public override void Enter()
		{
			base.Enter ();
			if ( this.m_nLastPath != null)
			{
				m_nListInView.CurrentPath = this.m_nLastPath ;
				// Re-sorts only when the list asks for it, using the ThumbSortType that
				// OnSortChanged sets just before SwitchView calls Enter.
				if( m_nListInView.Needsort )
				{
					m_nListInView.SortList(m_nListInView.ThumbSortType);
				}
			}
		}

		public override void Leave()
		{
			base.Leave ();
			this.m_nLastPath = this.m_nListInView.CurrentPath ;
		}
	}

	public class ViewManager
	{
		//选中视图的后退按钮控制类
		private class SelectedBackAction : CommonUIManaged.Engine.BackAction
		{
			private ViewManager m_nManager;
			private ButtonGroup m_nGroup;
			private string type = "name";

			public SelectedBackAction( ViewManager manager)
			{
				m_nManager = manager;
				m_nGroup = manager.m_nSortGroup;

				// Captures the button checked before the current switch, because OnSortChanged
				// updates m_nLastSortType only after adding this action; e.g. going from "name" to
				// "view.selected" stores "name".
				type = manager.m_nLastSortType ;
			}

			#region IBackAction Members

			public bool ExecuteBack()
			{
				// Clears notBackExcute so that, while it is false, OnSortChanged adds no new back
				// action for the re-check below.
				m_nManager.PreExecuteBack ();
				this.m_nGroup.ClearCheckMark ();
				this.m_nGroup.SetBtnCheck (this.type);
				return true;
			}

			public bool ExecuteBack(bool bForceShow)
			{
				// Acts only when bForceShow is true; returns true either way.
				if( bForceShow )
					this.ExecuteBack ();
				return true;
			}

			public void Commit()
			{
			}

			public string ActionID()
			{
				return " ";
			}

			#endregion
		}


		private ButtonGroup m_nSortGroup;
		private DMXThumbList m_nPictureList = null;
		private DMXThumbView m_nCurrentView = null;

		private ViewBySort m_nSortView = null;
		private ViewBySelected m_nSelectedView = null;

		private DMXThumbPane m_nViewInformation;

		//相应排序改变(view改变)时,此对象的事件
		public EventHandler SortViewChanged = null;
		private string m_nLastSortType = null;

		private bool notBackExcute = true ;	//在BackAction的ExecuteBack(墨认方法)中完成延迟加载图片
		
		private string m_nRegistryPath = null;

		public ViewManager(DMXThumbList list,ButtonGroup sortGroup, DMXThumbPane information )
		{
			m_nViewInformation = information;
			m_nRegistryPath = m_nViewInformation.RegistryPath ;

			m_nPictureList = list ;
			m_nSortGroup = sortGroup;
			m_nSortGroup.SelectionChanged +=new EventHandler(OnSortChanged);
			// m_nRegistryPath must already be set, since DefaultSortType reads the registry under
			// it.
			m_nSortGroup.SetBtnCheck(DefaultSortType);
		}

		public string HomeDirectoryPath
		{
			get
			{
				return this.m_nViewInformation.HomeDirectory ;
			}
		}

		private string DefaultSortType
		{
			get
			{
				//打开软件时,以后退前一次的关闭状态进入.如果没有设置过排序,则使用默认的排序顺序.
				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(this.m_nRegistryPath);
				// CreateSubKey opens the key or creates it, so on a first run the value is null
				// and the default "name" is used.
				object type = key.GetValue("SortType");
				if( type == null || type.ToString() == "" )
				{
					return "name";
				}
				return type.ToString();
			}
		}

		private void OnSortChanged(object sender, EventArgs e)
		{
			DMXThumbView view = null;
			
			switch( m_nSortGroup.CurrentSelectedID )
			{
				case "name":
					
					m_nPictureList.ThumbSortType = DMXThumbList.ThumbListSortType.SortNameAscend;
					view = CreateViewBySort();
					break;
				case "date":
					m_nPictureList.ThumbSortType = DMXThumbList.ThumbListSortType.SortDateDescend;
					view = CreateViewBySort();
					break;
				case "view.selected":
					view = CreateViewBySelected();
					break;
			}
			// An unrecognised button ID leaves the current view and all state unchanged.
			if( view == null )
				return ;

			// True only when both views exist and are of different classes, so name-to-date
			// switches, which reuse the one ViewBySort, add no back action.
			if(IsOneSortView(m_nCurrentView,view) && this.notBackExcute )
				CommonUIManaged.Engine.BackManager.theBackManager.Add( new SelectedBackAction(this) ) ;
			
			this.SwitchView(view);

			// Recorded after the back action is built, so the next action captures this ID as the
			// one to return to.
			m_nLastSortType = m_nSortGroup.CurrentSelectedID;

			notBackExcute = true ;			//执行其它(导航界面如'最近播放过'的导航)时,重写此标志为true
			m_nViewInformation.ShowNavigation( this.IsSelectedView() );

			if( SortViewChanged != null )
				SortViewChanged( this, null );
		}

		private bool IsOneSortView(DMXThumbView view1,DMXThumbView view2)
		{
			if( view1 == null || view2 == null )
				return false;

			return !view1.GetType().Name.Equals(view2.GetType().Name);
		}

		private void SwitchView(DMXThumbView newView)
		{
			if( m_nCurrentView != null )
				m_nCurrentView.Leave();
			m_nCurrentView = newView;
			m_nCurrentView.Enter();
		}

		private ViewBySort CreateViewBySort()
		{
			if(this.m_nSortView == null)
			{
				this.m_nSortView = new ViewBySort(this.m_nPictureList,this);
			}
			return m_nSortView;
		}

		private ViewBySelected CreateViewBySelected()
		{
			if(this.m_nSelectedView == null)
			{
				this.m_nSelectedView = new ViewBySelected(this.m_nPictureList);
			}
			return m_nSelectedView;
		}

		public void Reload()
		{
			// Needs a view made current by a prior sort change; only ViewBySelected overrides
			// Reload, so a sorted view does nothing here.
			this.m_nCurrentView.Reload();
		}

		private void PreExecuteBack()
		{
			notBackExcute = false ;
		}

		public void Commit()
		{
			try
			{
				// Only "name" or "date" is stored, so the selected view is never restored at
				// startup; registry failures are ignored.
				string type = "name";
				if( this.m_nPictureList.ThumbSortType == DMXThumbList.ThumbListSortType.SortDateDescend )
				{
					type = "date";
				}
				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(this.m_nRegistryPath);
				key.SetValue("SortType",type);
			}
			catch(System.Exception exp)
			{
				exp.ToString();
			}
		}

		public bool IsSelectedView()
		{
			if( m_nCurrentView is ViewBySelected )
				return true;
			return false;
		}
	}
}
