/*
 * Declares P/Invoke signatures into user32.dll for sending and posting window messages, walking
 * the window tree, enumerating child windows, reading system metrics and bringing a window to the
 * foreground. Every member is static extern except the empty constructor.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;


namespace User32Space
{
    public class User32
    {
        /// <summary>
        /// Callback for EnumChildWindows, called once per child window; returning false stops the
        /// enumeration.
        /// </summary>
        public delegate bool EnumChildWindowsProc(IntPtr hwnd, ref IntPtr lParam);

        public User32() { }

        /// <summary>
        /// SendMessageA waits until the target window has handled the message, while PostMessageA
        /// only queues it and returns at once.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern Int32 SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll", EntryPoint = "PostMessageA")]
        public static extern Int32 PostMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll")]
        public static extern IntPtr GetParent(IntPtr hwnd);
        [DllImport("user32.dll")]
        public static extern IntPtr GetAncestor(IntPtr hwnd, uint gaFlags);
        [DllImport("user32.dll")]
        public static extern bool EnumChildWindows(IntPtr hWndParent, User32.EnumChildWindowsProc lpEnumFunc, ref IntPtr lParam);
        [DllImport("user32.dll")]
        public static extern int GetSystemMetrics(int nIndex);
        [DllImport("user32.dll")]
        public static extern Int32 SetForegroundWindow(IntPtr hWnd);
        

    }
}
