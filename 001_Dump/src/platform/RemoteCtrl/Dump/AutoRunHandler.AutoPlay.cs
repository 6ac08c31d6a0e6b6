// The managed half of AutoRunHandler whose native half (AutoRunHandler.dll: the AutoPlayHandler COM object registered in
// the running object table, decompiled in _tmp.cs) was C++. The shell asks AutoPlayHandler.AllowAutoPlay when a disc
// arrives; the handler keeps what arrived and posts the registered message to the window, which then reads Path, Type,
// Label and SerialNumber.
using System;
using System.Runtime.InteropServices;

namespace AutoRunHandler {
    public partial class AutoRunHandler {
        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
        private static extern uint RegisterWindowMessage(string lpString);
        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hWnd, uint msg, uint wParam, int lParam);

        public AutoRunHandler(IntPtr hWnd) {
            m_hWnd = hWnd;
            // Every caller that registers the same string gets the same message number, so the
            // window compares incoming messages against this value. Zero means the registration
            // failed.
            m_message = RegisterWindowMessage("AutoRunHandler");
            // The hook must exist before AutoRunCallback registers it. The shell can call
            // AllowAutoPlay as soon as registration is done.
            m_autoPlayHandler = new AutoPlayHandler(hWnd, m_message);
            m_AutoRunCallback = new AutoRunCallback(m_autoPlayHandler);
            m_handler = this;
        }

        // the shell's AutoPlay hook (IQueryCancelAutoPlay)
        private class AutoPlayHandler : ShellAutoPlay.IQueryCancelAutoPlay {
            public string Path = "", Label = "";
            public uint ContentType, SerialNumber;
            public int SupportDVD, SupportMusic;
            private readonly IntPtr m_hwnd;
            private readonly uint m_message;

            public AutoPlayHandler(IntPtr hwnd, uint message) { m_hwnd = hwnd; m_message = message; }

            // S_FALSE (1): the program takes the disc and the shell's AutoPlay is cancelled; S_OK (0): the shell goes on.
            public int AllowAutoPlay(string pszPath, uint dwContentType, string pszLabel, uint dwSerialNumber) {
                // A disc whose content type has a bit set for a kind of support that is off
                // (SupportDVD or SupportMusic is zero) is handed back to the shell.
                if ((dwContentType & 8u) != 0u && SupportDVD == 0)
                    return 0;
                if ((dwContentType & 4u) != 0u && SupportMusic == 0)
                    return 0;
                // With no window there is nobody to read the fields, so the shell keeps the disc.
                if (m_hwnd == IntPtr.Zero)
                    return 0;
                // The fields are written before the message is posted so the window finds them
                // set. A later disc overwrites them, so only the latest arrival is kept.
                Path = pszPath;
                ContentType = dwContentType;
                Label = pszLabel ?? "";
                SerialNumber = dwSerialNumber;
                // The result of the post is not checked, so the disc is claimed even if the
                // message never arrives.
                PostMessage(m_hwnd, m_message, 0u, 0);
                return 1;
            }
        }

        // the registration of the hook in the running object table, for the life of the handler
        public class AutoRunCallback : IDisposable {
            private readonly ShellAutoPlay.IQueryCancelAutoPlay m_registered;

            internal AutoRunCallback(ShellAutoPlay.IQueryCancelAutoPlay handler) {
                m_registered = handler;
                ShellAutoPlay.RunningObjectTable.Register(handler);
            }

            public void Dispose() { ShellAutoPlay.RunningObjectTable.Revoke(m_registered); }
        }
    }
}
