/*
 * Output size modes; SMP_SZ_WIDE aliases FitToOutputRect, value 3.
 */
namespace BelleNex {
public enum SMP_Size {
    SMP_Size_Original = 0,
    SMP_Size_FiftyPercent = 1,
    SMP_Size_TwoHundredPercent = 2,
    SMP_Size_FitToOutputRect = 3,
    SMP_Size_Custom = 4,
    SMP_SZ_WIDE = SMP_Size_FitToOutputRect,
}

}
