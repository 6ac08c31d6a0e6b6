/*
 * Powers off the machine from the running process through Win32 calls. ShutDownSystem opens the
 * process token, enables the shutdown privilege in it, then asks Windows to shut down and power
 * off.
 */
using System;

using System.Runtime.InteropServices;

namespace CommonUIManaged.Engine
{
	public class SystemTools 
	{
		 
		internal const int SE_PRIVILEGE_ENABLED = 0x00000002;
		internal const int TOKEN_QUERY = 0x00000008;
		internal const int TOKEN_ADJUST_PRIVILEGES = 0x00000020;
		internal const string SE_SHUTDOWN_NAME = "SeShutdownPrivilege";
		internal const int EWX_LOGOFF = 0x00000000;
		internal const int EWX_SHUTDOWN = 0x00000001;
		internal const int EWX_REBOOT = 0x00000002;
		internal const int EWX_FORCE = 0x00000004;
		internal const int EWX_POWEROFF = 0x00000008;
		internal const int EWX_FORCEIFHUNG = 0x00000010;

		[DllImport("kernel32.dll", ExactSpelling=true)]
		internal static extern IntPtr GetCurrentProcess();
    
		[DllImport("advapi32.dll", SetLastError=true, ExactSpelling=true)]
		internal static extern bool OpenProcessToken(IntPtr h, int acc, ref IntPtr phtok);

		[DllImport("advapi32.dll", SetLastError=true)]
		internal static extern bool LookupPrivilegeValue(string host, string name, ref long pluid);
    
		/// <summary>
		/// Matches a TOKEN_PRIVILEGES holding one entry: a count, the privilege LUID as a 64-bit
		/// value, and its attribute flags, packed with no padding.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack=1)]
		internal struct TokPriv1Luid
		{
			public int Count;
			public long Luid;
			public int Attr;
		}
  
		[DllImport("advapi32.dll", SetLastError=true, ExactSpelling=true)]
		internal static extern bool AdjustTokenPrivileges(IntPtr htok, bool disall, ref TokPriv1Luid newst, int len, IntPtr prev, IntPtr relen);
    
		[DllImport("user32.dll", SetLastError=true, ExactSpelling=true)]
		internal static extern bool ExitWindowsEx(int flg, int rea);

		public static void ShutDownSystem()
		{
			TokPriv1Luid     tp;
			IntPtr           hproc = GetCurrentProcess();
			IntPtr           htok = IntPtr.Zero;
			OpenProcessToken(hproc, TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, ref htok);
			tp.Count = 1;
			tp.Luid  = 0;
			tp.Attr  = SE_PRIVILEGE_ENABLED;
			LookupPrivilegeValue(null, SE_SHUTDOWN_NAME, ref tp.Luid);
			// A zero length and null pointers request no copy of the previous privilege state.
			AdjustTokenPrivileges(htok, false, ref tp, 0, IntPtr.Zero, IntPtr.Zero);
			// The flags combine to 0x9, shutdown plus power-off, and the call needs the shutdown
			// privilege enabled above.
			ExitWindowsEx(EWX_SHUTDOWN | EWX_POWEROFF, 0);
		}

	}
}
