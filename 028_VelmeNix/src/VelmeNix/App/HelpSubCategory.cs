/*
 * Forms the second level of the help menu tree and holds HelpItem objects. It uses the same
 * container-or-leaf split as HelpCategory, but resolves relative links against the install
 * directory from SettingArgu rather than the working directory.
 */
using System;
using System.Collections;

using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

namespace VelmeNix.App
{
    public class HelpSubCategory
    {
        protected ArrayList m_HelpItems;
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

        public ArrayList SubHelpItems
        {
            get { return m_HelpItems; }
        }

        public HelpSubCategory(string name)
        {
            m_HelpItems = new ArrayList();
            m_menuName = name;
            m_link = null;
        }

        public HelpSubCategory(string name, string link)
        {
            m_HelpItems = null;
            m_menuName = name;
            if (!link.StartsWith("http"))
            {
                m_link = SettingArgu.BuildSetting_InstallDir;
                // A backslash is added only when missing, so both "dir" and "dir\" give "dir\"
                // followed by the link.
                if (!m_link.EndsWith("\\"))
                {
                    m_link += "\\";
                }
                m_link += link;
                return;
            }
            m_link = link;
        }

        /// <summary>
        /// Returns false on a leaf built with a link, since its item list is null.
        /// </summary>
        public bool AddHelpItem(HelpItem helpItem)
        {
            bool added = false;
            if (m_HelpItems != null)
            {
                m_HelpItems.Add(helpItem);
                added = true;
            }
            return added;
        }
    }
}
