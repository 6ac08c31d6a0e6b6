/*
 * Compatibility modes passed to SetCompatiblityMode; the defined values skip 1.
 */
namespace BelleNex
{
    public enum COMPATIBILITY_MODE_TYPE
    {
        COMPATIBILITY_VMR7 = 0,
        COMPATIBILITY_OVERLAYMIXER = 2,
    }
}
