/*
 * Forces Back to be enabled while this policy pane is loaded and restores the prior setting when
 * it is destroyed. Enlarge and Shrink pass through to the embedded browser child.
 */
using System.Xml;
using CommonUIManaged.UIObjects;
using CommonUIManaged;


namespace DMX.Panes
{
	/// <summary>
	/// Summary description for ViewPolicy.
	/// </summary>
	public class ViewPolicy : Pane
	{
		private bool OriginalBackCap = false;
		public ViewPolicy(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}
		public override void Loaded()
		{
			// Saves the app's Back setting before overriding it so Destroy can restore it.
			OriginalBackCap = D3DApp.theApp.BackEnabled;
			D3DApp.theApp.BackEnabled = true;
			base.Loaded();
		}
		protected override void Destroy()
		{
			D3DApp.theApp.BackEnabled = OriginalBackCap;
			base.Destroy ();
		}

		public override void Enlarge (System.Drawing.Rectangle rect)
		{
			// Resizing goes to the browser child only; if that child is missing, the call does
			// nothing.
			BrowserPane panel = Children["DMX.Main.Browser"] as BrowserPane;
			if(panel!=null) panel.Enlarge(rect);
		}
		public override void Shrink (System.Drawing.Rectangle rect)
		{
			BrowserPane panel = Children["DMX.Main.Browser"] as BrowserPane;
			if(panel!=null) panel.Shrink(rect);
		}
	}
}
