/*
 * Lets managed callers turn the screen saver on or off through a CScreenSaverCtl that the
 * constructor creates.
 */
namespace SystemInfo {
    public class ScreenSaver {
        private CScreenSaverCtl m_ctrlScreenSaver;
        public unsafe ScreenSaver() {
            CScreenSaverCtl control = new CScreenSaverCtl();
            bool constructed = false;
            try {
                if (control != null) {
                    m_ctrlScreenSaver = control;
                }
                constructed = true;
            } finally {
                if (!constructed) {
                    control = null; // Module.delete: managed, nothing to free
                }
            }
        }
        /// <summary>
        /// Write-only: true calls Enable and false calls Disable on that control, and there is no
        /// getter to read the state back.
        /// </summary>
        public unsafe bool Enable {
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                if (value) {
                    m_ctrlScreenSaver.Enable();
                } else {
                    m_ctrlScreenSaver.Disable();
                }
            }
        }
    }
}
