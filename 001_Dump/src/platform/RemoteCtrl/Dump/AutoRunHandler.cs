namespace AutoRunHandler {
    public partial class AutoRunHandler {
        private static AutoRunHandler m_handler;
        private unsafe AutoRunHandler.AutoRunCallback* m_AutoRunCallback;
        private unsafe AutoPlayHandler* m_autoPlayHandler;
        private unsafe HWND__* m_hWnd;
        private uint m_message;
        public AutoRunHandler.AutoRunProc m_pProc;
        public static AutoRunHandler GetHandler() {
            return m_handler;
        }
        public unsafe HWND__* Window {
            get {
                return m_hWnd;
            }
        }
        public unsafe string Path {
            get {
                return new string((char*)Module.GetPath(m_autoPlayHandler));
            }
        }
        public unsafe string Label {
            get {
                return new string((char*)Module.GetLabel(m_autoPlayHandler));
            }
        }
        public unsafe uint SerialNumber {
            get {
                return Module.GetSerialNumber(m_autoPlayHandler);
            }
        }
        public unsafe uint Type {
            get {
                return Module.GetContentType(m_autoPlayHandler);
            }
        }
        public uint Message {
            get {
                return m_message;
            }
        }
        public unsafe bool bSupportMusic {
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                *(int*)((nint)m_autoPlayHandler + 88) = value ? 1 : 0;
            }
        }
        public unsafe bool bSupportDVD {
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                *(int*)((nint)m_autoPlayHandler + 84) = value ? 1 : 0;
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
