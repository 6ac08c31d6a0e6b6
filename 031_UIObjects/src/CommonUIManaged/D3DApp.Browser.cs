// Part of D3DApp (written, declared nowhere): what the browser panes ask of the program window.
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CommonUIManaged.UIObjects;

namespace CommonUIManaged
{
	public partial class D3DApp
	{
		/// <summary>The message hook a browser pane chains to (CallNextHookEx); 0 while none is set.</summary>
		public int hMessageHook { get; set; }

		/// <summary>Posts a message whose lParam is a pointer (pointer-sized, so it stays whole on 64-bit).</summary>
		[DllImport("user32.dll", EntryPoint = "PostMessageW")]
		public static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		public void RaiseKeyDownEvent(UIObject target, KeyEventArgs e) { if (View != null) View.RaiseKeyDownEvent(target, e); }
		public void RaiseKeyUpEvent(UIObject target, KeyEventArgs e) { if (View != null) View.RaiseKeyUpEvent(target, e); }

		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				case (int)CommonUIManaged.D3D.Window.WindowMessages.WM_PARSEDNAVIGATE:
					string url = Marshal.PtrToStringUni(m.LParam);
					Marshal.FreeHGlobal(m.LParam);
					if (DeferNavigate != null)
						DeferNavigate(url.TrimEnd('\0'));
					return;
				case (int)CommonUIManaged.D3D.Window.WindowMessages.WM_CLOSEANDDOTHINGS:
					Close();
					if (!string.IsNullOrEmpty(LaunchOnExitExe))
						Process.Start(LaunchOnExitExe, LaunchOnExitExeCmd ?? "");
					return;
				case 1026:	// a pane's blocked action may go on now (PlayerBase.Notify: the player has ended)
					break;
			}
			if (m.Msg == 1026)	// PlayerBase.Notify, a pane's CleanUp: the panes a blocked action waits on go on, the player cleans up
			{
				if (EventBlockPaneAction != null)
					EventBlockPaneAction(this, EventArgs.Empty);
				if (player != null)
					player.FireEvent();
			}
			if (m.Msg == WM_DEVICECHANGE)
				DeviceChanged(m);
			AutoRunHandler.AutoRunHandler autoRun = AutoRunHandler.AutoRunHandler.GetHandler();
			if (autoRun != null && m.Msg == autoRun.Message)
				AutoLaunchDVD(autoRun);
			base.WndProc(ref m);
		}
	}
}
