/*
 * Extends ArrayList with a lowercase length property that returns Count, giving script callers an
 * array-like size.
 */
using System.Collections;

namespace CommonUIManaged.HTML_SDK
{
	public class HTMLArray : ArrayList
	{
		public HTMLArray() : base()
		{
		}

		public HTMLArray(int nCap) : base(nCap)
		{
		}

		public HTMLArray(ICollection col) : base(col)
		{
		}

		public int length
		{

			get
			{
				return this.Count;
			}
		}
	}
}
