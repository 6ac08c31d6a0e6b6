/*
 * Aspect ratio choices; SMP_AR_ORIG1 and SMP_AR_WIDE alias Original and WideScreen and share their
 * values, 0 and 4.
 */
namespace BelleNex {
public enum SMP_AspectRatio {
    SMP_AspectRatio_Original = 0,
    SMP_AspectRatio_FitToOutputRect = 1,
    SMP_AspectRatio_TV = 2,
    SMP_AspectRatio_HDTV = 3,
    SMP_AspectRatio_WideScreen = 4,
    SMP_AspectRatio_SuperWideScreen = 5,
    SMP_AspectRatio_Custom = 6,
    SMP_AR_ORIG1 = SMP_AspectRatio_Original,
    SMP_AR_WIDE = SMP_AspectRatio_WideScreen,
}

}
