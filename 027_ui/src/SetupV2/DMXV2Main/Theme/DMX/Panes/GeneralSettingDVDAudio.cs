/*
 * Shows a settings pane for choosing the default disc drive and for opening an audio settings
 * view. The constructor fills DiscDriverString with drive names from DriverInfo.GetAllCDDrivers.
 * Loaded then looks up the two child controls and fills the combo box from that list, adding one
 * tip per entry, and selects the stored drive. OnOK writes the chosen entry back to SettingArgu.
 * Combo indices and list indices line up because both come from the same collection in the same
 * order.
 */
using VelmeNix.Panes;
using System.Collections.Specialized;
using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using System.Xml;
using static CommonUIManaged.PlugIn.LocationKey;
using CommonUIManaged.PlugIn;
using CommonUIManaged.Utility;
using System;

namespace DMX.Panes
{
	/// <summary>
	/// GeneralSettingDVDAudio
	/// </summary>
	public class GeneralSettingDVDAudio : SettingItemPane
	{
		/// <summary>
		/// Drive combo bound in Loaded; it stays null when the layout has no child of that name,
		/// and InitRegister, RegisterButton and OnOK all check it before use.
		/// </summary>
		ComboBoxWithTips defaultdriver = null;
		ButtonWithTip audiosetting = null;

		#region Update variables
		/// <summary>
		/// Drive names in the order they are added to the combo box, so a combo index is also an
		/// index into this list.
		/// </summary>
		private StringCollection DiscDriverString = null;
		#endregion
		
		#region Constructor/Desctructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent.</param>
		/// <param name="node">Node.</param>
		/// <param name="iAssembly">Assembly.</param>
		public GeneralSettingDVDAudio(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			InitialComboBox();
		}
		#endregion
		#region For update with
		/// <summary>
		/// Initial the array of string.
		/// </summary>
		protected void InitialComboBox()
		{
			DriverInfo di = new DriverInfo();
			DiscDriverString = di.GetAllCDDrivers();
		}
		/// <summary>
		/// Rebuild the combobox.
		/// </summary>
		public void InitRegister()
		{
			if (defaultdriver != null)
			{
				string szDriver = SettingArgu.GeneralSetting_DVDPlayer_DefaultDriver;
				// IndexOf returns -1 when the stored name is not among the listed drives, and the
				// next line turns that into 0, selecting the first drive.
				int CurSel = DiscDriverString.IndexOf(szDriver);
				CurSel = CurSel < 0 ? 0 : CurSel;
				defaultdriver.SelectedIndex = CurSel;
			}
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// OnLoaded
		/// </summary>
		public override void Loaded()
		{
			// The lookups must run before RegisterButton and InitRegister, which read these
			// fields; a missing child leaves its field null and its setup is skipped.
			defaultdriver = m_children["setting.app.defaultdrivercombo"] as ComboBoxWithTips;
			audiosetting = m_children["setting.dvdaudio.btn.setting"] as ButtonWithTip;

			RegisterButton();
			InitRegister();
			base.Loaded();
		}
		protected void RegisterButton()
		{
			if (defaultdriver != null)
			{
				string szTips = ResourceManager.theResourceManager.GetString(Assembly,"tips.setting.main.dvdplayer.default.driver.contents");
				for (int i = 0;i<DiscDriverString.Count;i++)
				{
					defaultdriver.AddElement(DiscDriverString[i]);
					// Each drive name is passed as the format argument to the tip text, giving one
					// tip per combo element in the same order.
					defaultdriver.AddTipsTitleItem(string.Format(szTips,DiscDriverString[i]));
				}
			}
			if (audiosetting != null)
			{
				audiosetting.Click += new System.EventHandler(OnAuidoSettingClick);
			}
		}
		/// <summary>
		/// OnOk
		/// </summary>
		/// <param name="o">Object.</param>
		/// <param name="e">The event.</param>
		protected override void OnOK(object o, System.EventArgs e)
		{
			if (defaultdriver != null)
			{
				int sel = defaultdriver.SelectedIndex;
				// Only an index inside the list is saved; with no selection (-1) the stored drive
				// is left unchanged.
				if (sel >= 0 && sel < DiscDriverString.Count)
					SettingArgu.GeneralSetting_DVDPlayer_DefaultDriver = DiscDriverString[sel];
			}

			base.OnOK(o, e);
		}

		protected void OnAuidoSettingClick(object o, System.EventArgs e)
		{
			// Begin and End bracket the pane switch for the back manager, and both branches fall
			// between them.
			BackManager.theBackManager.Begin();
			UIObject uio = D3DApp.theApp.SetActivePane("Browser.xml");
			BrowserPane bp = uio as BrowserPane;
			string szPath = SettingArgu.NordeVel_AVSettingInstallPath;

			// Both conditions are needed; a null path or an active pane that is not a BrowserPane
			// falls through to the DVDAudioSetting pane.
			if(szPath != null && bp != null)//Show Windows DVD audio setting path.
			{
				bp.BrowseTo(szPath);
			}
			else//Load customized audio setting pane.
			{
				DVDAudioSettingPane paneCurrent = DMXApp.theDMXApp.View.SetActivePane("DVDAudioSetting.xml") as DVDAudioSettingPane;

				paneCurrent.ParentTitle = this.DisplayText;
			}

			bp = null;

			BackManager.theBackManager.End();
		}
		#endregion
	}
}
