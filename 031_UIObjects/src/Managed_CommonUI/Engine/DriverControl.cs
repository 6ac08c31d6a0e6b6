/*
 * Keeps a sorted map from drive path to DriverInfo.DriveInformation for the optical drives, which
 * is used to tell whether a drive's disc supports DVD auto launch. InitDriverList rebuilds the map
 * from DriverInfo.GetAllCDDrivesInfo. DriverChanged refreshes one entry and drops it if the path
 * is no longer a logical drive. bIsCDDriver asks Windows directly, without consulting the map.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using CommonUIManaged.Utility;
using BelleNex;

// 드라이버 정보를 가진 클래스...
// DVD AutoMenu를 할 수 있는 드라이버인지 판정...

namespace CommonUIManaged.Engine
{
	public class DriverControl
	{
		private System.Collections.SortedList m_nDriverList;
		
		public System.Collections.SortedList DriverList {get {return m_nDriverList;}}
		

		[DllImport("kernel32.dll", CharSet=CharSet.Auto)]
		private static extern uint GetDriveType([MarshalAs(UnmanagedType.LPTStr)] string rootPath);

		// 생성자
		public DriverControl()
		{
			m_nDriverList = new System.Collections.SortedList();
		}

		public void InitDriverList()
		{
			m_nDriverList.Clear();
			DriverInfo driverinfo = new DriverInfo();
			System.Collections.Specialized.ListDictionary driverlist = driverinfo.GetAllCDDrivesInfo();	
			
			foreach (System.Collections.DictionaryEntry entry in driverlist)
			{				
				// SortedList.Add throws on a duplicate key, so the check keeps the first entry for
				// each path.
				if(!m_nDriverList.Contains(entry.Key))
				{
					m_nDriverList.Add(entry.Key, entry.Value);
				}
			}
		}

		public void DriverChanged(string path)
		{
			// Serializes concurrent DriverChanged calls so the remove and re-add of one path do
			// not interleave.
			lock(this)
			{		
				string[]	lpLogicalDriverStrings; // 드라이버 논리 드라이브 목록
				DriverInfo.DriveInformation info; //드라이버 정보를 쓰기 위한 클래스	


				// 드라이버 정보를 리스트에서 삭제한다.
				lpLogicalDriverStrings = Environment.GetLogicalDrives();				
				info = DriverInfo.GetDriveInfo(path);

				m_nDriverList.Remove(path);

				// Array.IndexOf compares whole strings, so path must be written exactly as
				// GetLogicalDrives returns it, such as "D:\".
				int index = Array.IndexOf(lpLogicalDriverStrings, path);
				if (index != -1) 
				{ 
					m_nDriverList.Add(path, info);
				}
			}				
		}

		public void DeleteDriver(string path)
		{
			m_nDriverList.Remove(path);
		}

		// dvd auto launch를 지원할 수 있는 드라이버 인지 확인한다
		public bool bSupportDVDAutoLaunch(string path)
		{
			bool bSupport = false;

            DriverInfo.DriveInformation info;
			// The indexer returns null for an unknown path, which leaves the result false.
			info = (DriverInfo.DriveInformation)m_nDriverList[path];
			if(info != null)
			{
				bSupport = (info.videoType != DISC_TYPE.VIDEO_NONE);
			}
			
			return bSupport;
		}

		public bool bIsCDDriver(string path)
		{
			return DVD_DRIVE_MAGIC == GetDriveType(path);
		}

		/// <summary>
		/// 5 is the Win32 DRIVE_CDROM value returned by GetDriveType.
		/// </summary>
		private const uint DVD_DRIVE_MAGIC = 5;
	}
}
