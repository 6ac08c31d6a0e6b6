/*
 * IComparer implementations for sorting browser entries: ThumbButtons by name or by last write
 * time, and FileInfo objects the same two ways. Date ordering breaks ties by name with
 * String.CompareTo, while name ordering uses the engine's StringComparer.
 */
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
		/// <summary>
		/// Only the first button's Type decides whether directory or file times are read, so both
		/// buttons must be of the same kind. For any other type the times are skipped and the names
		/// decide.
		/// </summary>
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

	/// <summary>Orders files (FileInfo) by their names.</summary>
	public class FileNameComparer : IComparer
	{
		/// <summary>
		/// The casts throw InvalidCastException for anything that is not a FileInfo.
		/// </summary>
		public int Compare (Object x, Object y)
		{
			return new CommonUIManaged.Engine.StringComparer().Compare(((System.IO.FileInfo)x).Name, ((System.IO.FileInfo)y).Name);
		}
	}

	/// <summary>Orders files (FileInfo) by their time, then by their names.</summary>
	public class FileDateComparer : IComparer
	{
		public int Compare (Object x, Object y)
		{
			System.IO.FileInfo f1 = (System.IO.FileInfo)x;
			System.IO.FileInfo f2 = (System.IO.FileInfo)y;
			int comparedcount = f1.LastWriteTime.CompareTo(f2.LastWriteTime);
			if ( comparedcount == 0)
				comparedcount = f1.Name.CompareTo(f2.Name);
			return comparedcount;
		}
	}
}
