/*
 * Lists four digital audio formats, numbered 0 to 3 in declaration order.
 */
namespace BelleNex
{
	public enum AUDIO_DIGITAL_FORMAT
	{
		DIGITAL_AC3,
		DIGITAL_MPEG,
		DIGITAL_PCM,
		DIGITAL_DTS
	};
}
