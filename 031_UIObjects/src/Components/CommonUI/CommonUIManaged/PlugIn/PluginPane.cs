/*
 * Launches external programs and blocks until they exit. ProcessMonitor starts the file at
 * m_location with optional arguments and waits for it. It then finds the first running process
 * with the same name, brings its main window forward and waits for that too. MyDVDProcessMonitor
 * drives a COM automation object instead: it feeds it paths read from SelectedFiles.xml in the
 * install directory and picks the import call by the executable's major file version.
 * EditOpenDVDProcessMonitor reads the first path from the same file and passes it, quoted, as the
 * only argument, while Win32API holds the native calls they share.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;

using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using DirectUI = CommonUIManaged.Engine;


namespace CommonUIManaged.PlugIn
{
	/// <summary>
	/// Adds nothing to Pane; the constructor only forwards its arguments to the base.
	/// </summary>
	public class PluginPane:Pane
	{
		public PluginPane(UIObject parent,XmlNode node, int iAssembly)
			:base(parent,node,iAssembly)
		{
		}
	}

	public class Win32API
	{
		/// <summary>
		/// Sequential layout lets Marshal.PtrToStructure copy the block that VerQueryValue returns
		/// for the root path into these thirteen 32-bit fields in order.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
			public struct VS_FIXEDFILEINFO
		{
			public UInt32 dwSignature;
			public UInt32 dwStrucVersion;
			/// <summary>
			/// Holds the major version in the high 16 bits and the minor in the low 16 bits, which
			/// HIWORD and LOWORD split apart.
			/// </summary>
			public UInt32 dwFileVersionMS;
			public UInt32 dwFileVersionLS;
			public UInt32 dwProductVersionMS;
			public UInt32 dwProductVersionLS;
			public UInt32 dwFileFlagsMask;
			public UInt32 dwFileFlags;
			public UInt32 dwFileOS;
			public UInt32 dwFileType;
			public UInt32 dwFileSubtype;
			public UInt32 dwFileDateMS;
			public UInt32 dwFileDateLS;
		}

		/// <summary>
		/// Passed to ShowWindowAsync to restore a minimized window.
		/// </summary>
		public const int SW_RESTORE = 9;

		[DllImport("user32.dll")]
		public static extern bool SetForegroundWindow(IntPtr hWnd);
		[DllImport("user32.dll")]
		public static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
		[DllImport("user32.dll", EntryPoint = "IsIconic")]
		public static extern bool IsIconic(IntPtr hWnd);

		[DllImport("version.dll")]
		public static extern UInt32 GetFileVersionInfoSize(
			string lptstrFilename,
			IntPtr lpdwHandle
			);

		[DllImport("version.dll")]
		public static extern int VerQueryValue(
			IntPtr pBlock,
			string lpSubBlock, 
			ref IntPtr lplpBuffer,
			out UInt32 puLen
			);

		[DllImport("version.dll")]
		public static extern int GetFileVersionInfo(
			string lptstrFilename,
			uint dwHandle,
			uint dwLen,
			IntPtr lpData
			);

		static public ushort LOWORD(UInt32 l)
		{
			return (UInt16)l;
		}

		/// <summary>
		/// Example: for 0x00050002 this returns 5, and LOWORD, which truncates to the low 16 bits,
		/// returns 2.
		/// </summary>
		static public ushort HIWORD(UInt32 l)
		{
			return (UInt16)((l >> 16) & 0xFFFF);
		}
	}

	public class ProcessMonitor
	{
		protected string m_location = null;
		protected string m_cmd = null;
				
		public ProcessMonitor(string location)
		{
			m_location = location;
		}

		public ProcessMonitor(string location,string command)
		{
			m_location = location;
			m_cmd = command;
		}

		/// <summary>
		/// call this method when the program is stared by another program not by this 
		/// </summary>
		public void ContinueWaitForExit(string processname)
		{
			// Only the first process with this name is handled; when none is running, the method
			// returns at once.
			System.Diagnostics.Process[] processList =
				System.Diagnostics.Process.GetProcessesByName(processname);

			for (int i = 0; i < processList.Length; i++)
			{
				System.Diagnostics.Process p = processList[i];
				IntPtr ptr = p.MainWindowHandle;

				// A minimized window is restored first, so SetForegroundWindow has a visible
				// window to raise.
				if (Win32API.IsIconic(ptr) == true)
				{
					Win32API.ShowWindowAsync(ptr, Win32API.SW_RESTORE);
				}

				Win32API.SetForegroundWindow(ptr);

				// Blocks the calling thread until that process ends.
				p.WaitForExit();			

				break;
			}
		}

		/// <summary>
		/// monitor a process when it exit then remove the background pane.
		/// This may change in the future
		/// </summary>
		virtual public void Monitor()
		{
			Process process = new Process();

			process.StartInfo.FileName = m_location;

			if (m_cmd != null && m_cmd.Length > 0)
			{
				process.StartInfo.Arguments = m_cmd;
			}
			process.Start();

			// Read before WaitForExit, so the name is captured while the process is still running.
			string processName = process.ProcessName;

			process.WaitForExit();

			// Waits again for the first process still running under the same name, so the call
			// returns only after the launched program and that instance have both ended.
			ContinueWaitForExit(processName);
		}
	}

	public class MyDVDProcessMonitor:ProcessMonitor
	{
		/// <summary>
		/// Specifies which kind of edition type
		/// </summary>
		public enum EProjectType 
		{ 
			eNone = 0,
			eDVD = 1,
			eVCD = 2,
		};

		public enum ETVStandard 
		{ 
			ePAL = 0,
			eNTSC = 1,
		};

		public enum EMediaType
		{
			eSlideshow = 0,
			eMovie = 1,
		};

		protected int m_nPrjType = 1; //default value is DVD
		protected int m_nTVStandard = 0; //default value is Pal
		protected int m_nMediaType = 1;  //default value is video

		public MyDVDProcessMonitor(string location, int nPrjType, int nTVStandard, int nMediaType)
			:base(location)
		{
			// Inputs 0, 6 and 7 become eDVD, and 1, 8 and 9 become eVCD; any other value keeps the
			// default 1 (eDVD).
			switch (nPrjType)
			{
				case 0:
				case 6:
				case 7:

					m_nPrjType=(int)(EProjectType.eDVD);
					break;
				case 1:
				case 8: 
				case 9:

					m_nPrjType=(int)(EProjectType.eVCD);
					break;
			}

			// Each recognised value is stored as the other enum member (0 becomes 1, 1 becomes 0);
			// any other value keeps the default 0.
			switch (nTVStandard)
			{
				case (int)ETVStandard.ePAL:
					m_nTVStandard=(int)(ETVStandard.eNTSC);
					break;
				case (int)ETVStandard.eNTSC:
					m_nTVStandard=(int)(ETVStandard.ePAL);
					break;
			}
		
			m_nMediaType=nMediaType;
		}
		
		/// <summary>
		/// Reads the version resource of m_location in four steps: it queries the size, allocates
		/// an unmanaged buffer, fills it with GetFileVersionInfo, then calls VerQueryValue with "\"
		/// to get the fixed block. It returns true with major and minor filled only when every step
		/// succeeds; otherwise the refs stay unchanged and it returns false.
		/// </summary>
		bool GetFileVersionMM(ref int major, ref int minor)
		{
			UInt32 dwVersionSize = Win32API.GetFileVersionInfoSize(m_location, new IntPtr(0));

			if (dwVersionSize > 0)
			{
				IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal((int)dwVersionSize); 

				if (ptr != new IntPtr(0))
				{
					int ret = Win32API.GetFileVersionInfo(m_location, 0, dwVersionSize, ptr);

					if (ptr != new IntPtr(0))
					{
						IntPtr pPtr = new IntPtr(0);
						UInt32 dwInfoLen = 0;

						if (ret != 0)
						{
							ret = Win32API.VerQueryValue(ptr, @"\", ref pPtr, out dwInfoLen);
							if (ret != 0)
							{
								Win32API.VS_FIXEDFILEINFO fileInfo =
									(Win32API.VS_FIXEDFILEINFO)System.Runtime.InteropServices.Marshal.PtrToStructure(pPtr, typeof(Win32API.VS_FIXEDFILEINFO)); 

								major = Win32API.HIWORD(fileInfo.dwFileVersionMS);
								minor = Win32API.LOWORD(fileInfo.dwFileVersionMS);
								// pPtr points into the buffer, so the struct is copied out before
								// the buffer is freed.
								System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
								return true;
							}
						}

						System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
					}
					
				}
			}

			return false;
		}

		/// <summary>
		/// monitor a process when it exit then remove the background pane.
		/// This may change in the future
		/// </summary>
		override public void Monitor()
		{
			try
			{
				// The COM object gets the project type and TV standard before any files are
				// imported.
				AldeNex.MyDVDCommClass ap = new AldeNex.MyDVDCommClass();
				ap.SetProjectType(m_nPrjType);
				ap.SetTVStandard(m_nTVStandard);

				string installdir = CommonUIManaged.Utility.SettingArgu.BuildSetting_InstallDir;

				if (installdir != null && installdir != "")
				{
					string filePath = installdir + @"\SelectedFiles.xml";
					if (System.IO.File.Exists(filePath))
					{
						XmlDocument doc = new XmlDocument();
						doc.Load(filePath);

						XmlNode root = doc.ChildNodes[0];
						string[] ss = new string[root.ChildNodes.Count]; 
					
						int i = 0;

						foreach (XmlNode node in root.ChildNodes)
						{
							if (node.Name.Equals("file"))
							{
								XmlAttributeCollection col = node.Attributes;
								XmlNode item = col.GetNamedItem("path");

								// A file element without a path attribute makes item null, and the
								// exception that follows is swallowed by the catch below.
								ss[i++] = item.Value;
								
							}
						}

						{
							int major = 0;
							int minor = 0;

							// The result is ignored: if the version can't be read, major stays 0
							// and the branch for version 5 and lower runs.
							GetFileVersionMM(ref major, ref minor);

							if (major <= 5)
							{

								// Version 5 and lower imports movies directly but builds a file
								// list for slide shows; version 6 and later imports everything as
								// movies, whatever the media type.
								if (m_nMediaType == (int)EMediaType.eMovie)
								{
									ap.ImportMoviesWithTitles(ss,null);
								}
								else
								{
									AldeNex.IFileList list = new AldeNex.FileListClass();
									for (i = 0; i < ss.Length; i++)
									{
										list.Add(ss[i]);
									}
									ap.SlideShow(list);
								}
							}
							else if (major >= 6)
							{
								ap.ImportMoviesWithTitles(ss, null);
							}
						}
					}
				}
				
				// Runs whether or not files were imported, waiting for a running process named
				// MyDVD.
				ContinueWaitForExit("MyDVD");
			}
			catch(System.Exception)
			{
			}
		}
	}
	
	public class EditOpenDVDProcessMonitor : ProcessMonitor
	{
		public EditOpenDVDProcessMonitor(string location)
			: base (location)
		{
		}
	
		override public void Monitor()
		{
			try
			{
				string installdir = CommonUIManaged.Utility.SettingArgu.BuildSetting_InstallDir;

				string singleFile = null;

				if (installdir != null && installdir != "")
				{
					string filePath = installdir + @"\SelectedFiles.xml";
					if (System.IO.File.Exists(filePath))
					{
						XmlDocument doc = new XmlDocument();
						doc.Load(filePath);

						// The first child node is taken as the root; only its direct children
						// named file are read.
						XmlNode root = doc.ChildNodes[0];

						// only need the first one
						foreach (XmlNode node in root.ChildNodes)
						{
							if (node.Name.Equals("file"))
							{
								XmlAttributeCollection col = node.Attributes;
								XmlNode item = col.GetNamedItem("path");
								singleFile = item.Value;
								break;
							}
						}
						
						// With no file element, or no SelectedFiles.xml, the method returns
						// without launching anything.
						if (singleFile == null)
						{
							return;
						}
					}
					else
					{
						return;
					}
				}
				
				Process process = new Process();
				process.StartInfo.FileName = m_location;
				// Quotes the path so that spaces in it keep it a single argument.
				singleFile = String.Format("\"{0}\"",singleFile);
				process.StartInfo.Arguments = singleFile;
				process.Start();
					
				string processName = process.ProcessName;
				process.WaitForExit();
				// Same wait sequence as ProcessMonitor.Monitor.
				ContinueWaitForExit(processName);
			}
			catch(System.Exception)
			{
			}

		}
			
		
	}

}
