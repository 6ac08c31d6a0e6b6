/*
 * Checks the two orders a slideshow can be sorted in. NameComparerClass compares names without
 * regard to case and reads digit runs as numbers. DateComparerClass puts the newest write time
 * first and breaks ties by name, descending. Each test writes one-byte files with set write times
 * into a temp folder that the constructor creates and Dispose deletes.
 */
using System;
using System.Collections;
using System.IO;
using MyPictures.Controls;
using Xunit;

namespace Program.Tests.Pictures
{
	/// <summary>The orders My Pictures plays a slideshow in (SlideShowPlay sorts by the thumb list's sort type).</summary>
	public class PictureSortTests : IDisposable
	{
		/// <summary>
		/// A GUID makes the folder unique to each test instance, so tests running at once never
		/// share files.
		/// </summary>
		private readonly string m_dir = Path.Combine(Path.GetTempPath(), "pictsort" + Guid.NewGuid().ToString("N"));

		public PictureSortTests() { Directory.CreateDirectory(m_dir); }
		public void Dispose() { Directory.Delete(m_dir, true); }

		private string Picture(string name, DateTime written)
		{
			string path = Path.Combine(m_dir, name);
			File.WriteAllBytes(path, new byte[] { 1 });
			File.SetLastWriteTime(path, written);
			return path;
		}

		[Fact]
		public void ByNameReadsNumbersAsNumbersWithoutCase()
		{
			DateTime t = new DateTime(2020, 1, 1);
			string p10 = Picture("pic10.jpg", t), p2 = Picture("Pic2.jpg", t), p1 = Picture("pic1.jpg", t);
			string[] list = { p10, p2, p1 };
			// Ordinal order would give Pic2, pic1, pic10. Reading 1, 2 and 10 as numbers, and
			// ignoring case, gives pic1, Pic2, pic10.
			Array.Sort(list, new NameComparerClass());
			Assert.Equal(new[] { p1, p2, p10 }, list);
		}

		[Fact]
		public void ByDateNewestFirstThenByNameDescending()
		{
			string old = Picture("a.jpg", new DateTime(2019, 5, 1));
			string b = Picture("b.jpg", new DateTime(2021, 5, 1));
			string c = Picture("c.jpg", new DateTime(2021, 5, 1));
			string newest = Picture("z.jpg", new DateTime(2022, 5, 1));
			string[] list = { old, b, newest, c };
			Array.Sort(list, new DateComparerClass());
			// b and c share the 2021 date, so descending name order puts c before b.
			Assert.Equal(new[] { newest, c, b, old }, list);
		}
	}
}
