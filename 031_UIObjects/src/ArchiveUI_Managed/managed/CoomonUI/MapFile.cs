using System;
using System.IO;

namespace ManageMMF
{
	/// <summary>
	/// A disk file the thumbnail cache maps: a window (offset, length) of it is read and written by
	/// position inside the window. Mapping a size larger than the file grows the file.
	/// </summary>
	public class MapFile : IDisposable
	{
		private FileStream m_file;
		private string m_fileName;
		private int m_viewOffset;
		private int m_viewLength;

		public void OpenFileForMap(string filename)
		{
			Dispose();
			m_fileName = filename;
			m_file = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
		}

		public string GetDiskFileName()
		{
			return m_fileName;
		}

		public void CreateFileMap(int size)
		{
			if (m_file.Length < size)
				m_file.SetLength(size);
		}

		public void DoFileMap(int offset, int length)
		{
			m_viewOffset = offset;
			m_viewLength = length;
		}

		/// <summary>Reads len bytes at pos of the window into buffer; returns the bytes read.</summary>
		public int Read(byte[] buffer, int pos, int len)
		{
			if (pos < 0 || pos + len > m_viewLength)
				throw new ArgumentOutOfRangeException("pos");
			m_file.Position = m_viewOffset + pos;
			int total = 0;
			while (total < len)
			{
				int n = m_file.Read(buffer, total, len - total);
				if (n <= 0)
					break;
				total += n;
			}
			return total;
		}

		/// <summary>Writes len bytes of data at pos of the window; false when they do not fit.</summary>
		public bool Write(byte[] data, int pos, int len)
		{
			if (pos < 0 || pos + len > m_viewLength)
				return false;
			m_file.Position = m_viewOffset + pos;
			m_file.Write(data, 0, len);
			return true;
		}

		/// <summary>Moves len bytes of the window from source to dest.</summary>
		public void MoveMapMemory(int source, int dest, int len)
		{
			byte[] data = new byte[len];
			Read(data, source, len);
			Write(data, dest, len);
		}

		public void CloseFileMap()
		{
			if (m_file != null)
				m_file.Flush();
			m_viewOffset = 0;
			m_viewLength = 0;
		}

		public void Dispose()
		{
			if (m_file != null)
				m_file.Dispose();
			m_file = null;
		}
	}
}
