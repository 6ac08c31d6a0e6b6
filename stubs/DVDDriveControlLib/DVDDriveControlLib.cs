// Stand-in for DVDDriveControlLib, the interop of the DVD drive control COM server (drive region, eject).
// A DVD drive is a folder here. The drive's region setting and its remaining changes are kept in a small file in
// that folder ("DRIVEREGION": "<region> <changes left>"); an RPC-2 drive starts with no region and 5 changes.
// The disc's region mask is read from VIDEO_TS\VIDEO_TS.IFO (byte 0x23: a set bit is a region the disc won't play in).
// A drive letter ("F:") is the device stand-ins' drive folder of that letter (SIMPLEBURNENGINE_DEVICES, else <program
// folder>\Devices), its disc in the folder's disc\; any other folder is both drive and disc.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace DVDDriveControlLib
{
	public struct DVDRegion
	{
		public uint CopySystem;
		public uint RegionData;
		public uint SystemRegion;
		public uint ResetCount;
	}

	public class DriveControlClass
	{
		const string RegionFile = "DRIVEREGION";
		const uint NewDriveChanges = 5;

		private static string Folder(string drive)
		{
			string letter = (drive ?? "").TrimEnd('\\', '/'), devices = Environment.GetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES");
			string folder = letter.Length == 2 && letter[1] == ':' ? Path.Combine(string.IsNullOrEmpty(devices) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Devices") : devices, letter.Substring(0, 1)) : drive;
			if (folder == null || !Directory.Exists(folder))
				throw new COMException("No such drive: " + drive, unchecked((int)0x80070015));	// ERROR_NOT_READY
			return folder;
		}

		private static string Disc(string drive)
		{
			string folder = Folder(drive);
			return folder == drive ? folder : Path.Combine(folder, "disc");
		}

		public DVDRegion GetDVDDriveRegion(string drive)
		{
			string folder = Folder(drive);
			DVDRegion region = new DVDRegion();
			region.ResetCount = NewDriveChanges;
			string file = Path.Combine(folder, RegionFile);
			if (File.Exists(file))
			{
				string[] parts = File.ReadAllText(file).Split(new char[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
				region.SystemRegion = uint.Parse(parts[0]);
				region.ResetCount = uint.Parse(parts[1]);
			}
			string ifo = Path.Combine(Path.Combine(Disc(drive), "VIDEO_TS"), "VIDEO_TS.IFO");
			if (File.Exists(ifo))
			{
				byte[] head = new byte[0x24];
				using (FileStream s = File.OpenRead(ifo))
					if (s.Read(head, 0, head.Length) == head.Length)
						region.RegionData = head[0x23];
			}
			return region;
		}

		public void SetDVDDriveRegion(string drive, int region)
		{
			DVDRegion current = GetDVDDriveRegion(drive);
			if (region < 1 || region > 8)
				throw new COMException("Invalid region " + region, unchecked((int)0x80070057));	// E_INVALIDARG
			if (current.ResetCount == 0)
				throw new COMException("The drive's region can no longer be changed", unchecked((int)0x80070005));	// E_ACCESSDENIED
			File.WriteAllText(Path.Combine(Folder(drive), RegionFile), region + " " + (current.ResetCount - 1));
		}

		/// <summary>A folder drive has no tray: ejecting only checks the drive is there.</summary>
		public void Eject(string drive)
		{
			Folder(drive);
		}
	}
}
