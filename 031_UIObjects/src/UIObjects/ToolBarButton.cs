/*
 * A tooltip button that builds its own child objects from XML and copies focus changes into its
 * accessibility state. Each child that is marked for pre-creation, or has no precreate attribute,
 * has its image attribute renamed after this button. It is then made by the assembly's object
 * factory, loaded and stored by ID. A disabled button does nothing on SetFocus or KillFocus.
 */
#define DIRTYRECTS

using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Xml;
using System.Windows.Forms;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;


namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for ToolBarButton.
	/// </summary>
	public class ToolBarButton : ButtonWithTip
	{
		public ToolBarButton(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		protected override void DoChildrenCreate(XmlNodeList childNodes)
		{
			if (childNodes != null)
			{
				if (m_children == null)
					m_children = new System.Collections.Specialized.ListDictionary();

				foreach (XmlNode childNode in childNodes)
				{               
					bool preCreate = true; // if this node is to exist when the screen is activated, we pre-create it.
					XmlNode pc = childNode.Attributes.GetNamedItem("precreate");
					if (pc != null)
						preCreate = XmlConvert.ToBoolean(pc.Value);

					if (preCreate == true)
					{
						XmlNode nImage = childNode.Attributes.GetNamedItem("image");
						// The image name becomes this button's ID plus the child's id. For
						// example, ID "play" and child id "hover" give "play.hover", and a child
						// without an id just gets "play". The XML attribute itself is rewritten,
						// so the factory sees the new name.
						string strImgId = this.ID;
						XmlNode nId = childNode.Attributes.GetNamedItem("id");
                        if (nId != null)
							strImgId = strImgId + "." + nId.Value;
                        if (nImage != null)
                            nImage.Value = strImgId;
						UIObject newObj = ResourceManager.theResourceManager[Assembly].ObjectFactory(this, childNode);
						if (newObj != null)
						{
							// allow newly created objects to load their resources.
							newObj.Loaded();
							// ListDictionary.Add throws if a child with the same ID was already
							// added.
							m_children.Add(newObj.ID, newObj);
						}
					}
				}
			}
		}

		public override void KillFocus()
		{
			if (Enabled == false)
				return;

			m_accessibleObject.SetState(AccessibleStates.Focusable);
 
			base.KillFocus();
		}

		public override void SetFocus()
		{
			if (Enabled == false)
				return;

			m_accessibleObject.SetState(AccessibleStates.Focused);

			base.SetFocus();
		}

		protected override void OnMouseEnter(object sender, EventArgs e)
		{
			base.OnMouseEnter(sender, e);
		}

		protected override void OnMouseLeave(object sender, EventArgs e)
		{
			base.OnMouseLeave(sender, e);
		}

		override public void ResizeSelf(ResizeEngine scaler)
		{
            base.ResizeSelf(scaler);
		}
	}
}
