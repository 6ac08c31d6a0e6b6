/*
 * Collects user32 P/Invoke declarations and Win32 constants for window styles, class styles,
 * system-menu items and caption dragging, plus one helper that packs two 16-bit values into a
 * long. Nothing here holds state.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

/// <summary>
/// 关于窗口操作的声明封装类
/// </summary>
public class WindowsOperation
{
    /// <summary>
    /// 构造方法
    /// </summary>
    public WindowsOperation()
    {
    }

    public const ulong WS_CAPTION = 0xc00000;  // WS_BORDER | WS_DLGFRAME 
    public const ulong CS_BYTEALIGNCLIENT = 0x1000;

    /// <summary>
    /// GWL_STYLE and GCL_STYLE are the indexes that GetWindowLong/SetWindowLong and
    /// GetClassLong/SetClassLong take to reach window or class style bits.
    /// </summary>
    public const int GWL_STYLE = (-16);
    public const int GCL_STYLE = (-26);
    /// <summary>
    /// Sending WM_NCLBUTTONDOWN with HTCAPTION after ReleaseCapture makes the window act as if its
    /// caption were pressed, starting a move.
    /// </summary>
    public const int WM_NCLBUTTONDOWN = 0xA1;
    public const int HTCAPTION = 2;

    public const int MF_BYPOSITION = 0x400;
    public const int MF_BYCOMMAND = 0x00000000;
    public const int MF_GRAYED = 0x00000001;

    public const int SC_SIZE = 0xF000;
    public const int SC_MOVE = 0xF010;

    [DllImport("user32", EntryPoint = "SetWindowLong")]
    public static extern int SetWindowLongA(int hwnd, int nIndex, int dwNewLong);

    [DllImport("user32", EntryPoint = "GetWindowLong")]
    public static extern int GetWindowLongA(int hwnd, int nIndex);

    [DllImport("user32.dll")]
    public static extern bool ReleaseCapture();

    [DllImport("user32.dll")]
    public static extern int SendMessage(
        IntPtr hWnd,	    // handle to destination window 
        int Msg,	// message
        int wParam,	// first message parameter
        int lParam 	// second message parameter
        );	

    /// <summary>
    /// 获取指定窗口类的属性
    /// </summary>
    [DllImport("user32", EntryPoint = "GetClassLong")]
    public static extern int GetClassLongA(int hwnd, int nIndex);

    /// <summary>
    /// 改变指定窗口类的属性
    /// </summary>
    [DllImport("user32", EntryPoint = "SetClassLong", CharSet = CharSet.Ansi)]
    public static extern int SetClassLongA(int hwnd, int nIndex, int dwNewLong);

    /// <summary>
    /// 返回window.handle的系统菜单，控制菜单按钮
    /// </summary>
    [DllImport("user32")]
    public static extern IntPtr GetSystemMenu(IntPtr WindowHandle, int bReset);

    /// <summary>
    /// 激活或禁用菜单上可选择菜单项
    /// </summary>
    [DllImport("user32")]
    public static extern bool EnableMenuItem(IntPtr hMenu, int iIDItem, int iEnabled);

    /// <summary>
    /// 拼装长整型
    /// </summary>
    public static long MAKELONG(UInt16 a, UInt16 b)
    {
        // Shift binds tighter than |, so b fills bits 16-31 and a bits 0-15; a = 0x0001, b =
        // 0x0002 gives 0x00020001 (131073).
        long lResult = a | (long)b << 16;
        return lResult;
    }
}
