using System;
using System.Runtime.Remoting;
using System.Collections.Generic;

namespace AVC.SharedObject
{
    /// <summary>
    /// Remoting facade: each call runs in the hosting process and forwards to a static CServerLayer
    /// method. The class has no fields, so every client proxy shares the same server-side state,
    /// whichever instance it reaches.
    /// </summary>
    public class CSharedObject : MarshalByRefObject
    {
        /// <summary>
        /// 进程间通讯标识
        /// </summary>
        public const string MidIpcPortName = @"{ED2207BA-9867-49cf-86A4-F4F4A20E3BC9}";
        /// <summary>
        /// Both processes must use the same port name and object URI. Changing either value on one
        /// side only stops clients from finding the object.
        /// </summary>
        public const string MidIpcObjUri = @"SharedObject.WPFUI.IPCServer";

        /// <summary>
        /// Remoting creates the served instance itself, and that needs this public parameterless
        /// constructor.
        /// </summary>
        public CSharedObject()
        {
        }

        /// <summary>
        /// A null lease means the object never expires. Under the default lease, an idle server
        /// object would be disconnected, and later client calls would fail with a
        /// RemotingException.
        /// </summary>
        public override Object InitializeLifetimeService()
        {
            //生存期设为无穷大。　
            return null;
        }

        /// <summary>
        /// Check Before Launch Transcoding Tasks
        /// </summary>
        /// <returns></returns>
        public bool CheckLaunchPermission()
        {
            return CServerLayer._CheckLaunchPermission();
        }

        /// <summary>
        /// 添加转换文件（SOurce Files）
        /// </summary>
        /// <param name="bszFileName"></param>
        public void AddConvertFile(string bszFileName)
        {
            CServerLayer._AddConvertFile(bszFileName);
        }

        /// <summary>
        /// 用于检查当前视频格式是否是BDC，即是否允许转换
        /// </summary>
        /// <returns></returns>
        public bool GetVideoIsFixed()
        {
            return CServerLayer._GetVideoIsFixed();
        }

        /// <summary>
        /// 得到Media Format 显示名称,即为将转换的目标格式
        /// 20070523 已取消,使用GetCurrentVideoFormat获取当前格式
        /// </summary>
        /// <returns></returns>
        public string GetVideoProfileID()
        {
            return CServerLayer._GetVideoProfileID();
        }

        /// <summary>
        /// 检查文件的合法性
        /// </summary>
        /// <param name="bszFileName"></param>
        /// <returns></returns>
        public bool CheckFileValidate(string bszFileName)
        {
            return CServerLayer._CheckFileValidate(bszFileName);
        }

        /// <summary>
        /// 关闭所有任务，释放所有为转码文件创建的任务
        /// </summary>
        /// <returns></returns>
        public void CloseTasks()
        {
            CServerLayer._CloseTasks();
        }

        /// <summary>
        /// 退出程序时删除不处于连接状态的 Device ID
        /// </summary>
        /// <param name="bstrDeviceID"></param>
        public void DeleteOfflineDevice(string bstrDeviceID)
        {
            CServerLayer._DeleteOfflineDevice(bstrDeviceID);
        }

        public void DeleteSave()
        {
            CServerLayer._DeleteSave();
        }

        public void Destroy()
        {
            CServerLayer._Destroy();
        }

        /// <summary>
        /// 得到检测到的设备数量
        /// </summary>
        public int DevicesCount()
        {
            return CServerLayer._DevicesCount();
        }

        /// <summary>
        /// 得到目标文件夹路径
        /// </summary>
        /// <param name="pszPath"></param>
        public void GetTargetFolder(out string pszPath)
        {
            CServerLayer._GetTargetFolder(out pszPath);
        }

        /// <summary>
        /// 得到目标文件夹路径
        /// </summary>
        /// <param name="pszPathID"></param>
        public void GetTargetFolderID(out string pszPathID)
        {
            CServerLayer._GetTargetFolderID(out pszPathID);
        }

        public void GetTasksName(out string pszTaskName)
        {
            CServerLayer._GetTasksName(out pszTaskName);
        }

        /// <summary>
        /// 获取临时文件存放目录
        /// </summary>
        /// <param name="pszPath"></param>
        public void GetTempFolder(out string pszPath)
        {
            CServerLayer._GetTempFolder(out pszPath);
        }

        /// <summary>
        /// 枚举指定文件夹下的文件(首次调用)
        /// </summary>
        /// <param name="bszPath"></param>
        public void FindFileFirst(string bszPath, string bszFilter)
        {
            // Call this before FindFileNext. This class keeps no cursor of its own, so the
            // enumeration position lives behind CServerLayer and is shared by all clients.
            CServerLayer._FindFileFirst(bszPath, bszFilter);
        }

        /// <summary>
        /// 枚举指定文件夹下的文件(循环调用)
        /// </summary>
        /// <returns></returns>
        public void FindFileNext(out string pszName)
        {
            CServerLayer._FindFileNext(out pszName);
        }

        /// <summary>
        /// Out objects cross the process boundary. Each value therefore has to be serializable or a
        /// MarshalByRefObject, or the call fails while its result is being marshalled.
        /// </summary>
        public void GetAllAudioFormat(out Object pVarFormatDesc)
        {
            CServerLayer._GetAllAudioFormat(out pVarFormatDesc);
        }

        /// <summary>
        /// 枚举所有video格式
        /// </summary>
        /// <param name="pVarFormatDesc">目标格式</param>
        public void GetAllVideoFormat(out Object pVarFormatDesc)
        {
            CServerLayer._GetAllVideoFormat(out pVarFormatDesc);
        }

        /**
         * 20070927
         * 检查目标设备是否具有固定的输出视频格式，
         * 若是，则返回true
         */
        public bool GetAudioIsFixed()
        {
            return CServerLayer._GetAudioIsFixed();
        }

        /// <summary>
        /// 得到Media Format 显示名称,即为将转换的目标格式
        /// 20070523 已取消,使用GetCurrentAudioFormat获取当前格式
        /// </summary>
        /// <returns></returns>
        public string GetAudioProfileID()
        {
            return CServerLayer._GetAudioProfileID();
        }

        /// <summary>
        /// 得到目标文件夹路径
        /// </summary>
        /// <param name="pszPath"></param>
        public void GetAudioTargetFolder(out string pszPath)
        {
            CServerLayer._GetAudioTargetFolder(out pszPath);
        }

        /// <summary>
        /// 得到目标文件夹路径
        /// </summary>
        /// <param name="pszPathID"></param>
        public void GetAudioTargetFolderID(out string pszPathID)
        {
            CServerLayer._GetAudioTargetFolderID(out pszPathID);
        }

        /// <summary>
        /// 得到某个文件夹的可用空间,以MB为单位
        /// </summary>
        /// <param name="strFolder"></param>
        /// <returns></returns>
        public int GetAvailableSpace(string strFolder)
        {
            // An int of megabytes reaches at most 2,147,483,647 MB, about 2 PB, before it
            // overflows.
            return CServerLayer._GetAvailableSpace(strFolder);
        }

        /// <summary>
        /// 获得当前音频输出的格式
        /// </summary>
        /// <param name="pszFormatDesc"></param>
        public void GetCurrentAudioFormat(out string pszFormatDesc)
        {
            CServerLayer._GetCurrentAudioFormat(out pszFormatDesc);
        }

        /// <summary>
        /// 获得当前视频输出的格式
        /// </summary>
        /// <param name="pszFormatDesc"></param>
        public void GetCurrentVideoFormat(out string pszFormatDesc)
        {
            CServerLayer._GetCurrentVideoFormat(out pszFormatDesc);
        }

        /// <summary>
        /// 读取保存上次程序退出前所进行的任务
        /// </summary>
        public void LoadTasks()
        {
            CServerLayer._LoadTasks();
        }

        /// <summary>
        /// 暂停转换
        /// </summary>
        /// <param name="bPause"></param>
        public void PauseConvertAV(bool bPause)
        {
            CServerLayer._PauseConvertAV(bPause);
        }

        /// <summary>
        /// 刷新设备列表
        /// </summary>
        public void RefreshDeviceList()
        {
            CServerLayer._RefreshDeviceList();
        }

        /// <summary>
        /// 为音频任务设置Audio预设格式
        /// </summary>
        /// <param name="ID"></param>
        public void SetAudioFormattoCurrentMode(int ID)
        {
            CServerLayer._SetAudioFormattoCurrentMode(ID);
        }

        /// <summary>
        /// 读取所需要输出的格式文件名称&输出格式ID
        /// </summary>
        /// <returns></returns>
        public void SetAudioProfileID(string bstrProfileID)
        {
            CServerLayer._SetAudioProfileID(bstrProfileID);
        }

        /// <summary>
        /// 设置目标文件夹路径，以设置保存转换文件的路径
        /// </summary>
        /// <param name="bszPath"></param>
        public void SetAudioTargetFolder(string bszPath)
        {
            CServerLayer._SetAudioTargetFolder(bszPath);
        }

        /// <summary>
        /// 设置目标文件夹路径，以设置保存转换文件的路径
        /// </summary>
        /// <param name="bszPathID"></param>
        public void SetAudioTargetFolderID(string bszPathID)
        {
            CServerLayer._SetAudioTargetFolderID(bszPathID);
        }

        /// <summary>
        /// 设置当前设备(用于显示设备视图中选择的条目, 用于显示进度条等)
        /// </summary>
        /// <param name="bszDeviceID"></param>
        public void SetDestDevice(string bszDeviceID)
        {
            CServerLayer._SetDestDevice(bszDeviceID);
        }

        /// <summary>
        /// 转换后的存放路径
        /// </summary>
        /// <param name="bszDestPath"></param>
        public void SetDestPath(string bszDestPath)
        {
            CServerLayer._SetDestPath(bszDestPath);
        }

        /// <summary>
        /// 设置模式，默认是设备转换模式，否则为 文件/文件夹 单位转换模式
        /// </summary>
        /// <param name="mode"></param>
        public void SetMode(int mode)
        {
            CServerLayer._SetMode(mode);
        }

        /**
         * 20070927
                * 设置目标文件夹路径，以设置保存转换文件的路径
                */
        public void SetTargetFolder(string bszPath)
        {
            CServerLayer._SetTargetFolder(bszPath);
        }

        /**
        * 20070927
               * 设置目标文件夹路径，以设置保存转换文件的路径
               */
        public void SetTargetFolderID(string bszPathID)
        {
            CServerLayer._SetTargetFolderID(bszPathID);
        }

        /// <summary>
        /// 设置临时文件存放目录
        /// </summary>
        /// <param name="bszPath"></param>
        public void SetTempFolder(string bszPath)
        {
            CServerLayer._SetTempFolder(bszPath);
        }

        /// <summary>
        /// 设置临时文件存放目录
        /// </summary>
        /// <param name="bszTempPath"></param>
        public void SetTempPath(string bszTempPath)
        {
            CServerLayer._SetTempPath(bszTempPath);
        }

        /// <summary>
        /// 为视频任务设置预设格式
        /// </summary>
        /// <param name="ID"></param>
        public void SetVideoFormattoCurrentMode(int ID)
        {
            CServerLayer._SetVideoFormattoCurrentMode(ID);
        }

        /// <summary>
        /// 读取所需要输出的格式文件名称&输出格式ID
        /// </summary>
        /// <returns></returns>
        public void SetVideoProfileID(string bstrProfileID)
        {
            CServerLayer._SetVideoProfileID(bstrProfileID);
        }

        /// <summary>
        /// 一旦声明即开始转码
        /// </summary>
        public void StartConvertAV(bool bOnlyTransfer)
        {
            CServerLayer._StartConvertAV(bOnlyTransfer);
        }

        public void StartTasks()
        {
            CServerLayer._StartTasks();
        }

        public void StartTransferAV()
        {
            CServerLayer._StartTransferAV();
        }

        public void StopConvertAV(bool bDelete)
        {
            CServerLayer._StopConvertAV(bDelete);
        }

        /// <summary>
        /// The handle travels as a plain number, so it only identifies a window to code running in
        /// the same session.
        /// </summary>
        public void SetMsgHandle(System.IntPtr hMsgWnd)
        {
            CServerLayer._SetMsgHandle(hMsgWnd);
        }

        public bool IsConverting()
        {
            return CServerLayer._IsConverting();
        }

        public int GetMode()
        {
            return CServerLayer._GetMode();
        }

        public void GetCurrentDevice(out string bszDeviceID, out string bszDeviceName, out string bszDevRootMoniker)
        {
            CServerLayer._GetCurrentDevice(out bszDeviceID, out bszDeviceName, out bszDevRootMoniker);
        }

        public int CurrentDevIsOnline()
        {
            return CServerLayer._CurrentDevIsOnline();
        }

        public int GetWorkStatus()
        {
            return CServerLayer._GetWorkStatus();
        }

        public void StopTasks(bool bDeleteFile, bool bDeleteSaveFile, bool bSelfOnFinish)
        {
            CServerLayer._StopTasks(bDeleteFile, bDeleteSaveFile, bSelfOnFinish);
        }

        /// <summary>
        /// </summary>
        /// <param name="lScreenAdaptation">0:fit to width
        ///                                             1:fit to height
        ///                                             2:fill(will clip)
        ///                                             3:resize to fit(will distort)</param>
        /// <param name="lCompatibility">0--disable compatibility otpion
        ///                                             1--use MPEG4 codecs for AVC
        ///                                             2--use WMV/WMA 
        ///                                             3--fit to 320x240
        ///                                             4--widest compatibility
        ///                                             5--bdc device, fix profile
        ///                                             6--force full display device
        ///                                             7--enable DC filter
        ///                                             8--iPod compatibility
        ///                                             9--WMV video codecs
        ///                                             10--WMA audio codecs
        ///                                             11--MPEG4 video codecs for WM Profile
        ///                                             12--MP3 audio codecs for WM Profile
        ///                                             13--name the output file by date and time
        ///                                             14--name the output file by employee name</param>
        public void SetVideoExtraSettings(int lDeviceType, int lScreenAdaptation, int lCompatibility)
        {
            // None of the three values is range-checked here. Codes outside the documented lists
            // reach CServerLayer unchanged.
            CServerLayer._SetVideoExtraSettings(lDeviceType, lScreenAdaptation, lCompatibility);
        }

        /// <summary>
        /// List&lt;string&gt; is serializable, so a remote caller receives a copy. Changes to it do
        /// not reach the server.
        /// </summary>
        public List<string> GetDeviceDesc(int lIndex)
        {
            return CServerLayer._GetDeviceDesc(lIndex);
        }

        /// <summary>
        /// 检查目标文件夹或临时文件夹是否合法、可写
        /// </summary>
        /// <param name="bszPath"></param>
        /// <param name="bIsTempFolder"></param>
        /// <returns></returns>
        public bool IsPathWritable(string bszPath, bool bIsTempFolder)
        {
            return CServerLayer._IsPathWritable(bszPath, bIsTempFolder);
        }

        /// <summary>
        /// 枚举设备所支持的Audio格式,用于填充Profile下拉框
        /// </summary>
        /// <returns></returns>
        public void EnumAudioFormat(out Object pvarID, out Object pvarFormatName, out Object pvarExt)
        {
            CServerLayer._EnumAudioFormat(out pvarID, out pvarFormatName, out pvarExt);
        }

        /// <summary>
        /// 枚举设备所支持的视频转换预设
        /// </summary>
        /// <returns></returns>
        public void EnumVideoProfiles(out Object pVarProfileID, out Object pVarProfileName, out Object pvarExt)
        {
            CServerLayer._EnumVideoProfiles(out pVarProfileID, out pVarProfileName, out pvarExt);
        }

        /// <summary>
        /// 获取当前设置参数
        /// </summary>
        /// <param name="pScreenAdaptation"></param>
        /// <param name="pCompatibility"></param>
        public void GetVideoExtraSettings(int lDeviceType, out int pScreenAdaptation, out int pCompatibility)
        {
            CServerLayer._GetVideoExtraSettings(lDeviceType, out pScreenAdaptation, out pCompatibility);
        }

        /// <summary>
        /// 获得转换完成的文件列表,只有一部分文件完成时使用
        /// pVarOKSrcFiles:转换成功的原文件列表
        /// pVarOKDstFiles:转换成功后的新文件列表
        /// pVarFailedSrcFiles:转换失败的原文件列表
        /// </summary>
        public void GetFinishedStatus(int lFlag, out Object pVarOKSrcFiles, out Object pVarOKDstFiles, out Object pVarFailedSrcFiles)
        {
            CServerLayer._GetFinishedStatus(lFlag, out pVarOKSrcFiles, out pVarOKDstFiles, out pVarFailedSrcFiles);
        }
    }
}
