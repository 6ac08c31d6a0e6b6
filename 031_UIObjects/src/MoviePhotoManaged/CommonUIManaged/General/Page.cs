/*
 * A pane that builds extra children from its style XML on demand and ignores hit tests while
 * hidden.
 */
using System.Xml;
using Microsoft.DirectX.Direct3D;
using System.Drawing;
using CommonUIManaged.Engine;

namespace CommonUIManaged.UIObjects
{
	public class Page : Pane
	{
		public Page(UIObject parent, XmlNode node, int iAssembly)
			: base(parent, node, iAssembly)
		{
			m_szStyle = "Page";
		}

		public UIObject CreateText(string xmlID, string itemID)
		{
			// Takes the first descendant of the style node whose id matches xmlID. The new child
			// is stored under itemID, so one template can yield several children.
			string query = string.Format("descendant::*[@id='{0}']", xmlID);
			XmlNode xmlNode = m_styleNode.SelectSingleNode(query);
			UIObject childUI;
			childUI = ResourceManager.theResourceManager[Assembly].ObjectFactory(this, xmlNode);
			if (childUI != null)
			{
				childUI.ID = itemID;
				m_children.Add(childUI.ID, childUI);
				// The child gets its ID and is registered before Loaded runs.
				childUI.Loaded();
			}
			return childUI;
		}

		public UIObject CreateSubChild(string xmlID, string itemID)
		{
			string query = string.Format("descendant::*[@id='{0}']", xmlID);
			XmlNode xmlNode = m_styleNode.SelectSingleNode(query);
			UIObject childUI;
			childUI = ResourceManager.theResourceManager[Assembly].ObjectFactory(this, xmlNode);
			if (childUI != null)
			{
				childUI.ID = itemID;
				m_children.Add(childUI.ID, childUI);
				childUI.Loaded();
			}
			return childUI;
		}

		public override void RenderChildren(Device device)
		{
			base.RenderChildren(device);
		}

		public override UIObject FindObjectHit(Point p)
		{
			// A hidden page returns null, so nothing on it can be hit.
			if (Visible == false)
			{
				return null;
			}
			return base.FindObjectHit (p);
		}

		public override UIObject DeeplyFindObjectHit(Point p)
		{
			if (Visible == false)
			{
				return null;
			}
			return base.DeeplyFindObjectHit (p);
		}

	}
}
