using System.IO;

namespace CommonUIManaged.UIObjects
{
	/// <summary>What the file selector is opened for.</summary>
	public enum BrowserType
	{
		OpenFile = 0,
		SaveFile = 1,
		SelectFolder = 2,
		SelectFileAndFolder = 3
	}

	/// <summary>A shell folder (CSIDL number) a file dialog may start in.</summary>
	public enum Named_Folder_CSIDL
	{
	}

	/// <summary>Decides which folders and files a FileBrowser lists.</summary>
	public interface IFileBrowserEnumItemsFilter
	{
		bool ProcessDirectoryItem(DirectoryInfo d);
		bool ProcessFileItem(FileInfo f);
	}

	/// <summary>Tells the kind of file (FILE_TYPE_SUPPORTED) a FileBrowser button shows.</summary>
	public interface IFileNamedTypeSupported
	{
		object ProcessDirectoryNamedType(ThumbButton oBt);
		object ProcessFileNamedType(ThumbButton oBt);
	}
}
