/*
 * Builds one preselected copy row per track handed over by Receive, so Receive must run before
 * Create; child index equals track index, which the copying pane relies on to find each row.
 */
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;

namespace CDRip.Controls
{
    public class CopyList : BackAbleList
    {
		public CopyList(UIObject parent, System.Xml.XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		public void Receive(CDCollection collection)
		{
			this.mContent = collection;
        }

        protected override void CreateContent()
		{
			foreach (MediaTrack track in this.mContent)
			{
				CopyButton btn = this.CreateChild("track") as CopyButton;
				btn.Track = track;
                btn.Selected = true;
			}
        }

		private CDCollection mContent = new CDCollection();
    }
}
