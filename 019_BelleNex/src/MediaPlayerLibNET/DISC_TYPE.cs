namespace BelleNex
{
    public enum DISC_TYPE
    {
        Unknown_Disc = 0,
        VCD_Disc = 1,
        DVD_Disc = 2,
        DVDDashVR_Disc = 3,
        BDAV_Disc = 4,
    }
}
