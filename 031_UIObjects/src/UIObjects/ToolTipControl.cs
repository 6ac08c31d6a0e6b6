using System.Windows.Forms;

using CommonUIManaged.Utility;


namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// This class attaches itself to a specified control and then presents tooltips for that control,
	/// making the control aware and able to discount applying tips if they are disabled at the watch level.
	/// </summary>
	public class ToolTipControl
	{
		/// <summary>
		/// Reference to our current configured control
		/// </summary>
		System.Windows.Forms.ToolTip m_nToolTip = new System.Windows.Forms.ToolTip();

		/// <summary>
		/// control that we are binding the tooltip to.
		/// </summary>
		System.Windows.Forms.Control m_nControl = null;

		/// <summary>
		/// When used, the tooltip will bind itself to the specified control
		/// </summary>
		private ToolTipControl(System.Windows.Forms.Control control)
		{
			m_nControl = control;      

			// Tips stay up for 3000 ms and appear after 1 ms, including when moving between tips.
			m_nToolTip.ShowAlways = true;
			m_nToolTip.AutoPopDelay = 3000;
		
			// time lapse until tooltip shows
			m_nToolTip.InitialDelay = 1;
			m_nToolTip.ReshowDelay = 1;

			m_nToolTip.Active = true;
		}

	
		static private ToolTipControl m_nToolTipControl = null;
		/// <summary>
		/// A single instance bound to the application window, created on first use.
		/// </summary>
		static public ToolTipControl theTipControl
		{
			get
			{
				if (m_nToolTipControl == null)
					m_nToolTipControl = new ToolTipControl(D3DApp.theApp);
			
				return m_nToolTipControl;
			}
		}

		public void RemoveToolTip()
		{
			// Clears the shared instance so the next access builds a fresh one; this instance is
			// unusable afterwards.
			this.RemoveToolTips();
			m_nToolTipControl = null;
		}
	
		private void RemoveToolTips()
		{
			m_nToolTip.Dispose();
			m_nToolTip = null;
		}
	
		public void SetToolTip(string toolTip)
		{
			// When this setting equals 1, tips are deactivated and nothing is set.
			if(SettingArgu.DVDSetting_General_Show_Tips == 1)
			{
				if(m_nToolTip.Active)
					m_nToolTip.Active = false;
				return;
			}

			if (m_nControl != null)
			{
				// A null tip only deactivates; any other text reactivates and binds it.
				if (m_nToolTip.Active && toolTip == null)
				{
					m_nToolTip.Active = false;
					return;
				}
				m_nToolTip.Active = true;
				m_nToolTip.SetToolTip(m_nControl, toolTip);
			}
		}
	
		public void UpdateToolTip(string toolTip)
		{
		}
	}
}
