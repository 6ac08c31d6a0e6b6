namespace SystemInfo {
    public class ScreenSaver {
        private unsafe CScreenSaverCtl* m_ctrlScreenSaver;
        public unsafe ScreenSaver() {
            CScreenSaverCtl* control = (CScreenSaverCtl*)Module.@new(4u);
            bool constructed = false;
            try {
                if (control != null) {
                    m_ctrlScreenSaver = Module.ScreenSaverCtlConstruct(control);
                }
                constructed = true;
            } finally {
                if (!constructed) {
                    Module.delete((void*)control);
                }
            }
        }
        public unsafe bool Enable {
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                if (value) {
                    Module.ScreenSaverCtlEnable(m_ctrlScreenSaver);
                } else {
                    Module.ScreenSaverCtlDisable(m_ctrlScreenSaver);
                }
            }
        }
    }
}
