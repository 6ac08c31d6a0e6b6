/*
 * Quarter-turn rotation steps, numbered 0 to 3 for 0 to 270 degrees.
 */
namespace BelleNex {
public enum Rotation {
    kgNoRotation = 0,
    kgRotate90 = 1,
    kgRotate180 = 2,
    kgRotate270 = 3,
}

}
