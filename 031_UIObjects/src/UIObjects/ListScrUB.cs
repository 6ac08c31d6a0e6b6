/*
 * After the base page-up handling moves the bar, copies the parent ListScr's ScrollPos into the
 * ListBoxWS above it as its FirstVisibleRow.
 */
using System.Xml;
using System.Windows.Forms;
namespace CommonUIManaged.UIObjects
{
	public class ListScrUB : ScrollPageUpButton
	{
		public ListScrUB(UIObject parent, XmlNode node,int iAssembly) : base(parent,node, iAssembly)
		{
		}
		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			// The base runs first so that ScrollPos is already updated when it is read.
			base.OnMouseDown(sender, e);
			// set firstVisibleRow	
			ListScr parentObj = this.UIParent as ListScr;
			int scrPos = parentObj.ScrollPos;
			ListBoxWS wsParent = parentObj.UIParent as ListBoxWS;
			wsParent.FirstVisibleRow = scrPos;
		}

	}
}
