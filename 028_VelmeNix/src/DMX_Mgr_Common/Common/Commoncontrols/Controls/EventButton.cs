namespace VelmeNix.Controls{

	using System;
	using System.Xml;
	using System.Windows.Forms;

	using CommonUIManaged.PlugIn;
	using CommonUIManaged.UIObjects;
	using CommonUIManaged;

	/// <summary>
	/// EventButton compliments the ButtonWithTip class by allowing tool tips to 
	/// be easily added to a button. Tips can be added dynamically either through SetToolTip( )
	/// or if the tips are available in resource files. I.e., Tips are made available using
	/// a XML file called tips_eng.xml and located in your configuration directory. The xml tag looks like,
	/// <BUTTON NAME="play.stop.button">
	///		<TIP NAME="play.tip"/>
	/// </BUTTON>
	/// 
	/// 'play.stop.button' must match the name of the  play button in the configuration file.
	/// </summary>
	public class EventButton : ButtonWithTip
	{
		#region Members
		protected PlugInDll m_plugin = null;
		protected LocationKey m_key = null;
		protected int m_iIndex = -1;
		#endregion

		public PlugInDll Plugin
		{
			get
			{
				return m_plugin;
			}
			set
			{
				m_plugin = value ;
			}
		}
		public int Index
		{
			get
			{
				return m_iIndex;
			}
			set
			{
				m_iIndex = value ;
			}
		}
		public LocationKey LocationKey
		{
			get
			{
				return m_key ;
			}
			set
			{
				m_key = value ;
			}
		}

		public EventButton(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		/// <summary>
		/// Every EventButton reports itself selectable.
		/// </summary>
		public	override	bool b_CanSelected()
		{
			return	true;
		}

		#region UIObject Method

		public override void KillFocus()
		{
			// A disabled button keeps its state, and base KillFocus is not called.
			if (!Enabled)
			{
				return;
			}

			// A selected button keeps its look. Only an unselected one reverts to "normal",
			// reports Focusable and drops focus.
			if (!m_bSelected)
			{
				SetState("normal");
				m_accessibleObject.SetState(AccessibleStates.Focusable);
				base.KillFocus ();
			} 
		}

		/// <summary>
		/// Always tip sensitive, whatever the configuration.
		/// </summary>
		public override bool IsTipSensitive
		{
			get
			{
				return true;
			}
		}
	}

}
#endregion
