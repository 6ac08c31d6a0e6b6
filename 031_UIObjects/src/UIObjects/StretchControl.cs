/*
 * A UI object built from its parent, XML node and assembly index like any other UIObject, adding
 * no behaviour of its own, since resizing goes straight to the base class.
 */
#define DIRTYRECTS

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
	/// Summary description for StretchControl.
	/// </summary>
	public class StretchControl : UIObject
	{
		public StretchControl(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		override public void ResizeSelf(ResizeEngine scaler)
		{
            base.ResizeSelf(scaler);
		}
	}
}
