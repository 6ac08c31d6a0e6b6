/*
 * A list box of one category's plugins: setting Category adds one button per plugin, named by its
 * menu item, and both a click and a selection hand the selected index back to the category to load
 * that plugin.
 */
using System;
using System.Xml;

using CommonUIManaged.UIObjects;
using CommonUIManaged.PlugIn;
using CommonUIManaged.Engine;

namespace DMX.Controls
{
	/// <summary>
	/// A category list is a listbox that has a mouse icon as the currently selected element
	/// </summary>
	public class CategoryList : ListBox
	{
		protected Category m_category;

		public DirectUITexture SelectedIcon
		{
			get
			{
				// Reads through to the category's selected plugin, so Category must have been set
				// before this is read.
				return m_category.SelectedPlugin.Icon;
			}
		}
		public Category Category
		{
			set
			{
				m_category = value;
				
				Button button;
				foreach(PlugInDll plugin in m_category.Plugins)
				{
					button = CreateChild("list.button") as Button;
					button.Name = plugin.MenuItem;
				}
			}
		}
		//
		// Constructors
		//
		public CategoryList(UIObject parent,XmlNode node,int iAssembly):base(parent,node,iAssembly)
		{
			ItemClicked += new System.EventHandler(OnItemClicked);
			ItemSelected += new System.EventHandler(OnItemSelected);
		}
		protected void OnItemClicked(object sender,EventArgs e)
		{
			int index = SelectedIndex;
			m_category.LoadPlugin(index);
			
		}
		protected void OnItemSelected(object sender,EventArgs e)
		{
			int index = SelectedIndex;

			m_category.LoadPlugin(index);
		}
	}
}
