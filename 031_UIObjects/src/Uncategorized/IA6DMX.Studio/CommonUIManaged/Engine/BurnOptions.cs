using System;
using CommonUIManaged.UIObjects;

namespace CommonUIManaged.Engine
{
    /// <summary>
    /// What a burn wizard burns: the wizard kind, the disc kind, the recorder, the menu style and the
    /// pane the wizard goes back to. The plug-in fills it from the settings; Burner creates its engine from it.
    /// </summary>
    public class BurnOptions
    {
        // Both generations of names: the wizard's (VIDEO_DISC, ...) and the burner's (VIDEO, ...)
        public enum WIZARD_TYPE
        {
            VIDEO_DISC = 0,
            VIDEO = VIDEO_DISC,
            PICTURE_DISC = 1,
            SLIDESHOW = PICTURE_DISC,
            AUDIO_CD = 2,
            MUSIC = AUDIO_CD,
            AUDIO_DVD = 3,
            AUDIODVD = AUDIO_DVD,
            MUSICWIZARD = 4,
        }

        // The ordinals are those the disc settings panes store (GeneralSetting_*Disc_DiscType)
        public enum DISC_TYPE
        {
            DVD = 0,
            CD = 1,
            VCD = CD,
            AUDIOCD = 2,
            AUDIO = AUDIOCD,
            MP3CD = 3,
            MP3 = MP3CD,
            MP3AndWMACD = 4,
            MIX = MP3AndWMACD,
            WMACD = 5,
            WMA = WMACD,
            DVD_WITH_SLIDES = 6,
            DVDWITHARCHIVE = DVD_WITH_SLIDES,
            DVD_SLIDES = 7,
            DVDWITHOUTARCHIVE = DVD_SLIDES,
            SVCD_WITH_SLIDE = 8,
            VCDWITHARCHIVE = SVCD_WITH_SLIDE,
            SVCD = 9,
            VCDWITHOUTARCHIVE = SVCD,
            NONE = 10,
        }

        public Pane HomePane = null;
        public WIZARD_TYPE WizardType = WIZARD_TYPE.VIDEO_DISC;
        public DISC_TYPE DiscType = DISC_TYPE.NONE;
        public string PreferedDevice = "";
        public string InstalledStylePath = null;
        public bool IsNTSC = true;
        public string StyleName = "";

        /// <summary>
        /// A DVD (video, slideshow or audio DVD) rather than a CD/VCD.
        /// </summary>
        public bool IsDVDProject
        {
            get
            {
                switch (DiscType)
                {
                    case DISC_TYPE.DVD:
                    case DISC_TYPE.DVD_WITH_SLIDES:
                    case DISC_TYPE.DVD_SLIDES:
                        return true;
                    case DISC_TYPE.NONE:
                        return WizardType == WIZARD_TYPE.AUDIO_DVD;
                    default:
                        return false;
                }
            }
        }
    }
}
