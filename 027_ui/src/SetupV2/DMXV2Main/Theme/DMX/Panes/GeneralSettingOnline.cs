/*
 * Shows two yes/no combo boxes, one for the update setting and one for asking before sending
 * information, and saves their indices as integers in SettingArgu. The constructor builds the
 * yes/no resource keys. Loaded fills both combos, selects the stored values, runs the base Loaded
 * and then sets the visibility of the send-info text and combo. Index 0 is yes and index 1 is no
 * in both combos, matching the order in which keys and tips are added.
 */
using VelmeNix.Panes;
using System.Collections.Specialized;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using System.Xml;
using CommonUIManaged.Utility;

namespace DMX.Panes
{
	/// <summary>
	/// GeneralSettingOnline
	/// </summary>
	public class GeneralSettingOnline : SettingItemPane
	{
		#region Update Variables
		/// <summary>
		/// Resource keys in display order; their positions are the integers saved in SettingArgu.
		/// </summary>
		private StringCollection CommonSelectionStr = null;
		#endregion

		#region Constructor/Desctructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent.</param>
		/// <param name="node">Node.</param>
		/// <param name="iAssembly">Assembly.</param>
		public GeneralSettingOnline(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{	
			InitialComboBox();
		}
		#endregion
		#region Private Methods
		private void DisplayItems(bool bDisplay)
		{
			// Both children are dereferenced directly, so the layout must contain them.
			UIObject asktext = m_children["setting.online.text.sendinfo"] as UIObject;
			UIObject askcombo = m_children["setting.online.combo.sendinfo"] as UIObject;
			asktext.Visible = bDisplay;
			askcombo.Visible = bDisplay;
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// OnLoaded
		/// </summary>
		public override void Loaded()
		{
			RegisterButton();
			InitRegister();
			base.Loaded();
			// DisplayItems runs after base.Loaded, so its visibility setting is applied last.
			if (DMXApp.theDMXApp.DMXPluginApp.bCinePlayer() == true)
				DisplayItems(false);
			else
				DisplayItems(false);
		}
		#region For update with
		/// <summary>
		/// Initial the array of string
		/// </summary>
		protected void InitialComboBox()
		{
			CommonSelectionStr = new StringCollection();
			CommonSelectionStr.Add("commonstring.yes");
			CommonSelectionStr.Add("commonstring.no");
		}
		/// <summary>
		/// Register button.
		/// </summary>
		protected void RegisterButton()
		{
			ComboBoxWithTips cb = m_children["setting.online.combo.update"] as ComboBoxWithTips;
			if(cb!= null)
			{
				for(int i = 0;i < CommonSelectionStr.Count;i++)
				{
					string szBool = ResourceManager.theResourceManager.GetString(Assembly,CommonSelectionStr[i]);
					cb.AddElement(szBool);
				}
				// The tips are added as keys in the same yes-then-no order as the elements.
				cb.AddTipsTitleItem("tips.setting.main.online.update.manager.yes.contents");
				cb.AddTipsTitleItem("tips.setting.main.online.update.manager.no.contents");	
			}

			cb = m_children["setting.online.combo.sendinfo"] as ComboBoxWithTips;
			if(cb!= null)
			{
				for(int i = 0;i < CommonSelectionStr.Count;i++)
				{
					string szBool = ResourceManager.theResourceManager.GetString(Assembly,CommonSelectionStr[i]);
					cb.AddElement(szBool);
				}
				cb.AddTipsTitleItem("tips.setting.main.online.ask.yes.contents");
				cb.AddTipsTitleItem("tips.setting.main.online.ask.no.contents");
			}
		}
		/// <summary>
		/// Rebuild the combobox.
		/// </summary>
		public void InitRegister()
		{
			ComboBox cb = m_children["setting.online.combo.update"] as ComboBox;
			// A negative stored value becomes 0, selecting yes; other values are passed to the
			// combo unchanged.
			int CurSel = SettingArgu.GeneralSetting_Online_UpdateManager;
			CurSel = CurSel < 0 ? 0 : CurSel;
			cb.SelectedIndex = CurSel;

			cb = m_children["setting.online.combo.sendinfo"] as ComboBox;
			CurSel = SettingArgu.GeneralSetting_Online_AskBeforeSendInfo;
			CurSel = CurSel < 0 ? 0 : CurSel;
			cb.SelectedIndex = CurSel;
		}
		/// <summary>
		/// OnOk
		/// </summary>
		/// <param name="o">Object.</param>
		/// <param name="e">The event.</param>
		protected override void OnOK(object o, System.EventArgs e)
		{
			ComboBox cb = m_children["setting.online.combo.update"] as ComboBox;
			// The raw SelectedIndex is saved, so -1 is stored when nothing is selected, and
			// InitRegister maps it back to 0 on the next load.
			int nBool = cb.SelectedIndex;
			SettingArgu.GeneralSetting_Online_UpdateManager = nBool;
			cb = m_children["setting.online.combo.sendinfo"] as ComboBox;
			nBool = cb.SelectedIndex;
			SettingArgu.GeneralSetting_Online_AskBeforeSendInfo = nBool;

			base.OnOK(o, e);
		}
		#endregion
		#endregion
	}
}
