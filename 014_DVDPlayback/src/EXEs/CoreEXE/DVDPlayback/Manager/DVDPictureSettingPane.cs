/*
 * Edits the five stored DVD picture settings with sliders and applies them to the playing DVD.
 * Loaded finds the sliders, sets them from SettingArgu and enables only those whose bit is set in
 * the current DVD player's picture-control flags. OK writes all five positions back to
 * SettingArgu, then asks an active DVD player to reinitialize its picture controls before the base
 * OK handling. The Back key is forced on while the pane is shown and restored in Destroy.
 */
using System;
using System.Xml;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

using DVDPlayback.Controls;


namespace DVDPlayback
{
	public class DVDPictureSettingPane : VelmeNix.Panes.SettingItemPane
	{
        /// <summary>
        /// All five maximums return the same shared value, so changing m_nMaxPictureControl changes
        /// every one of them.
        /// </summary>
        public static int GammaMax
        {
            get
            {
                return DVDPictureSettingPane.m_nMaxPictureControl;
            }
        }

        public static int BrightnessMax
        {
            get
            {
                return DVDPictureSettingPane.m_nMaxPictureControl;
            }
        }

        public static int ContrastMax
        {
            get
            {
                return DVDPictureSettingPane.m_nMaxPictureControl;
            }
        }

        public static int HueMax
        {
            get
            {
                return DVDPictureSettingPane.m_nMaxPictureControl;
            }
        }

        public static int SaturationMax
        {
            get
            {
                return DVDPictureSettingPane.m_nMaxPictureControl;
            }
        }      

        static int m_nMaxPictureControl = 100;

        /// <summary>
        /// Bit masks tested against the player's picture-control flags, one bit per adjustment.
        /// ColorEnabled is not tested in this class.
        /// </summary>
        public const int PICTURE_CONTROL_FLAGS_Contrast = 0x00000001;
        public const int PICTURE_CONTROL_FLAGS_Brightness = 0x00000002;
        public const int PICTURE_CONTROL_FLAGS_Hue = 0x00000004;
        public const int PICTURE_CONTROL_FLAGS_Saturation = 0x00000008;
        public const int PICTURE_CONTROL_FLAGS_Gamma = 0x00000010;
        public const int PICTURE_CONTROL_FLAGS_ColorEnabled = 0x00000020;

        /// <summary>
        /// Stays 0 unless a DVDPlayer is active when InitRegister runs, and 0 disables all five
        /// sliders.
        /// </summary>
        int m_nPictureControlsFlag = 0;

        bool OriginalBackCap = false;

        SliderBar gammaSlider = null;
        SliderBar brightnessSlider = null;
        SliderBar contrastSlider = null;
        SliderBar hueSlider = null;
        SliderBar saturationSlider = null;

        public DVDPictureSettingPane(UIObject parent, XmlNode node,int iAssembly)
            :base(parent,node,iAssembly) 
		{		
		}

        #region Implement Event Functions
        protected void RegisterButton()
        {
            gammaSlider = this["dvdvideosetting.picture.gamma.slider"] as SliderBar;        
            brightnessSlider = this["dvdvideosetting.picture.brightness.slider"] as SliderBar;           
            contrastSlider = this["dvdvideosetting.picture.contrast.slider"] as SliderBar;        
            hueSlider = this["dvdvideosetting.picture.hue.slider"] as SliderBar;
            saturationSlider = this["dvdvideosetting.picture.saturation.slider"] as SliderBar;
        }

        /// <summary>
        /// Needs RegisterButton to have run. Positions are set from SettingArgu before the flags
        /// are applied, so a disabled slider still shows its stored value.
        /// </summary>
        void InitRegister()
        {
            gammaSlider.CurrentPos = SettingArgu.DVDSetting_PictureControls_Gamma;
            brightnessSlider.CurrentPos = SettingArgu.DVDSetting_PictureControls_Brightness;
            contrastSlider.CurrentPos = SettingArgu.DVDSetting_PictureControls_Contrast;
            hueSlider.CurrentPos = SettingArgu.DVDSetting_PictureControls_Hue;
            saturationSlider.CurrentPos = SettingArgu.DVDSetting_PictureControls_Saturation;

            if (D3DApp.theApp.player != null && D3DApp.theApp.player is DVDPlayer)
            {
                m_nPictureControlsFlag = (D3DApp.theApp.player as DVDPlayer).PictureControlFlag;
            }

            // Example: flags 0x13 hold the Contrast (0x01), Brightness (0x02) and Gamma (0x10)
            // bits. Those three sliders are enabled, while Hue and Saturation are disabled.
            gammaSlider.Enabled = !((m_nPictureControlsFlag & PICTURE_CONTROL_FLAGS_Gamma) == 0);
            brightnessSlider.Enabled = !((m_nPictureControlsFlag & PICTURE_CONTROL_FLAGS_Brightness) == 0);
            contrastSlider.Enabled = !((m_nPictureControlsFlag & PICTURE_CONTROL_FLAGS_Contrast) == 0);
            hueSlider.Enabled = !((m_nPictureControlsFlag & PICTURE_CONTROL_FLAGS_Hue) == 0);
            saturationSlider.Enabled = !((m_nPictureControlsFlag & PICTURE_CONTROL_FLAGS_Saturation) == 0);
        }

        #endregion

        #region Implement Common Functions
        public override void Loaded()
        {
            OriginalBackCap = D3DApp.theApp.BackEnabled;
            D3DApp.theApp.BackEnabled = true;
             
            RegisterButton();
            InitRegister();

            base.Loaded();
        }        

        #endregion

        #region Implement Private Event Functions
        /// <summary>
        /// All five positions are stored, including those of disabled sliders. SettingArgu is
        /// written before InitializePictureControls is called.
        /// </summary>
        protected override void OnOK(object o, EventArgs e)
        {
            SettingArgu.DVDSetting_PictureControls_Gamma = gammaSlider.CurrentPos;
            SettingArgu.DVDSetting_PictureControls_Brightness = brightnessSlider.CurrentPos;
            SettingArgu.DVDSetting_PictureControls_Contrast = contrastSlider.CurrentPos;
            SettingArgu.DVDSetting_PictureControls_Hue = hueSlider.CurrentPos;
            SettingArgu.DVDSetting_PictureControls_Saturation = saturationSlider.CurrentPos;
            if (null != D3DApp.theApp.player && D3DApp.theApp.player is DVDPlayer)
            {
                (D3DApp.theApp.player as DVDPlayer).InitializePictureControls();
            }
            
            base.OnOK(o, e);
        }
        
        /// <summary>
        /// Restores the Back setting saved in Loaded.
        /// </summary>
        protected override void Destroy()
        {
            D3DApp.theApp.BackEnabled = OriginalBackCap;
            base.Destroy();
        }

        /// <summary>
        /// Opens the custom picture pane and passes this pane's m_text name as its title prefix.
        /// The loaded plugin must be a DVDPictureCustomSettingPane for HeadText to be set.
        /// </summary>
        private void OnCustomButton(object o, EventArgs e)
        {
            DVDPictureCustomSettingPane pane = D3DApp.theApp.SetActivePanePlugin("DVDPictureCustomSetting.xml",Assembly) as DVDPictureCustomSettingPane;
            pane.HeadText = m_text.Name;
        }
        #endregion
    }
}
