/*
 * A ButtonWithTip whose SetIcon swaps the texture of its "thumb" Bitmap child at run time.
 */
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

namespace CommonUIManaged.UIObjects
{
	public class IconButton : ButtonWithTip
	{
		public IconButton(UIObject parent, XmlNode node, int iAssembly) : 
			base(parent, node, iAssembly)
		{
		}

		public void SetIcon(DirectUITexture texture)
		{
			// Requires a "thumb" child that is a Bitmap.
			Bitmap bmp = this["thumb"] as Bitmap;
			bmp.Texture = texture;
		}
	}
}
