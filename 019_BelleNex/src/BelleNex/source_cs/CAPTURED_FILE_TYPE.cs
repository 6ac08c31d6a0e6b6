/*
 * Has one member, CAPTURED_BMP, set to 0, so a default value equals it.
 */
namespace BelleNex
{
	public enum CAPTURED_FILE_TYPE
	{
		CAPTURED_BMP = 0
	}
}
