using System;
using System.Collections;
using System.IO;

namespace CommonUIManaged.Engine
{
	/// <summary>
	/// The sources the program plays video from (D3DApp.PlaySource): each disc drive, the files and the folder the user picks.
	/// Keeps the selected source and tells its listener when a source changes (a disc comes or goes, the user picks another).
	/// </summary>
	public class PlaySourceControl
	{
		public enum PLAY_OPTION
		{
			PLAY_OPTION_ACQUIRE,	// ask before the source replaces what plays
			PLAY_OPTION_INSTANT,	// play it now
			PLAY_OPTION_SILENCE,	// only note the change
		}

		public class Source_INFO
		{
			public int id;
			public string sourceKey;
			public string displayName;
			public bool Enable;
		}

		public class CDRom_INFO : Source_INFO
		{
			public string path;
		}

		public class Folder_INFO : Source_INFO
		{
			public string path;
		}

		public class Files_INFO : Source_INFO
		{
			public string[] files;
		}

		public delegate bool PlayChangeHandler(Source_INFO info, PLAY_OPTION option);
		public event PlayChangeHandler OnPlaySourceChanged;

		public const string FileKey = "ZZ1_File";
		public const string FolderKey = "ZZ2_Folder";

		private SortedList m_sources = new SortedList();
		private string m_selectedKey = null;

		public PlaySourceControl()
		{
			foreach (DriveInfo drive in DriveInfo.GetDrives())
			{
				if (drive.DriveType != DriveType.CDRom)
					continue;
				CDRom_INFO cd = new CDRom_INFO();
				cd.sourceKey = drive.Name;
				cd.path = drive.Name;
				cd.Enable = drive.IsReady;
				cd.displayName = drive.Name.TrimEnd('\\');
				Add(cd);
			}
			Files_INFO files = new Files_INFO();
			files.sourceKey = FileKey;
			files.displayName = ResourceManager.theResourceManager != null ? ResourceManager.theResourceManager.GetString("source.file") : "File";
			Add(files);
			Folder_INFO folder = new Folder_INFO();
			folder.sourceKey = FolderKey;
			folder.displayName = ResourceManager.theResourceManager != null ? ResourceManager.theResourceManager.GetString("source.folder") : "Folder";
			Add(folder);
		}

		private void Add(Source_INFO info)
		{
			info.id = m_sources.Count;
			m_sources[info.sourceKey] = info;
		}

		public SortedList SourceList
		{
			get { return m_sources; }
		}

		public string SelectedKey
		{
			get { return m_selectedKey; }
			set { m_selectedKey = value; }
		}

		public Source_INFO GetSourceInfoByKey(string key)
		{
			return key == null ? null : m_sources[key] as Source_INFO;
		}

		public Source_INFO GetSourceInfo(string key)
		{
			return GetSourceInfoByKey(key);
		}

		public Source_INFO GetSourceInfo(int id)
		{
			foreach (Source_INFO info in m_sources.Values)
				if (info.id == id)
					return info;
			return null;
		}

		public int GetSourceIDByName(string name)
		{
			foreach (Source_INFO info in m_sources.Values)
				if (info.displayName == name)
					return info.id;
			return -1;
		}

		/// <summary>The user picked files (or a folder, below): the source follows, and plays at once if selected.</summary>
		public void UpdateFileList(string[] files, int id)
		{
			Files_INFO info = GetSourceInfo(id) as Files_INFO;
			if (info == null)
				return;
			info.files = files;
			info.Enable = files != null && files.Length > 0;
			Raise(info, info.sourceKey == m_selectedKey ? PLAY_OPTION.PLAY_OPTION_INSTANT : PLAY_OPTION.PLAY_OPTION_SILENCE);
		}

		public void UpdateFolderPath(string path, int id)
		{
			Folder_INFO info = GetSourceInfo(id) as Folder_INFO;
			if (info == null)
				return;
			info.path = path;
			info.Enable = Directory.Exists(path);
			Raise(info, info.sourceKey == m_selectedKey ? PLAY_OPTION.PLAY_OPTION_INSTANT : PLAY_OPTION.PLAY_OPTION_SILENCE);
		}

		/// <summary>A disc came into (bArrived) or left the drive: the drive's source follows, and plays at once if selected.</summary>
		public void DriverChanged(string name, bool bArrived)
		{
			string key = name.EndsWith("\\") ? name : name + "\\";
			Source_INFO info = GetSourceInfoByKey(key);
			if (info == null)
				return;
			info.Enable = bArrived;
			if (key == m_selectedKey)
				Raise(info, PLAY_OPTION.PLAY_OPTION_INSTANT);
			else
				Raise(info, PLAY_OPTION.PLAY_OPTION_SILENCE);
		}

		/// <summary>The user picked another source: asks the listener to play it.</summary>
		public void PromptSourceChange()
		{
			Source_INFO info = GetSourceInfoByKey(m_selectedKey);
			if (info != null)
				Raise(info, PLAY_OPTION.PLAY_OPTION_ACQUIRE);
		}

		private bool Raise(Source_INFO info, PLAY_OPTION option)
		{
			return OnPlaySourceChanged == null || OnPlaySourceChanged(info, option);
		}

		/// <summary>What is in a drive or folder: the disc type the player reads there and its name (the volume label).</summary>
		public static void GetDriveInfo(string path, ref BelleNex.DISC_TYPE discType, ref string mediaInfo)
		{
			BelleNex.SonicTexturePlayer player = new BelleNex.SonicTexturePlayerClass();
			discType = player.DiskType(path);
			mediaInfo = Path.GetFileName(path.TrimEnd('\\'));
			try
			{
				DriveInfo drive = new DriveInfo(path);
				if (drive.IsReady && drive.RootDirectory.FullName == Path.GetFullPath(path))
					mediaInfo = drive.VolumeLabel;
			}
			catch (ArgumentException)
			{
			}
		}
	}
}
