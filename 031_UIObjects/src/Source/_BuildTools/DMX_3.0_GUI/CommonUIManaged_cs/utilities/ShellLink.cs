using System;
using System.IO;
using System.Text;

namespace CommonUIManaged.Utility
{
	/// <summary>What a shell link (.lnk) points to.</summary>
	public class ShellLinkDescripter
	{
		private string m_path = "";
		public string Path { get { return m_path; } set { m_path = value; } }
	}

	/// <summary>Reads shell links (.lnk files, the Shell Link binary format) for the path they point to.</summary>
	public class ShellLinkVisitor
	{
		private const uint HasLinkTargetIDList = 0x1;
		private const uint HasLinkInfo = 0x2;

		/// <summary>Reads the link's local target path (from its LinkInfo); false when the file is no shell link.</summary>
		public bool LoadShellLinkObject(string linkFile, out ShellLinkDescripter descriptor)
		{
			descriptor = new ShellLinkDescripter();
			try
			{
				byte[] data = File.ReadAllBytes(linkFile);
				if (data.Length < 0x4C || BitConverter.ToUInt32(data, 0) != 0x4C)
					return false;
				uint flags = BitConverter.ToUInt32(data, 0x14);
				int pos = 0x4C;
				if ((flags & HasLinkTargetIDList) != 0)
					pos += 2 + BitConverter.ToUInt16(data, pos);
				if ((flags & HasLinkInfo) == 0)
					return false;
				int info = pos;
				int localBasePathOffset = BitConverter.ToInt32(data, info + 0x10);
				int end = info + localBasePathOffset;
				while (end < data.Length && data[end] != 0)
					end++;
				descriptor.Path = Encoding.Default.GetString(data, info + localBasePathOffset, end - info - localBasePathOffset);
				return descriptor.Path.Length > 0;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
