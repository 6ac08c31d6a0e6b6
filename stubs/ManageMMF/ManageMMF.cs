// Stand-in for ManageMMF, the outside managed wrapper of Windows file mapping (CreateFileMapping/MapViewOfFile)
// that the skin cache (CacheStorage) keeps its cache file with. Here the same over System.IO.MemoryMappedFiles:
// open a file, map it (growing it to the mapping size as Windows does), view a range, read, write and move bytes.
using System;
using System.IO;
using System.IO.MemoryMappedFiles;

namespace ManageMMF
{
	public class MapFile : IDisposable
	{
		private string m_fileName;
		private FileStream m_file;
		private MemoryMappedFile m_map;
		private MemoryMappedViewAccessor m_view;

		public void OpenFileForMap(string fileName)
		{
			m_file = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
			m_fileName = fileName;
		}

		public string GetDiskFileName()
		{
			return m_fileName;
		}

		public void CreateFileMap(int size)
		{
			CloseFileMap();
			if (size > m_file.Length) m_file.SetLength(size);	// a mapping larger than the file grows it
			m_map = MemoryMappedFile.CreateFromFile(m_file, null, m_file.Length, MemoryMappedFileAccess.ReadWrite,
				null, HandleInheritability.None, true);
		}

		public void DoFileMap(int offset, int length)
		{
			if (m_view != null) m_view.Dispose();
			m_view = m_map.CreateViewAccessor(offset, length);
		}

		/// <summary>Reads count bytes at the view offset into buffer; returns the number read.</summary>
		public int Read(byte[] buffer, int offset, int count)
		{
			return m_view.ReadArray(offset, buffer, 0, count);
		}

		/// <summary>Writes count bytes of buffer at the view offset; false when they don't fit in the view.</summary>
		public bool Write(byte[] buffer, int offset, int count)
		{
			if (m_view == null || offset < 0 || (long)offset + count > m_view.Capacity) return false;
			m_view.WriteArray(offset, buffer, 0, count);
			return true;
		}

		/// <summary>Moves count bytes from source to destination within the view (the ranges may overlap).</summary>
		public void MoveMapMemory(int source, int destination, int count)
		{
			byte[] bytes = new byte[count];
			if (m_view.ReadArray(source, bytes, 0, count) != count) throw new IOException("Move outside the mapped view");
			m_view.WriteArray(destination, bytes, 0, count);
		}

		public void CloseFileMap()
		{
			if (m_view != null) { m_view.Flush(); m_view.Dispose(); m_view = null; }
			if (m_map != null) { m_map.Dispose(); m_map = null; }
		}

		public void Dispose()
		{
			CloseFileMap();
			if (m_file != null) { m_file.Dispose(); m_file = null; }
		}
	}
}
