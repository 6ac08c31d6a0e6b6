using CommonUIManaged.UIObjects;

namespace CommonUIManaged.Engine
{
	/// <summary>
	/// What a wizard (burn, print, import, upload, start-up) carries from page to page: the pane it
	/// returns to when it ends and the step it began at. Sessions free their work in Destroy.
	/// </summary>
	public class WizardSession
	{
		private Pane m_homePane;
		private int m_firstStep;

		public WizardSession()
		{
		}

		public Pane HomePane { get { return m_homePane; } set { m_homePane = value; } }
		public int FirstStep { get { return m_firstStep; } set { m_firstStep = value; } }

		public virtual void Destroy()
		{
			m_homePane = null;
		}
	}
}
