/*
 * Orders file paths, taken from each object's ToString, by file name alone using the engine's
 * StringComparer.
 */
using System;
using System.IO;
using System.Collections;

namespace MyPictures.Controls
{
	public class NameComparerClass : IComparer
	{
		#region IComparer Members

		int IComparer.Compare(object x, object y)
		{
			int compareResult = 0;
            
			FileInfo FileInfo1 = new FileInfo(x.ToString());
			FileInfo FileInfo2 = new FileInfo(y.ToString());

			if(FileInfo1 != null && FileInfo2 != null)
			{
				CommonUIManaged.Engine.StringComparer myComparer = new CommonUIManaged.Engine.StringComparer();
				// Only Name is passed, so directory parts are dropped and files in different
				// folders compare by their names only.
				compareResult = myComparer.Compare(FileInfo1.Name, FileInfo2.Name);
			}

			return compareResult;
		}

		#endregion
	}
}
