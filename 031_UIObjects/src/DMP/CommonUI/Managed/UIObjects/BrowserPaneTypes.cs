// Small types BrowserPane and HelpBrowserPane use that the project declares nowhere.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CommonUIManaged.UIObjects
{
	/// <summary>The MSG a WH_GETMESSAGE hook receives (BrowserPane.HookProc reads its message).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct MSG
	{
		/// <summary>
		/// Field order and sizes follow the Win32 MSG, which the hook's pointer is read as with
		/// sequential layout. Reordering or resizing a field shifts every later one.
		/// </summary>
		public IntPtr hwnd;
		public uint message;
		public IntPtr wParam;
		public IntPtr lParam;
		public uint time;
		public int x, y;
	}

	/// <summary>The window's key state a forwarded key carries (View.OnKey).</summary>
	public class Window
	{
		/// <summary>
		/// The values are single bits, so states combine: Shift with Control is 3.
		/// </summary>
		[Flags]
		public enum KeyState { None = 0, Shift = 1, Control = 2, Alt = 4 }
	}

	/// <summary>Window messages and keys HelpBrowserPane compares a browser message with.</summary>
	public static class win32
	{
		public const int WM_KEYDOWN = 0x0100, WM_KEYUP = 0x0101;
		/// <summary>
		/// Keys values equal the virtual-key codes, so these compare directly with a key message's
		/// wParam.
		/// </summary>
		public const int VK_PRIOR = (int)Keys.PageUp, VK_NEXT = (int)Keys.PageDown;
	}

	/// <summary>Window messages IAPlayer sends to its browser windows.</summary>
	public class BrowserHost
	{
		public enum WM { SETREDRAW = 0x000B }
	}

	public partial class MessageBox
	{
		// a class, not an enum: a literal 0 given for a timeout must not pick this overload
		public sealed class DMXMessageBoxDefButton
		{
			public static readonly DMXMessageBoxDefButton Button1 = new DMXMessageBoxDefButton(), Button2 = new DMXMessageBoxDefButton(), Button3 = new DMXMessageBoxDefButton();
		}

		/// <summary>A box whose first button is the default one (the boxes put the first button in focus).</summary>
		public static System.Windows.Forms.DialogResult Show(string text, string caption, MessageBox.DMXMessageBoxButtons buttons, DMXMessageBoxDefButton defButton)
		{
			return Show(text, caption, buttons);
		}
	}
}

namespace CommonUIManaged.HTML_SDK
{
	/// <summary>The numbers of Experience.Type and Experience.PlayRate a page sets (BrowserPane's remote keys).</summary>
	public class DMXExperience
	{
		/// <summary>
		/// Each value is the DMX_Browser_MediaType number, so a cast either way keeps it.
		/// </summary>
		public enum PlayType { Audio = DMX_Browser_MediaType.DMX_Browser_MediaType_Audio, Video = DMX_Browser_MediaType.DMX_Browser_MediaType_Video }

		// the player's rates (BasicPlayer.PlayRate, BelleNex.PLAY_RATE)
		public enum PlaySpeed { Stop = 0, Pause = 1, Normal = 2, FastForward = 3, Rewind = 6 }
	}
}

namespace CommonUIManaged.D3D
{
	public class Window
	{
		/// <summary>The program's own messages to its window (D3DApp.WndProc).</summary>
		public enum WindowMessages
		{
			/// <summary>
			/// 0x8000 is WM_APP, where a program's private messages start, so these are 0x8101 and
			/// 0x8102.
			/// </summary>
			WM_PARSEDNAVIGATE = 0x8000 + 0x0101,	// lParam: the page to show, a Unicode string in global memory
			WM_CLOSEANDDOTHINGS = 0x8000 + 0x0102	// close, then start D3DApp.LaunchOnExitExe
		}
	}
}

/// <summary>The DMP engine's play states as Experience.PlayState holds them.</summary>
public class dmp
{
	/// <summary>
	/// Stopped, Paused and Playing share the numbers 0, 1 and 2 with DMXExperience.PlaySpeed's
	/// Stop, Pause and Normal.
	/// </summary>
	public enum PlayState { Stopped = 0, Paused = 1, Playing = 2, PlayFile = 3 }
}

namespace RemoteControl
{
	/// <summary>Buttons of the remote receiver as their key messages carry them.</summary>
	public interface IRemoteReceiver
	{
		public enum RemoteButton { Back = (int)Keys.Back, Space = (int)Keys.Space }
	}
}
