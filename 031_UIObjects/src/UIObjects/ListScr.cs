using System.Xml;
using System.Windows.Forms;

using CommonUIManaged;
using CommonUIManaged.Engine;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace CommonUIManaged.UIObjects
{
	//////////////////////////////////////////////////////////////
	// a special scrollbar for the ListBoxWithScroller
	// it is a tall window with the scroller's width as its height
	// added scroller bar with all the setup for position

	public class ListScr : ScrollBar
	{
		public ListScr(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			// The parent must be a ListBoxWS. This bar's width becomes the parent's scroll bar
			// width.
			ListBoxWS parentObject = this.UIParent as ListBoxWS;
			// Setup Width of ScrollBar
			parentObject.ScrBarWidth = this.OriginalRect.Width;
		}
		
		//////////////////////////////////////////////////////////////
		// Render Code for ListScr
		// re-calibrate the FirstVisibleRow according to the current new ScrollPos
		
		public override void RenderClient(Microsoft.DirectX.Direct3D.Device device)		
		{
			// Every render copies the scroll position into the parent's first visible row, so the
			// list follows the thumb even when no button event fired.
			int iNewFirstVisibleRow = ScrollPos;
			ListBoxWS wsParent = this.UIParent as ListBoxWS;
			wsParent.SetFirstVisibleRow(iNewFirstVisibleRow);
			base.RenderClient(device);
		}
	}
}
