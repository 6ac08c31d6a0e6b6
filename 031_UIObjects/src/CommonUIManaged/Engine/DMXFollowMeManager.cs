using System.Collections;
using CommonUIManaged.UIObjects;

namespace CommonUIManaged.Engine
{
	/// <summary>
	/// The follow-me panes alive in the program (one per kind): the View takes a pane that can follow the
	/// user here instead of in the Back history, and finds it again by its layout.
	/// </summary>
	public class DMXFollowMeManager
	{
		/// <summary>The kinds of follow-me panes; names of the same kind share a value.</summary>
		public enum FollowMeType
		{
			MUSIC = 0, MusicAlbum = 0, Type1 = 0,
			MUSIC_ANIMATION = 1, MusicVisualization = 1, Type2 = 1,
			Type3 = 2,
			Video = 3, Videos = 3,
			DVDPlayback = 4,
			Slide = 5,
			MediaBrowser = 6,
			MyMenu = 7
		}

		private static readonly DMXFollowMeManager s_manager = new DMXFollowMeManager();
		private readonly ArrayList m_followMes = new ArrayList();

		public static DMXFollowMeManager theManager { get { return s_manager; } }

		/// <summary>The id a follow-me pane of that kind answers from GetID().</summary>
		public string GetPaneIDFromType(FollowMeType type)
		{
			return "followme." + ((int)type).ToString();
		}

		public IDMXFollowMe this[FollowMeType type]
		{
			get
			{
				string id = GetPaneIDFromType(type);
				foreach (IDMXFollowMe followMe in m_followMes)
				{
					if (followMe.GetID() == id)
						return followMe;
				}
				return null;
			}
		}

		public bool Contains(FollowMeType type)
		{
			return this[type] != null;
		}

		/// <summary>Keeps the pane; a pane of the same kind it replaces is dropped.</summary>
		public void Add(IDMXFollowMe followMe)
		{
			if (followMe == null || m_followMes.Contains(followMe))
				return;
			string id = followMe.GetID();
			for (int i = m_followMes.Count - 1; i >= 0; i--)
			{
				if (((IDMXFollowMe)m_followMes[i]).GetID() == id)
					m_followMes.RemoveAt(i);
			}
			m_followMes.Add(followMe);
		}

		public void Remove(IDMXFollowMe followMe)
		{
			m_followMes.Remove(followMe);
		}

		/// <summary>The kept pane made from that layout ("assembly:file"), or null.</summary>
		public Pane FindDMXFollowMePane(string szActionID)
		{
			foreach (IDMXFollowMe followMe in m_followMes)
			{
				Pane pane = followMe.GetAttachedPane();
				if (pane != null && string.Format("{0}:{1}", pane.Assembly, pane.XMLFileName) == szActionID)
					return pane;
			}
			return null;
		}

		/// <summary>Puts the pane in the follow-me corner of the view.</summary>
		public void SetToFollowMe(IDMXFollowMe followMe)
		{
			SetToFollowMe(followMe, true);
		}

		public void SetToFollowMe(IDMXFollowMe followMe, bool bShow)
		{
			if (followMe == null || !followMe.IsFollowMeEnabled())
				return;
			Add(followMe);
			followMe.SetToFollowMe();
			if (D3DApp.theApp.View.CurrentPane == followMe.GetAttachedPane())
			{
				// the page goes back to the pane that called it, as View.ShowPreviousPane(UIObject) does
				D3DApp.theApp.View.CurrentPane = followMe.GetCallerPane();
				D3DApp.theApp.View.CurrentPane.OnActivate();
				D3DApp.theApp.View.CurrentPane.ShowPane();
			}
			if (bShow)
				D3DApp.theApp.View.DMXFollowMePane = followMe.GetAttachedPane();
		}
	}
}
