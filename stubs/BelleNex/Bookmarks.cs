// Stand-in for the bookmark objects of the Sonic player engine (BelleNex.BookmarksClass / BookmarkClass COM objects):
// named places (title, chapter, time) of a disc, kept in the player's BookmarkFile, one line per bookmark.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace BelleNex
{
	public class BookmarkClass : IBookmark, Bookmark
	{
		internal SonicTexturePlayerClass Player;
		internal string Disc;
		internal string Name;
		internal int Title, Chapter;
		internal double Seconds;

		public string DisplayName { get { return Name; } }

		public void JumpTo()
		{
			Player.JumpTo(Title, Seconds);
		}

		internal string Line() { return string.Join("\t", new string[] { Disc, Name, Title.ToString(), Chapter.ToString(), Seconds.ToString(System.Globalization.CultureInfo.InvariantCulture) }); }

		internal static BookmarkClass Parse(string line, SonicTexturePlayerClass player)
		{
			string[] f = line.Split('\t');
			if (f.Length != 5) return null;
			return new BookmarkClass { Player = player, Disc = f[0], Name = f[1], Title = int.Parse(f[2]), Chapter = int.Parse(f[3]), Seconds = double.Parse(f[4], System.Globalization.CultureInfo.InvariantCulture) };
		}
	}

	public class BookmarksClass : IBookmarks, Bookmarks, IEnumerable
	{
		// Name of the bookmark SaveBookmark keeps as a disc's resume point.
		internal const string Resume = "";

		SonicTexturePlayerClass player;
		List<BookmarkClass> list = new List<BookmarkClass>();

		internal BookmarksClass(SonicTexturePlayerClass player)
		{
			this.player = player;
			Load();
		}

		public int Count { get { return list.Count; } }

		public IEnumerator GetEnumerator() { return list.GetEnumerator(); }

		public object Item(object index) { return list[Convert.ToInt32(index)]; }

		public void AddNew(string bookmarkName)
		{
			list.Add(player.Here(bookmarkName));
			Save();
		}

		public void Delete(uint index)
		{
			list.RemoveAt((int)index);
			Save();
		}

		public void Clear()
		{
			list.Clear();
			Save();
		}

		// the bookmarks of the disc now in the player
		public void Load()
		{
			list.Clear();
			foreach (BookmarkClass b in All(player))
				if (b.Disc == player.Path && b.Name != Resume) list.Add(b);
		}

		public void Save()
		{
			List<BookmarkClass> keep = All(player).FindAll(b => b.Disc != player.Path || b.Name == Resume);
			keep.AddRange(list);
			Write(player, keep);
		}

		internal static List<BookmarkClass> All(SonicTexturePlayerClass player)
		{
			List<BookmarkClass> all = new List<BookmarkClass>();
			string file = Disc.Local(player.BookmarkFilePath);
			if (file != null && File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					BookmarkClass b = BookmarkClass.Parse(line, player);
					if (b != null) all.Add(b);
				}
			return all;
		}

		internal static void Write(SonicTexturePlayerClass player, List<BookmarkClass> all)
		{
			string file = Disc.Local(player.BookmarkFilePath);
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (BookmarkClass b in all) lines.Add(b.Line());
			Directory.CreateDirectory(Path.GetDirectoryName(file));	// the application data folder Windows always has
			File.WriteAllLines(file, lines.ToArray());
		}
	}
}
