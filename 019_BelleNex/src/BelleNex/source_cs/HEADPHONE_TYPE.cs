/*
 * Values are fixed explicitly at 0, 1 and 2, so reordering the members keeps their numbers.
 */
namespace BelleNex
{
	public enum HEADPHONE_TYPE
	{
		DOLBY = 0,
		SONIC = 1,
		SOUND_CARD = 2,
	}
}
