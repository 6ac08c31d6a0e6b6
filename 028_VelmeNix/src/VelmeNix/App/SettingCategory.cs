/*
 * Forms a node of the settings menu: a name, an optional link, an optional category ID and a list
 * of SettingItem entries. The name-only constructor makes a container with an empty list. The
 * name-and-link constructor makes a leaf with a null list, so adding items to it fails.
 */
using System;
using System.Collections;
using System.IO;

using CommonUIManaged.Engine;

namespace VelmeNix.App
{
    public class SettingCategory
    {
        protected ArrayList m_settingItems;
        protected string m_menuName;
        protected string m_link;

        public string Name
        {
            get { return m_menuName; }
            set { m_menuName = value; }
        }

        public string Link
        {
            get { return m_link; }
            set { m_link = value; }
        }

        public Category.CategoryID CategoryID
        {
            get { return m_categoryID; }
            set { m_categoryID = value; }
        }

        public ArrayList SettingItems
        {
            get { return m_settingItems; }
        }

        protected Category.CategoryID m_categoryID = (Category.CategoryID)(-1);

        public SettingCategory(string name)
        {
            m_settingItems = new ArrayList();
            m_menuName = name;
            // Repeats the field initializer, so the category stays at -1 until CategoryID is
            // assigned.
            m_categoryID = (Category.CategoryID)(-1);
            m_link = null;
        }

        public SettingCategory(string name, string Link)
        {
            m_settingItems = null;
            m_menuName = name;
            m_categoryID = (Category.CategoryID)(-1);
            m_link = Link;
            // A link not starting with "http" (case-sensitive) is prefixed with the current
            // working directory and a backslash. The result therefore depends on the working
            // directory at construction time, unlike HelpSubCategory, which uses the install
            // directory.
            if (!Link.StartsWith("http"))
            {
                m_link = Directory.GetCurrentDirectory();
                m_link += "\\";
                m_link += Link;
                return;
            }
            m_link = Link;
        }

        /// <summary>
        /// Reports whether the item was stored; a leaf with a null list returns false.
        /// </summary>
        public bool AddSettingItem(SettingItem settingItem)
        {
            bool added = false;
            if (m_settingItems != null)
            {
                m_settingItems.Add(settingItem);
                added = true;
            }
            return added;
        }
    }
}
