namespace CommonUIManaged.UIObjects
{
	/// <summary>The kind of files a thumbnail list or file browser shows; names of the same kind share a value.</summary>
	public enum FILE_TYPE_SUPPORTED
	{
		UNDEFINED = 0,
		NONE = 0,
		ALL = 1,
		IMAGE = 2,
		FILES = 2,
		PICTURE = 2,
		FILE_TYPE_IMAGE = 2,
		MUSIC = 3,
		VIDEO = 4,
		Video = 4
	}
}
