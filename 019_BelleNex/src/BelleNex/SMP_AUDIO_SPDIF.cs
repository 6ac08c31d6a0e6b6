/*
 * S/PDIF formats; each value is a distinct power of two.
 */
namespace BelleNex {
public enum SMP_AUDIO_SPDIF {
    SPDIF_AC3 = 1,
    SPDIF_DTS = 2,
    SPDIF_PCM = 4,
    SPDIF_MPEG = 8,
    SPDIF_OTHER = 16,
}

}
