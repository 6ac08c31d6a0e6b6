/*
 * Numbering starts at 1, so NORMAL is 2, NOISY is 3, and 0 has no name.
 */
namespace BelleNex
{
	public enum AUDIO_ENVIRONMENT
	{
		QUITE = 1,
		NORMAL,
		NOISY
	};
}
