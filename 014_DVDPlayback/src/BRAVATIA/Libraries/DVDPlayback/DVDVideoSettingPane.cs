/*
 * A settings pane for DVD video options. It fills the closed-caption, hardware-acceleration and
 * window-aspect combos with localized entries, shows the stored caption and acceleration values,
 * and writes those back on OK. Loaded forces the application's Back function on, and Destroy
 * restores the earlier value. OK also re-initializes closed captions on the active DVD player, and
 * the acceleration combo is hidden on Vista.
 */
namespace DVDPlayback
{
    using D3DApp = CommonUIManaged.D3DApp;
    using CommonUIManaged.Engine;
    using CommonUIManaged.UIObjects;
    using CommonUIManaged.Utility;
    using System;
    using System.Xml;

    public class DVDVideoSettingPane : VelmeNix.Panes.SettingItemPane
    {
        /// <summary>
        /// Holds the BackEnabled value seen in Loaded so Destroy can restore it.
        /// </summary>
        private bool OriginalBackCap = false;
        private ComboBoxWithTips dxvaCombo = null;
        private ComboBoxWithTips windowAspect = null;
        private ComboBoxWithTips closeCaption = null;
        private SliderBar opacitySlider = null;
        public DVDVideoSettingPane(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
        {
        }

        /// <summary>
        /// The order of entries defines the stored index. For closed captions, 0 is off, 1 is
        /// always and 2 is mute; 2 is the value DVDPlaybackPane.OnVolumeMute tests. Tip items are
        /// added in the same order as their entries.
        /// </summary>
        protected void RegisterButton()
        {
            windowAspect = this["dvdvideosetting.video.window.aspect.combo"] as ComboBoxWithTips;
            if (windowAspect != null)
            {
                this.windowAspect.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.video.window.fit.to.source"));
                this.windowAspect.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.video.window.4x3.pan"));
                this.windowAspect.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.video.window.4x3.letterbox"));
                this.windowAspect.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.video.window.16x9"));
            }

            closeCaption = this["dvdvideosetting.video.closed.caption.combo"] as ComboBoxWithTips;
            if(closeCaption != null)
            {
                this.closeCaption.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.video.closed.caption.off"));
                this.closeCaption.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.video.closed.caption.always"));
                this.closeCaption.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.video.closed.caption.mute"));

                this.closeCaption.AddTipsTitleItem("tips.closecaption.off");
                this.closeCaption.AddTipsTitleItem("tips.closecaption.always");
                this.closeCaption.AddTipsTitleItem("tips.closecaption.mute");
            }

            dxvaCombo = this["dvdvideosetting.video.dxva.combo"] as ComboBoxWithTips;
            if (dxvaCombo != null)
            {
                this.dxvaCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.video.dxva.no"));
                this.dxvaCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.video.dxva.use"));

                this.dxvaCombo.AddTipsTitleItem("tips.dxva.off");
                this.dxvaCombo.AddTipsTitleItem("tips.dxva.on");
            }

            SetDXVAComboVisible();

            opacitySlider = this["dvdvideosetting.video.Opacity.slider"] as SliderBar;
        }

        /// <summary>
        /// Both "dvdvideosetting.video.dxva.combo" and "video.dxva.text" must exist, since neither
        /// lookup is checked. They are hidden when running on Vista.
        /// </summary>
        private void SetDXVAComboVisible()
        {
            bool bVisible = !D3DApp.theApp.RunningInVISTA;
            ComboBoxWithTips dxvaCombo = this["dvdvideosetting.video.dxva.combo"] as ComboBoxWithTips;
            dxvaCombo.Visible = bVisible;

            Text dxvaText = this["video.dxva.text"] as Text;
            dxvaText.Visible = bVisible;
        }

        /// <summary>
        /// The opacity slider is fixed at 50 and disabled. The closed-caption combo must exist,
        /// because it is used without a check.
        /// </summary>
        private void InitRegister()
        {
            if(opacitySlider != null)
            {
                this.opacitySlider.CurrentPos = 50;

                this.opacitySlider.Enabled = false;
            }

            this.closeCaption.SelectedIndex = SettingArgu.DVDSetting_Video_Closed_Caption;
            
            try
            {
                // when no combo, throw exception
                this.dxvaCombo.SelectedIndex = SettingArgu.DVDSetting_Video_Hardware_Acceleration;
            }
            catch
            {
                this.dxvaCombo.Enabled = false;
            }
        }

        /// <summary>
        /// Combos are filled before InitRegister, so the stored indexes select existing entries.
        /// base.Loaded runs last.
        /// </summary>
        public override void Loaded()
        {
            this.OriginalBackCap = D3DApp.theApp.BackEnabled;
            D3DApp.theApp.BackEnabled = true;

            this.RegisterButton();
            this.InitRegister();
            base.Loaded();
        }

        protected override void OnOK(object o, EventArgs e)
        {
            SettingArgu.DVDSetting_Video_Closed_Caption = this.closeCaption.SelectedIndex;

            // when no combo, throw exception
            try
            {
                // The acceleration setting is written only when it changed. Any exception from
                // this block is ignored.
                if (SettingArgu.DVDSetting_Video_Hardware_Acceleration != this.dxvaCombo.SelectedIndex)
                {
                    SettingArgu.DVDSetting_Video_Hardware_Acceleration = this.dxvaCombo.SelectedIndex;
                }
            }
            catch
            {
            }

            // Only a DVD player re-reads the caption mode, so the new setting takes effect without
            // reopening the disc.
            if ((D3DApp.theApp.player != null) && (D3DApp.theApp.player is DVDPlayback.Controls.DVDPlayer))
            {
                (D3DApp.theApp.player as DVDPlayback.Controls.DVDPlayer).InitializeClosedCaption();
            }
            
            base.OnOK(o, e);
        }

        /// <summary>
        /// Restores the Back state saved in Loaded before the base teardown.
        /// </summary>
        protected override void Destroy()
        {
            D3DApp.theApp.BackEnabled = this.OriginalBackCap;
            base.Destroy();
        }

    }
}
