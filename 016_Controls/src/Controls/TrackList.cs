/*
 * Track list built from a received CD collection, with one track button per track, kept in CD
 * order because sorting is switched off.
 */
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;

namespace CDRip.Controls
{
	public class TrackList : BackAbleList
	{
		public TrackList(UIObject parent, System.Xml.XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			this.NeedSort = false;
		}

		public void Receive(CDCollection collection)
		{
			this.mContent = collection;
		}

		protected override void CreateContent()
		{
			foreach (MediaTrack track in this.mContent)
			{
				TrackButton  btn = this.CreateChild("track.button") as TrackButton;
				btn.Track = track;
			}
		}

        protected override void Refresh()
		{
			// Clears the selection and deselects each track button, reporting every change through
			// SetItemSelectState.
			SelectItemlist.Clear();

			for(int iLoop = 0; iLoop < ChildrenCount; iLoop ++)
			{
				TrackButton obj = this[iLoop] as TrackButton;
				if (null != obj)
				{
					obj.Selected = false;
					SetItemSelectState(obj);
				}

			}
		}
		private CDCollection mContent = new CDCollection();
	}
}
