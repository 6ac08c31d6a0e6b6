/*
 * Entry is a disposable object whose constructor and Dispose run no managed code. Remote keeps
 * remote-control state: a pressed flag that callers both read and write, a special key code
 * offered as a SpecialKeys value, and a library handle released on Dispose.
 */
namespace RemoteCtrl {
    public class Entry : System.IDisposable {
        public Entry() {
            // Module.__crt_dll_initialize(): the native DLL's C runtime; nothing to start in managed code
        }
        public virtual void Dispose() {
            // Module.__crt_dll_terminate(): see the constructor
        }
    }
    public partial class Remote : System.IDisposable {
        private bool m_bRemotePressed;
        private string[] m_pRemotes;
        private int m_nRemoteCount;
        private int m_nSpecialKey;
        private System.IntPtr hMOD;
        /// <summary>
        /// Only hMOD is released; the pressed flag, the remote names, the count and the key code
        /// are left as they are.
        /// </summary>
        public virtual unsafe void Dispose() {
            FreeLibrary(hMOD);
        }
        public bool RemotePressed {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                return m_bRemotePressed;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                m_bRemotePressed = value;
            }
        }
        /// <summary>
        /// Casts the stored int with no check, so a code that matches no member still comes back as
        /// an unnamed SpecialKeys value.
        /// </summary>
        public Remote.SpecialKeys SpeicalRemoteKey {
            get {
                return (Remote.SpecialKeys)m_nSpecialKey;
            }
        }
        public enum SpecialKeys : int {
            RM_FWD = 134217731,
            RM_Rev = 67108867,
            RM_Pause = -2147483645,
            RM_Play = 1073741827,
            MyVideos = 8196,
            MyPictures = 4100,
            MyMusic = 2052,
            MyDVD = 32772,
            RemoteHome = 260,
            DVDAngle = 65540,
            DVDAudio = 131076,
            DVDMenu = 262148,
            DVDSubtitle = 524292,
        }
    }
}
