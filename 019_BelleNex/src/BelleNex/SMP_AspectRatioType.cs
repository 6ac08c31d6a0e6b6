namespace BelleNex {
public enum SMP_AspectRatioType {
    SMP_AspectRatioType_Stretch = 0,
    SMP_AspectRatioType_Crop = 1,
    SMP_AspectRatioType_LetterBox = 2,
}

}
