/*
 * Builds a paged settings screen with one block of controls per plugin category, and holds each
 * category's enable flag and default plugin in memory until SaveModulesData writes them back
 * through SettingArgu. PrepareData copies the current values into CatInfoList. PreparePages lays
 * out labels and check buttons row by row on pages loaded from EmptyPage.xml, and starts a new
 * page whenever the next row would not fit. The click handlers take the category name from each
 * button's ID, then update the button states and CatInfoList, so CatInfoList must be filled before
 * any click. Loaded hides the paging controls when there is at most one page.
 */
using System;
using System.Collections;
using CommonUIManaged;
using CommonUIManaged.UIObjects;

using CommonUIManaged.Engine;
using System.Drawing;
using CommonUIManaged.Utility;
using VelmeNix.Plugin;
using VelmeNix;

using System.Xml;


namespace VelmeNix.Controls
{
	public class SettingPageList : PageList
	{
		public SettingPageList(UIObject parent, XmlNode node, int iAssembly) : base (parent, node, iAssembly)
		{
		}
		public override void Loaded()
		{
			base.Loaded ();
			
			// now get rid of the paging buttons, since we're only 1 page
			if (m_PageList != null &&m_PageList.Count <= 1)
			{
				// With zero or one page, the page text and both paging buttons are hidden. Any of
				// these children that is missing is skipped.
				UIObject btn = m_children["page.text"] as UIObject;
				if(btn != null )
					btn.Visible = false;
				
				btn = m_children["down.button"] as UIObject;
				if(btn != null)
					btn.Visible = false;

				btn = m_children["up.button"] as UIObject;
				if(btn != null)
					btn.Visible = false;
			}
		}
		/// <summary>
		/// create the 
		/// </summary>
		/// <param name="xmlFileName"></param>
		/// <returns></returns>
		public Page CreateEmptyPage(int iAssembly,string xmlFileName)
		{
			// If the file does not yield a Page, the cast gives null, nothing is added and null is
			// returned.
			Page newPage = ResourceManager.theResourceManager[iAssembly].CreateSingleObjectFromFile(this,xmlFileName) as Page;
						
			
			if (newPage != null)			
			{
				string sz = m_children.Count.ToString();			
				string sz1 = (m_children.Count-1).ToString();
				// The ID is the child count before the add, so with three existing children the
				// new page gets the ID "3".
				newPage.ID = (m_children.Count ).ToString();
				newPage.KeepFocusOnNavAway = false;

				m_children.Add(newPage.ID,newPage);
			}
			
			return newPage;
		}
		#region InnerClasses
		/// <summary>
		///  placed the Category all the user need to store/resotre 
		/// </summary>
		public class CategoryInformation 
		{	
			public string CatName;
			public bool bEnable;
			/// <summary>
			/// Holds a plugin file name, or an empty string when the category's "ask" choice is
			/// selected.
			/// </summary>
			public string DefaultPlugin;
		}
		#endregion
		/// <summary>
		/// Holds one entry per category from PrepareData, including the categories PreparePages
		/// skips. SaveModulesData writes those skipped entries back with the values they were read
		/// with.
		/// </summary>
		ArrayList CatInfoList;
		/// <summary>
		/// Holds every default-plugin and "ask" check button across all pages. The category enable
		/// buttons are not in this list.
		/// </summary>
		ArrayList PluginControlList;
		#region overRide for initializing the view
			public override void PrepareData()
			{
				CatInfoList = new ArrayList();
			
				foreach(Category c in D3DApp.theApp.PluginApp.Categories) 				
				{
						CategoryInformation CatInfo = new CategoryInformation();
						CatInfo.CatName = c.Name;
						CatInfo.bEnable = SettingArgu.GetCatEnable(c.Name);

						CatInfo.DefaultPlugin = SettingArgu.GetCatDefaultPlugin(c.Name);
						CatInfoList.Add(CatInfo);
				}
			}
			public override void PreparePages()
			{
				
				// Vertical offset of the next row within the current page. Label rows take 50 and
				// check-button rows take 60.
				int LineNum = 0;
				PluginControlList = new ArrayList();
				
				// create our pages
				InitPageList();
				Page page = CreateEmptyPage(0,"EmptyPage.xml");

				// The first page's height is used as the capacity of every page, since each page
				// comes from the same file.
				Rectangle PageRect = page.OriginalRect;
				
				int Page_height = PageRect.Height ;
				

				foreach(Category NaviCat in D3DApp.theApp.PluginApp.Categories)					
				{
								
					// we don't have Setting Video plugin support
					if(NaviCat.CatID == Category.CategoryID.catAllVideos || NaviCat.CatID == Category.CategoryID.catBrowser || NaviCat.CatID == Category.CategoryID.catEditMedia || NaviCat.CatID == Category.CategoryID.catSettings || NaviCat.CatID == Category.CategoryID.catUsefulSites)
					{
						continue;
					}

					// The row's height is tested against the page height before the row is placed.
					// For example, with a page height of 400 and LineNum at 360, 360 + 50 >= 400,
					// so the current page is closed and a fresh one is started at offset 0.
					if(LineNum + 50 >= Page_height)
					{
						page.Visible = false;
						AddPage(page);
						page = CreateEmptyPage(0,"EmptyPage.xml");
						LineNum = 0;
					}

					string title = NaviCat.Name + ResourceManager.theResourceManager.GetString(0, "settings.customize.module");

            
					Text moduleLable = page.CreateText( "text", NaviCat.Name + "_title" ) as Text;
					moduleLable.Name = title ; 
					
				
					Rectangle newRect = moduleLable.OriginalRect;
					
					
					// Moves the control's template position down by the rows already placed on
					// this page.
					newRect.Offset(0,LineNum);
					moduleLable.OriginalRect = newRect;
				
					LineNum +=50;
					
					if(LineNum + 60 >=  Page_height)
					{
						page.Visible = false;
		
						AddPage(page);
						page = CreateEmptyPage(0,"EmptyPage.xml");
						LineNum = 0;
					}
					// The ID ends in "_Check". OnCatEnable_Click cuts the text before that suffix
					// to recover the category name.
					CheckButton EnableButton =  page.CreateSubChild( "check1", NaviCat.Name + "_Check" ) as CheckButton;
					
					
					newRect = EnableButton.OriginalRect;
					
					
					
					newRect.Offset(0,LineNum);
					EnableButton.OriginalRect = newRect;
					
					LineNum +=60;
					EnableButton.Click += new System.EventHandler(this.OnCatEnable_Click);

					// The initial check state comes from SettingArgu, not from CatInfoList.
					if(SettingArgu.GetCatEnable(NaviCat.Name))
					{
						EnableButton.SetSelectionState(true);
					}
					// The default-plugin choices are built only when the category has more than
					// one top-level plugin.
					if(NaviCat.TopLevelPlugins.Count > 1)
					{
						if(LineNum + 50 >=  Page_height)
						{
							page.Visible = false;
							AddPage(page);
							page = CreateEmptyPage(0,"EmptyPage.xml");
							LineNum = 0;
						}
						string title2 = ResourceManager.theResourceManager.GetString(0, "settings.customize.defaultaction");
                
            
						Text defaultActionLabel = page.CreateText( "text", NaviCat.Name + "_defaultaction" ) as Text;
						defaultActionLabel.Name = title2 ; 
					
				
						Rectangle newRect2 = defaultActionLabel.OriginalRect;
					
					
						// The sub-rows are indented 50 to the right of the category rows.
						newRect2.Offset(50,LineNum);
						defaultActionLabel.OriginalRect = newRect2;
				
						LineNum += 50;

						
						foreach(DMXPlugInDll Plugin in NaviCat.TopLevelPlugins)
						{
							if(LineNum + 60 >=  Page_height)
							{
								page.Visible = false;
								AddPage(page);
								page = CreateEmptyPage(0,"EmptyPage.xml");
								LineNum = 0;
							}
							string temp = ResourceManager.theResourceManager.GetString(0, "settings.customize.alwaysload");
							
							string title3 = string.Format(temp , Plugin.MenuItem);
                
            
							// The ID is the category name, "_", then the plugin file name. The
							// click handlers split the ID at its first underscore to get these two
							// parts back.
							CheckButton PluginButton = page.CreateSubChild("check2", NaviCat.Name + "_" + Plugin.FileName) as CheckButton;

							PluginButton.Name = title3;
					
							
							Rectangle newRect3 = PluginButton.OriginalRect;
					
					
							newRect3.Offset(50,LineNum);
							PluginButton.OriginalRect = newRect3;
							
							LineNum += 60;
							// The button starts selected only if its file name equals the
							// category's stored default plugin.
							if(SettingArgu.GetCatDefaultPlugin(NaviCat.Name).Equals(Plugin.FileName))
							{
								PluginButton.SetSelectionState(true);
							}
							else
							{
								PluginButton.SetSelectionState(false);
							}
						
						
					
							PluginControlList.Add(PluginButton);
							PluginButton.Click += new System.EventHandler(this.OnDefaultPlugin_Click1);
						}
						if(LineNum + 60 >=  Page_height)
						{
							page.Visible = false;
							AddPage(page);
							page = CreateEmptyPage(0,"EmptyPage.xml");
							LineNum = 0;
						}
						string title4 = ResourceManager.theResourceManager.GetString(0, "settings.customize.ask");
                
            
						// The "ask" button's ID ends in "_ask". It starts selected when the stored
						// default is an empty string.
						CheckButton PluginButton2 = page.CreateSubChild("check2", NaviCat.Name + "_ask") as CheckButton;

						PluginButton2.Name = title4;
					
							
						Rectangle newRect4 = PluginButton2.OriginalRect;
					
					
						newRect4.Offset(50,LineNum);
						PluginButton2.OriginalRect = newRect4;
							
						LineNum += 60;
						if(SettingArgu.GetCatDefaultPlugin(NaviCat.Name).Equals(""))
						{
							PluginButton2.SetSelectionState(true);
						}
						else
						{
							PluginButton2.SetSelectionState(false);
						}
						
						
					
						PluginControlList.Add(PluginButton2);
						PluginButton2.Click += new System.EventHandler(this.OnDefaultPlugin_Click2);


					}
				}
                
                
				// The last page, partly filled, is added after the loop ends, and page 0 is made
				// current.
				page.Visible = false;
				AddPage(page);
				SetCurrentPage(0);

			}
			/// <summary>
			/// The prefix match on the category name plus "_" reaches both the per-plugin buttons
			/// and the "ask" button of that category.
			/// </summary>
			private void SetPluginControlsEnable(string catName,bool bEnable)
			{
				foreach(CheckButton btn in PluginControlList)
				{
					if(btn.ID.StartsWith(catName + "_"))
					{
						btn.Enabled = bEnable;
					}
				}
			}
			/// <summary>
			/// Only the first entry with a matching name is updated.
			/// </summary>
			private void UpdateCatEnable(string catName,bool Enable)
			{
				foreach(CategoryInformation Info in CatInfoList)
				{
					if(Info.CatName.Equals(catName))
					{
						Info.bEnable = Enable;
						break;
					}
				}
			}
			private void UpdateCatPlugin(string catName,string PluginName)
			{
							
				foreach(CategoryInformation Info in CatInfoList)
				{
					if(Info.CatName.Equals(catName))
					{
						Info.DefaultPlugin = PluginName;
						break;
					}
				}
			}
			/// <summary>
			/// Works like a radio group. The second argument is a full button ID: that button is
			/// selected and every other button in the category is cleared.
			/// </summary>
			private void SetPluginControlState(string catName,string pluginName)
			{
				foreach(CheckButton btn in PluginControlList)
				{
					if(btn.ID.StartsWith(catName + "_") && !btn.ID.Equals(pluginName) )
					{
						btn.SetSelectionState(false);
					}
					else if(btn.ID.Equals(pluginName) )
					{
						btn.SetSelectionState(true);
					}
				}
			}
			protected void OnCatEnable_Click(Object sender, System.EventArgs e)
			{
			
				CheckButton childControl = sender as CheckButton;
			
			
				int endIndex = childControl.ID.IndexOf("_Check");
				if(endIndex != -1)
				{
					
					string catName = childControl.ID.Substring(0,endIndex);
					// Selected is read after the click, and that state goes to both the category's
					// plugin buttons and CatInfoList.
					if(childControl.Selected == false )
					{
						SetPluginControlsEnable(catName,false);
						
					}
					else 
					{
						SetPluginControlsEnable(catName,true);
					}

					UpdateCatEnable(catName,childControl.Selected);

				}
			}
			
			//for multiple plugins
			protected void OnDefaultPlugin_Click1(Object sender, System.EventArgs e)
			{
			
				CheckButton childControl = sender as CheckButton;
							
				int endIndex = childControl.ID.IndexOf("_");
				if(endIndex != -1)
				{
					
					string catName = childControl.ID.Substring(0,endIndex);								
					// For example, the ID "Cat_player.dll" gives the category "Cat" and the plugin
					// name "player.dll".
					string PluginName =	childControl.ID.Substring(endIndex+1);		
					// If the button reports unselected after the click, it is set back to
					// selected, so the category's current choice cannot be cleared by clicking it
					// again.
					if(childControl.Selected == false )
					{
						childControl.SetSelectionState(true);
						
					}
					else 
					{

						SetPluginControlState(catName,childControl.ID);
						UpdateCatPlugin(catName,PluginName);
					}

					
				}
			}
			protected void OnDefaultPlugin_Click2(Object sender, System.EventArgs e)
			{
			
				CheckButton childControl = sender as CheckButton;
							
				int endIndex = childControl.ID.IndexOf("_");
				if(endIndex != -1)
				{
					
					string catName = childControl.ID.Substring(0,endIndex);								
					
					if(childControl.Selected == false )
					{
						childControl.SetSelectionState(true);
						
					}
					else 
					{

						SetPluginControlState(catName,childControl.ID);
						// An empty default plugin records the "ask" choice, matching the test in
						// PreparePages.
						UpdateCatPlugin(catName,"");
						
					}

					
				}
			}
			public void SaveModulesData()
			{
				foreach(CategoryInformation Info in CatInfoList)
				{
					// Every entry is written back, whether or not its controls were changed.
					SettingArgu.SetCatEnable(Info.CatName,Info.bEnable);
					SettingArgu.SetCatDefaultPlugin(Info.CatName,Info.DefaultPlugin);
				}
			}
			#endregion

	}
}
