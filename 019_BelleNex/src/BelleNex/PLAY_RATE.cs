/*
 * Lists the playback rates used by the rate callback. Each PR_ name aliases a Rate value, so for
 * example PR_PLAY and RatePlay both equal 2.
 */
namespace BelleNex {
public enum PLAY_RATE {
    /// <summary>
    /// -1 marks an unknown rate, and the three slow-motion values have no PR_ alias.
    /// </summary>
    Rate_Unknown = -1,
    RateStop = 0,
    RatePause = 1,
    RatePlay = 2,
    RateFF1 = 3,
    RateFF2 = 4,
    RateFF3 = 5,
    RateRewind1 = 6,
    RateRewind2 = 7,
    RateRewind3 = 8,
    RateSlowMotion1 = 9,
    RateSlowMotion2 = 10,
    RateSlowMotion3 = 11,
    PR_STOP = RateStop,
    PR_PAUSE = RatePause,
    PR_PLAY = RatePlay,
    PR_FASTFORWARD1 = RateFF1,
    PR_FASTFORWARD2 = RateFF2,
    PR_FASTFORWARD3 = RateFF3,
    PR_FASTREVERSE1 = RateRewind1,
    PR_FASTREVERSE2 = RateRewind2,
    PR_FASTREVERSE3 = RateRewind3,
}

}
