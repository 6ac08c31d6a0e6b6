// Stand-in for the MyDVD authoring application's COM server (AldeNex.MyDVDCommClass, AldeNex.FileListClass). It keeps the
// project the callers hand over (project type, TV standard, title, style, the movies with their button titles, the slide
// show's pictures) and writes it, after each change, to AldeNex\Project.txt in the user's application data folder; Status_Update
// reports the number of items in the project. Capture and direct-to-disc recording need a capture device: there is none here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace AldeNex
{
	public class FileListClass : IFileList, FileList, IEnumerable
	{
		internal readonly List<object> Items = new List<object>();
		public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
		public void Add(object Value) { Items.Add(Value); }
		public void Remove(object Index) { if (Index is string) Items.Remove(Index); else Items.RemoveAt(Convert.ToInt32(Index)); }
		public void Clear() { Items.Clear(); }
	}

	public class MyDVDCommClass : IMyDVDComm, MyDVDComm, IMyDVDEvents_Event, IMyDVDComm2, IMyDVDComm3, IMyDVD_DDRecording, IMyDVD_Slideshow, IMyDVD_LauncherOptions
	{
		public event IMyDVDEvents_Status_UpdateEventHandler Status_Update;

		int projectType, tvStandard;
		string title = "", template = "", style = "";
		readonly List<string> items = new List<string>();

		public static string ProjectFile
		{
			get { return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AldeNex"), "Project.txt"); }
		}

		void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(ProjectFile));
			List<string> lines = new List<string> { "ProjectType\t" + projectType, "TVStandard\t" + tvStandard, "Title\t" + title, "Style\t" + template + "\t" + style };
			lines.AddRange(items);
			File.WriteAllLines(ProjectFile, lines.ToArray());
			if (Status_Update != null) Status_Update(items.Count);
		}

		public void GetProjectType() { }
		public void SetProjectType(int nProjectType) { projectType = nProjectType; Save(); }
		public void SetTVStandard(int nTVStandard) { tvStandard = nTVStandard; Save(); }
		public void SetProjectTitle(string szProjectTitle) { title = szProjectTitle ?? ""; Save(); }

		public void SetStyle(string szTemplateName, string szStyleName, int bCreateNewProject, int nProjectType)
		{
			if (bCreateNewProject != 0) { items.Clear(); title = ""; }
			template = szTemplateName ?? ""; style = szStyleName ?? ""; projectType = nProjectType;
			Save();
		}

		public void ImportMovie(string szMovie) { items.Add("Movie\t" + szMovie + "\t" + Path.GetFileNameWithoutExtension(szMovie)); Save(); }

		public void ImportMoviesWithTitles(string[] psfaMovieFiles, string[] psfaButtonTitles)
		{
			for (int i = 0; i < psfaMovieFiles.Length; i++)
				if (psfaMovieFiles[i] != null)
					items.Add("Movie\t" + psfaMovieFiles[i] + "\t" + (psfaButtonTitles != null && i < psfaButtonTitles.Length && psfaButtonTitles[i] != null ? psfaButtonTitles[i] : Path.GetFileNameWithoutExtension(psfaMovieFiles[i])));
			Save();
		}

		public void SlideShow(object pEnum)
		{
			foreach (object picture in (IEnumerable)pEnum) items.Add("Slide\t" + picture);
			Save();
		}

		public void EditDisc() { }
		public void Capture() { throw new NotSupportedException("no capture device"); }
		public void DirectToDisc(int nProjectType) { throw new NotSupportedException("no capture device"); }
		public void StartDDRecording(string captureDeviceName, string burnerName, string projectName, string styleName, int bSceneDetection) { throw new NotSupportedException("no capture device"); }
		public void StopDDRecording(string captureDeviceName, string burnerName) { throw new NotSupportedException("no capture device"); }
	}
}
