/*
 * Base for list-backed music views: Enter registers events, refreshes, then shows the list; Leave
 * hides it and unregisters; subclasses override the three hooks.
 */
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;

namespace MyMusic.View
{
	public class MusicView
	{
		protected ListBoxWS mList = null;

		public MusicView(ListBoxWS list)
		{
			mList = list;
		}

		public void Enter()
		{
			RegisterEvent();
			Refresh();
			mList.Visible = true;
		}
		public void Leave()
		{
			mList.Visible = false;
			ClearEvent();
		}

		public virtual void Refresh() {}

		protected virtual void RegisterEvent() {}
		protected virtual void ClearEvent() {}
	}
}
