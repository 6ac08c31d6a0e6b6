using System;
using System.Collections.Specialized;
using System.IO;
using BelleNex;

namespace CommonUIManaged.Engine
{
	/// <summary>
	/// The machine's drives as the program lists them (My Computer, disc drives, cameras): their kind,
	/// name and free space, and the video disc a disc drive holds (a disc's folders tell it: VIDEO_TS is a
	/// DVD, DVD_RTAV a DVD-VR disc, BDAV a BDAV disc, MPEGAV a video CD).
	/// </summary>
	public class DriverInfo
	{
		/// <summary>Kinds of drives; a path that is no drive's root has none of them.</summary>
		public enum DriveType
		{
			LOCAL_DISK = 1,
			REMOVABLE_DISK = 2,
			NETWORK_DISC = 3,
			CD_DRIVE = 4
		}

		/// <summary>A disc drive's name and the video disc in it.</summary>
		public class DriveInformation
		{
			public string displayName = "";
			public DISC_TYPE videoType = DISC_TYPE.VIDEO_NONE;
		}

		// The device stand-ins' disc drives (README "Stand-ins"): a folder with device.txt under SIMPLEBURNENGINE_DEVICES (else
		// <install>\Devices) is the drive of its letter (Devices\F is "F:\"), holding a disc while media.txt is there, in disc\
		// (its volume label: media.txt's label=); the lists of available disc drives take those holding a written disc (a blank
		// one has no disc\), the list of all disc drives takes every one.
		private static string StandInDevices
		{
			get
			{
				string devices = Environment.GetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES");
				return string.IsNullOrEmpty(devices) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Devices") : devices;
			}
		}

		private static string StandInFolder(string drive)
		{
			string letter = (drive ?? "").TrimEnd('\\', '/');
			string folder = letter.Length == 2 && letter[1] == ':' ? Path.Combine(StandInDevices, letter.Substring(0, 1)) : null;
			return folder != null && File.Exists(Path.Combine(folder, "device.txt")) ? folder : null;
		}

		// The path of what is in the drive: a stand-in drive's disc folder (null with no disc), else the path itself.
		private static string DiscPath(string path)
		{
			string folder = StandInFolder(path);
			return folder == null ? path : File.Exists(Path.Combine(folder, "media.txt")) ? Path.Combine(folder, "disc") : null;
		}

		private static DriveInfo FindDrive(string path)
		{
			if (path == null)
				return null;
			string full = path.TrimEnd('\\', '/');
			foreach (DriveInfo drive in DriveInfo.GetDrives())
			{
				if (string.Compare(drive.Name.TrimEnd('\\', '/'), full, true) == 0)
					return drive;
			}
			return null;
		}

		private static DriveType TypeOf(DriveInfo drive)
		{
			switch (drive.DriveType)
			{
				case System.IO.DriveType.Fixed: return DriveType.LOCAL_DISK;
				case System.IO.DriveType.Removable: return DriveType.REMOVABLE_DISK;
				case System.IO.DriveType.Network: return DriveType.NETWORK_DISC;
				case System.IO.DriveType.CDRom: return DriveType.CD_DRIVE;
			}
			return 0;
		}

		private static StringCollection Drives(DriveType type, bool bReadyOnly)
		{
			StringCollection result = new StringCollection();
			foreach (DriveInfo drive in DriveInfo.GetDrives())
			{
				if (TypeOf(drive) == type && (!bReadyOnly || drive.IsReady))
					result.Add(drive.Name);
			}
			if (type == DriveType.CD_DRIVE && Directory.Exists(StandInDevices))
				foreach (string folder in Directory.GetDirectories(StandInDevices))
				{
					string letter = Path.GetFileName(folder) + ":\\";
					if (StandInFolder(letter) != null && (!bReadyOnly || Directory.Exists(DiscPath(letter))))
						result.Add(letter);
				}
			return result;
		}

		/// <summary>The kind of drive whose root the path is (none for other folders).</summary>
		public static DriveType GetType(string path)
		{
			DriveInfo drive = FindDrive(path);
			return drive != null ? TypeOf(drive) : StandInFolder(path) != null ? DriveType.CD_DRIVE : 0;
		}

		/// <summary>The volume label of the drive whose root the path is, or "".</summary>
		public static string GetDriveName(string path)
		{
			DriveInfo drive = FindDrive(path);
			string folder = StandInFolder(path), media = folder == null ? null : Path.Combine(folder, "media.txt");
			if (media != null)
				foreach (string line in File.Exists(media) ? File.ReadAllLines(media) : new string[0])
					if (line.StartsWith("label="))
						return line.Substring(6).Trim();
			try
			{
				return drive != null && drive.IsReady ? drive.VolumeLabel : "";
			}
			catch (IOException)
			{
				return "";
			}
		}

		public static bool IsNetDriver(string path)
		{
			return GetType(path) == DriveType.NETWORK_DISC;
		}

		/// <summary>Free bytes on the drive of the path.</summary>
		public static ulong GetDiscAvailableSpace(string path)
		{
			DriveInfo drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(path)));
			return drive.IsReady ? (ulong)drive.AvailableFreeSpace : 0;
		}

		/// <summary>The video disc in the drive (from its folders) and the drive's label.</summary>
		public static DriveInformation GetDriveInfo(string path)
		{
			DriveInformation info = new DriveInformation();
			info.displayName = GetDriveName(path);
			path = DiscPath(path);
			if (path == null)
				return info;
			if (Directory.Exists(Path.Combine(path, "VIDEO_TS")))
				info.videoType = DISC_TYPE.DVD;
			else if (Directory.Exists(Path.Combine(path, "DVD_RTAV")))
				info.videoType = DISC_TYPE.DVDVR;
			else if (Directory.Exists(Path.Combine(path, "BDAV")))
				info.videoType = DISC_TYPE.BDAV_Disc;
			else if (Directory.Exists(Path.Combine(path, "MPEGAV")))
				info.videoType = DISC_TYPE.VCD;
			return info;
		}

		public bool HasVideoDisc(string path)
		{
			return GetDriveInfo(path).videoType != DISC_TYPE.VIDEO_NONE;
		}

		public StringCollection GetAllFixedDrivers() { return Drives(DriveType.LOCAL_DISK, false); }
		public StringCollection GetAllNetworkDrives() { return Drives(DriveType.NETWORK_DISC, false); }
		public StringCollection GetAllCDDrivers() { return Drives(DriveType.CD_DRIVE, false); }
		public StringCollection GetAllAvailableCDDrivers() { return Drives(DriveType.CD_DRIVE, true); }

		/// <summary>The disc drives holding a video disc.</summary>
		public StringCollection GetAllAvailableVideoDrivers()
		{
			StringCollection result = new StringCollection();
			foreach (string drive in GetAllAvailableCDDrivers())
			{
				if (HasVideoDisc(drive))
					result.Add(drive);
			}
			return result;
		}

		/// <summary>The disc drives holding a video CD: each drive with its name.</summary>
		public ListDictionary GetAllAvailableVideoCDDrives()
		{
			ListDictionary result = new ListDictionary();
			foreach (string drive in GetAllAvailableCDDrivers())
			{
				DriveInformation info = GetDriveInfo(drive);
				if (info.videoType == DISC_TYPE.VCD)
					result.Add(drive, info.displayName);
			}
			return result;
		}

		/// <summary>The disc drives holding an audio CD (its tracks show as .cda files).</summary>
		public StringCollection GetAllAudioCDDrivers()
		{
			StringCollection result = new StringCollection();
			foreach (string drive in GetAllAvailableCDDrivers())
			{
				string disc = DiscPath(drive);
				if (Directory.Exists(disc) && Directory.GetFiles(disc, "*.cda").Length > 0)
					result.Add(drive);
			}
			return result;
		}

		/// <summary>Removable drives holding a camera's pictures (a DCIM folder).</summary>
		public StringCollection GetDigitalCamara()
		{
			StringCollection result = new StringCollection();
			foreach (string drive in Drives(DriveType.REMOVABLE_DISK, true))
			{
				if (Directory.Exists(Path.Combine(drive, "DCIM")))
					result.Add(drive);
			}
			return result;
		}

		/// <summary>Each disc drive with its information.</summary>
		public ListDictionary GetAllCDDrivesInfo()
		{
			ListDictionary result = new ListDictionary();
			foreach (string drive in GetAllCDDrivers())
				result.Add(drive, GetDriveInfo(drive));
			return result;
		}

		/// <summary>Bytes in use on the local disks.</summary>
		public ulong GetTotalUsedSapceforPhysicalDisks()
		{
			ulong used = 0;
			foreach (DriveInfo drive in DriveInfo.GetDrives())
			{
				if (TypeOf(drive) == DriveType.LOCAL_DISK && drive.IsReady)
					used += (ulong)(drive.TotalSize - drive.TotalFreeSpace);
			}
			return used;
		}
	}
}
