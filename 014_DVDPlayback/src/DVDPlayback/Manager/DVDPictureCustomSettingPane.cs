/*
 * Shows five picture sliders with OK and Cancel buttons, both of which only return to the previous
 * pane. Loaded finds the controls, then resets each slider to a fixed default, and forces the
 * app's Back key on until Destroy restores it.
 */
using System;
using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;

using System.Xml;

namespace DVDPlayback
{
	public class DVDPictureCustomSettingPane : Pane
	{
        #region Properties
        /// <summary>
        /// Prefixes the current title with the value and " &gt; ": title "Custom" with value
        /// "Picture" gives "Picture &gt; Custom". Each set prepends again, and the title must
        /// already have been found by RegisterButton.
        /// </summary>
        public string HeadText
        {
            set
            {
                title.Name = value + " > " + title.Name;
            }
        }
        #endregion

        #region variables
        /// <summary>
        /// Back setting saved in Loaded and restored in Destroy.
        /// </summary>
        bool OriginalBackCap = false;

        SliderBar gammaSlider = null;
        SliderBar brightnessSlider = null;
        SliderBar contrastSlider = null;
        SliderBar hueSlider = null;
        SliderBar saturationSlider = null;
 
        Text title = null;
        #endregion

        public DVDPictureCustomSettingPane(UIObject parent, XmlNode node,int iAssembly)
            :base(parent,node,iAssembly) 
		{		
		}

        #region Implement Event Functions
        protected void RegisterButton()
        {
			title = this["text"] as Text;
			Button okButton = this["ok.button"] as Button;
			if (okButton != null)
				okButton.Click += new EventHandler(OnOK);
			Button cancelButton = this["cancel.button"] as Button;
			if (cancelButton != null)
				cancelButton.Click += new EventHandler(OnCancel);

            gammaSlider = this["dvdvideosetting.picture.gamma.slider"] as SliderBar;        
            brightnessSlider = this["dvdvideosetting.picture.brightness.slider"] as SliderBar;           
            contrastSlider = this["dvdvideosetting.picture.contrast.slider"] as SliderBar;        
            hueSlider = this["dvdvideosetting.picture.hue.slider"] as SliderBar;
            // Hue gets a signed range of -100 to 100, so the 0 set in InitRegister is its
            // midpoint.
            hueSlider.SliderMin = -100;
            hueSlider.SliderMax = 100;
            saturationSlider = this["dvdvideosetting.picture.saturation.slider"] as SliderBar;
        }

        /// <summary>
        /// Places every slider at its midpoint: 50 for four of them and 0 for hue. The sliders must
        /// have been looked up by RegisterButton first.
        /// </summary>
        public void InitRegister()
        {
            gammaSlider.CurrentPos = 50;
            brightnessSlider.CurrentPos = 50;
            contrastSlider.CurrentPos = 50;
            hueSlider.CurrentPos = 0;
            saturationSlider.CurrentPos = 50;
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

        protected override void Destroy()
        {
            D3DApp.theApp.BackEnabled = OriginalBackCap;
            base.Destroy();
        }
        #endregion

        #region Implement Private Event Functions
        private void OnOK(object o, EventArgs e)
        {
            D3DApp.theApp.ShowPreviousPane();
        }

        private void OnCancel(object o, EventArgs e)
        {
            D3DApp.theApp.ShowPreviousPane();
        }
        #endregion
    }
}
