using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;

using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using Button = CommonUIManaged.UIObjects.Button;

using VelmeNix.App;
using VelmeNix.Panes;

namespace VelmeNix.Controls
{
	/// <summary>
	/// List of setting categories shown in the settings pane.
	/// </summary>
	public class SettingCatList : ListBoxWS
	{

		protected ArrayList m_settingCategories;
		protected SettingCategory m_currentCategory;
		protected SettingCategory m_previousCategory;

		protected SettingsPane m_owner;

		public SettingCategory CurrentCategory
		{
			get
			{
				return m_currentCategory;
			}
			set
			{
				m_currentCategory = value;
			}
		}

		public SettingCategory PreviousCategory
		{
			get
			{
				return m_previousCategory;
			}
		}

        /// <summary>
        /// Replaces the categories and rebuilds one "list.button" child per category, in list
        /// order, so a button's position equals its category's index. It then adds the scrollbar,
        /// allows single selection only and makes the first category current.
        /// </summary>
        public ArrayList Settings
        {
            get { return m_settingCategories; }
            set
            {
                if( m_settingCategories == null )
                    m_settingCategories = new ArrayList();

                m_settingCategories = value;

                base.Clear();

                Button b = null;
                foreach (SettingCategory s in m_settingCategories)
                {
                    b = this.CreateChild("list.button") as Button;
                    b.Name = s.Name;
                }

                this.CreateScrbar("List.scrollbar");
                this.EnableMultiSel(false);
                m_currentCategory = m_settingCategories[0] as SettingCategory;
            }
        }

        public SettingsPane Owner
		{
			set
			{
				m_owner = value;
			}
		}

		// constructor
		public SettingCatList( UIObject parent, XmlNode node, int iAssembly) 
			: base(parent,node,iAssembly)
		{
			this.ItemClicked += new EventHandler( OnItemClicked );
		}

		/// <summary>
		/// handle the event when the user do single click on the button
		/// get the item index from the button and store the selected category
		/// notify the owner pane of the category change
		/// </summary>
		/// <param name="sender">button cause the vent</param>
		/// <param name="e"></param>
		protected void OnItemClicked( Object sender, EventArgs e )
		{
			// SelectedIndex is -1 when the base list has no selection yet. The index then comes
			// from the clicked button's ID, which must be a numeric string equal to the category's
			// position. Convert.ToInt32 throws FormatException on any other text.
			int iIndex = base.SelectedIndex;

			if( iIndex == -1 )
			{
				if( sender == null || !(sender is Button) )
					return;

				// get the item index from the child button id
                iIndex = Convert.ToInt32((sender as Button).ID);
				base.SelectedIndex = iIndex;
			}

			SettingCategory sc = m_settingCategories[iIndex] as SettingCategory;

			// The previous category is only overwritten while a current one exists, so a null
			// current never clears it.
			if( m_currentCategory != null )
				m_previousCategory = m_currentCategory;
			m_currentCategory = sc;

			// The owner is notified with a null argument. Without an owner, the selection still
			// changes.
			if( m_owner != null )
				m_owner.SettingCategoryChange( null );
		}

		/// <summary>
		/// Select the category at the given index and notify the owner pane
		/// </summary>
		/// <param name="i">the new selection index</param>
		public void SelectSettingItem(int i)
		{
			// Does the same as a click but for a given index. It updates the previous and current
			// category and notifies the owner. i must be a valid index into the categories.
			base.SelectedIndex = i;

			SettingCategory sc = m_settingCategories[i] as SettingCategory;

			if( m_currentCategory != null )
				m_previousCategory = m_currentCategory;
			m_currentCategory = sc;

			if( m_owner != null )
				m_owner.SettingCategoryChange( null );
		}
	}
}
