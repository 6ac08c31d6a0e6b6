/*
 * Lists the entries under one help category and opens them in the parent help pane. One field
 * holds either HelpSubCategory entries, set through Items, or HelpItem entries, set through
 * SetHelpItems, and LoadSubHelp tells them apart by type. A linked entry opens as a single page,
 * and a subcategory without a link opens its own list of help items. Buttons are created in list
 * order, so SelectedIndex indexes the stored list directly.
 */
using System;
using System.Collections;
using System.Xml;

using CommonUIManaged.UIObjects;

using VelmeNix.App;
using VelmeNix.Panes;
using CommonUIManaged.Engine;

namespace VelmeNix.Controls
{
	/// <summary>
	/// Summary description for HelpSubCategoryList.
	/// </summary>
	public class HelpSubCategoryList : CommonUIManaged.UIObjects.ListBoxWS
	{
		#region Member fields

		protected ArrayList m_HelpSubCatItems = null;
		#endregion

        #region Public fields

		public ArrayList Items
		{
			get { return m_HelpSubCatItems; }
			// Rebuilds the buttons from subcategories, named by Name; every entry must be a
			// HelpSubCategory.
			set
			{
				if(m_HelpSubCatItems == null)
					m_HelpSubCatItems = new ArrayList();

				m_HelpSubCatItems = value;

				Clear();

				Button button;

				// add a button for each list item
				foreach(HelpSubCategory item in m_HelpSubCatItems)
				{
					button = CreateChild("list.button") as Button;
					button.Name = item.Name;
				}

				CreateScrbar("List.scrollbar");
				EnableMultiSel( false );
			}
		}

		/// <summary>
		/// Runs the same rebuild for a list of HelpItem entries named by MenuName. They are stored
		/// in the same field, so LoadSubHelp has to check each entry's type.
		/// </summary>
		public void SetHelpItems(ArrayList list)
		{
			if(m_HelpSubCatItems == null)
				m_HelpSubCatItems = new ArrayList();

			m_HelpSubCatItems = list;

			Clear();

			Button button;

			// add a button for each list item
			foreach(HelpItem item in m_HelpSubCatItems)
			{
				button = CreateChild("list.button") as Button;
				button.Name = item.MenuName;
			}

			CreateScrbar("List.scrollbar");
			EnableMultiSel( false );
		}

        #endregion

        #region Constructors

		public HelpSubCategoryList(UIObject parent, XmlNode node, int iAssembly):base(parent, node, iAssembly)
		{

			  this.ItemClicked += new EventHandler(this.OnItemClicked);
			  KeepFocusOnNavAway = false;
        }

        #endregion

        #region Event Processing

		protected void OnItemClicked(Object sender, EventArgs e)
		{
			int selIndex = this.SelectedIndex;
			LoadSubHelp(selIndex);
		}

		protected void OnItemSelected(Object sender, EventArgs e)
		{
			int selIndex = this.SelectedIndex;
			LoadSubHelp(selIndex);
		}

		private void LoadSubHelp(int index)
		{
			// Tries the entry as a subcategory first, then as a help item, and takes the link from
			// whichever type matches.
			string szLink = null;
			// need to determine which item in list is the current help
			HelpSubCategory hCatItem = null;
			HelpItem hSubItem = null;

			// Retrieve the HelpSubCategory Item
			hCatItem = m_HelpSubCatItems[index] as HelpSubCategory;

			if(hCatItem != null)
			{
				szLink = hCatItem.Link;
			}
			else
			{
				hSubItem = m_HelpSubCatItems[index] as HelpItem;
				if(hSubItem != null)
				{
					szLink = hSubItem.Link;
				}
			}

			// check the help pane
			CommonUIManaged.UIObjects.Pane owner = UIParent as CommonUIManaged.UIObjects.Pane;
			// Nothing opens unless the parent is a HelpPane.
			if ( owner != null )
			{
				HelpPane helpPane = owner as HelpPane;

				if ( helpPane != null )
				{
					if(szLink != null)
					{
						if(hCatItem != null)
						{
							helpPane.LoadSingleHelpItem(szLink, hCatItem.Name, true);
						}
						else
						{
							if(hSubItem != null)
							{
								helpPane.LoadSingleHelpItem(szLink, hSubItem.MenuName, true);
							}
						}
					}
					else
					{
						// Reached for an entry with no link; the subcategory's help items are
						// shown as the next level.
						helpPane.LoadHelpItems(hCatItem.SubHelpItems, hCatItem.Name, true);
					}

					
				}
			}
		}

        #region UIObject Key Hooks

        #endregion
        #endregion

        #region Command Processing
        #endregion
	}
}
