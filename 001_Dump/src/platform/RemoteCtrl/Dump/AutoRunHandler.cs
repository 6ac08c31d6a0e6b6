/*
 * Exposes one AutoPlay event held in an AutoPlayHandler through read-only properties, and pushes
 * two support switches into that handler as 1 or 0. The getters read the handler on every call
 * rather than caching, so they follow its latest values. GetHandler hands out one static instance,
 * and Window and Message return the stored window handle and message id.
 */
namespace AutoRunHandler {
    public partial class AutoRunHandler {
        private static AutoRunHandler m_handler;
        private AutoRunHandler.AutoRunCallback m_AutoRunCallback;
        private AutoPlayHandler m_autoPlayHandler;
        private System.IntPtr m_hWnd;
        private uint m_message;
        public AutoRunHandler.AutoRunProc m_pProc;
        public static AutoRunHandler GetHandler() {
            return m_handler;
        }
        public System.IntPtr Window {
            get {
                return m_hWnd;
            }
        }
        public unsafe string Path {
            get {
                return m_autoPlayHandler.Path;
            }
        }
        public unsafe string Label {
            get {
                return m_autoPlayHandler.Label;
            }
        }
        public unsafe uint SerialNumber {
            get {
                return m_autoPlayHandler.SerialNumber;
            }
        }
        public unsafe uint Type {
            get {
                return m_autoPlayHandler.ContentType;
            }
        }
        public uint Message {
            get {
                return m_message;
            }
        }
        /// <summary>
        /// Write-only: true is written to SupportMusic as 1 and false as 0, and bSupportDVD does
        /// the same for SupportDVD.
        /// </summary>
        public unsafe bool bSupportMusic {
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                m_autoPlayHandler.SupportMusic = value ? 1 : 0;
            }
        }
        public unsafe bool bSupportDVD {
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                m_autoPlayHandler.SupportDVD = value ? 1 : 0;
            }
        }
        public delegate bool AutoRunProc(string path, int type, string label, int serialNo);
        /// <summary>
        /// Every value is a distinct power of two from 2 to 512, so one content type can carry
        /// several of them and each is tested with a bitwise AND.
        /// </summary>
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
