namespace AutoRunHandler {
    public partial class AutoRunHandler {
        private static AutoRunHandler m_handler;
        // The native AutoPlayHandler (shell AutoPlay hook) kept these; they are plain fields here (see the autoplay issue).
        private System.IntPtr m_hWnd;
        private uint m_message;
        private string m_path = "";
        private string m_label = "";
        private uint m_type;
        private uint m_serialNumber;
        private bool m_bSupportMusic;
        private bool m_bSupportDVD;
        /// <summary>The window that gets the message when a disc or device asks to auto-play; the message is WM_APP-based.</summary>
        public AutoRunHandler(System.IntPtr hWnd) {
            m_hWnd = hWnd;
            m_message = 0x8000 + 0x0A70;
            m_handler = this;
        }
        public AutoRunHandler.AutoRunProc m_pProc;
        public static AutoRunHandler GetHandler() {
            return m_handler;
        }
        public System.IntPtr Window {
            get {
                return m_hWnd;
            }
        }
        public string Path {
            get {
                return m_path;
            }
        }
        public string Label {
            get {
                return m_label;
            }
        }
        public uint SerialNumber {
            get {
                return m_serialNumber;
            }
        }
        public uint Type {
            get {
                return m_type;
            }
        }
        public uint Message {
            get {
                return m_message;
            }
        }
        public bool bSupportMusic {
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                m_bSupportMusic = value;
            }
        }
        public bool bSupportDVD {
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                m_bSupportDVD = value;
            }
        }
        public delegate bool AutoRunProc(string path, int type, string label, int serialNo);
        public enum AutoRunType : int {
            AUTOPLAYVIDEO = 512,
            AUTOPLAYMUSIC = 256,
            AUTOPLAYPIX = 128,
            UNKNOWNCONTENT = 64,
            BLANKDVD = 32,
            BLANKCD = 16,
            DVDMOVIE = 8,
            AUDIOCD = 4,
            AUTORUNINF = 2,
        }
    }
}
