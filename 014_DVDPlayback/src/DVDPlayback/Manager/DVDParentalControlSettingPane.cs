/*
 * Edits the DVD parental control settings kept in SettingArgu: whether control is on, the rating
 * level and the password. Loaded looks up the named child controls, fills both combos, loads the
 * stored choices and then picks one of two views. When control is already on, the pane opens in a
 * password-confirm view that hides the edit controls. OK on that view checks the typed password
 * against the stored one and, on a match, switches to the edit view, where OK validates and saves.
 * Loaded forces the app's Back key on, and Destroy restores the value it saved.
 */
using System;
using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;
using DVDPlayback.Controls;
using System.Xml;

namespace DVDPlayback
{
	public class DVDParentalControlSettingPane : VelmeNix.Panes.SettingItemPane
	{
        #region Properties
        /// <summary>
        /// Write-only switch that enables or disables the level combo and both password boxes
        /// together; it leaves the mode combo alone so control can be turned back on.
        /// </summary>
        private bool EnableParentalControl
        {
            set
            {
                levelCombo.Enabled = value;
                enterPassword.Enabled = value;
                confirmPassword.Enabled = value;
            }
        }
        #endregion

        #region Variables
        /// <summary>
        /// BackEnabled as it was before Loaded, restored by Destroy.
        /// </summary>
        bool OriginalBackCap = false;
        /// <summary>
        /// True while the confirm view is shown; OnOK reads it to choose a handler.
        /// </summary>
        bool m_bPasswordConfirmPage = false;

        ComboBoxWithTips controlModeCombo = null;
        ComboBoxWithTips levelCombo = null;
        PasswordEdit enterPassword = null;
        PasswordEdit confirmPassword = null;

        PasswordEdit enterConfirmPassword = null;
        Text errorText = null;
        Text enterConfirmPasswordText = null;
 
        Text enterPasswordText = null;
        Text confirmPasswordText = null;
        Text controlText = null;
        Text levelText = null;
        #endregion

        public DVDParentalControlSettingPane(UIObject parent, XmlNode node,int iAssembly)
            :base(parent,node,iAssembly) 
		{		
		}

        #region Implement Event Functions
        /// <summary>
        /// Yes is added first and No second, so mode index 0 means control is on and index 1 means
        /// off; every other method here relies on that order.
        /// </summary>
        private void NormalButton()
        {
            enterPasswordText = this["enter.password.text"] as Text;
            confirmPasswordText = this["confirm.password.text"] as Text;
            levelText = this["parental.control.level.text"] as Text;
            controlText = this["setting.parental.control.enable"] as Text;
            
            controlModeCombo = this["setting.parental.control.mode"] as ComboBoxWithTips;
            if (controlModeCombo != null)
            {
                controlModeCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "setting.Yes.title"));
                controlModeCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "setting.No.title"));
                # region Title items
                controlModeCombo.AddTipsTitleItem("tips.parental.control.enable");
                controlModeCombo.AddTipsTitleItem("tips.parental.control.disable");
                #endregion
            }
            controlModeCombo.SelectionChanged += new EventHandler(OnControlModeChanged);

            levelCombo = this["dvdparentalsetting.control.level.combo"] as ComboBoxWithTips;
            if (levelCombo != null)
            {
                // The six levels are added in order, so the stored level is an index from 0 to 5
                // into this list.
                levelCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.parental.control.level1"));
                levelCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.parental.control.level2"));
                levelCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.parental.control.level3"));
                levelCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.parental.control.level4"));
                levelCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.parental.control.level5"));
                levelCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.parental.control.level6"));
            }

            enterPassword = this["dvdparentalsetting.enter.password"] as PasswordEdit;
            confirmPassword = this["dvdparentalsetting.confirm.password"] as PasswordEdit;    
        }

        /// <summary>
        /// SetPasswordConfirmPage touches these controls, so this must run before it.
        /// </summary>
        private void PasswordConfirmButton()
        {
            enterConfirmPassword = this["dvdparentalsetting.enter.confirm.password"] as PasswordEdit;
            errorText = this["setting.parental.control.password.error"] as Text;  
            enterConfirmPasswordText = this["setting.parental.control.enter.password"] as Text;          
        }

        protected void RegisterButton()
        {
            NormalButton();
            PasswordConfirmButton();
        }

        /// <summary>
        /// Needs RegisterButton to have run. The last line sets the enabled state directly instead
        /// of relying on a SelectionChanged event.
        /// </summary>
        private void InitRegister()
        {
            controlModeCombo.SelectedIndex = SettingArgu.DVDSetting_ParentControls_Enable;
            levelCombo.SelectedIndex = SettingArgu.DVDSetting_ParentControls_Level;
            EnableParentalControl = (controlModeCombo.SelectedIndex == 0);
        }

        /// <summary>
        /// Choosing No stores only the enable index and keeps the saved level and password.
        /// Choosing Yes needs a non-empty password typed the same in both boxes. Otherwise a
        /// message is shown, nothing is saved and the pane stays open, and on a mismatch both boxes
        /// are cleared.
        /// </summary>
        private void ChangePageOnOK(object o, EventArgs e)
        {
            //Disable all set
            if (controlModeCombo.SelectedIndex == 1)
            {
                SettingArgu.DVDSetting_ParentControls_Enable = controlModeCombo.SelectedIndex;
                base.OnOK(o, e);
                return;
            }

            if (enterPassword.Password == null || enterPassword.Password == "")
            {
                string message = ResourceManager.theResourceManager.GetString(Assembly, "password.empty");
                MessageBox.Show(message, "", MessageBox.DMXMessageBoxButtons.OK);
                return;
            }
            if (enterPassword.Password != confirmPassword.Password)
            {
                string message = ResourceManager.theResourceManager.GetString(Assembly, "password.no.match");
                MessageBox.Show(message, "", MessageBox.DMXMessageBoxButtons.OK);
                enterPassword.Reset();
                confirmPassword.Reset();
                return;
            }

            // Level, enable and password are written together, only after both checks pass.
            SettingArgu.DVDSetting_ParentControls_Level = levelCombo.SelectedIndex;
            SettingArgu.DVDSetting_ParentControls_Enable = controlModeCombo.SelectedIndex;
            SettingArgu.DVDSetting_ParentControls_Password = enterPassword.Password;
            base.OnOK(o, e);
        }

        /// <summary>
        /// Uses ordinary string equality. On a match the pane stays open and switches to the edit
        /// view. Otherwise the error text is shown and the confirm view remains.
        /// </summary>
        private void ConfirmPageOnOK(object o, EventArgs e)
        {
            if (enterConfirmPassword.Password == SettingArgu.DVDSetting_ParentControls_Password)
            {
                SetPasswordConfirmPage(false);
            }
            else
            {
                enterConfirmPassword.Name = "";
                errorText.Visible = true;
            }
        }

        /// <summary>
        /// Routes OK by the current view, so the same button first unlocks the pane and then saves
        /// it.
        /// </summary>
        protected override void OnOK(object o, EventArgs e)
        {
            if (false != m_bPasswordConfirmPage)
            {
                ConfirmPageOnOK(o, e);
            }
            else
            {
                ChangePageOnOK(o, e);
            }
        }
        #endregion

        #region Implement Common Functions
        /// <summary>
        /// Controls must be looked up before InitRegister and ShowPage use them, and the view is
        /// chosen before base Loaded runs.
        /// </summary>
        public override void Loaded()
        {   
            OriginalBackCap = D3DApp.theApp.BackEnabled;
            D3DApp.theApp.BackEnabled = true;
             
            RegisterButton();
            InitRegister();
            ShowPage();

            base.Loaded();
        }

        /// <summary>
        /// Example: stored enable index 0 (Yes) gives true, so the stored password must be entered
        /// before anything can change. Index 1 (No) opens the edit view directly.
        /// </summary>
        private void ShowPage()
        {
            bool isParentalPasswordValid = (SettingArgu.DVDSetting_ParentControls_Enable == 0);
            SetPasswordConfirmPage(isParentalPasswordValid);
        }

        protected override void Destroy()
        {
            D3DApp.theApp.BackEnabled = OriginalBackCap;
            base.Destroy();
        }
        #endregion

        #region Implement Private Event Functions

        /// <summary>
        /// Keeps level and password controls usable only while Yes (index 0) is selected.
        /// </summary>
        private void OnControlModeChanged(object sender, EventArgs e)
        {
            EnableParentalControl = (controlModeCombo.SelectedIndex == 0);
        }

        /// <summary>
        /// Flips the visibility of both control groups. The error text is hidden on every switch,
        /// so an earlier failure does not linger.
        /// </summary>
        private void SetPasswordConfirmPage(bool bConfirmPage)
        {
            m_bPasswordConfirmPage = bConfirmPage;
            enterPasswordText.Visible = !bConfirmPage;
            confirmPasswordText.Visible = !bConfirmPage;
            controlText.Visible = !bConfirmPage;
            levelCombo.Visible = !bConfirmPage;
            enterPassword.Visible = !bConfirmPage;
            confirmPassword.Visible = !bConfirmPage;
            controlModeCombo.Visible = !bConfirmPage;
            controlText.Visible = !bConfirmPage;
            levelText.Visible = !bConfirmPage;

            enterConfirmPassword.Visible = bConfirmPage;
            errorText.Visible = false;
            enterConfirmPasswordText.Visible = bConfirmPage;
        }
        #endregion
    }
}
