/*
 * Orders file paths, given as objects whose ToString is a path, so the newest last-write time
 * comes first, with ties broken by file name in descending order.
 */
using System;
using System.IO;
using System.Collections;

namespace MyPictures.Controls
{
	public class DateComparerClass : IComparer
	{
		#region IComparer Members

		int IComparer.Compare(object x, object y)
		{
			int compareResult = 0;
            
			FileInfo FileInfo1 = new FileInfo(x.ToString());
			FileInfo FileInfo2 = new FileInfo(y.ToString());

			if(FileInfo1 != null && FileInfo2 != null)
			{
				// The operands are swapped so that a later write sorts first: if x was written
				// after y, y's time compares lower and the result is negative.
				compareResult = FileInfo2.LastWriteTime.CompareTo(FileInfo1.LastWriteTime);
			}

            // Now check on the name..
			if(compareResult == 0)
			{
				// These are swapped too, so files with equal times fall back to reverse name
				// order.
				compareResult = FileInfo2.Name.CompareTo(FileInfo1.Name);
			}
			return compareResult;
		}

		#endregion
	}
}
