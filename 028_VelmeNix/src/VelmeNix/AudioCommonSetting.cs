/*
 * Derives the multichannel audio output modes a player supports and manages the stored output
 * selection. The constructor reads the decoder capabilities once and picks a default mode.
 * SelectedAudioOutput later uses that default to fill an uninitialized setting. The remaining
 * methods map a list index to an audio environment and test an audio render name by index.
 */
using System;

using CommonUIManaged.Utility;

namespace VelmeNix
{
    /// <summary>
    /// Multi-channel Audio common settings used by both device connector and IA setting dialog
    /// </summary>
    public class AudioCommonSetting
    {
        private BelleNex.SonicTexturePlayer m_nPlayer = null;
        private int m_nSupportOutput = 0;
        private int m_nDefaultOutput = 0; // stereo default.

        public AudioCommonSetting(BelleNex.SonicTexturePlayer player)
        {
            m_nPlayer = player;
            BelleNex.IPlayerBuilder builder = (BelleNex.IPlayerBuilder)m_nPlayer;
            // A mode counts as supported only when its bit is set in both the valid and the
            // supported output-mode capability masks.
            m_nSupportOutput = builder.GetAudioCapabilities(BelleNex.SMP_AUDIO_DECODER_CAPABILITY.AUDIO_DECODER_CAPABILITY_VALID_OUTPUT_MODES) & builder.GetAudioCapabilities(BelleNex.SMP_AUDIO_DECODER_CAPABILITY.AUDIO_DECODER_CAPABILITY_SUPPORTED_OUTPUT_MODES);
            // The default is 2-channel LORORO unless the downmix bit is in the supported mask, in
            // which case downmix is preferred.
            m_nDefaultOutput = (int)BelleNex.SMP_AUDIO_OUTPUT_FORMAT.OUTPUT_FORMAT_2CH_LORORO;
            if ((m_nSupportOutput & (int)BelleNex.SMP_AUDIO_OUTPUT_FORMAT.OUTPUT_FORMAT_DOWNMIX) != 0)
            {
                m_nDefaultOutput = (int)BelleNex.SMP_AUDIO_OUTPUT_FORMAT.OUTPUT_FORMAT_DOWNMIX;
            }
        }

        public int SupportOutput()
        {
            return m_nSupportOutput;
        }

        public int SelectedAudioOutput()
        {
            int selectedOutput = SettingArgu.DVDSetting_Audio_Output;
            // If this value is -1, it indicates we haven't initialized the output yet.
            // so we should set it to its dafault value.
            if (selectedOutput == -1)
            {
                selectedOutput = m_nDefaultOutput;
                // Writes the default back to the setting, so later calls return it without
                // re-deriving.
                SettingArgu.DVDSetting_Audio_Output = selectedOutput;
            }
            return selectedOutput;
        }


        /// <summary>
        /// True when any bit of output is in the supported mask; for a value with several bits, one
        /// shared bit is enough.
        /// </summary>
        private bool IsSupportOutput(int output)
        {
            return ((output & m_nSupportOutput) != 0);
        }


        /// <summary>
        /// Maps 0 to theater, 1 to studio and 2 to home; any other index, including negatives,
        /// keeps the studio default.
        /// </summary>
        public BelleNex.SMP_AUDIO_ENVIRONMENT IndexToEnvEnum(int index)
        {
            BelleNex.SMP_AUDIO_ENVIRONMENT env = BelleNex.SMP_AUDIO_ENVIRONMENT.AUDIO_ENV_STUDIO;
            switch (index)
            {
                case 0:
                    env = BelleNex.SMP_AUDIO_ENVIRONMENT.AUDIO_ENV_THEATER;
                    break;
                case 1:
                    env = BelleNex.SMP_AUDIO_ENVIRONMENT.AUDIO_ENV_STUDIO;
                    break;
                case 2:
                    env = BelleNex.SMP_AUDIO_ENVIRONMENT.AUDIO_ENV_HOME;
                    break;
            };
            return env;
        }

        /// <summary>
        /// Any exception, including a NullReferenceException when the player does not implement
        /// IPlayerBuilder, is caught and leaves the result false.
        /// </summary>
        public bool SupportAudioRender(string name, int index)
        {
            bool rel = false;

            try
            {
                BelleNex.IPlayerBuilder builder = m_nPlayer as BelleNex.IPlayerBuilder;
                if (name == builder.GetAudioRenderName(index))
                {
                    rel = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

            return rel;
        }
    }
}
