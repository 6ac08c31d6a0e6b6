/*
 * Sequential four-int rectangle in left, top, right, bottom order, taking 16 bytes.
 */
using System.Runtime.InteropServices;

namespace BelleNex
{
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct tagRECT
	{
		public int left;

		public int top;

		public int right;

		public int bottom;
	}
}
