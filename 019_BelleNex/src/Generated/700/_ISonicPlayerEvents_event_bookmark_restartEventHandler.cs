namespace BelleNex
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public delegate void _ISonicPlayerEvents_event_bookmark_restartEventHandler(out USER_ACTION pAction);

    public enum USER_ACTION
    {
        USER_ACTION_YES,
        USER_ACTION_NO,
        USER_ACTION_CANCEL,
        BOOKMARK_RESTORE,
        BOOKMARK_CLEAR,
    }
}
