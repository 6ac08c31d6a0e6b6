/*
 * Channel choice for VCD audio: left, right or both, numbered 0 to 2.
 */
namespace BelleNex
{
	public enum VCD_AUDIO_CHANNEL
	{
		VCD_LEFT_CHANNEL,
		VCD_RIGHT_CHANNEL,
		VCD_BOTH_CHANNEL
	}
}
