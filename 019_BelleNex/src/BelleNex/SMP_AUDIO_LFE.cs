/*
 * LFE states; both SMP_ names alias LFE_OFF and LFE_ON.
 */
namespace BelleNex {
public enum SMP_AUDIO_LFE {
    LFE_NOT_AVAILABLE = 0,
    LFE_OFF = 1,
    LFE_ON = 2,
    SMP_AUDIO_LFE_OFF = LFE_OFF,
    SMP_AUDIO_LFE_ON = LFE_ON,
}

}
