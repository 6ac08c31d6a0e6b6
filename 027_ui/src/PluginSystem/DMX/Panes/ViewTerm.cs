/*
 * Shows the license page in an embedded browser sized to the video playback area, with Back forced
 * on while loaded and restored on Destroy. The page path depends on the app's language code.
 */
using System;
using System.Xml;
using CommonUIManaged.UIObjects;
using CommonUIManaged;
using CommonUIManaged.Utility;

namespace DMX.Panes
{
	/// <summary>
	/// Summary description for ViewTerm.
	/// </summary>
	public class ViewTerm : Pane
	{
		private bool OriginalBackCap = false;
		public ViewTerm(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}
		public override void Loaded()
		{
			OriginalBackCap = D3DApp.theApp.BackEnabled;
			D3DApp.theApp.BackEnabled = true;
			base.Loaded();
		}
		public override void ShowPane()
		{
			// The rect must be set before base.ShowPane so the pane is laid out at the playback
			// size.
			this.OriginalRect =  D3DApp.theApp.View.GetVideoPlaybackRect();
			base.ShowPane();
			string url = SettingArgu.BuildSetting_InstallDir;
			// The help folder for "ESP" is named "ESN"; every other language uses its own code,
			// e.g. "FRA" gives Help\FRA\license.html under the install directory.
			if(D3DApp.theApp.Language.Equals("ESP"))
			{
				url+= @"Help\ESN\license.html";
			}
			else
			{
				url += @"Help\" + D3DApp.theApp.Language + @"\license.html";
			}
			BrowserPane panel = this["DMX.Main.Browser"] as BrowserPane;
			panel.BrowseTo(url);
		}
		protected override void Destroy()
		{
			D3DApp.theApp.BackEnabled = OriginalBackCap;
			base.Destroy ();
		}
		/// <summary>
		/// Enlarge and Shrink only store the new rect; the browser child is not resized directly
		/// here.
		/// </summary>
		public override void Enlarge (System.Drawing.Rectangle rect)
		{
			this.OriginalRect = rect;
		}
		public override void Shrink (System.Drawing.Rectangle rect)
		{
			this.OriginalRect = rect;
		}
	}
}
