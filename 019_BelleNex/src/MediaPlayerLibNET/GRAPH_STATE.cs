namespace BelleNex
{
    public enum GRAPH_STATE
    {
        Uninitialized = 0,
        Graph_Stopped1 = 1,
        Graph_Stopped2 = 2,
        Nav_Stopped = 3,
        Playing = 4,
        Graph_Paused = 5,
        Nav_Paused = 6,
        ScanningFF = 7,
        ScanningRR = 8,
        ScanningNext = 9,
        ScanningPrev = 10,
        Start_Buffering = 11,
        Stop_Buffering = 12,
        Playback_Complete = 13,
    }
}
