using System.Collections.Specialized;

namespace CommonUIManaged.Utility
{
	/// <summary>Pieces of Windows paths ("C:\dir\name.ext") as the panes show and rebuild them.</summary>
	public class FilePathUtil
	{
		private static int LastSeparator(string path)
		{
			return path.LastIndexOfAny(new char[] { '\\', '/' });
		}

		/// <summary>The folder of the path, without the last separator.</summary>
		public static string ExtractDirectory(string path)
		{
			int i = LastSeparator(path);
			return i >= 0 ? path.Substring(0, i) : "";
		}

		/// <summary>The last part of the path (file name with its extension).</summary>
		public static string ExtractFileName(string path)
		{
			return path.Substring(LastSeparator(path.TrimEnd('\\', '/')) + 1).TrimEnd('\\', '/');
		}

		/// <summary>The extension with its dot (".jpg"), or "" when the name has none.</summary>
		public static string ExtractExtension(string path)
		{
			string name = ExtractFileName(path);
			int dot = name.LastIndexOf('.');
			return dot > 0 ? name.Substring(dot) : "";
		}

		/// <summary>The file name without its extension.</summary>
		public static string ExtractBaseName(string path)
		{
			string name = ExtractFileName(path);
			return name.Substring(0, name.Length - ExtractExtension(name).Length);
		}

		/// <summary>The name of the last folder of a folder path ("C:\a\b\" gives "b").</summary>
		public static string ExtractOneLevelDirectory(string path)
		{
			return ExtractFileName(path);
		}

		/// <summary>The items of a list written "item1;item2;..." (blank items dropped).</summary>
		public static StringCollection SplitStringsWithSymbol(string list)
		{
			StringCollection items = new StringCollection();
			foreach (string item in list.Split(';'))
			{
				if (item.Trim().Length > 0)
					items.Add(item.Trim());
			}
			return items;
		}
	}
}
