/*
 * Nine alignments numbered row by row, so MiddleRight is row 1 times 3 plus column 2, which gives
 * 5. SMP_ALIGN_CENTER aliases MiddleCenter.
 */
namespace BelleNex {
public enum SMP_Alignment {
    SMP_Alignment_TopLeft = 0,
    SMP_Alignment_TopCenter = 1,
    SMP_Alignment_TopRight = 2,
    SMP_Alignment_MiddleLeft = 3,
    SMP_Alignment_MiddleCenter = 4,
    SMP_Alignment_MiddleRight = 5,
    SMP_Alignment_BottomLeft = 6,
    SMP_Alignment_BottomCenter = 7,
    SMP_Alignment_BottomRight = 8,
    SMP_ALIGN_CENTER = SMP_Alignment_MiddleCenter,
}

}
