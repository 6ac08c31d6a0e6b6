/*
 * Names two decoder choices: eStandardAudioDecoder is 0 and eAdvancedAudioPack is 1.
 */
namespace BelleNex
{
	public enum AUDIO_DECODER_TYPE
	{
		eStandardAudioDecoder,
		eAdvancedAudioPack
	};

}
