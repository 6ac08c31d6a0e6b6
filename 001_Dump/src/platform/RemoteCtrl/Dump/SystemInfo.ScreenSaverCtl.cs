// The native half of SystemInfo.ScreenSaver (CScreenSaverCtl of SystemInfo.dll, C++): turns the screen saver off while
// the program plays and gives back the user's own setting afterwards.
using System;
using System.Runtime.InteropServices;

namespace SystemInfo {
    internal class CScreenSaverCtl {
        private const uint SPI_GETSCREENSAVEACTIVE = 0x0010, SPI_SETSCREENSAVEACTIVE = 0x0011;
        private bool m_disabled;
        private bool m_wasActive;

        [DllImport("user32.dll")]
        private static extern bool SystemParametersInfo(uint uiAction, uint uiParam, ref int pvParam, uint fWinIni);
        [DllImport("user32.dll", EntryPoint = "SystemParametersInfo")]
        private static extern bool SystemParametersInfoSet(uint uiAction, uint uiParam, IntPtr pvParam, uint fWinIni);

        public void Disable() {
            // A second call would record the already-disabled state as the user's own setting.
            if (m_disabled)
                return;
            int active = 0;
            // If the read fails, nothing has changed and m_disabled stays false, so Enable does
            // nothing.
            if (!SystemParametersInfo(SPI_GETSCREENSAVEACTIVE, 0, ref active, 0))
                return;
            m_wasActive = active != 0;
            // uiParam 0 switches the saver off. fWinIni 0 means the change is not written to the
            // user profile. m_disabled is true only if the set succeeded.
            m_disabled = SystemParametersInfoSet(SPI_SETSCREENSAVEACTIVE, 0, IntPtr.Zero, 0);
        }

        public void Enable() {
            if (!m_disabled)
                return;
            // This restores the state recorded by Disable, not simply "on".
            SystemParametersInfoSet(SPI_SETSCREENSAVEACTIVE, m_wasActive ? 1u : 0u, IntPtr.Zero, 0);
            m_disabled = false;
        }
    }
}
