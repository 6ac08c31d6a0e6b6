/*
 * Lists top-level help categories as buttons and opens the chosen one in the parent help pane.
 * Assigning Items rebuilds one button per category in list order, so a list index and an entry
 * index coincide. Clicking an entry, or finding one with GetHelpByCategoryID or
 * GetHelpByCategoryName, goes through LoadHelp. A category with a link opens as a single help
 * page, and one without a link opens its subcategories.
 */
using System;
using System.Collections;
using System.Xml;

using CommonUIManaged.UIObjects;
using VelmeNix.App;

using VelmeNix.Panes;
using static CommonUIManaged.Engine.Category;

namespace VelmeNix.Controls
{
	/// <summary>
	/// Summary description for HelpCategoryList.
	/// </summary>
	public class HelpCategoryList : CommonUIManaged.UIObjects.ListBoxWS
	{
		#region Member fields

		protected ArrayList m_HelpCatItems = null;

		#endregion

        #region Public fields

		public ArrayList Items
		{
			get { return m_HelpCatItems; }
			// Rebuilds the buttons from the given list, named by category, then adds the scrollbar
			// and limits the list to single selection. Every entry must be a HelpCategory, or the
			// foreach cast throws.
			set
			{
				if(m_HelpCatItems == null)
					m_HelpCatItems = new ArrayList();

				m_HelpCatItems = value;

				Clear();

				Button button;

				// add a button for each list item
				foreach(HelpCategory item in m_HelpCatItems)
				{
					button = CreateChild("list.button") as Button;
					button.Name = item.Name;
				}

				CreateScrbar("List.scrollbar");
				EnableMultiSel( false );
			}
		}

        #endregion

        #region Constructors

		public HelpCategoryList(UIObject parent, XmlNode node, int iAssembly):base(parent, node, iAssembly)
		{

			  this.ItemClicked += new EventHandler(this.OnItemClicked);
			  KeepFocusOnNavAway = false;
        }

        #endregion

        #region Event Processing

		protected void OnItemClicked(Object sender, EventArgs e)
		{
			int selIndex = this.SelectedIndex;
			LoadHelp(selIndex);
		}

		protected void OnItemSelected(Object sender, EventArgs e)
		{
			int selIndex = this.SelectedIndex;
			LoadHelp(selIndex);
		}

		/// <summary>
		/// Does nothing unless the parent is a HelpPane.
		/// </summary>
		private void LoadHelp(int index)
		{

			// Retrieve the HelpCategory Item
			HelpCategory hCategory = m_HelpCatItems[index] as HelpCategory;
			string szLink = hCategory.Link;

			// check the help pane
			CommonUIManaged.UIObjects.Pane owner = UIParent as CommonUIManaged.UIObjects.Pane;
			if ( owner != null )
			{
				HelpPane helpPane = owner as HelpPane;

				if ( helpPane != null )
				{
					if(szLink != null)
					{
						helpPane.LoadSingleHelpItem(szLink, hCategory.Name, true);
					}
					else
					{
						helpPane.LoadHelpSubCategories(hCategory.SubCategories, hCategory.Name, true);
					}

					
				}
			}
		}

		/// <summary>
		/// Loads the first category with a matching ID. The counter stops at the match, so a value
		/// below the count means found: with 4 entries and a match at 2, i is 2 and the result is
		/// true; with no match, i ends at 4.
		/// </summary>
		public bool GetHelpByCategoryID(CommonUIManaged.Engine.Category.CategoryID catID)
		{

			int i = 0;
			foreach(HelpCategory helpCat in m_HelpCatItems)
			{
				if(helpCat.CategoryID == catID)
				{
					LoadHelp(i);
					break;
				}

				i++;
			}

			if( i < m_HelpCatItems.Count )
				return true;
			else
				return false;
		}

		/// <summary>
		/// Runs the same search by exact, case-sensitive name.
		/// </summary>
		public bool GetHelpByCategoryName(string CatName)
		{
			int i = 0;
			HelpCategory helpCat;
			for ( i=0 ; i < m_HelpCatItems.Count ; i++ )
			{
				helpCat = m_HelpCatItems[i] as HelpCategory;
				if(helpCat.Name.Equals(CatName))
				{
					LoadHelp(i);
					break;
				}
			}

			if( i < m_HelpCatItems.Count )
				return true;
			else
				return false;
		}

        #region UIObject Key Hooks

        #endregion
        #endregion

        #region Command Processing
        #endregion
	}
}
