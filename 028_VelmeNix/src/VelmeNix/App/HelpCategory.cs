/*
 * Forms a node of the help menu tree: a name, an optional link, an optional category ID and a list
 * of HelpSubCategory children. The name-only constructor makes a container with an empty list and
 * no link. The name-and-link constructor makes a leaf whose list is null.
 */
using System;
using System.Collections;
using System.IO;

using CommonUIManaged.Engine;

namespace VelmeNix.App
{
    public class HelpCategory
    {
        protected ArrayList m_subHelpCategories;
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

        public ArrayList SubCategories
        {
            get { return m_subHelpCategories; }
        }

        /// <summary>
        /// Stays at -1 cast to the enum until a caller assigns CategoryID.
        /// </summary>
        protected Category.CategoryID m_categoryID = (Category.CategoryID)(-1);

        public HelpCategory(string name)
        {
            m_subHelpCategories = new ArrayList();
            m_menuName = name;
            m_link = null;
        }

        public HelpCategory(string name, string Link)
        {
            m_subHelpCategories = null;
            m_menuName = name;
            m_link = Link;
            // A link that does not start with "http" (case-sensitive) is treated as relative and
            // prefixed with the current directory and a backslash, so "help\index.htm" becomes
            // "<cwd>\help\index.htm". A null Link throws here.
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
        /// Returns false on a leaf built with a link, because its list is null and nothing is
        /// stored.
        /// </summary>
        public bool AddSubHelpCategory(HelpSubCategory helpcat)
        {
            bool added = false;
            if (m_subHelpCategories != null)
            {
                m_subHelpCategories.Add(helpcat);
                added = true;
            }
            return added;
        }
    }
}
