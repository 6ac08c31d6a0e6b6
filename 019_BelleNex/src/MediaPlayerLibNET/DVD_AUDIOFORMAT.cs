namespace BelleNex
{
    public enum DVD_AUDIOFORMAT
    {
        DVD_AUDIOFORMAT_AC3 = 0,
        DVD_AUDIOFORMAT_MPEG1 = 1,
        DVD_AUDIOFORMAT_MPEG1_DRC = 2,
        DVD_AUDIOFORMAT_MPEG2 = 3,
        DVD_AUDIOFORMAT_MPEG2_DRC = 4,
        DVD_AUDIOFORMAT_LPCM = 5,
        DVD_AUDIOFORMAT_DTS = 6,
        DVD_AUDIOFORMAT_SDDS = 7,
        DVD_AUDIOFORMAT_Other = 8,
    }
}
