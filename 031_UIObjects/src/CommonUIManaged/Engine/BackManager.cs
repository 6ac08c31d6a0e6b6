using System.Collections;
using CommonUIManaged.UIObjects;

namespace CommonUIManaged.Engine
{
	/// <summary>A step the Back button can undo.</summary>
	public interface BackAction
	{
		/// <summary>Undoes the step; false when it cannot be undone now.</summary>
		bool ExecuteBack();
		/// <summary>Undoes the step while jumping several steps back; bForceShow asks it to show what it returns to.</summary>
		bool ExecuteBack(bool bForceShow);
		/// <summary>Shows the state the step returned to (called for the last step undone).</summary>
		void Commit();
		string ActionID();
	}

	/// <summary>
	/// The program's Back history: a stack of steps; the steps added between Begin() and End() are one entry.
	/// </summary>
	public class BackManager
	{
		private static readonly BackManager s_manager = new BackManager();
		private readonly ArrayList m_entries = new ArrayList();	// each an ArrayList of BackActions, oldest first
		private ArrayList m_group;
		private int m_groupDepth;
		private bool m_bJumpToHome;

		public static BackManager theBackManager { get { return s_manager; } }

		public bool IsJumpToHome { get { return m_bJumpToHome; } }

		public void Begin()
		{
			if (m_groupDepth++ == 0)
				m_group = new ArrayList();
		}

		public void End()
		{
			if (m_groupDepth == 0 || --m_groupDepth > 0)
				return;
			if (m_group.Count > 0)
				m_entries.Add(m_group);
			m_group = null;
		}

		public void Add(BackAction action)
		{
			if (action == null)
				return;
			if (m_group != null)
			{
				m_group.Add(action);
				return;
			}
			ArrayList entry = new ArrayList();
			entry.Add(action);
			m_entries.Add(entry);
		}

		public int GetActionCount()
		{
			return m_entries.Count;
		}

		public BackAction FindBackAction(string szActionID)
		{
			for (int i = m_entries.Count - 1; i >= 0; i--)
			{
				ArrayList entry = (ArrayList)m_entries[i];
				for (int j = entry.Count - 1; j >= 0; j--)
				{
					BackAction action = (BackAction)entry[j];
					if (action.ActionID() == szActionID)
						return action;
				}
			}
			return null;
		}

		/// <summary>Undoes the last entry (its steps newest first) and shows where it returned to.</summary>
		public bool Back()
		{
			if (m_entries.Count == 0)
				return false;
			// off the stack while it runs: a step that itself goes back (a browser page with no history) reaches the entry before
			ArrayList entry = (ArrayList)m_entries[m_entries.Count - 1];
			m_entries.RemoveAt(m_entries.Count - 1);
			BackAction last = null;
			for (int j = entry.Count - 1; j >= 0; j--)
			{
				BackAction action = (BackAction)entry[j];
				bool done = (j == 0) ? action.ExecuteBack() : action.ExecuteBack(false);
				if (!done)
				{
					entry.RemoveRange(j + 1, entry.Count - j - 1);
					m_entries.Add(entry);
					if (last != null)
						last.Commit();
					return false;
				}
				last = action;
			}
			last.Commit();
			return true;
		}

		/// <summary>Undoes every entry back to the first screen.</summary>
		public void BackToLast()
		{
			m_bJumpToHome = true;
			try
			{
				while (m_entries.Count > 0)
				{
					if (!Back())
						break;
				}
			}
			finally
			{
				m_bJumpToHome = false;
			}
		}

		/// <summary>Goes back until no InterActual (IA) screen plays any more (the IA pane clears D3DApp.IsIAPlaying when it goes).</summary>
		public void CloseIAApplication()
		{
			while (m_entries.Count > 0 && D3DApp.theApp.IsIAPlaying)
			{
				if (!Back())
					break;
			}
		}

		/// <summary>Goes back until the screen shown is no longer an HTML (browser) pane.</summary>
		public void CloseHTMLApplication()
		{
			while (m_entries.Count > 0 && D3DApp.theApp.CurrentPane is BrowserPane)
			{
				if (!Back())
					break;
			}
		}
	}
}
