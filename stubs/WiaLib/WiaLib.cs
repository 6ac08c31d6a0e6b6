// Stand-in for the WIA image import COM server (WiaLib.GetImageClass) and the camera behind it. A camera is a folder: each
// folder under WiaLib\Devices in the user's application data folder is one device, and its pictures (in it or its
// subfolders, e.g. DCIM) are what the camera holds. RunGetImage shows the device's picture-selection dialog (every picture
// listed with a check box); RunTransferImage copies the next chosen picture into the destination folder and raises
// TransferingInformation with the share done so far and the picture's name. The interfaces are those of 030 WiaLib.cs,
// which holds the coclass in the same file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WiaLib
{
	[CoClass(typeof(GetImageClass)), Guid("5E5D6FBE-B97D-483B-AE5A-50B7B0988BC1")]
	public interface GetImage : IGetImage
	{
	}

	[ComImport, Guid("5E5D6FBE-B97D-483B-AE5A-50B7B0988BC1"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
	public interface IGetImage
	{
		[DispId(1)] void GetDeviceNum(ref int pulDeviceNum);
		[DispId(3)] string[] GetStorage();
		[DispId(4)] void RunTransferImage([In, MarshalAs(UnmanagedType.BStr)] string bstrPathToSave);
		[DispId(5)] void RunGetImage([In] uint hwndParent);
		[DispId(6)] void GetSelectedCount(ref int count);
	}

	[ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("2F39D0B5-B1BB-4FD2-984D-5AAB59F4C464")]
	public interface _IGetImageEvents
	{
		[DispId(1)] void TransferingInformation([In] double percent, [In, MarshalAs(UnmanagedType.BStr)] string name);
	}

	public interface _IGetImageEvents_Event
	{
		event _IGetImageEvents_TransferingInformationEventHandler TransferingInformation;
	}

	[ComVisible(false)]
	public delegate void _IGetImageEvents_TransferingInformationEventHandler([In] double percent, [In, MarshalAs(UnmanagedType.BStr)] string name);

	public class GetImageClass : IGetImage, GetImage, _IGetImageEvents_Event
	{
		static readonly string[] PictureExtensions = { ".jpg", ".jpeg", ".tif", ".tiff", ".png", ".bmp", ".gif", ".crw", ".cr2", ".nef" };

		public event _IGetImageEvents_TransferingInformationEventHandler TransferingInformation;

		readonly List<string> selected = new List<string>();
		int transferred;

		public static string DevicesFolder
		{
			get { return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "WiaLib"), "Devices"); }
		}

		static string[] Devices()
		{
			if (!Directory.Exists(DevicesFolder)) return new string[0];
			string[] d = Directory.GetDirectories(DevicesFolder);
			Array.Sort(d, StringComparer.OrdinalIgnoreCase);
			return d;
		}

		static List<string> Pictures(string device)
		{
			List<string> files = new List<string>();
			foreach (string f in Directory.GetFiles(device, "*", SearchOption.AllDirectories))
				if (Array.IndexOf(PictureExtensions, Path.GetExtension(f).ToLowerInvariant()) >= 0) files.Add(f);
			files.Sort(StringComparer.OrdinalIgnoreCase);
			return files;
		}

		public void GetDeviceNum(ref int pulDeviceNum) { pulDeviceNum = Devices().Length; }

		// the storage of each device: its folder
		public string[] GetStorage() { return Devices(); }

		// The selection dialog of the first device; no device is an error, as with WIA.
		public void RunGetImage(uint hwndParent)
		{
			string[] devices = Devices();
			if (devices.Length == 0) throw new COMException("No WIA device", unchecked((int)0x80210015));
			selected.Clear();
			transferred = 0;
			List<string> pictures = Pictures(devices[0]);
			using (Form dialog = new Form())
			{
				dialog.Name = "WiaSelectPictures";
				dialog.Text = Path.GetFileName(devices[0]);
				CheckedListBox list = new CheckedListBox { Name = "pictures", Dock = DockStyle.Fill, CheckOnClick = true };
				foreach (string p in pictures) list.Items.Add(p.Substring(devices[0].Length).TrimStart(Path.DirectorySeparatorChar));
				Button ok = new Button { Name = "ok", Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
				Button cancel = new Button { Name = "cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
				dialog.Controls.Add(list);
				dialog.Controls.Add(ok);
				dialog.Controls.Add(cancel);
				dialog.AcceptButton = ok;
				dialog.CancelButton = cancel;
				IWin32Window owner = hwndParent == 0 ? null : new Owner((IntPtr)hwndParent);
				if (dialog.ShowDialog(owner) == DialogResult.OK)
					foreach (int i in list.CheckedIndices) selected.Add(pictures[i]);
			}
		}

		class Owner : IWin32Window
		{
			public Owner(IntPtr handle) { Handle = handle; }
			public IntPtr Handle { get; private set; }
		}

		public void GetSelectedCount(ref int count) { count = selected.Count; }

		// copies the next chosen picture into bstrPathToSave
		public void RunTransferImage(string bstrPathToSave)
		{
			if (transferred >= selected.Count) return;
			string source = selected[transferred];
			Directory.CreateDirectory(bstrPathToSave);
			string target = Path.Combine(bstrPathToSave, Path.GetFileName(source));
			for (int n = 1; File.Exists(target); n++)
				target = Path.Combine(bstrPathToSave, Path.GetFileNameWithoutExtension(source) + " (" + n + ")" + Path.GetExtension(source));
			File.Copy(source, target);
			transferred++;
			if (TransferingInformation != null) TransferingInformation(100.0 * transferred / selected.Count, Path.GetFileName(target));
		}
	}
}
