/*
 * Names integer codes 0 through 11 for kinds of playlist change, from clear and move to sort.
 */
namespace AudioPlayerLib
{
	public enum WMPPlaylistChangeEventType : int
	{
		wmplcUnknown = 0,
		wmplcClear = 1,
		wmplcInfoChange = 2,
		wmplcMove = 3,
		wmplcDelete = 4,
		wmplcInsert = 5,
		wmplcAppend = 6,
		wmplcPrivate = 7,
		wmplcNameChange = 8,
		wmplcMorph = 9,
		wmplcSort = 10,
		wmplcLast = 11,
	}
}
