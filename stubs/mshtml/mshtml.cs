// Stand-in for mshtml, the interop of Internet Explorer's MSHTML type library (Microsoft.mshtml).
// Declares only the document, element, window and event members the browser panes read; the plain
// document behind them is made by the AxSHDocVw stand-in's web browser control. As in tlbimp's output the
// interfaces are [ComImport], so the document can be handed out as a COM object (callers release it with
// Marshal.ReleaseComObject).
using System.Runtime.InteropServices;

namespace mshtml
{
	[ComImport, Guid("3050F25E-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IHTMLStyle
	{
		string border { get; set; }
	}

	[ComImport, Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IHTMLElement
	{
		string tagName { get; }
		string innerText { get; }
		IHTMLStyle style { get; }
	}

	[ComImport, Guid("3050F434-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IHTMLElement2
	{
		int clientHeight { get; }
		int clientWidth { get; }
		int scrollHeight { get; }
		int scrollWidth { get; }
		int scrollTop { get; set; }
		int scrollLeft { get; set; }
	}

	// Named as the callers name it; holds the scroll members they reach through it (the GUID is this stand-in's own).
	[ComImport, Guid("6D3B7A52-3C1E-4F0B-9A57-2F1C0C8E5A11"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IHTMLScroller
	{
		int scrollHeight { get; }
		int scrollTop { get; set; }
	}

	[ComImport, Guid("3050F1D8-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IHTMLBodyElement
	{
		string scroll { get; set; }
	}

	[ComImport, Guid("3050F5D2-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IHTMLInputElement
	{
		string type { get; }
	}

	[ComImport, Guid("3050F32D-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IHTMLEventObj
	{
		int clientX { get; }
		int clientY { get; }
	}

	[ComImport, Guid("332C4427-26CB-11D0-B483-00C04FD90119"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IHTMLWindow2
	{
		void scrollBy(int x, int y);
	}

	[ComImport, Guid("332C4425-26CB-11D0-B483-00C04FD90119"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IHTMLDocument2
	{
		string title { get; }
		string url { get; }
		IHTMLElement body { get; }
		IHTMLElement activeElement { get; }
		IHTMLWindow2 parentWindow { get; }
	}

	[ComImport, Guid("3050F69A-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IHTMLDocument4
	{
		void focus();
	}
}
