/*
 * Builds the general settings list, fills its combo boxes from SettingArgu, and writes them back
 * when OK is pressed. Loaded first calls RegisterButton, which wires the paging buttons and
 * creates the labels, combo boxes and restore button inside one BeginCreate/EndCreate pair. Only
 * then does it call InitRegister, because the combos are null until they are created. The
 * start-mode and shutdown combos and the restore button exist only when bCinePlayer returns false,
 * so every later access checks each combo for null. Restoring defaults only changes the on-screen
 * selections and sets a flag; OnOK applies that flag, updates the Windows Run key for the start
 * mode and saves each combo's selected index.
 */
using System;
using System.Drawing;
using System.Xml;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using VelmeNix;
using Microsoft.Win32;
using VelmeNix.Panes;
using VelmeNix.Controls;
using VelmeNix.Plugin;
using CommonUIManaged.PlugIn;


namespace DMX.Panes
{
	/// <summary>
	/// General application settings pane.
	/// </summary>
	public class GeneralSettingApp : SettingItemPane
	{
		/// <summary>
		/// Found by name in RegisterButton. When the pane has no "settinglist" child it stays null,
		/// no combos are created, and the paging handlers do nothing.
		/// </summary>
		private SettingItemList m_settingList;
		/// <summary>
		/// These fields serve only the restore-defaults path: LoadDefaultValueOfSettings sets all
		/// five to 0 and SetButtonsDefaultValues copies them into the combos.
		/// </summary>
		private int m_gen_WinState;
		private int m_gen_StartMode;
		private int m_gen_ShutDownMode;
		private int m_gen_DisplayAnmi;
		private int m_gen_ShowTips;

		/// <summary>
		/// Created in RegisterButton. Each stays null if the list is missing or the created child
		/// is not a ComboBoxWithTips; the start-mode and shutdown combos also stay null when
		/// bCinePlayer is true.
		/// </summary>
		private ComboBoxWithTips winStateComboBox = null;
		private ComboBoxWithTips animationComboBox = null;
		private ComboBoxWithTips osStartupComboBox = null;
		private ComboBoxWithTips shutDownComboBox = null;
		private ComboBoxWithTips showTipsComboBox = null;

		/// <summary>
		/// Set by the restore button and read in OnOK, where it makes SettingArgu reset its stored
		/// defaults before the combo values are saved over them.
		/// </summary>
		private bool bRestore = false;

		public GeneralSettingApp(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			InitialComboBox();
		}

		public override void Loaded()
		{
			// Must run before InitRegister, since the combo boxes that InitRegister selects from
			// are created here.
			RegisterButton();
			InitRegister();

			// When the whole list fits without paging, the up and down buttons are hidden.
			if ((m_settingList != null) && (!m_settingList.PageButtonVisible))
			{
				Button button = this["up.button"] as Button;
				if (button != null)
				{
					button.Visible = false;
				}
				button = this["down.button"] as Button;
				if (button != null)
				{
					button.Visible = false;
				}
			}

			base.Loaded();
		}

		protected void InitialComboBox()
		{
		}

		private void OnUpButton(object sender, EventArgs e)
		{
			if (m_settingList != null)
			{
				m_settingList.PageUp();
			}
		}

		private void OnDownButton(object sender, EventArgs e)
		{
			if (m_settingList != null)
			{
				m_settingList.PageDown();
			}
		}

		private void CreateTextChild(string name)
		{
			// Each label is a disabled text child named by the resource string for the given key.
			// It is pushed down by the list's Separate spacing to leave a gap above each setting.
			Text child = m_settingList.CreateChild("text") as Text;
			if (child != null)
			{
				child.Name = ResourceManager.theResourceManager.GetString(Assembly, name);
				child.Enabled = false;
				child.OriginalRect = new Rectangle(child.OriginalRect.X, child.OriginalRect.Y + m_settingList.Separate,
					child.OriginalRect.Width, child.OriginalRect.Height);
			}
		}

		private void SetComboTips(ComboBoxWithTips combo, string title)
		{
			combo.SetTitle(title);
			combo.SetTipsPane(this);
		}

		/// <summary>
		/// Register buttons on the play controls.
		/// </summary>
		protected void RegisterButton()
		{
			Button button = this["up.button"] as Button;
			if (button != null)
			{
				button.Click += new EventHandler(OnUpButton);
			}

			button = this["down.button"] as Button;
			if (button != null)
			{
				button.Click += new EventHandler(OnDownButton);
			}

			m_settingList = this["settinglist"] as SettingItemList;
			if (m_settingList != null)
			{
				// Every setting is a label followed by its control, in on-screen order. Element
				// order matters: each combo's selected index is what gets stored, so the first
				// element added is value 0 and the second is value 1.
				m_settingList.BeginCreate();

				// for 2 feet or 10 feet
				CreateTextChild("settings.general.generalapp.winstate");
				winStateComboBox = m_settingList.CreateChild("combo") as ComboBoxWithTips;
				if (winStateComboBox != null)
				{
					winStateComboBox.AddElement(ResourceManager.theResourceManager.GetString(
						Assembly, "settings.general.generalapp.winstate.2ft"));
					winStateComboBox.AddElement(ResourceManager.theResourceManager.GetString(
						Assembly, "settings.general.generalapp.winstate.10ft"));
					// The two tips items are added in the same order as the two elements, one per
					// choice.
					winStateComboBox.AddTipsTitleItem("tips.setting.main.general.startup.fullscreen.window.contents");
					winStateComboBox.AddTipsTitleItem("tips.setting.main.general.startup.normal.window.contents");
					SetComboTips(winStateComboBox,"tips.setting.main.general.startup.window.title");
				}

				// Animation
				CreateTextChild("settings.general.generalapp.display");
				animationComboBox = m_settingList.CreateChild("combo") as ComboBoxWithTips;
				if (animationComboBox != null)
				{
					animationComboBox.AddElement(ResourceManager.theResourceManager.GetString(
						Assembly, "settings.general.generalapp.display.yes"));
					animationComboBox.AddElement(ResourceManager.theResourceManager.GetString(
						Assembly, "settings.general.generalapp.display.no"));
					animationComboBox.AddTipsTitleItem("tips.setting.main.general.animation.yes.contents");
					animationComboBox.AddTipsTitleItem("tips.setting.main.general.animation.no.contents");
					SetComboTips(animationComboBox, "tips.setting.main.general.animation.title");
				}

				// Show Tips
				CreateTextChild("setting.general.showtips");
				showTipsComboBox = m_settingList.CreateChild("combo") as ComboBoxWithTips;
				if (showTipsComboBox != null)
				{
					showTipsComboBox.AddElement(ResourceManager.theResourceManager.GetString(
						Assembly, "settings.general.generalapp.display.yes"));
					showTipsComboBox.AddElement(ResourceManager.theResourceManager.GetString(
						Assembly, "settings.general.generalapp.display.no"));
					showTipsComboBox.AddTipsTitleItem("tips.showtips.yes");
					showTipsComboBox.AddTipsTitleItem("tips.showtips.no");
					SetComboTips(showTipsComboBox, "setting.general.showtips");
				}

				// The start-mode, shutdown and restore controls are only built when bCinePlayer
				// returns false; otherwise those fields stay null and are skipped everywhere else.
				if (!DMXApp.theDMXApp.DMXPluginApp.bCinePlayer())
				{
					//For startup
					CreateTextChild("settings.general.generalapp.startmode");
					osStartupComboBox = m_settingList.CreateChild("combo") as ComboBoxWithTips;
					if (osStartupComboBox != null)
					{
						osStartupComboBox.AddElement(ResourceManager.theResourceManager.GetString(
							Assembly, "settings.general.generalapp.startmode.normal"));
						osStartupComboBox.AddElement(ResourceManager.theResourceManager.GetString(
							Assembly, "settings.general.generalapp.startmode.FastBoot"));
						osStartupComboBox.AddTipsTitleItem("tips.setting.main.general.startup.normal.mode.contents");
						osStartupComboBox.AddTipsTitleItem("tips.setting.main.general.startup.fast.mode.contents");
						SetComboTips(osStartupComboBox,"tips.setting.main.general.startup.mode.title");
						// Only this combo reacts to selection changes, so picking fast startup
						// immediately locks the window-state combo.
						osStartupComboBox.SelectionChanged += new EventHandler(OnStartModeSelectionChanged);
					}

					// For Shutdown
					CreateTextChild("settings.general.generalapp.shutdown");
					shutDownComboBox = m_settingList.CreateChild("combo") as ComboBoxWithTips;
					if (shutDownComboBox != null)
					{
						shutDownComboBox.AddElement(ResourceManager.theResourceManager.GetString(Assembly,
							"settings.general.generalapp.shutdown.quitonly"));
						shutDownComboBox.AddElement(ResourceManager.theResourceManager.GetString(Assembly,
							"settings.general.generalapp.shutdown.system"));
						shutDownComboBox.AddTipsTitleItem("tips.setting.main.general.shutdown.quit.contents");
						shutDownComboBox.AddTipsTitleItem("tips.setting.main.general.shutdown.shutdown.contents");
						SetComboTips(shutDownComboBox, "tips.setting.main.general.shutdown.mode.title");
					}

					// For restore factory settings
					ButtonWithTip restoreButton = m_settingList.CreateChild("button") as ButtonWithTip;
					if (restoreButton != null)
					{
						restoreButton.Name = ResourceManager.theResourceManager.GetString(Assembly,
							"setting.general.restore");
						restoreButton.SetButtonToolTips("",
							"tips.setting.main.general.restore.default.contents");
						// Uses the same Separate spacing as the labels from CreateTextChild.
						restoreButton.OriginalRect = new Rectangle(restoreButton.OriginalRect.X,
							restoreButton.OriginalRect.Y + m_settingList.Separate,
							restoreButton.OriginalRect.Width, restoreButton.OriginalRect.Height);
						restoreButton.Click += new EventHandler(OnRestoreSettings);
					}
				}

				m_settingList.EndCreate();
			}
		}

		public void OnRestoreSettings(object sender,EventArgs e)
		{
			// Nothing is saved here; the flag and the new selections take effect only when OnOK
			// runs.
			bRestore = true;
			LoadDefaultValueOfSettings();
			SetButtonsDefaultValues();
		}

		private void LoadDefaultValueOfSettings()
		{
			m_gen_WinState = 0;
			m_gen_StartMode = 0;
			m_gen_ShutDownMode = 0;
			m_gen_DisplayAnmi = 0;
			m_gen_ShowTips = 0;
		}

		private void SetButtonsDefaultValues()
		{
			// Every existing combo goes back to index 0, the first element added in
			// RegisterButton.
			if (winStateComboBox != null)
				winStateComboBox.SelectedIndex = m_gen_WinState;

			if (osStartupComboBox != null)
				osStartupComboBox.SelectedIndex = m_gen_StartMode;

			if (shutDownComboBox != null)
				shutDownComboBox.SelectedIndex = m_gen_ShutDownMode;

			if (animationComboBox != null)
				animationComboBox.SelectedIndex = m_gen_DisplayAnmi;

			if (showTipsComboBox != null)
				showTipsComboBox.SelectedIndex = m_gen_ShowTips;
		}

		public void OnStartModeSelectionChanged(object sender,EventArgs e)
		{
			// Without a window-state combo there is nothing to adjust.
			if (winStateComboBox == null)
				return;

			if (sender == null)
				return;
			ComboBox combo = sender as ComboBox;

			// Index 1 is the fast startup element. It forces the window state to index 0 and
			// disables that choice. Any other index re-enables it and reselects the last saved
			// window state from SettingArgu, not the choice shown before it was locked.
			if (combo.SelectedIndex == 1)
			{	// auto start
				winStateComboBox.SelectedIndex = 0;
				winStateComboBox.Enabled = false;
			}
			else
			{
				winStateComboBox.SelectedIndex = SettingArgu.GeneralSetting_WinState;
				winStateComboBox.Enabled = true;
			}
		}

		//for register
		public void InitRegister()
		{
			// Copies the stored settings into whichever combos exist. The show-tips combo reads
			// DVDSetting_General_Show_Tips, the same field OnOK writes it to.
			if (winStateComboBox != null)
				winStateComboBox.SelectedIndex = SettingArgu.GeneralSetting_WinState;

			if (osStartupComboBox != null)
				osStartupComboBox.SelectedIndex = SettingArgu.GeneralSetting_StartMode;

			if (shutDownComboBox != null)
				shutDownComboBox.SelectedIndex = SettingArgu.GeneralSetting_ShutDownMode;
			
			if (animationComboBox != null)
				animationComboBox.SelectedIndex = SettingArgu.GeneralSetting_DisplayAnimate;
			
			if (showTipsComboBox != null)
				showTipsComboBox.SelectedIndex = SettingArgu.DVDSetting_General_Show_Tips;
		}

		protected override void OnOK(object o, EventArgs e)
		{
			// Runs before the combo values are written below. After a restore, the stored defaults
			// are therefore reset first and then overwritten with the zero selections shown.
			if (bRestore)
				SettingArgu.RestoreDefaultSetting();

			if (osStartupComboBox != null)
			{
				// The start mode is applied to the current user's Run key right away, before it is
				// saved into SettingArgu.
				switch (osStartupComboBox.SelectedIndex)
				{
					case 0:	// normal setting
						if (winStateComboBox != null)
							winStateComboBox.Enabled = true;
						string runSubKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

						RegistryKey runKey_User1 = Registry.CurrentUser.OpenSubKey(runSubKey,true);
						if (runKey_User1!=null)
						{
							try
							{
								// Any exception is swallowed, for instance when no value was ever
								// written, so switching back to normal startup still saves the
								// other settings.
								runKey_User1.DeleteValue("DMX");
							}
							catch{
							}//allow to continue processing
						}
						break;
					case 1:	// fast startup
						if (winStateComboBox != null)
							winStateComboBox.Enabled = false;
						string runSubKey2 = @"Software\Microsoft\Windows\CurrentVersion\Run";
						RegistryKey runKey_User2 = Registry.CurrentUser.OpenSubKey(runSubKey2,true);
						if (runKey_User2 == null)
						{
							// The Run key is created if it is missing, so the value can be
							// written.
							runKey_User2 = Registry.CurrentUser.CreateSubKey(runSubKey2);
						}

						//Startup option register to the system for dmx
						string fileName = "\"" + System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DMX.exe") + "\" -sys";
						runKey_User2.SetValue("DMX",fileName);
						break;
					default:
						break;
				}
			}


			// Each combo's selected index is saved as the setting value; combos that were not
			// created leave their settings untouched.
			if (showTipsComboBox != null)
				SettingArgu.DVDSetting_General_Show_Tips = showTipsComboBox.SelectedIndex;

			if (osStartupComboBox != null)
				SettingArgu.GeneralSetting_StartMode = osStartupComboBox.SelectedIndex;

			if (winStateComboBox != null)
				SettingArgu.GeneralSetting_WinState = winStateComboBox.SelectedIndex;

			//Shutdown option setting
			if (shutDownComboBox != null)
				SettingArgu.GeneralSetting_ShutDownMode = shutDownComboBox.SelectedIndex;

			//Animation setting
			if (animationComboBox != null)
				SettingArgu.GeneralSetting_DisplayAnimate = animationComboBox.SelectedIndex;

			base.OnOK(o, e);
		}

		private void OnPageChangeEvent(object o, EventArgs e)
		{
			Button button = this["up.button"] as Button;
			if (button != null)
			{
				button.Enabled = m_settingList.PageUpEnable;
				button.Visible = m_settingList.PageButtonVisible;
			}

			button = this["down.button"] as Button;
			if (button != null)
			{
				button.Enabled = m_settingList.PageDownEnable;
				button.Visible = m_settingList.PageButtonVisible;
			}
		}
	}
}
