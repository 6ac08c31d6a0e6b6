// Part of Win32 (written, declared nowhere): the hook and key-state calls BrowserPane's message hook makes.
using System;
using System.Runtime.InteropServices;

namespace CommonUIManaged.UIObjects
{
	public partial class Win32
	{
		[DllImport("user32.dll")]
		public static extern uint CallNextHookEx(uint hhk, uint nCode, int wParam, int lParam);

		[DllImport("user32.dll")]
		public static extern short GetAsyncKeyState(int vKey);
	}
}
