// Stand-in for SHDocVw, the tlbimp interop of Internet Explorer's shdocvw.dll (Microsoft Internet Controls).
// Declares only what the program uses: the ready states, the command-state constants and the DWebBrowserEvents2 sink.
using System.Runtime.InteropServices;

namespace SHDocVw
{
	public enum tagREADYSTATE
	{
		READYSTATE_UNINITIALIZED = 0,
		READYSTATE_LOADING = 1,
		READYSTATE_LOADED = 2,
		READYSTATE_INTERACTIVE = 3,
		READYSTATE_COMPLETE = 4
	}

	public enum CommandStateChangeConstants
	{
		CSC_UPDATECOMMANDS = -1,
		CSC_NAVIGATEFORWARD = 1,
		CSC_NAVIGATEBACK = 2
	}

	/// <summary>
	/// Unlike the tlbimp interop, which marks this [ComImport] as an IDispatch dispinterface with a
	/// DispId on each event, this stub declares a plain managed interface carrying only the GUID.
	/// </summary>
	[Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D")]
	public interface DWebBrowserEvents2
	{
		void StatusTextChange(string Text);
		void ProgressChange(int Progress, int ProgressMax);
		void CommandStateChange(int Command, bool Enable);
		void DownloadBegin();
		void DownloadComplete();
		void TitleChange(string Text);
		void PropertyChange(string szProperty);
		void BeforeNavigate2(object pDisp, ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers, ref bool Cancel);
		void NewWindow2(ref object ppDisp, ref bool Cancel);
		void NavigateComplete2(object pDisp, ref object URL);
		void DocumentComplete(object pDisp, ref object URL);
		void OnQuit();
		void OnVisible(bool Visible);
		void OnToolBar(bool ToolBar);
		void OnMenuBar(bool MenuBar);
		void OnStatusBar(bool StatusBar);
		void OnFullScreen(bool FullScreen);
		void OnTheaterMode(bool TheaterMode);
		void WindowSetResizable(bool Resizable);
		void WindowSetLeft(int Left);
		void WindowSetTop(int Top);
		void WindowSetWidth(int Width);
		void WindowSetHeight(int Height);
		void WindowClosing(bool IsChildWindow, ref bool Cancel);
		void ClientToHostWindow(ref int CX, ref int CY);
		void SetSecureLockIcon(int SecureLockIcon);
		void FileDownload(ref bool Cancel);
		void NavigateError(object pDisp, ref object URL, ref object Frame, ref object StatusCode, ref bool Cancel);
		void PrintTemplateInstantiation(object pDisp);
		void PrintTemplateTeardown(object pDisp);
		void UpdatePageStatus(object pDisp, ref object nPage, ref object fDone);
		void PrivacyImpactedStateChange(bool bImpacted);
	}
}
