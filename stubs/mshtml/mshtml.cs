// Stand-in for mshtml, the interop of Internet Explorer's MSHTML type library (Microsoft.mshtml).
// Declares only the document, element, window and event members the browser panes read; the plain
// document behind them is made by the AxSHDocVw stand-in's web browser control.
using System.Runtime.InteropServices;

namespace mshtml
{
	[Guid("3050F25E-98B5-11CF-BB82-00AA00BDCE0B")]
	public interface IHTMLStyle
	{
		string border { get; set; }
	}

	[Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B")]
	public interface IHTMLElement
	{
		string tagName { get; }
		string innerText { get; }
		IHTMLStyle style { get; }
	}

	[Guid("3050F434-98B5-11CF-BB82-00AA00BDCE0B")]
	public interface IHTMLElement2
	{
		int clientHeight { get; }
		int clientWidth { get; }
		int scrollHeight { get; }
		int scrollWidth { get; }
		int scrollTop { get; set; }
		int scrollLeft { get; set; }
	}

	// Named as the callers name it; holds the scroll members they reach through it.
	public interface IHTMLScroller
	{
		int scrollHeight { get; }
		int scrollTop { get; set; }
	}

	[Guid("3050F1D8-98B5-11CF-BB82-00AA00BDCE0B")]
	public interface IHTMLBodyElement
	{
		string scroll { get; set; }
	}

	[Guid("3050F5D2-98B5-11CF-BB82-00AA00BDCE0B")]
	public interface IHTMLInputElement
	{
		string type { get; }
	}

	[Guid("3050F32D-98B5-11CF-BB82-00AA00BDCE0B")]
	public interface IHTMLEventObj
	{
		int clientX { get; }
		int clientY { get; }
	}

	[Guid("332C4427-26CB-11D0-B483-00C04FD90119")]
	public interface IHTMLWindow2
	{
		void scrollBy(int x, int y);
	}

	[Guid("332C4425-26CB-11D0-B483-00C04FD90119")]
	public interface IHTMLDocument2
	{
		string title { get; }
		string url { get; }
		IHTMLElement body { get; }
		IHTMLElement activeElement { get; }
		IHTMLWindow2 parentWindow { get; }
	}

	[Guid("3050F69A-98B5-11CF-BB82-00AA00BDCE0B")]
	public interface IHTMLDocument4
	{
		void focus();
	}
}
