// Stand-in for the CFMidLayer coclass of the AVC middle layer COM server (AVCMiddleLayer.dll, not available here).
// It "converts" plainly: each queued file is copied into the target folder (simple/folder mode) or into the root of the
// chosen device (device mode), reporting progress, finished, not-enough-space and errors through the _IFMidLayerEvents
// events from a worker thread, as the server does; audio files go to the audio target folder. A device is a folder under
// %APPDATA%/AVCMiddleLayer/Devices (its path is its ID, its name the device's name): a folder appearing there raises
// OnFMLDeviceConnect, one going OnFMLDeviceDisconnect (the device stays listed, offline, until DeleteOfflineDevice).
// Formats: it only copies, so its one format is "Original".
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using AVCMidLayerInterfacesLib;

namespace AVCMiddleLayer
{
	public class CFMidLayerClass : IFMiddleLayer, CFMidLayer, _IFMidLayerEvents_Event
	{
		// eAVCMessage codes the gadget handles (002 MyData/MessageList.cs)
		const int AVCM_ConvertError = 3, AVCM_CannotWriteDevice = 5, AVCM_CannotWriteTempFolder = 10;
		const int FMLM_CONVERT = 1, FMLM_TRANSFER = 2;
		const string TaskFileName = "AVCGadgetTasks.lst";

		public event _IFMidLayerEvents_OnFMLDeviceDisconnectEventHandler OnFMLDeviceDisconnect;
		public event _IFMidLayerEvents_OnFMLDeviceConnectEventHandler OnFMLDeviceConnect;
		public event _IFMidLayerEvents_OnFMLProgressEventHandler OnFMLProgress;
		public event _IFMidLayerEvents_OnFMLFinishedEventHandler OnFMLFinished;
		public event _IFMidLayerEvents_OnFMLErrorEventHandler OnFMLError;
		public event _IFMidLayerEvents_OnFMLNotEnoughSpaceEventHandler OnFMLNotEnoughSpace;
		public event _IFMidLayerEvents_OnFMLConvertModeChangeEventHandler OnFMLConvertModeChange;
		public event _IFMidLayerEvents_OnFMLActiveDeviceChangeEventHandler OnFMLActiveDeviceChange;
		public event _IFMidLayerEvents_OnFMLApmQuerySuspendEventHandler OnFMLApmQuerySuspend;
		public event _IFMidLayerEvents_OnFMLQueryEndSessionEventHandler OnFMLQueryEndSession;
		public event _IFMidLayerEvents_OnFMLExceed4GBEventHandler OnFMLExceed4GB;

		readonly object m_Lock = new object();
		readonly List<string> m_Tasks = new List<string>();
		List<string> m_OKSrc = new List<string>(), m_OKDst = new List<string>(), m_Failed = new List<string>();
		readonly List<string> m_Devices = new List<string>(), m_Connected = new List<string>();
		readonly Timer m_DeviceWatch;
		readonly Dictionary<int, int[]> m_ExtraSettings = new Dictionary<int, int[]>();
		FML_MODE m_Mode = FML_MODE.FM_SIMPLE;
		string m_TargetFolder = DefaultFolder(Environment.SpecialFolder.MyVideos);
		string m_AudioTargetFolder = DefaultFolder(Environment.SpecialFolder.MyMusic);
		string m_TargetFolderID = "", m_AudioTargetFolderID = "", m_DestDevice = "";
		string m_TempFolder = Path.GetTempPath();
		string m_AudioProfileID = "", m_VideoProfileID = "";
		string m_TasksName = "";
		Thread m_Worker;
		volatile bool m_Stop;
		volatile bool m_SelfOnFinish = true;
		bool m_Busy;

		static readonly string DeviceRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Path.Combine("AVCMiddleLayer", "Devices"));
		static readonly string[] AudioExtensions = { ".mp3", ".wma", ".wav", ".m4a", ".aac", ".ogg", ".flac" };

		public CFMidLayerClass()
		{
			WatchDevices(false);
			m_DeviceWatch = new Timer(o => WatchDevices(true), null, 1000, 1000);
		}

		static string DefaultFolder(Environment.SpecialFolder f)
		{
			string s = Environment.GetFolderPath(f);
			return s.Length > 0 ? s : Environment.GetFolderPath(Environment.SpecialFolder.Personal);
		}

		// ---- tasks ----
		public void AddConvertFile(string bszFileName)
		{
			lock (m_Lock) { if (!string.IsNullOrEmpty(bszFileName)) m_Tasks.Add(bszFileName); }
		}

		public void StartTasks()
		{
			lock (m_Lock)
			{
				if (m_Busy) return;
				if (m_Tasks.Count == 0) return;
				m_Busy = true;
				m_Stop = false;
				m_SelfOnFinish = true;
				string[] files = m_Tasks.ToArray();
				SaveTasks(files);
				m_Worker = new Thread(() => Run(files, m_Mode));
				m_Worker.IsBackground = true;
				m_Worker.Start();
			}
		}

		public void StartTransferAV() { StartTasks(); }

		public void StopTasks(bool bDeleteFile, bool bDeleteSaveFile, bool bSelfOnFinish)
		{
			m_SelfOnFinish = bSelfOnFinish;
			m_Stop = true;
			Thread t = m_Worker;
			if (t != null && t != Thread.CurrentThread) t.Join();
			lock (m_Lock)
			{
				if (bDeleteFile) foreach (string f in m_OKDst) { try { File.Delete(f); } catch (Exception) { } }
				m_Tasks.Clear();
			}
			if (bDeleteSaveFile) DeleteSave();
		}

		void Run(string[] files, FML_MODE mode)
		{
			int lMode = mode == FML_MODE.FM_DEVICE ? FMLM_TRANSFER : FMLM_CONVERT;
			string target = CurrentTarget(), audioTarget = mode == FML_MODE.FM_DEVICE ? target : m_AudioTargetFolder;
			lock (m_Lock) { m_OKSrc = new List<string>(); m_OKDst = new List<string>(); m_Failed = new List<string>(); }
			bool bStopped = false;
			try
			{
				if (mode == FML_MODE.FM_DEVICE && !Directory.Exists(target)) throw new DirectoryNotFoundException(target);
				Directory.CreateDirectory(target);
			}
			catch (Exception)
			{
				RaiseError(AVCM_CannotWriteDevice);
				Finish(lMode, false);
				return;
			}
			long needed = 0;
			foreach (string f in files) { try { needed += new FileInfo(f).Length; } catch (Exception) { } }
			long available = FreeSpace(target);
			if (available >= 0 && available < needed)
			{
				_IFMidLayerEvents_OnFMLNotEnoughSpaceEventHandler h = OnFMLNotEnoughSpace;
				if (h != null) h(target, (int)(available / 1024), (int)(needed / 1024));
				Finish(lMode, false);
				return;
			}
			DateTime start = DateTime.Now;
			for (int i = 0; i < files.Length; i++)
			{
				if (m_Stop) { bStopped = true; break; }
				string src = files[i];
				bool audio = Array.IndexOf(AudioExtensions, Path.GetExtension(src).ToLowerInvariant()) >= 0;
				string dst = Path.Combine(audio ? audioTarget : target, Path.GetFileName(src));
				Progress(lMode, i * 100 / files.Length, files.Length, i + 1, start, i, src, dst);
				try
				{
					Directory.CreateDirectory(Path.GetDirectoryName(dst));
					File.Copy(src, dst, true);
					lock (m_Lock) { m_OKSrc.Add(src); m_OKDst.Add(dst); }
				}
				catch (Exception)
				{
					lock (m_Lock) { m_Failed.Add(src); }
				}
				Progress(lMode, (i + 1) * 100 / files.Length, files.Length, i + 1, start, i + 1, src, dst);
			}
			if (m_Failed.Count > 0) RaiseError(AVCM_ConvertError);
			Finish(lMode, bStopped);
		}

		void Progress(int lMode, int lPercent, int nTotal, int nCurrent, DateTime start, int nDone, string src, string dst)
		{
			int left = 0;
			if (nDone > 0) left = (int)((DateTime.Now - start).TotalSeconds * (nTotal - nDone) / nDone);
			_IFMidLayerEvents_OnFMLProgressEventHandler h = OnFMLProgress;
			if (h != null) h(lMode, lPercent, nTotal, nCurrent, left, src, dst);
		}

		void Finish(int lMode, bool bStopped)
		{
			lock (m_Lock) { m_Tasks.Clear(); m_Busy = false; }
			if (!bStopped) DeleteSave();
			if (bStopped && !m_SelfOnFinish) return;
			_IFMidLayerEvents_OnFMLFinishedEventHandler h = OnFMLFinished;
			if (h != null) h(lMode);
		}

		void RaiseError(int code)
		{
			_IFMidLayerEvents_OnFMLErrorEventHandler h = OnFMLError;
			int ret;
			if (h != null) h(code, out ret);
		}

		static long FreeSpace(string folder)
		{
			try { return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(folder))).AvailableFreeSpace; }
			catch (Exception) { return -1; }
		}

		// ---- saved (unfinished) tasks ----
		string TaskFile { get { return Path.Combine(m_TempFolder, TaskFileName); } }

		void SaveTasks(string[] files)
		{
			try { File.WriteAllLines(TaskFile, files); }
			catch (Exception) { RaiseError(AVCM_CannotWriteTempFolder); }
		}

		public void LoadTasks()
		{
			lock (m_Lock)
			{
				m_TasksName = "";
				if (!File.Exists(TaskFile)) return;
				m_Tasks.Clear();
				foreach (string f in File.ReadAllLines(TaskFile)) if (f.Length > 0) m_Tasks.Add(f);
				if (m_Tasks.Count > 0) m_TasksName = TaskFile;
			}
		}

		public void GetTasksName(ref string pszTaskName) { pszTaskName = m_TasksName; }

		public void DeleteSave()
		{
			try { if (File.Exists(TaskFile)) File.Delete(TaskFile); } catch (Exception) { }
		}

		public void CloseTasks()
		{
			lock (m_Lock) { m_Tasks.Clear(); m_TasksName = ""; }
		}

		public void Destroy()
		{
			m_SelfOnFinish = false;
			m_Stop = true;
			m_DeviceWatch.Dispose();
		}

		// ---- mode and devices (a device is a folder; it is the target) ----
		public void SetMode(FML_MODE mode) { m_Mode = mode; }

		// Looks at the device folders: one that appeared is connected (and known from then on), one that went is disconnected.
		void WatchDevices(bool raise)
		{
			string[] now = Directory.Exists(DeviceRoot) ? Directory.GetDirectories(DeviceRoot) : new string[0];
			Array.Sort(now, StringComparer.Ordinal);
			List<string> connected = new List<string>(), disconnected = new List<string>();
			lock (m_Lock)
			{
				foreach (string d in now)
					if (!m_Connected.Contains(d)) { m_Connected.Add(d); connected.Add(d); if (!m_Devices.Contains(d)) m_Devices.Add(d); }
				foreach (string d in m_Connected.ToArray())
					if (Array.IndexOf(now, d) < 0) { m_Connected.Remove(d); disconnected.Add(d); }
			}
			if (!raise) return;
			foreach (string d in connected) { _IFMidLayerEvents_OnFMLDeviceConnectEventHandler h = OnFMLDeviceConnect; if (h != null) h(d); }
			foreach (string d in disconnected) { _IFMidLayerEvents_OnFMLDeviceDisconnectEventHandler h = OnFMLDeviceDisconnect; if (h != null) h(d); }
		}

		public int DevicesCount() { lock (m_Lock) { return m_Devices.Count; } }

		public void GetDeviceDesc(int lIndex, ref FML_DeviceDesc pDesc)
		{
			lock (m_Lock)
			{
				if (lIndex < 0 || lIndex >= m_Devices.Count) { pDesc = new FML_DeviceDesc(); return; }
				string d = m_Devices[lIndex];
				pDesc.bConnected = m_Connected.Contains(d) ? 1 : 0;
				pDesc.bszDeviceID = d;
				pDesc.bszDeviceID2 = d;
				pDesc.bszFriendlyName = Path.GetFileName(d);
				pDesc.bszRootMoniker = d;
			}
		}

		public void SetDestDevice(string bszDeviceID) { m_DestDevice = bszDeviceID ?? ""; }

		public void DeleteOfflineDevice(string bstrDeviceID)
		{
			lock (m_Lock) { if (!m_Connected.Contains(bstrDeviceID)) m_Devices.Remove(bstrDeviceID); }
		}

		string CurrentTarget()
		{
			if (m_Mode == FML_MODE.FM_DEVICE && m_DestDevice.Length > 0) return m_DestDevice;
			return m_TargetFolder;
		}

		// ---- folders ----
		public void GetTargetFolder(ref string pszPath) { pszPath = CurrentTarget(); }
		public void SetTargetFolder(string bszPath) { m_TargetFolder = bszPath; }
		public void GetTargetFolderID(ref string pszPathID) { pszPathID = m_TargetFolderID; }
		public void SetTargetFolderID(string bszPathID) { m_TargetFolderID = bszPathID; }
		public void GetAudioTargetFolder(ref string pszPath) { pszPath = m_AudioTargetFolder; }
		public void SetAudioTargetFolder(string bszPath) { m_AudioTargetFolder = bszPath; }
		public void GetAudioTargetFolderID(ref string pszPathID) { pszPathID = m_AudioTargetFolderID; }
		public void SetAudioTargetFolderID(string bszPathID) { m_AudioTargetFolderID = bszPathID; }
		public void GetTempFolder(ref string pszPath) { pszPath = m_TempFolder; }
		public void SetTempFolder(string bszPath) { m_TempFolder = bszPath; }
		public void SetTempPath(string bszTempPath) { m_TempFolder = bszTempPath; }

		// ---- formats and profiles (copying keeps the original format) ----
		public void GetAllAudioFormat(ref object pVarFormatDesc) { pVarFormatDesc = new string[] { "Original" }; }
		public void GetCurrentAudioFormat(ref string pszFormatDesc) { pszFormatDesc = "Original"; }
		public void SetAudioFormattoCurrentMode(int ID) { }
		public void GetAllVideoFormat(ref object pVarFormatDesc) { pVarFormatDesc = new string[] { "Original" }; }
		public void GetCurrentVideoFormat(ref string pszFormatDesc) { pszFormatDesc = "Original"; }
		public void SetVideoFormattoCurrentMode(int ID) { }
		public string GetAudioProfileID() { return m_AudioProfileID; }
		public void SetAudioProfileID(string bstrProfileID) { m_AudioProfileID = bstrProfileID; }
		public string GetVideoProfileID() { return m_VideoProfileID; }
		public void SetVideoProfileID(string bstrProfileID) { m_VideoProfileID = bstrProfileID; }
		public bool GetAudioIsFixed() { return false; }
		public bool GetVideoIsFixed() { return false; }

		public void GetVideoExtraSettings(int lDeviceType, ref int pScreenAdaptation, ref int pCompatibility)
		{
			int[] v;
			if (m_ExtraSettings.TryGetValue(lDeviceType, out v)) { pScreenAdaptation = v[0]; pCompatibility = v[1]; }
			else { pScreenAdaptation = 0; pCompatibility = 0; }
		}

		public void SetVideoExtraSettings(int lDeviceType, int lScreenAdaptation, int lCompatibility)
		{
			m_ExtraSettings[lDeviceType] = new int[] { lScreenAdaptation, lCompatibility };
		}

		public void GetFinishedStatus(ref object pVarOKSrcFiles, ref object pVarOKDstFiles, ref object pVarFailedSrcFiles)
		{
			lock (m_Lock)
			{
				pVarOKSrcFiles = m_OKSrc.Count > 0 ? m_OKSrc.ToArray() : null;
				pVarOKDstFiles = m_OKDst.Count > 0 ? m_OKDst.ToArray() : null;
				pVarFailedSrcFiles = m_Failed.Count > 0 ? m_Failed.ToArray() : null;
			}
		}
	}
}
