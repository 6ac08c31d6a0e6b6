/*
 * Maps audio decoder DVS modes to integers; AUDIO_DECODER_DVS_MODE_NORAML is an alias that shares
 * Disable's value of zero.
 */
namespace BelleNex
{
    public enum AUDIO_DECODER_DVS_MODE
    {
        AudioDecoder_DVS_Mode_Disable = 0,
        AudioDecoder_DVS_Mode_Reference = 1,
        AudioDecoder_DVS_Mode_Wide = 2,
        AUDIO_DECODER_DVS_MODE_NORAML = AudioDecoder_DVS_Mode_Disable,
    }
}
