/*
 * Represents one optical drive as a tip-bearing, non-selectable button in the video browser. It
 * keeps the drive key and disc title, and shows a disc-kind label through a child text object. On
 * request it also builds a DVD or VCD icon from its own style XML. ThumbList creates it, sets
 * Name, CDTitle and Type, and then calls ShowCDIcon with the drive key.
 */
using System;
using System.Text;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using MyVideos.Panes;
using System.Xml;
namespace MyVideos.Controls
{
    public class CDButton : CommonUIManaged.UIObjects.ButtonWithTip
    {
        /// <summary>
        /// Child text object with id "type", looked up in Loaded. When it is not found, Type reads
        /// as null and writes to Type are ignored.
        /// </summary>
        private CommonUIManaged.UIObjects.Text m_txtType;
        private string m_szCDDrive = "";
        private string m_CDTitle = "";
        public CDButton(CommonUIManaged.UIObjects.UIObject parent, System.Xml.XmlNode node, int iAssembly)
            : base(parent, node, iAssembly) 
        {
        }

        public override void Loaded()
        {
            m_txtType = this[@"type"] as CommonUIManaged.UIObjects.Text;

            base.Loaded();
        }

        /// <summary>
        /// Stores the drive key for Drive, then picks the small DVD or VCD icon node by id from
        /// this button's style XML. It builds that node through the resource manager's object
        /// factory and adds the result as a loaded, visible child keyed by its ID. If the factory
        /// returns null, no icon is added.
        /// </summary>
        public void ShowCDIcon(String drive,bool isDVD)
        {
            m_szCDDrive = drive;
            string xPath = string.Format("descendant::*[@id='{0}']", @"dvd.icon.small");


            if (!isDVD)
            {
                xPath = string.Format("descendant::*[@id='{0}']", @"vcd.icon.small");
            }
            System.Xml.XmlNode node = m_styleNode.SelectSingleNode(xPath);

            CommonUIManaged.UIObjects.UIObject obj = CommonUIManaged.Engine.ResourceManager.theResourceManager[this.Assembly].ObjectFactory(this, node);

            if (null != obj)
            {
                this.m_children.Add(obj.ID, obj);

                obj.Loaded();
                obj.Visible = true;
            }
        }
        /// <summary>
        /// The tip title is the disc title, and the content is the disc-kind label followed by the
        /// localized "tips.string.format.title" string.
        /// </summary>
        public override void ShowTips()
        {
            Tips_Title = CDTitle;
            Tips_Content = Type;
            Tips_Content +=ResourceManager.theResourceManager.GetString(this.Assembly, "tips.string.format.title");

            base.ShowTips();
        }
        public override bool b_CanSelected()
        {
            return false;
        }
        public string CDTitle { get { return m_CDTitle; } set { m_CDTitle = value; } }
        public string Type
        {
            get 
            {
                if (null != m_txtType)
                {
                    return m_txtType.Name;
                }
                return null;
            }
            set
            {
                if (null != m_txtType)
                {
                    m_txtType.Name = value;
                }
            }
        }

        public string Drive { get { return m_szCDDrive; } }

    }
}
