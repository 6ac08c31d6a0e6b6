/*
 * Builds the main menu as one button per shown category and keeps an "icon" bitmap on the parent
 * pane in step with the focused button. GenerateList runs on Loaded and on Refresh; it filters
 * categories, fills in default names and icon keys, and wires each button to either the launch
 * handler or the update handler. Focus changes swap the parent's bitmap through SetIcon and
 * ReleaseIcon, which track one extra texture usage in m_bExtraUsage. After a device recovery the
 * next render reloads the current icon, and the list's own scrollbar is hidden at render time
 * while StepFunction moves rows one at a time.
 */
using System;
using System.Xml;
using Microsoft.DirectX.Direct3D;
using System.Drawing;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.PlugIn;
using CommonUIManaged.Utility;
using VelmeNix.Plugin;
using VelmeNix.App;
using Bitmap = CommonUIManaged.UIObjects.Bitmap;
namespace DMX.Controls
{
	/// <summary>
	/// This is a listbox that has a scrollbar
	/// </summary>
	public class MainMenuList : ListBoxWS 
	{
		/// <summary>
		/// True when SetIcon added a usage of its own to the icon texture; ReleaseIcon(true) gives
		/// that usage back once and clears the flag.
		/// </summary>
		private bool m_bExtraUsage = false;
		/// <summary>
		/// Set by AttemptRecovery and consumed by the next RenderChildren, which fetches the
		/// current icon's texture again.
		/// </summary>
		private	bool m_bRefreshNeeded = false;
		/// <summary>
		/// Localized name of the update category, with "update" used when the lookup returns an
		/// empty string; a button named this text or "*" plus it (for example "*update") is wired
		/// to OnUpdateClicked.
		/// </summary>
		private string _update_button_text;
		private string _update_button_text_with_pre;
		public PluginApp PluginApp
		{
			set
			{
				// Adds a button per category name; GenerateList reads its categories from the
				// application object, not from this field.
				m_pluginInfo = value;
				Button button;
				foreach(Category cat in m_pluginInfo.Categories)
				{
					button = CreateChild("list.button") as Button;
					button.Name = cat.Name;
				}
			}
		}

		protected PluginApp m_pluginInfo;

		//
		// Constructors
		//
		public MainMenuList(UIObject parent,XmlNode node,int iAssembly):base(parent,node,iAssembly)
		{
			_update_button_text = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(iAssembly,"button.update.title");
			if(_update_button_text == "")
			{
				_update_button_text = "update";
			}
			_update_button_text_with_pre = "*"+_update_button_text;
		}
		public override void AttemptRecovery()
		{
			base.AttemptRecovery ();
			m_bRefreshNeeded = true;
		}
		/// <summary>
		/// Icon key now shown in the parent's bitmap; OnButtonFocused compares against it to avoid
		/// reloading the same texture.
		/// </summary>
		private string currentIcon = "";
		/// <summary>
		/// Detaches the texture from the parent's "icon" bitmap. With true, and only if SetIcon
		/// added an extra usage, it also releases that usage by the texture's file name; focus
		/// changes pass false, and a launch passes true.
		/// </summary>
		private void ReleaseIcon(bool bRemoveExtraUsage)
		{
			Bitmap bitmap = UIParent["icon"] as Bitmap;
			if(bitmap != null && bitmap.Texture != null)
			{
				string sIcon = bitmap.Texture.FileName;
				bitmap.Texture = null;
				if(bRemoveExtraUsage && m_bExtraUsage)
				{
					ResourceManager.theResourceManager.ReleaseImage(Assembly,sIcon);
					m_bExtraUsage = false;
				}
			}
		}
		/// <summary>
		/// Unknown and Operators categories are skipped, and Extras and Applications get a
		/// localized name when theirs is null or empty. A category is shown if it is Extras,
		/// Applications, Settings or Help, or has at least one top-level plugin, and its name is
		/// enabled in the settings.
		/// </summary>
		private void GenerateList()
		{
			Button mainMenuButton;

			foreach(Category cat in D3DApp.theApp.PluginApp.Categories)
			{
				if(cat.CatID == Category.CategoryID.Unknown || cat.CatID==Category.CategoryID.Operators)
				{
					continue;
				}
				if(cat.CatID == Category.CategoryID.Extras)
				{
					if(cat.Name == null || cat.Name.Equals(""))
					{
						cat.Name = ResourceManager.theResourceManager.GetString(0,"category.extras");
					}
				}
				else if(cat.CatID == Category.CategoryID.Applications)
				{
					if(cat.Name == null || cat.Name.Equals(""))
					{
						cat.Name = ResourceManager.theResourceManager.GetString(0,"category.applictions");
					}
				}
				if(cat.CatID == Category.CategoryID.Extras || 
				   cat.CatID == Category.CategoryID.Applications ||
				   cat.CatID == Category.CategoryID.Settings || 
				   cat.CatID == Category.CategoryID.Help || cat.TopLevelPlugins.Count>0)
				{
					if(CommonUIManaged.Utility.SettingArgu.GetCatEnable(cat.Name))
					{
						mainMenuButton = CreateChild("list.button") as Button;
						// A category without an icon key gets a default by type; for example, a
						// Music category with a null or empty CatIcon gets "icon.music".
						if(cat.CatID == CommonUIManaged.Engine.Category.CategoryID.DVD)
						{
							if(cat.CatIcon == null || cat.CatIcon.Equals(""))
							{
								cat.CatIcon = "icon.dvd";
							}
						}
						else if(cat.CatID == CommonUIManaged.Engine.Category.CategoryID.Music)
						{
							if(cat.CatIcon == null || cat.CatIcon.Equals(""))
							{
								cat.CatIcon = "icon.music";
							}
						}
						else if(cat.CatID == CommonUIManaged.Engine.Category.CategoryID.Pictures)
						{
							if(cat.CatIcon == null || cat.CatIcon.Equals(""))
							{
								cat.CatIcon = "icon.pictures";
							}
						}
						else if(cat.CatID == CommonUIManaged.Engine.Category.CategoryID.Video)
						{
							if(cat.CatIcon == null || cat.CatIcon.Equals(""))
							{
								cat.CatIcon = "icon.movies";
							}
						}
						else if(cat.CatID == CommonUIManaged.Engine.Category.CategoryID.Extras)
						{
							if(cat.Name == null || cat.Name.Equals(""))
							{
								cat.Name = ResourceManager.theResourceManager.GetString(0,"category.extras");
							}
							
							if(cat.CatIcon == null || cat.CatIcon.Equals(""))
							{
								cat.CatIcon = "icon.extras";
							}
						}
						else if(cat.CatID == Category.CategoryID.Applications)
						{
							if(cat.Name == null || cat.Name.Equals(""))
							{
								cat.Name = ResourceManager.theResourceManager.GetString(0,"category.applictions");
							}
							
							if(cat.CatIcon == null || cat.CatIcon.Equals(""))
							{
								cat.CatIcon = "icon.applications";
							}
						}
						else if(cat.CatID == Category.CategoryID.Settings)
						{
							if(cat.CatIcon == null || cat.CatIcon.Equals(""))
							{
								cat.CatIcon = "icon.settings";
							}
						}
						else if(cat.CatID == Category.CategoryID.Help)
						{
							if(cat.CatIcon == null || cat.CatIcon.Equals(""))
							{
								cat.CatIcon = "icon.help";
							}
						}
						
						// The button's name is the key that LookForCatByName later uses to find
						// the category again.
						mainMenuButton.Name = cat.Name;
						if (DMXApp.theDMXApp.DMXPluginApp.WithUpdatePlugin ()
							&& cat.Name!=null)
						{
							// When an update plugin exists, the category named by the update text,
							// with or without the asterisk, gets OnUpdateClicked, and continue
							// skips the normal click handler.
							if(cat.Name == _update_button_text || cat.Name == _update_button_text_with_pre)
							{
								mainMenuButton.FocusSet += new System.EventHandler(OnButtonFocused);
								mainMenuButton.Click += new System.EventHandler(OnUpdateClicked);
								continue;
							}
						}
						mainMenuButton.FocusSet += new System.EventHandler(OnButtonFocused);							
						mainMenuButton.Click += new System.EventHandler(OnButtonClick);
					}
				}
			}

			
			CreateScrbar("List.scrollbar");
			ScrollBar scbar = Children["List.scrollbar"] as ScrollBar;
			// The parent pane's up/down buttons are shown only while the scrollbar just created is
			// visible.
			MainMenuPane mainpane = UIParent as MainMenuPane;
			if(mainpane!=null)
			{
				if(scbar!=null && scbar.Visible)
				{
					mainpane.SetUpDownBtnVisible(true);
				}
				else
				{
					mainpane.SetUpDownBtnVisible(false);
				}
			}
		}
		public void Refresh()
		{
			D3DApp.theApp.PluginApp.RefreshCats();
			this.Clear();
			GenerateList();
		}
		public override void Loaded()
		{
			GenerateList();
		}
		/// <summary>
		/// Returns the first category whose non-null name equals the text, or null; if two
		/// categories share a name, the earlier one wins.
		/// </summary>
		public Category LookForCatByName(string Description)
		{
			Category matched = null;
			foreach(Category cat in D3DApp.theApp.PluginApp.Categories)
			{
				if(cat.Name!=null && cat.Name.Equals(Description))
				{
					matched = cat;
					break;
				}
			}
			return matched;
		}
		public void OnButtonFocused(object o,EventArgs e)
		{
			Button button = o as Button;
            Category cat = LookForCatByName(button.Name);
			if(cat == null)
			{
				return;
			}

			// The icon is swapped only when the focused category's key differs from the one shown,
			// so moving focus between buttons that share a key keeps the texture.
			if(currentIcon != null&&cat.CatIcon!=null&&!currentIcon.Equals(cat.CatIcon))
			{
				ReleaseIcon(false);
				SetIcon(cat.CatIcon);
			}

		}

		/// <summary>
		/// Loads the texture for the key into the parent's bitmap and hides the bitmap while it
		/// changes. If the texture's usage count is 1 after the fetch, one usage is added and
		/// recorded in m_bExtraUsage. The bitmap's rectangle takes its size from the texture's UV
		/// span, and currentIcon is updated even when no texture came back.
		/// </summary>
		private void SetIcon(string sIcon)
		{
			Bitmap bitmap = UIParent["icon"] as Bitmap;
			if (bitmap == null)
			{
				return;
			}
			bitmap.Visible = false;
			bitmap.Texture = ResourceManager.theResourceManager.GetTexture(Assembly,sIcon);
			if(bitmap.Texture != null)
			{
				if ((bitmap.Texture).UsageCount() == 1)
				{
					(bitmap.Texture).AddUsage();
					m_bExtraUsage = true;
				}
				bitmap.ImageName = sIcon;
				bitmap.OriginalRect = new Rectangle(bitmap.OriginalRect.X, bitmap.OriginalRect.Y, 
					bitmap.Texture.UVRight - bitmap.Texture.UVLeft, 
					bitmap.Texture.UVBottom - bitmap.Texture.UVTop);
			}
			bitmap.ResetAnimations();
			bitmap.Visible = true;
			currentIcon = sIcon;
		}
		/// <summary>
		/// Launches the clicked category through the view, then releases the icon together with its
		/// extra usage.
		/// </summary>
		public void OnButtonClick(object o,EventArgs e)
		{
			DMXView view = DMXApp.theDMXApp.View as DMXView;
			Button button = o as Button;
			Category cat = LookForCatByName(button.Name);
			view.LaunchItem(cat,null);
			ReleaseIcon(true);
		}
		/// <summary>
		/// Hides the scrollbar before each draw. After AttemptRecovery it releases the icon and
		/// calls SetIcon again with the same key, once.
		/// </summary>
		public override void RenderChildren(Device device)
		{
			ScrollBar bar = Children["List.scrollbar"] as ScrollBar;
			if(bar!=null &&bar.Visible)
			{
				bar.Visible = false;
			}
			if (m_bRefreshNeeded)
			{
				ReleaseIcon(false);
				string sIcon = currentIcon;
				currentIcon = "";
				SetIcon(sIcon);
				m_bRefreshNeeded = false;
			}
			base.RenderChildren (device);
		}

		/// <summary>
		/// Moves by one row within the scrollbar's range; for example, at position 3 of 0..5, up
		/// sets the first visible row to 2, and nothing moves at either end.
		/// </summary>
		public void StepFunction(bool bUp)
		{
			ScrollBar scbar = Children["List.scrollbar"] as ScrollBar;
			if(scbar==null)
			{
				return;
			}
			if (bUp)
			{
				if(scbar.ScrollPos > scbar.ScrollMin)
				{
					FirstVisibleRow = scbar.ScrollPos - 1;
				}
			}
			else
			{
				if(scbar.ScrollPos < scbar.ScrollMax)
				{
					FirstVisibleRow = scbar.ScrollPos + 1;
				}

			}
		}
		/// <summary>
		/// Calls SetAsteriskToUpdatePlugin(false), renames the clicked button to the returned
		/// category's name, and clears the application's update-needed flag.
		/// </summary>
		protected void OnUpdateClicked(object o,EventArgs e)
		{
			Category cat = DMXApp.theDMXApp.DMXPluginApp.SetAsteriskToUpdatePlugin (false);
			if(cat!=null)
			{
				(o as Button).Name = cat.Name;
			}

            DMXApp.theDMXApp.NeedUpdateDMX = false;
            
            // Nothing more happens without a remote connection. Without an update manager, a
            // category with exactly one top-level plugin opens the Browser.xml pane at that
            // plugin's FallbackURL. If SetActivePane gives no BrowserPane, the current pane is
            // used instead, and errors are shown in a message box. With an update manager
            // installed, the remote connection runs the update.
            if (DMXApp.theDMXApp.RemoteConnection != null)
            {
                bool withupdatemanager = SettingArgu.IsUpdateManagerInstalled;
                if(!withupdatemanager)
                {
                    if (cat != null && cat.TopLevelPlugins.Count == 1)
                    {
                        PlugInDll plugin = cat.TopLevelPlugins[0] as PlugInDll;
                        if (plugin != null)
                        {
                            try
                            {

                                UIObject browser = D3DApp.theApp.SetActivePane("Browser.xml");
                                BrowserPane BrowserPlugin = browser as BrowserPane;
                                string url = plugin.FallbackURL;
                                if (url != null && url != "" && BrowserPlugin != null)
                                {
                                    BrowserPlugin.BrowseTo(url);
                                }
                                else if (url != null && url != "" && BrowserPlugin == null)
                                {

                                    BrowserPlugin = D3DApp.theApp.CurrentPane as BrowserPane;
                                    if (BrowserPlugin != null)
                                    {
                                        BrowserPlugin.BrowseTo(url);
                                    }
                                }
                                BrowserPlugin = null;
                            }
                            catch (Exception ex)
                            {
                                ErrorMessageBox.ShowError(ex);
                            }
                        }
                    }
                }
                else
                {
                    DMXApp.theDMXApp.RemoteConnection.InvokeUpdate();
                }
            }
		}
		/// <summary>
		/// Renames each button whose name equals the category's name, with or without a leading
		/// asterisk, to the category's current name. Example: for a category named "*update",
		/// buttons named "update" or "*update" both become "*update".
		/// </summary>
		public void SetUpdateButtonText(Category cat)
		{
			if(cat != null)
			{
				for(int i=0;i<Count;i++)
				{
					Button btn = this[i] as Button;
					if(btn!=null && btn.Name != null)
					{
						string orignalname = cat.Name;
						string anothername;
						if(orignalname.StartsWith("*"))
						{
							anothername = orignalname.Substring(1);
						}
						else
						{
							anothername = "*"+orignalname;
						}
						if(btn.Name == orignalname || btn.Name == anothername)
						{
							btn.Name = orignalname;
						}
					}
				}
			}

		}
	}
}
