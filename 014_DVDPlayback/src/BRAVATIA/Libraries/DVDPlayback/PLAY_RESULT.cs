namespace DVDPlayback
{
    using CommonUIManaged.Engine;

    /// <summary>The player's play states as DVDPlaybackPane compares them with BasicPlayer.State.</summary>
    public class PLAY_RESULT
    {
        public const long PLAYING = StateMachine.States.PLAYING;
    }
}
