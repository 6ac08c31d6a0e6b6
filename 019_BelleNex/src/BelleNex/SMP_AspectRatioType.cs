/*
 * Aspect-fitting methods. Here the SMP_AR_TYPE_ names are separate values, not aliases.
 */
namespace BelleNex {
public enum SMP_AspectRatioType {
    SMP_AspectRatioType_Stretch = 0,
    SMP_AspectRatioType_Crop = 1,
    SMP_AspectRatioType_LetterBox = 2,
    SMP_AR_TYPE_INPUT = 3,
    SMP_AR_TYPE_OUTPUT = 4,
    SMP_AR_TYPE_STRICT = 5,
}

}
