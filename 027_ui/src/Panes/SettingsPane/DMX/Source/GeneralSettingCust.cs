/*
 * Shows one group per category. Each group has a check box to enable the category and, when the
 * category has more than one top-level plugin, a set of radio-style buttons to pick a plugin to
 * always load or to ask each time. Loaded first calls PrepareData, which copies every category's
 * enabled flag and default plugin from SettingArgu into CatInfoList, then RegisterButton, which
 * builds the controls. Clicks only edit CatInfoList and the button states; nothing is written
 * until OnOK calls SaveModulesData. Controls find each other through their description strings,
 * built as the category name, an underscore and a suffix.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Xml;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.PlugIn;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using VelmeNix;
using VelmeNix.Panes;
using VelmeNix.Controls;
using VelmeNix.Plugin;


namespace DMX.Panes
{
	/// <summary>
	/// Settings pane for enabling categories and choosing their default plugin.
	/// </summary>
	public class GeneralSettingCust : SettingItemPane
	{
		/// <summary>
		/// Found by name as "grouplist". When it is missing, no controls are built and the paging
		/// handlers do nothing.
		/// </summary>
		private SettingGroupList m_settingList;

		/// <summary>
		/// Holds only the plugin and ask buttons, not the category check boxes, so enabling or
		/// disabling by prefix never touches a check box itself.
		/// </summary>
		private ArrayList PluginControlList;
		/// <summary>
		/// Holds one entry per category in PluginApp.Categories, including those
		/// PrepareCustContents skips, so SaveModulesData also writes those back with their values
		/// unchanged.
		/// </summary>
		private ArrayList CatInfoList;

		public class CategoryInformation
		{
			public string CatName;
			public bool bEnable;
			public string DefaultPlugin;

			public CategoryInformation()
			{
			}
		}

		public GeneralSettingCust(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		public void PrepareData()
		{
			CatInfoList = new ArrayList();

			foreach (Category cat in D3DApp.theApp.PluginApp.Categories)
			{
				CategoryInformation tempCatInfo = new CategoryInformation();

				tempCatInfo.CatName = cat.Name;
				tempCatInfo.bEnable = SettingArgu.GetCatEnable(cat.Name);
				tempCatInfo.DefaultPlugin = SettingArgu.GetCatDefaultPlugin(cat.Name);

				CatInfoList.Add(tempCatInfo);
			}
		}

		public override void Loaded()
		{
			PrepareData();
			RegisterButton();

			if ((m_settingList != null) && (!m_settingList.PageButtonVisible))
			{
				Button button = this["up.button"] as Button;
				if (button != null)
				{
					button.Visible = false;
				}
				button = this["down.button"] as Button;
				if (button != null)
				{
					button.Visible = false;
				}
			}

			base.Loaded();
		}

		private void OnUpButton(object sender, EventArgs e)
		{
			if (m_settingList != null)
			{
				m_settingList.PageUp();
			}
		}

		private void OnDownButton(object sender, EventArgs e)
		{
			if (m_settingList != null)
			{
				m_settingList.PageDown();
			}
		}

		private void SetPluginControlsEnable(string catName, bool bEnable)
		{
			foreach (CatCheckBtn cbtn in PluginControlList)
			{
				// Matching is by the prefix category name plus underscore; for example, catName
				// "Video" matches "Video_ask" and "Video_player.dll".
				if (cbtn.description.StartsWith(catName + "_"))
				{
					cbtn.Enabled = bEnable;
				}
			}
		}

		private void UpdateCatEnable(string catName, bool Enable)
		{
			foreach (CategoryInformation cat in CatInfoList)
			{
				// Stops at the first category whose name matches exactly; an unknown name changes
				// nothing.
				if (cat.CatName.Equals(catName))
				{
					cat.bEnable = Enable;
					break;
				}
			}
		}

		private void UpdateCatPlugin(string catName, string PluginName)
		{
			foreach (CategoryInformation cat in CatInfoList)
			{
				if (cat.CatName.Equals(catName))
				{
					cat.DefaultPlugin = PluginName;
					break;
				}
			}
		}

		protected void OnCatEnable_Click(object sender, EventArgs e)
		{
			CatCheckBtn cbtn = sender as CatCheckBtn;
			// The category name is everything before "_Check", so "Video_Check" gives "Video". The
			// new Selected state both enables or disables that category's plugin buttons and is
			// stored in CatInfoList.
			int nIndex = cbtn.description.IndexOf("_Check");
			if (nIndex != -1)
			{
				// determine if the control is selected
				string catName = cbtn.description.Substring(0, nIndex);
				if (!cbtn.Selected)
				{
					SetPluginControlsEnable(catName, false);
				}
				else
				{
					SetPluginControlsEnable(catName, true);
				}

				UpdateCatEnable(catName, cbtn.Selected);
			}
		}

		private void SetPluginControlState(string catName, string pluginName)
		{
			foreach (CatCheckBtn cbtn in PluginControlList)
			{
				// Within one category, the button whose description equals the given one is
				// selected and every other one is cleared, so the buttons behave like a radio
				// group.
				if (cbtn.description.StartsWith(catName + "_") && !cbtn.description.Equals(pluginName))
				{
					cbtn.SetSelectionState(false);
				}
				else if (cbtn.description.Equals(pluginName))
				{
					cbtn.SetSelectionState(true);
				}
			}
		}

		protected void OnDefaultPlugin_Click1(object sender, EventArgs e)
		{
			CatCheckBtn cbtn = sender as CatCheckBtn;
			// Splits at the first underscore: "Video_player.dll" gives category "Video" and plugin
			// file "player.dll", which becomes the category's default plugin.
			int nIndex = cbtn.description.IndexOf("_");
			if (nIndex != -1)
			{
				// determine if the control is selected
				string catName = cbtn.description.Substring(0, nIndex);
				string pluginName = cbtn.description.Substring(nIndex + 1);

				// A click that clears the selection is undone, so one choice always stays
				// selected.
				if (!cbtn.Selected)
				{	// do not allow user to disable the control, i.e. the radio button
					cbtn.SetSelectionState(true);
					
				}
				else
				{	// force all other radio buttons of the same type to unselect
					SetPluginControlState(catName, cbtn.description);
					UpdateCatPlugin(catName, pluginName);
				}
			}
		}

		protected void OnDefaultPlugin_Click2(object sender, EventArgs e)
		{
			CatCheckBtn cbtn = sender as CatCheckBtn;
			int nIndex = cbtn.description.IndexOf("_");
			if (nIndex != -1)
			{
				// determine if the control is selected
				string catName = cbtn.description.Substring(0, nIndex);


				if (!cbtn.Selected)
				{	// do not allow user to disable the control, i.e. the radio button
					cbtn.SetSelectionState(true);
				}
				else
				{	// force all other radio buttons of the same type to unselect
					SetPluginControlState(catName, cbtn.description);
					// The ask button stores an empty string as the default plugin, the same value
					// that selects the ask button when the list is built.
					UpdateCatPlugin(catName, "");
				}
			}
		}


		private void PrepareCustContents()
		{
			PluginControlList = new ArrayList();

			Rectangle rt;
			string msg;

			foreach (Category cat in D3DApp.theApp.PluginApp.Categories)
			{
				// exclude the followings tabs
				if ((cat.CatID == Category.CategoryID.Explore) ||
					(cat.CatID == Category.CategoryID.MoreTV) ||
					(cat.CatID == Category.CategoryID.Settings) ||
					(cat.CatID == Category.CategoryID.ExtrasUpdatesLive) ||
					(cat.CatID == Category.CategoryID.ExtrasUpdates))
					continue;

				// The group heading is the category name followed by a resource string. It is
				// passed as-is to CreateTextChild, which does not look it up again.
				msg = cat.Name + ResourceManager.theResourceManager.GetString(0, "settings.customize.module");
				CreateTextChild(msg);

				CatCheckBtn checkbox = m_settingList.CreateChild("check1") as CatCheckBtn;
				checkbox.description = cat.Name + "_Check";
				checkbox.Click += new EventHandler(OnCatEnable_Click); //register cat selected 

				// The check box starts selected only when SettingArgu has the category enabled.
				if (SettingArgu.GetCatEnable(cat.Name) == true)
					checkbox.SetSelectionState(true);

				// Categories with one or no top-level plugin get only the check box; their default
				// plugin keeps the value read in PrepareData.
				if (cat.TopLevelPlugins.Count > 1)
				{
					msg = ResourceManager.theResourceManager.GetString(0, "settings.customize.defaultaction");
					Text defaultAction = m_settingList.CreateChild("text") as Text;
					defaultAction.Name = msg;

					//Added for align the text and the content below it.
					defaultAction.OriginalRect = new Rectangle(defaultAction.OriginalRect.X + 50,
													defaultAction.OriginalRect.Y,
													defaultAction.OriginalRect.Width - 50,
													defaultAction.OriginalRect.Height);

					foreach (DMXPlugInDll dll in cat.TopLevelPlugins)
					{
						msg = ResourceManager.theResourceManager.GetString(0, "settings.customize.alwaysload");
						// The resource string is a format pattern that receives the plugin's menu
						// item text.
						msg = String.Format(msg, dll.MenuItem);

						CatCheckBtn radio = m_settingList.CreateChild("check2") as CatCheckBtn;
						radio.description = cat.Name + "_" + dll.FileName;
						Button btn = radio as Button;
						btn.Name = msg;
						
						rt = radio.OriginalRect;
						rt.Offset(50, 0);
						radio.OriginalRect = rt;

						// A plugin button starts selected when its file name equals the stored
						// default plugin.
						if (SettingArgu.GetCatDefaultPlugin(cat.Name).Equals(dll.FileName))
						{
							radio.SetSelectionState(true);
						}
						else
						{
							radio.SetSelectionState(false);
						}

						PluginControlList.Add(radio);
						radio.Click += new EventHandler(OnDefaultPlugin_Click1);
					}

					msg = ResourceManager.theResourceManager.GetString(0, "settings.customize.ask");
					CatCheckBtn radio2 = m_settingList.CreateChild("check2") as CatCheckBtn;
					radio2.description = cat.Name + "_ask";

					Button btnw = radio2 as Button;
					btnw.Name = msg;
					
					rt = radio2.OriginalRect;
					rt.Offset(50, 0);
					radio2.OriginalRect = rt;

					if (SettingArgu.GetCatDefaultPlugin(cat.Name).Equals(""))
					{
						radio2.SetSelectionState(true);
					}
					else
					{
						radio2.SetSelectionState(false);
					}

					PluginControlList.Add(radio2);
					radio2.Click += new EventHandler(OnDefaultPlugin_Click2);
				}
			}
		}

		protected void RegisterButton()
		{
			Button button = this["up.button"] as Button;
			if (button != null)
			{
				button.Click += new EventHandler(OnUpButton);
			}

			button = this["down.button"] as Button;
			if (button != null)
			{
				button.Click += new EventHandler(OnDownButton);
			}

			m_settingList = this["grouplist"] as SettingGroupList;
			if (m_settingList != null)
			{
				m_settingList.BeginCreate();
				PrepareCustContents();
				m_settingList.EndCreate();
			}
		}

		private void CreateTextChild(string name)
		{
			Text child = m_settingList.CreateChild("text") as Text;
			if (child != null)
			{
				// Unlike the label helper in GeneralSettingApp, the name is used as given. Each
				// label is also registered as a group head by its ID.
				child.Name = name;
				child.Enabled = false;
				child.OriginalRect = new Rectangle(child.OriginalRect.X, child.OriginalRect.Y + m_settingList.Separate,
					child.OriginalRect.Width, child.OriginalRect.Height);

				if (m_settingList != null)
				{
					m_settingList.AddGroupHead(child.ID);
				}
			}
		}

		/// <summary> Save the new Module Data to configure file </summary>
		public void SaveModulesData()
		{
			// enable cat
			foreach (CategoryInformation cat in CatInfoList)
			{
				// Every category in CatInfoList is written, both its enabled flag and its default
				// plugin, where an empty default means ask.
				SettingArgu.SetCatEnable(cat.CatName, cat.bEnable);
				SettingArgu.SetCatDefaultPlugin(cat.CatName, cat.DefaultPlugin);
			}
		}

		protected override void OnOK(object o, EventArgs e)
		{
			SaveModulesData();

			base.OnOK(o, e);
		}
	}
}
