/*
 * Declares P/Invoke bindings to user32.dll for sending and posting window messages, finding
 * parent, ancestor and child windows, reading system metrics, and activating a window. SendMessage
 * and PostMessage bind to the ANSI entry points. The class has no access modifier, so it is
 * internal to its assembly.
 */
using System;
using System.Runtime.InteropServices;

namespace User32Space
{
    class User32
    {
        public enum SystemMetrics { SM_CXSCREEN = 0 }

        /// <summary>
        /// Callback for EnumChildWindows, called once per child window handle; returning false
        /// stops the enumeration.
        /// </summary>
        public delegate bool EnumChildWindowsProc(IntPtr hwnd,
                                ref IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern Int32 SendMessage(IntPtr hwnd, Int32 wMsg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "PostMessageA")]
        public static extern Int32 PostMessage(IntPtr hwnd, Int32 wMsg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr GetParent(IntPtr hwnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetAncestor(IntPtr hwnd, uint gaFlags);

        [DllImport("user32.dll")]
        public static extern bool EnumChildWindows(IntPtr hWndParent,
                                      EnumChildWindowsProc lpEnumFunc,
                                      ref IntPtr lParam);
        [DllImport("user32.dll")]
        public static extern Int32 GetSystemMetrics(Int32 nIndex);

        [DllImport("user32.dll")]
        public static extern Int32 SetForegroundWindow(IntPtr hWnd);
    }
}
