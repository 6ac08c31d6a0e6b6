/*
 * Settings screen that pairs a category list with a list of the selected category's setting items
 * and a breadcrumb label of the form "<Settings> > <category>". Loaded and ShowPane fill the
 * category list from the plug-in app's settings, building them first with AddSettings when needed.
 * Selecting a category through SettingCategoryChange swaps the item list, or opens the browser at
 * the category's link when it has no items, and records a SettingsPaneBackAction so Back restores
 * the earlier category and label. Opening an item goes through switchsettingpane, which appends
 * the item name to the breadcrumb and hands this pane to the item pane so it can call SetText on
 * return.
 */
using System;
using System.Xml;
using System.Text;

using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using VelmeNix.Controls;
using VelmeNix.App;

namespace VelmeNix.Panes
{
    public class SettingsPane : CommonUIManaged.UIObjects.Pane
    {
        protected SettingCatList m_settingCatList = null;
        protected SettingsList m_settingsList = null;
        /// <summary>
        /// Category name shown after the settings prefix in the breadcrumb, kept separately so
        /// SetText and the back action can rebuild the label.
        /// </summary>
        protected string m_currentsubText = null;
        protected Text m_text = null;
        protected Bitmap m_bitmap = null;
        /// <summary>
        /// The cast of -1 marks that no category has been chosen yet; Loaded sets General once the
        /// category list exists.
        /// </summary>
        protected CommonUIManaged.Engine.Category.CategoryID m_currentCategory = (Category.CategoryID)(-1);
        protected Button m_generalsetting_Button = null;
        protected Button m_musicsetting_Button = null;
        protected Button m_picturessetting_Button = null;
        protected Button m_moviessetting_Button = null;
        protected Button m_applicationsetting_Button = null;
        protected Button m_extrassetting_Button = null;
        protected Button m_helpsetting_Button = null;

        public SettingsPane(UIObject parent, XmlNode node, int iAssembly)
			: base(parent, node, iAssembly)
		{

		}

        public SettingsList SettingsList
        {
            get
            {
                return m_settingsList;
            }
        }

        public SettingCatList SettingCatList
        {
            get
            {
                return m_settingCatList;
            }
        }

        public Text SettingsText
        {
            get
            {
                return m_text;
            }
        }

        protected override void Destroy()
        {
            base.Destroy();
        }

		public override void Loaded()
		{

            m_settingCatList = this["settingCat.list"] as SettingCatList;
            m_settingsList = this["settings.list"] as SettingsList;
            // Settings are built only when none exist, so a repeated Loaded does not add them
            // twice.
            if (DMXApp.theDMXApp.DMXPluginApp.Settings.Count == 0)
            {
                 DMXApp.theDMXApp.AddSettings();
            }

			if ( null != m_settingCatList )
			{
				m_currentCategory = CommonUIManaged.Engine.Category.CategoryID.General;
				m_settingCatList.Settings = D3DApp.theApp.PluginApp.Settings;
				m_settingCatList.Owner = this;
				// The first category is shown at first; if it is not a SettingCategory, the item
				// list is left unset. The item list must exist in the layout whenever the category
				// list does, since it is assigned here without a check.
				SettingCategory cate = m_settingCatList.Settings[0] as SettingCategory;
				if ( null != cate )
				{
					m_settingsList.Settings = cate.SettingItems;

				}
			}

            m_text = this["text"] as Text;
            m_bitmap = this["SettingPane.background"] as Bitmap;
            string strsettings = ResourceManager.theResourceManager.GetString(Assembly, "Settings");
            m_currentsubText = ResourceManager.theResourceManager.GetString(Assembly, "settings.general"); ;
            // Builds the initial breadcrumb from the "Settings" and "settings.general" resource
            // strings joined by " > ".
            m_text.Name = strsettings + " > " + m_currentsubText;

		}


        public override void ShowPane()
        {
            base.ShowPane();
            
                // Unlike Loaded, ShowPane always clears and rebuilds the settings so each showing
                // reflects the current plug-in state, then rebinds the category list to the new
                // collection.
                if (DMXApp.theDMXApp.DMXPluginApp.Settings.Count > 0)
                {
                    DMXApp.theDMXApp.DMXPluginApp.Settings.Clear();
                }
                DMXApp.theDMXApp.AddSettings();
                if (m_settingCatList != null)
                {
                    m_settingCatList.Settings = D3DApp.theApp.PluginApp.Settings;
                }
          
            // Clearing the form's ActiveControl takes keyboard focus away from any hosted control;
            // a failing cast or setter is ignored.
            try
            {
                //set active control to null
                ((System.Windows.Forms.ContainerControl)(D3DApp.theApp)).ActiveControl = null;
            }
            catch (Exception e)
            {
            }

            // Passes the current value back through the OriginalRect setter so it runs again after
            // the pane is shown.
            OriginalRect = OriginalRect;
        }

        public void SettingCategoryChange(SettingCategory selectedCat)
        {
            int index = m_settingCatList.SelectedIndex;
            SettingCategory newCategory = null;
            // A null argument means the list's own current category is used.
            if (selectedCat != null)
            {
                newCategory = selectedCat;
            }
            else
            {
                newCategory = m_settingCatList.CurrentCategory;
            }
            // Begin and End bracket the back action pushed below and the changes that follow, so
            // they form one back step.
            BackManager.theBackManager.Begin();
            // The back action stores the category to return to, falling back to the first category
            // when no previous one is recorded. The stored text is the label as it was before this
            // change.
            if (m_settingCatList.PreviousCategory == null)
            {
                BackManager.theBackManager.Add(new SettingsPaneBackAction((m_settingCatList.Settings[0] as SettingCategory), m_currentsubText, this));
            }
            else
            {
                BackManager.theBackManager.Add(new SettingsPaneBackAction(m_settingCatList.PreviousCategory, m_currentsubText, this));
            }
            m_currentCategory = newCategory.CategoryID;
            // A category without setting items acts as a link: the browser pane is activated and
            // pointed at it, while the label below still switches to the category name.
            if (newCategory.SettingItems == null)
            {
                BrowserPane pane = D3DApp.theApp.View.SetActivePane("Browser.xml") as BrowserPane;
                pane.BrowseTo(newCategory.Link);
            }
            else
            {
                m_settingsList.Settings = newCategory.SettingItems;
            }
            String strsettings = ResourceManager.theResourceManager.GetString(Assembly, "Settings");
            m_currentsubText = newCategory.Name;
            m_text.Name = strsettings + " > " + m_currentsubText;
            BackManager.theBackManager.End();
        }

        /// <summary>
        /// Back entry that restores a category, its items and the breadcrumb text captured when the
        /// entry was created.
        /// </summary>
        private class SettingsPaneBackAction : BackAction
        {
            private SettingsPane m_parent;
            private SettingCategory m_Category = null;
            private string m_oldSubText = null;

            public SettingsPaneBackAction(SettingCategory oldCategory, string oldText, SettingsPane pane)
            {
                m_Category = oldCategory;
                m_oldSubText = oldText;
                m_parent = pane;
            }

            public Boolean ExecuteBack()
            {
                // With no stored category, nothing is restored and false is returned.
                if (m_Category == null)
                {
                    return false;
                }
                else
                {
                    m_parent.SettingCatList.CurrentCategory = m_Category;
                    m_parent.SettingsList.Settings = m_Category.SettingItems;
                    // The label is rebuilt from the saved text, which is at category level without
                    // any appended item name.
                    string strsettings = ResourceManager.theResourceManager.GetString(0, "Settings");
                    m_parent.m_currentsubText = m_oldSubText;
                    m_parent.SettingsText.Name = strsettings + " > " + m_oldSubText;
                    return true;
                }
            }

            public Boolean ExecuteBack(bool bForceShow)
            {
                return ExecuteBack();
            }

            public void Commit()
            {
               
            }

            public String ActionID()
            {
                return " ";
            }
        }

        public void OnGeneralClick(Object sender, EventArgs e)
        {

            FindAndSelectCategory(CommonUIManaged.Engine.Category.CategoryID.General);
        }



        public void OnMusicClick(Object sender, EventArgs e)
        {
            FindAndSelectCategory(CommonUIManaged.Engine.Category.CategoryID.Music);
        }

        public void OnPicturesClick(Object sender, EventArgs e)
        {
            FindAndSelectCategory(CommonUIManaged.Engine.Category.CategoryID.Photo);
        }

        public void OnMoviesClick(Object sender, EventArgs e)
        {
            FindAndSelectCategory(CommonUIManaged.Engine.Category.CategoryID.Movie);
        }

        /// <summary>
        /// Walks the list, counting positions until a category ID matches. The list moves down when
        /// the target lies below the current selection and up otherwise, then SettingCategoryChange
        /// records the change; with no match, nothing changes.
        /// </summary>
        private void FindAndSelectCategory(CommonUIManaged.Engine.Category.CategoryID catID)
        {
            int i = 0;
            foreach (SettingCategory cat in m_settingCatList.Settings)
            {
                if (cat.CategoryID == catID)
                {
                    if (i > m_settingCatList.SelectedIndex)
                    {
                        m_settingCatList.SelectDown(false, i);
                    }
                    else
                    {
                        m_settingCatList.SelectUp(false, i);
                    }
                    SettingCategoryChange(cat);
                    break;
                }
                i++;
            }

        }

        public void LoadSettingCategory(CommonUIManaged.Engine.Category.CategoryID catID)
        {
            if (null == m_settingCatList)
                return;

            // Only the Photo, Movie and Music IDs are handled, and other IDs do nothing. Every
            // entry with a matching ID is selected in turn, so with several matches the last one
            // ends up selected.
            switch (catID)
            {
                case CommonUIManaged.Engine.Category.CategoryID.Photo:
                case CommonUIManaged.Engine.Category.CategoryID.Movie:
                case CommonUIManaged.Engine.Category.CategoryID.Music:
                    {
                        // the category of that page where the list has it (the list holds the plug-ins' categories)
                        for (int i = 0; i < m_settingCatList.Settings.Count; i++)
                            if ((m_settingCatList.Settings[i] as SettingCategory).CategoryID == catID)
                                m_settingCatList.SelectSettingItem(i);
                        break;
                    }
            }
        }
        public void LoadSettingCategory(string CatName)
        {
            if (null == m_settingCatList)
                return;

            int i = 0;

            // The search stops at the first category whose name equals CatName exactly. When none
            // matches, i ends at Count and the first category is selected instead: with 4
            // categories and no match, i reaches 4 and is reset to 0.
            for (i = 0; i < m_settingCatList.Settings.Count; i++)
            {
                SettingCategory settingsCat = m_settingCatList.Settings[i] as SettingCategory;
                if (settingsCat.Name.Equals(CatName))
                {
                    break;
                }
            }

            if (i >= m_settingCatList.Settings.Count)
            {
                i = 0;
            }

            m_settingCatList.SelectSettingItem(i);
        }
        public void OnHelpClick(Object sender, EventArgs e)
        {
            // The view is cast without a check, so this handler relies on the view being a
            // DMXView.
            DMXView view = DMXApp.theDMXApp.View as DMXView;
            view.LaunchHelp();
        }

        public void switchsettingpane(SettingItem settingitem)
        {
            // Appends the item's menu name to the current label before opening the item pane,
            // turning "<Settings> > <category>" into "<Settings> > <category> > <menu name>".
            // SettingItemPane.PreviousPane later calls SetText to drop it again.
            m_text.Name += " > " + settingitem.MenuName;
            SettingItemPane pane = DMXApp.theDMXApp.View.SetActivePanePlugin(settingitem.SettingPane, settingitem.Assembly) as SettingItemPane;
            // Only SettingItemPane pages receive the back link and the breadcrumb; other pane
            // types just open.
            if (pane != null)
            {
                pane.ReceiveSettingsPane(this);
                pane.DisplayText = m_text.Name;
            }
        }

        /// <summary>
        /// Rebuilds the label at category level from the stored sub text.
        /// </summary>
        public void SetText()
        {
            string strsettings = ResourceManager.theResourceManager.GetString(Assembly, "Settings");
            m_text.Name = strsettings + " > " + m_currentsubText;
        }
    }
}
