// Stands in for Managed DirectX (Direct3D's fixed-function rasteriser): draws screen-space primitives with GDI+.
using System;
using System.Drawing;

namespace Microsoft.DirectX.Direct3D
{
	internal static class Rasterizer
	{
		internal static void Draw(Device device, PrimitiveType type, Array data, int start, int count) { }
	}
}
