/*
 * Rounds rectangle sizes up to powers of two.
 */
using System.Drawing;

namespace CommonUIManaged.Utility
{
    public class RectUtils
	{
		public RectUtils() {}

		/// <summary>
		/// Doubles the width and height from 2 until each covers the source, keeping the top-left
		/// corner, so 100 x 3 becomes 128 x 4.
		/// </summary>
		public static Rectangle GetNearestPow2Rect(Rectangle source)
		{
			Rectangle target = new Rectangle(source.Left, source.Top, 2, 2);
			while(target.Width < source.Width)
				target.Width = target.Width << 1;

			while(target.Height < source.Height)
				target.Height = target.Height << 1;
    
			return target;
		}

	}
}
