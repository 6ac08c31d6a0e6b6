using System.Collections.Specialized;
using CommonUIManaged.UIObjects;

namespace CommonUIManaged.Engine
{
	/// <summary>The kind of media a file import brings in (names of the same kind share a value).</summary>
	public enum FileImportClientCategory
	{
		Music = 0, DUNE_MUSIC = 0,
		Picture = 1, ICC_Pictures = 1,
		Movie = 2, Videos = 2
	}

	/// <summary>A media pane that copies from a CD or a camera into its library, and is told when the wizard ends.</summary>
	public interface ImportClient
	{
		Pane GetHomePane();
		string GetDestinationDirectory();
		void OnCopyDone(Wizard wizard, bool play);
		void OnWIAImportDone(Wizard wizard, bool extraAction);
	}

	/// <summary>A media pane that imports files from other folders into its library.</summary>
	public interface FileImportClient
	{
		FileImportClientCategory GetCategory();
		Pane GetHomePane();
		string GetDestinationDirectory();
		StringCollection GetSpecialPaths();
		StringCollection GetSpecialDescs();
		void OnCopyDone(Wizard wizard, bool play);
	}
}
