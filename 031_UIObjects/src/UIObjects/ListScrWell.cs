/*
 * After the base well handling moves the scroll position, copies the parent ListScr's ScrollPos
 * into the ListBoxWS above it as its FirstVisibleRow, keeping the list rows in step.
 */
using System.Xml;
using System.Windows.Forms;
namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for ListScrWell.
	/// </summary>
	public class ListScrWell : ScrollWell
	{
		public ListScrWell(UIObject parent, XmlNode node,int iAssembly) : base(parent,node, iAssembly)
		{
		}
		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			// Runs first so that the ScrollPos read below already reflects the click.
			base.OnMouseDown (sender, e);
			ListScr parentObj = this.UIParent as ListScr;
			int scrPos = parentObj.ScrollPos;
			ListBoxWS wsParent = parentObj.UIParent as ListBoxWS;
			wsParent.FirstVisibleRow = scrPos;
		}

	}
}
