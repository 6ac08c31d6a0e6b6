// The managed half of RemoteCtrl.Remote whose native half (the remote receiver hook of RemoteCtrl.dll) was C++.
// The remote receiver is a device: its keys reach the program's window as messages. A remote's own buttons come as
// WM_APPCOMMAND from an OEM device; its digit and letter keys come as a key message right after the receiver's raw input
// (WM_INPUT). RemotePressed tells whether the key being handled came from the remote.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace RemoteCtrl {
    public partial class Remote : IMessageFilter {
        private const int WM_INPUT = 0x00FF, WM_KEYDOWN = 0x0100, WM_SYSKEYDOWN = 0x0104, WM_APPCOMMAND = 0x0319;
        private const int FAPPCOMMAND_MASK = 0xF000, FAPPCOMMAND_OEM = 0x1000;
        private bool m_bRemoteInput;

        [DllImport("kernel32.dll")]
        private static extern int FreeLibrary(IntPtr hModule);

        public Remote() {
            m_pRemotes = new string[0];
            // The filter sees messages only on the calling thread's message loop.
            Application.AddMessageFilter(this);
        }

        // Watches the window's messages: a key is the remote's when the receiver's input came just before it.
        public bool PreFilterMessage(ref Message m) {
            switch (m.Msg) {
                case WM_INPUT:
                    // The receiver's raw input arms the flag, and the next key-down consumes it.
                    m_bRemoteInput = true;
                    break;
                case WM_KEYDOWN:
                case WM_SYSKEYDOWN:
                    // A key with no raw input just before it counts as a keyboard key and clears
                    // RemotePressed.
                    m_bRemotePressed = m_bRemoteInput;
                    m_bRemoteInput = false;
                    break;
                case WM_APPCOMMAND:
                    // The device bits are in the high word of lParam. For example, a high word of
                    // 0x1032 masks to 0x1000, which is OEM, so the key came from the remote.
                    m_bRemotePressed = ((int)((long)m.LParam >> 16) & FAPPCOMMAND_MASK) == FAPPCOMMAND_OEM;
                    break;
            }
            // Returning false passes every message on to the window, so the filter only watches.
            return false;
        }
    }
}
