using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace CommonUIManaged.Utility
{
	/// <summary>
	/// The skin readers take a zip entry's contents as a stream they may keep and close.
	/// </summary>
	public static class ZipFileExtensions
	{
		/// <summary>Returns the entry's decompressed bytes as a MemoryStream positioned at its start.</summary>
		public static MemoryStream GetDecompressedFile(this ZipFile zipFile, ZipEntry entry)
		{
			MemoryStream result = new MemoryStream();
			using (Stream input = zipFile.GetInputStream(entry))
			{
				input.CopyTo(result);
			}
			result.Position = 0;
			return result;
		}
	}
}
