using System;
using System.Collections;
using CommonUIManaged.Engine;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for NameComparer.
	/// </summary>
	public class NameComparerClass : IComparer
	{
		int IComparer.Compare (Object x, Object y)
		{
			ThumbButton b1 = x as ThumbButton;
			ThumbButton b2 = y as ThumbButton;
			CommonUIManaged.Engine.StringComparer c = new CommonUIManaged.Engine.StringComparer();
			
			return c.Compare(b1.Name,b2.Name);
		}
	}

	/// <summary>
	/// Summary description for DateComparer.
	/// </summary>
	public class DateComparerClass : IComparer
	{
		int IComparer.Compare (Object x, Object y)
		{
			int comparedcount = 0;
			ThumbButton b1 = x as ThumbButton;
			ThumbButton b2 = y as ThumbButton;
			if ( b1.Type == "direct") {
				comparedcount = b1.DirectoryInfo.LastWriteTime.CompareTo(b2.DirectoryInfo.LastWriteTime);
			}
			else if ( b1.Type == "file" ) {
				comparedcount = b1.FileInfo.LastWriteTime.CompareTo(b2.FileInfo.LastWriteTime);
			}

			if ( comparedcount == 0) {
				comparedcount = b1.Name.CompareTo(b2.Name);
			}
			return comparedcount;
		}
	}
}
