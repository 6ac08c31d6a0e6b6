/*
 * Mirrors a native picture-adjustment structure with sequential 4-byte packing, so field order and
 * types must match the native side.
 */
namespace BelleNex {

using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct PICTURE_CONTROL {
    public int Flags;
    public float Contrast;
    public float Brightness;
    public float Hue;
    public float Saturation;
    public float Gamma;
    public int ColorEnabled;
}

}
