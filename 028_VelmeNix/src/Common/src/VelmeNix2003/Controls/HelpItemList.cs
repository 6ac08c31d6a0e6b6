/*
 * Lists help items as buttons named by their menu name and opens the chosen item's linked page in
 * the parent help pane. Items rebuilds the buttons in list order, so the list's SelectedIndex
 * indexes the stored items directly. Items without a link open nothing.
 */
using System;
using System.Collections;
using System.Xml;

using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using VelmeNix.App;
using VelmeNix.Panes;

namespace VelmeNix.Controls
{
	/// <summary>
	/// Summary description for HelpItemList.
	/// </summary>
	public class HelpItemList : CommonUIManaged.UIObjects.ListBoxWS
	{
		#region Member fields

		protected ArrayList m_HelpItems = null;
		#endregion

        #region Public fields

		public ArrayList Items
		{
			get { return m_HelpItems; }
			// Replaces the stored list, drops the old buttons and creates one button per HelpItem,
			// then adds the scrollbar and single selection. Every entry must be a HelpItem.
			set
			{
				if(m_HelpItems == null)
					m_HelpItems = new ArrayList();

				m_HelpItems = value;

				Clear();

				Button button;

				// add a button for each list item
				foreach(HelpItem item in m_HelpItems)
				{
					button = CreateChild("list.button") as Button;
					button.Name = item.MenuName;
				}

				CreateScrbar("List.scrollbar");
				EnableMultiSel( false );
			}
		}

        #endregion

        #region Constructors

		public HelpItemList(UIObject parent, XmlNode node, int iAssembly):base(parent, node, iAssembly)
		{

			  this.ItemClicked += new EventHandler(this.OnItemClicked);
			  KeepFocusOnNavAway = false;
        }

        #endregion

        #region Event Processing

		protected void OnItemClicked(Object sender, EventArgs e)
		{
			int selIndex = this.SelectedIndex;
			LoadHelpItem(selIndex);
		}

		protected void OnItemSelected(Object sender, EventArgs e)
		{
			int selIndex = this.SelectedIndex;
			LoadHelpItem(selIndex);
		}

		/// <summary>
		/// Acts only when the parent is a HelpPane; the item's menu name is passed along with its
		/// link.
		/// </summary>
		private void LoadHelpItem(int index)
		{
			// Retrieve the HelpItem
			HelpItem hItem = m_HelpItems[index] as HelpItem;
			string szLink = hItem.Link;

			// check the help pane
			CommonUIManaged.UIObjects.Pane owner = UIParent as CommonUIManaged.UIObjects.Pane;
			if ( owner != null )
			{
				HelpPane helpPane = owner as HelpPane;

				if ( helpPane != null )
				{
					if(szLink != null)
					{
						helpPane.LoadSingleHelpItem(szLink, hItem.MenuName, true);
					}
					else
					{
						//nothing to do, without a link to this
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
