/*
 * Decoder pack choices; SN_ANY is zero, so it is the enum's default value.
 */
namespace BelleNex
{
    public enum DECODERPACK
    {
        SN_ANY = 0,
        SN_CINEPLAYER = 1,
        SN_POWERDVD = 2,
        SN_WINDVD = 3,
    }
}
