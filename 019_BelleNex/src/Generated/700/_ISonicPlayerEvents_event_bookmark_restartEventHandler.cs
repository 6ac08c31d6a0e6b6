/*
 * Declares a callback that answers through an out USER_ACTION, and the USER_ACTION values it
 * answers with.
 */
namespace BelleNex
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _ISonicPlayerEvents_event_bookmark_restartEventHandler(out USER_ACTION pAction);

    /// <summary>
    /// Only five distinct values exist, 0 to 4, plus USER_ACTION_DEFAULT at 5. Each alias shares
    /// one of them: USER_ACTION_CONTINUE equals USER_ACTION_NO (1), so a switch cannot list both.
    /// </summary>
    public enum USER_ACTION
    {
        USER_ACTION_YES,
        USER_ACTION_NO,
        USER_ACTION_CANCEL,
        BOOKMARK_RESTORE,
        BOOKMARK_CLEAR,
        USER_ACTION_SELECT_YES = USER_ACTION_YES,
        USER_ACTION_NONE = USER_ACTION_NO,
        USER_ACTION_SELECT_NONE = USER_ACTION_NO,
        USER_ACTION_CONTINUE = USER_ACTION_NO,
        USER_ACTION_STOP = USER_ACTION_CANCEL,
        USER_ACTION_RESUME = BOOKMARK_RESTORE,
        USER_ACTION_SELECT_RESUME = BOOKMARK_RESTORE,
        USER_ACTION_BOOKMARK = BOOKMARK_RESTORE,
        USER_ACTION_SELECT_TOP_PROGRAM = BOOKMARK_CLEAR,
        USER_ACTION_DEFAULT = 5,
    }
}
