/*
 * Rename pane for videos whose constructor and ShowThumb only pass through to the asset rename
 * pane it extends.
 */
using System.Xml;

using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged;
using CommonUIManaged.Utility;
using CommonUIManaged.PlugIn;
using VelmeNix.App;
using VelmeNix.Panes;
using System.Windows.Forms;

namespace MyVideos.Panes
{
	public class RenameVideoPane : RenameAssetPane
	{

		public RenameVideoPane(UIObject parent, XmlNode node, int iAssembly)
			: 
			base(parent, node, iAssembly)
		{

		}

		protected override void ShowThumb()
		{
			base.ShowThumb();
		}
	}
}
