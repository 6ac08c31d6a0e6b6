/*
 * Compares two strings piece by piece, matching runs of digits by their numeric value and every
 * other character case-insensitively. A null string sorts first.
 */
using System;
using System.Collections;

namespace CommonUIManaged.Engine
{
	/// <summary>
	/// Orders names as a person reads them: without regard to case, and runs of digits by their number
	/// ("Track 2" before "Track 10").
	/// </summary>
	public class StringComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			return Compare(x == null ? null : x.ToString(), y == null ? null : y.ToString());
		}

		public int Compare(string x, string y)
		{
			if (x == null || y == null)
				return x == null ? (y == null ? 0 : -1) : 1;
			int i = 0, j = 0;
			while (i < x.Length && j < y.Length)
			{
				if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
				{
					int si = i, sj = j;
					while (i < x.Length && char.IsDigit(x[i])) i++;
					while (j < y.Length && char.IsDigit(y[j])) j++;
					// Leading zeros are dropped, so "007" and "7" compare equal and the comparison
					// moves on. A longer run of digits is the larger number: "2" vs "10" gives
					// lengths 1 < 2, so -1.
					string a = x.Substring(si, i - si).TrimStart('0');
					string b = y.Substring(sj, j - sj).TrimStart('0');
					if (a.Length != b.Length)
						return a.Length < b.Length ? -1 : 1;
					int c = string.CompareOrdinal(a, b);
					if (c != 0)
						return c < 0 ? -1 : 1;
				}
				else
				{
					int c = char.ToUpperInvariant(x[i]).CompareTo(char.ToUpperInvariant(y[j]));
					if (c != 0)
						return c;
					i++;
					j++;
				}
			}
			// Once one string has run out, the one with fewer characters left sorts first: "Track"
			// before "Track 2".
			return (x.Length - i).CompareTo(y.Length - j);
		}
	}
}
