/*
 * Shows the DVD option settings. Loaded fills the combo boxes with text and tips, selects entries
 * from the stored settings, and enables the back button until Destroy restores its earlier state.
 * OnOK writes the selected indices back before the base handling. The stored AutoPlay value is
 * bound to the default-player combo, while the autoplay combo is only filled. Each skip combo
 * lists the first four CustomSkipRate values in seconds plus one minute, so a combo index matches
 * the same position in the rate table.
 */
namespace DVDPlayback {
    using System;
    using System.Xml;


    using CommonUIManaged;
    using CommonUIManaged.Utility;
    using CommonUIManaged.UIObjects;
    using CommonUIManaged.Engine;

    public class DVDOptionSettingPane : VelmeNix.Panes.SettingItemPane {


        #region Parameter
        /// <summary>
        /// Back-button state from before Loaded, put back in Destroy.
        /// </summary>
        private bool OriginalBackCap = false;

        ComboBoxWithTips autoplayCombo = null;
        ComboBoxWithTips resumeCombo = null;
        ComboBoxWithTips defaultPlayer = null;

        ComboBoxWithTips forwardSkipCombo = null;
        ComboBoxWithTips reserveSkipCombo = null;
        #endregion

        #region Constructor
        public DVDOptionSettingPane(UIObject parent, XmlNode node, int iAssembly) : base ( parent, node, iAssembly ) {
        }
        #endregion

        #region Function
        /// <summary>
        /// Each combo is filled only if the layout has it. Items and tips are added in the same
        /// order, so item i gets tip i; resume indices 0 to 2 are prompt, start and ask.
        /// </summary>
        protected void RegisterButton () {

            autoplayCombo = this [ "setting.option.autoplay.combo"] as ComboBoxWithTips;
            if ( autoplayCombo != null ) {
                autoplayCombo.AddElement ( ResourceManager.theResourceManager.GetString( Assembly, "setting.Yes.title" ));
                autoplayCombo.AddElement ( ResourceManager.theResourceManager.GetString( Assembly, "setting.No.title" ));
                autoplayCombo.AddTipsTitleItem ( "tips.autoplay.yes" );
                autoplayCombo.AddTipsTitleItem ( "tips.autoplay.no" );
            }
            resumeCombo = this ["dvdoptionsetting.resume.mode.combo"] as ComboBoxWithTips;
            if ( resumeCombo != null ) {
                resumeCombo.AddElement ( ResourceManager.theResourceManager.GetString( Assembly, "setting.option.resume.prompt" ));
                resumeCombo.AddElement ( ResourceManager.theResourceManager.GetString( Assembly, "setting.option.resume.start" ));
                resumeCombo.AddElement ( ResourceManager.theResourceManager.GetString( Assembly, "setting.option.resume.ask" ));
                resumeCombo.AddTipsTitleItem ( "tips.resume.prompt" );
                resumeCombo.AddTipsTitleItem ( "tips.resume.always" );
                resumeCombo.AddTipsTitleItem ( "tips.resume.no" );
            }

            defaultPlayer = this ["setting.option.default.player.combo"] as ComboBoxWithTips;
            if ( defaultPlayer != null ) {
                defaultPlayer.AddElement ( ResourceManager.theResourceManager.GetString( Assembly, "setting.Yes.title" ));
                defaultPlayer.AddElement ( ResourceManager.theResourceManager.GetString( Assembly, "setting.No.title" ));
                defaultPlayer.AddTipsTitleItem ( "tips.default.driver.yes" );
                defaultPlayer.AddTipsTitleItem ( "tips.default.driver.no" );
            }

            forwardSkipCombo = this["dvdoptionsetting.custom.forward.skip.mode.combo"] as ComboBoxWithTips;
            if ( forwardSkipCombo != null ) {
                string tipString = ResourceManager.theResourceManager.GetString ( Assembly, "tips.custom.forward.skip.seconds" );
                // Indices 0 to 3 give 5, 10, 15 and 30 seconds, and the one-minute entry added
                // after the loop takes index 4, matching the 60 stored there.
                for ( int i = 0; i < 4; ++i ) {
                    int value = CustomSkipRate.Value(i);
                    forwardSkipCombo.AddElement ( string.Format ( ResourceManager.theResourceManager.GetString ( Assembly, "title.seconds" ), value ) );
                    forwardSkipCombo.AddTipsTitleItem ( string.Format ( tipString, value ) );
                }
                tipString = ResourceManager.theResourceManager.GetString ( Assembly, "tips.custom.forward.skip.minute" );
                forwardSkipCombo.AddElement ( string.Format ( ResourceManager.theResourceManager.GetString ( Assembly, "title.minute" ), 1 ) );
                forwardSkipCombo.AddTipsTitleItem ( string.Format ( tipString, 1 ) );
            }
            reserveSkipCombo = this["dvdoptionsetting.custom.reverse.skip.mode.combo"] as ComboBoxWithTips;
            if ( reserveSkipCombo != null ) {
                string tipString = ResourceManager.theResourceManager.GetString ( Assembly, "tips.custom.reverse.skip.seconds" );
                for ( int i = 0; i < 4; ++i ) {
                    int value = CustomSkipRate.Value(i);
                    reserveSkipCombo.AddElement ( string.Format ( ResourceManager.theResourceManager.GetString ( Assembly, "title.seconds" ), value ) );
                    reserveSkipCombo.AddTipsTitleItem ( string.Format ( tipString, value ) );
                }
                tipString = ResourceManager.theResourceManager.GetString ( Assembly, "tips.custom.reverse.skip.minute" );
                reserveSkipCombo.AddElement ( string.Format ( ResourceManager.theResourceManager.GetString ( Assembly, "title.minute" ), 1 ) );
                reserveSkipCombo.AddTipsTitleItem ( string.Format ( tipString, 1 ) );
            }
        }

        /// <summary>
        /// There are no null checks here, so all four combos must exist. It must run after
        /// RegisterButton, or the indices would point at items not yet added.
        /// </summary>
        private void InitRegister () {
            defaultPlayer.SelectedIndex = SettingArgu.DVDSetting_Option_AutoPlay;
            resumeCombo.SelectedIndex = SettingArgu.DVDSetting_Option_Resume;
            forwardSkipCombo.SelectedIndex = SettingArgu.DVDSetting_Option_Custom_Forward_Skip;
            reserveSkipCombo.SelectedIndex = SettingArgu.DVDSetting_Option_Custom_Reverse_Skip;
        }

        #endregion

        #region Override

        public override void Loaded() {
            // The old back state is saved before enabling it; the combos are filled and selected
            // before the base Loaded runs.
            this.OriginalBackCap = D3DApp.theApp.BackEnabled;
            D3DApp.theApp.BackEnabled = true;
            RegisterButton ();
            InitRegister ();
            base.Loaded();
        }
        protected override void OnOK ( object o, EventArgs e ) {
            // Combo indices are stored directly as the setting values, so the item order in
            // RegisterButton must not change.
            SettingArgu.DVDSetting_Option_AutoPlay = defaultPlayer.SelectedIndex;
            SettingArgu.DVDSetting_Option_Resume = resumeCombo.SelectedIndex;
            SettingArgu.DVDSetting_Option_Custom_Forward_Skip = forwardSkipCombo.SelectedIndex;
            SettingArgu.DVDSetting_Option_Custom_Reverse_Skip = reserveSkipCombo.SelectedIndex;
            base.OnOK ( o, e );
        }

        protected override void Destroy() {
            D3DApp.theApp.BackEnabled = this.OriginalBackCap;
            base.Destroy();
        }

        #endregion

    }

    public class CustomSkipRate {
        /// <summary>
        /// Skip lengths in seconds; Value does no bounds check, so an index outside 0 to 4 throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static int[] SkipRate = new int[] { 5, 10, 15, 30, 60 };

        public static int Value ( int index ) {
            return SkipRate [ index ];
        }
    }
}
