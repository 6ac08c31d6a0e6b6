namespace BelleNex {
public enum SMP_AUDIO_DECODER_FORMAT {
    DECODER_AC3 = 0,
    DECODER_DTS = 1,
    DECODER_PCM = 2,
    DECODER_MPEG = 3,
}

}
