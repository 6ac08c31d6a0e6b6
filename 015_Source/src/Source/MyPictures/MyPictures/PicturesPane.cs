/*
 * Drives the pictures browsing pane, built on the shared thumbnail pane. The constructor pushes
 * each new pane onto the shared pane stack and makes it the static main pane, and Destroy pops it
 * and restores the previous one, so plugin callbacks always reach the current instance. Selection
 * changes flow into SelectedCount, which enables buttons and picks the play tooltip key. Most
 * actions first call WaitForLoadEnd so the thumbnail list has finished refreshing before its
 * selection is read. The selection is then copied into the application's current file list or
 * handed to a SlideShowPlay, and import callbacks mark the list for redraw.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Windows.Forms;
using System.Collections.Specialized;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

using CommonUIManaged;
using CommonUIManaged.Utility;
using CommonUIManaged.UIObjects;
using VelmeNix.App;
using VelmeNix.Panes;
using CommonUIManaged.Engine;
using MyPictures.Controls;

namespace MyPictures
{
	public class MyPicturesPane : DMXThumbPane, FileImportClient, ImportClient
	{
		#region static properties

		/// <summary>
		/// Static link to the active pane; plugin delegates such as ModifyPictures and SlideShow
		/// reach the pane only through this, so it is null once the last pane on the stack is
		/// destroyed.
		/// </summary>
		private static MyPicturesPane m_MainPane;
		public static MyPicturesPane theMainPane
		{
			get { return m_MainPane; }
		}

		#endregion

		#region Protected/Public Properties
		/// <summary>
		/// Only the setter is overridden. The count picks one of three play tooltip keys (0, 1, or
		/// 2 and more) kept in m_nPlayTips for PreSetTooltipToText, and enables the buttons for any
		/// count above zero. For example, 3 selected falls to the default case: buttons enabled and
		/// the "more.selected" tip.
		/// </summary>
		protected override int SelectedCount
		{
			set
			{
				int nCount = (int)value;
				bool nEabled = false;
				switch (nCount)
				{
					case 0:
						{
							m_nPlayTips = "tips.string.picture.play.no.selected";
						}
						break;
					case 1:
						{
							nEabled = true;
							m_nPlayTips = "tips.string.picture.play.one.selected";
						}
						break;
					default:
						{
							nEabled = true;
							m_nPlayTips = "tips.string.picture.play.more.selected";
						}
						break;
				}
				// Only visible buttons are changed; hidden ones keep whatever Enabled state they
				// had.
				if (m_export != null && m_export.Visible)
				{
					m_export.Enabled = nEabled;
				}
				if (m_edit != null && m_edit.Visible)
				{
					m_edit.Enabled = nEabled;
				}
				if (m_reserved != null && m_reserved.Visible)
				{
					m_reserved.Enabled = nEabled;
				}
				SetNumberInFolder();
				if (m_nSortGroup != null && m_nSortGroup.Visible)
				{
					// The "view.selected" radio button follows the same rule, so viewing only the
					// selection is offered only while something is selected.
					CommonUIManaged.UIObjects.RadioButton rb = this.m_nSortGroup["view.selected"] as CommonUIManaged.UIObjects.RadioButton;
					rb.Enabled = nEabled;
				}
			}
		}

		/// <summary>
		/// Write-only switches that show or hide fixed text elements from the pane XML; true shows
		/// the message.
		/// </summary>
		public bool NoSelectedPicture
		{
			set
			{
				CommonUIManaged.UIObjects.Text text = this["no.pictures.title"] as CommonUIManaged.UIObjects.Text;
				text.Visible = value;
			}
		}

		public bool FolderIsEmpty
		{
			set
			{
				CommonUIManaged.UIObjects.Text text = this["empty.folder.title"] as CommonUIManaged.UIObjects.Text;
				text.Visible = value;
			}
		}
		#endregion

		/// <summary>
		/// Set to true when the audio player has a track selected and passed to each SlideShowPlay;
		/// OnPlay clears it after SlideShow, while the double-click and copy-done paths leave it as
		/// set.
		/// </summary>
		bool bAudioShouldPlay = false;
		/// <summary>
		/// Every new pane becomes the main pane and is pushed on the shared stack; Destroy performs
		/// the matching pop.
		/// </summary>
		public MyPicturesPane(UIObject parent, XmlNode node, int iAssembly): base(parent, node, iAssembly)
		{
			m_MainPane = this;
			DMXThumbPane.m_paneStack.Push(m_MainPane);
		}
		
		/// <summary>
		/// The pictures home folder and registry key are assigned before base.Loaded() runs, so the
		/// base loading sees them; the category ID is set afterwards.
		/// </summary>
		public override void Loaded()
		{
			HomeDirectory = SettingArgu.PictureSetting_General_HomeDirectory;
			RegistryPath = "SoftWare\\Sonic\\DMX\\3.0\\Picture";
			base.Loaded();
			FolderIsEmpty = false;
			SetCategoryID(CommonUIManaged.Engine.Category.CategoryID.Pictures);
		}

		protected override void RegisterThumbList()
		{
			// Hands the list the plugin-wide SelectedList collection, so every pane instance works
			// on the same selection store.
			m_list = this["file.list"] as ThumbList;
			if (m_list != null)
			{
				m_list.selectstring = MyPicturesPlugIn.MyPicturesInformation.SelectedList;
			}
			base.RegisterThumbList ();
		}

		protected override void RegisterButton()
		{
			base.RegisterButton ();
			if (m_reserved != null)
			{
				m_reserved.PlugInPaneXML = "PrintPluginMenu.xml";
			}
		}

		/// <summary>
		/// Blocks until the thumb list finishes refreshing; does nothing when m_list is not a
		/// ThumbList.
		/// </summary>
		protected void WaitForLoadEnd()
		{
			ThumbList thumblist = m_list as ThumbList;
			if (thumblist != null)
			{
				thumblist.WaiteForRefreshEnd();
			}
		}
		public void ModifyPictures()
		{
			WaitForLoadEnd();
			// Switches to the modify pane plugin; on success the list is flagged so ShowPane
			// reloads it when this pane returns.
			ModifyPicturePane pane = D3DApp.theApp.SetActivePanePlugin("ModifyPicturePane.xml", this.Assembly) as ModifyPicturePane;
			if (pane != null)
			{
				m_list.NeedRedraw = true;
			}
		}

		public override void OnEdit(Object sender, EventArgs e)
		{
			WaitForLoadEnd();
			// The selection is published to the application file list before the edit plugins
			// load, so they work on the current selection.
			SetupSelectedFileList();
			D3DApp.theApp.HideTooltip();
			m_edit.LoadPlugins();
		}

		protected override void OnItemSelectedChanged(Object sender, EventArgs e)
		{
			WaitForLoadEnd();
			ListBoxWS listbox = sender as ListBoxWS;
			// The selected count comes from the list box that raised the event, not from m_list.
			SelectedCount = listbox.GetSelectedStrings().Count;			
		}

		protected override void OnItemDoubleClick(Object sender, EventArgs e)
		{
			WaitForLoadEnd();
			ThumbButton button = sender as ThumbButton;
			// Folders and thumbs whose file has vanished from disk are ignored, so the slideshow
			// only starts on an existing file.
			if ((button == null) || (button.IsFile == false))
			{
				return;
			}
			else
			{
				if (System.IO.File.Exists(button.FileInfo.FullName) == false)
				{
					return;
				}
			}
			
			SetupSelectedFileList();

			if (D3DApp.AudioPlayer != null)
			{
				if (D3DApp.AudioPlayer.HasTrackSelected == true)
				{
					bAudioShouldPlay = true;
				}
			}
			
			// The slideshow starts at the clicked file; audio is started first only when the app
			// allows audio playback.
			SlideShowPlay slideshow = new SlideShowPlay(m_list, this.Assembly, bAudioShouldPlay);
			
			if (slideshow != null)
			{
				if (D3DApp.AudioPlayer != null)
				{
					if (D3DApp.theApp.CanPlayAudio)
					{
						D3DApp.AudioPlayer.Play();
					}
				}
				slideshow.SlideShowByClick(button.FileInfo.FullName);
			}
		}

		/// <summary>
		/// Entry point for the play button and the plugin's slideshow delegate; unlike a
		/// double-click, it does not rewrite the application file list.
		/// </summary>
		public void SlideShow()
		{
			WaitForLoadEnd();
			if (D3DApp.AudioPlayer != null)
			{
				if (D3DApp.AudioPlayer.HasTrackSelected == true)
				{
					bAudioShouldPlay = true;
				}
			}
			SlideShowPlay slideshow = new SlideShowPlay(m_list, this.Assembly, bAudioShouldPlay);
			if (slideshow != null)
			{
				slideshow.SlideShowByButton();
			}
		}

		/// <summary>
		/// With play set, the copied files are shown as a slideshow and the list is only flagged
		/// for a later redraw; otherwise the list is flagged and refreshed at once.
		/// </summary>
		public void OnCopyDone(Wizard wizard, bool play)
		{
			WaitForLoadEnd();
			if (play == true)
			{
				SlideShowPlay slideshow = new SlideShowPlay(m_list, this.Assembly, bAudioShouldPlay);
				if (slideshow != null)
				{
					slideshow.SlideShowPictures((wizard.Session as CopySession)
					                            .GetCopiedFiles());
				}
				m_list.NeedRedraw = true;
			}
			else
			{
				m_list.NeedRedraw = true;
				m_list.Refresh();
			}
			
		}

		/// <summary>
		/// Opens the settings view and jumps to the pictures page, with the navigation bracketed by
		/// the back manager's Begin and End.
		/// </summary>
		public void SlideShowSetting()
		{
			BackManager.theBackManager.Begin();
			DMXView MyPicView = DMXApp.theDMXApp.View as DMXView;
			MyPicView.LaunchSettings();
			SettingsPane pane = MyPicView.CurrentPane as SettingsPane;
			pane.OnPicturesClick(null, null);
			BackManager.theBackManager.End();
		}

		public void OnHelp()
		{
			DMXView MyPicView = DMXApp.theDMXApp.View as DMXView;
			MyPicView.LaunchHelp();
			HelpPane pane = MyPicView.CurrentPane as HelpPane;
			pane.LoadCategoryHelp(CommonUIManaged.Engine.Category.CategoryID.Pictures);
		}

		public override void OnPlay(Object sender, EventArgs e)
		{
			SlideShow();
			bAudioShouldPlay = false;
		}

		public override void OnStop(Object sender, EventArgs e)
		{
			WaitForLoadEnd();
			base.OnStop(sender, e);
		}

		/// <summary>
		/// Changes are committed before the pop. The pane now on top of the stack becomes main only
		/// if it is a MyPicturesPane; otherwise main stays null.
		/// </summary>
		protected override void Destroy()
		{
			Commit();
			DMXThumbPane.m_paneStack.Pop();
			m_MainPane = null;
			if (DMXThumbPane.m_paneStack.Count > 0)
			{
				m_MainPane = DMXThumbPane.m_paneStack.Peek() as MyPicturesPane;
			}
			base.Destroy();
		}

		/// <summary>
		/// Replaces the application's file list with the selected thumbs and writes it out;
		/// ShowPane reads the same list back.
		/// </summary>
		public override void SetupSelectedFileList()
		{
			base.SetupSelectedFileList();	
			
			StringCollection pictures = SelectedThumbList;
			DMXApp.theDMXApp.CurrentState.ClearFileList();
			foreach (string picture in pictures)
			{
				DMXApp.theDMXApp.CurrentState.AddFileItem(picture);
			}
            DMXApp.theDMXApp.CurrentState.WriteDMXFileList();
		}

		/// <summary>
		/// Falls back to the pictures default tooltip only when the base leaves the tip empty.
		/// </summary>
		protected override void SetDefaultToolTips (out string title, out string tip)
		{
			base.SetDefaultToolTips (out title, out tip);
			if (tip == "")
			{
				tip = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(this.Assembly, "tips.picture.default.tooltip");
			}	
		}

		/// <summary>
		/// Thumb drawing is stopped before the list is hidden.
		/// </summary>
		public override void HidePane()
		{
			m_list.StopDrawThumb();
			m_list.Visible = false;
			base.HidePane();
		}
		
		public override void ShowPane()
		{
			m_list.Visible = true;
			base.ShowPane();
			
			// When another pane flagged a redraw, the selection is restored from the application
			// file list before the view reloads.
			if (m_list.NeedRedraw == true)
			{
				SelectedThumbList = DMXApp.theDMXApp.CurrentState.DMXFileListStrings();
				m_nViewManager.Reload();
			}	
		}

		#region FileImportClient Members

		public FileImportClientCategory GetCategory()
		{
			return FileImportClientCategory.ICC_Pictures;
		}

		/// <summary>
		/// GetSpecialPaths and GetSpecialDescs return parallel one-entry collections; their indexes
		/// must stay aligned.
		/// </summary>
		public StringCollection GetSpecialPaths()
		{
			StringCollection coll = new StringCollection();
			coll.Add(FileBrowser.SharedPictures_Path);
			return coll;
		}

		public StringCollection GetSpecialDescs()
		{
			StringCollection descs = new StringCollection();
			descs.Add("Shared Picture");
			return descs;
		}

		#endregion
		
		/// <summary>
		/// Both play button IDs get the tip chosen by the last SelectedCount value.
		/// </summary>
		protected override void PreSetTooltipToText (string buttonID, ref string title, ref string tip)
		{
			base.PreSetTooltipToText (buttonID, ref title, ref tip);

			if ((buttonID == "transport.play") || (buttonID == "play.button"))
			{
				tip = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(this.Assembly, m_nPlayTips );		
			}		      
		}

		public DirectUITexture GetBackground()
		{
			return ResourceManager.theResourceManager.GetTexture(this.Assembly, "my.pictures.background" );
		}


		public Pane GetHomePane()
		{
			return this;
		}

		/// <summary>
		/// Reads the setting on each call, so a change made in the general settings page applies to
		/// the next import.
		/// </summary>
		public string GetDestinationDirectory()
		{
			string dest = SettingArgu.PictureSetting_General_HomeDirectory;
			return dest;
		}

		public void OnWIAImportDone( Wizard wizard, bool extraAction )
		{
			WaitForLoadEnd();
			m_list.NeedRedraw = true;
			m_list.Refresh();
		}
		
	}
}
