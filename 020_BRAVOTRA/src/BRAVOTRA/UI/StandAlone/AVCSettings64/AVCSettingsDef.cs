/*
 * Declares the dispatch event interface through which AVCSettingsBrowser raises OnShowBrowserDlg
 * to COM clients, as dispatch ID 1.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AVCSettings64
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
    Guid("BEBBB4C0-FB56-4d38-AAB7-372A70651A63")]
    public interface IAVCSettings64Events
    {
        // show browser have done
        [DispId(0x01)]
        void OnShowBrowserDlg(int bDeviceMode, string strPath);
    }
}
