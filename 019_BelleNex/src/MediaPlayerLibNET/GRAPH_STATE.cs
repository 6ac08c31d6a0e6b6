/*
 * Playback graph states numbered 0 through 13, followed by aliases that reuse those numbers and
 * two further values, 14 and 15.
 */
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
        /// <summary>
        /// These aliases share values with earlier members. A single switch therefore cannot use
        /// both names as case labels, and ToString may return either name.
        /// </summary>
        GRAPH_STATE_STOPPED = Graph_Stopped1,
        GRAPH_STATE_PLAYING = Playing,
        GRAPH_STATE_PAUSED = Graph_Paused,
        GRAPH_STATE_GOTONEXTPG = ScanningNext,
        GRAPH_STATE_GOTOPREVPG = ScanningPrev,
        GRAPH_STATE_COMPLETE = Playback_Complete,
        GRAPH_STATE_RUNNING = 14,
        STATE_CLOSED = Uninitialized,
        STATE_STOP_PRESSED = Graph_Stopped1,
        STATE_ACTIVATED = Playing,
        STAET_PLAY_PAUSE = Graph_Paused,
        STATE_DEACTIVATED = Playback_Complete,
        STATE_BACK_PRESSED = 15,
    }
}
