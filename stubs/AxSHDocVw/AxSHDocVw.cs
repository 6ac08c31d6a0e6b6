// Stand-in for AxSHDocVw, the aximp wrapper of Internet Explorer's WebBrowser ActiveX control (AxWebBrowser).
// Here the web browser is a plain WinForms control that draws the page's text plainly (wrapped at its width, scrolled by
// the body's scrollTop; no layout, pictures or styles). Navigate2 reads the page
// text of a file: URL or a local path (there is no network: other schemes end in NavigateError), parses the HTML
// plainly (title, body text and attributes), keeps a back/forward history, and raises the control's events in IE's
// order: BeforeNavigate2, DownloadBegin, NavigateComplete2, DownloadComplete, CommandStateChange, DocumentComplete.
// The document it exposes answers the mshtml and MsHtmHstInterop interfaces the browser panes read. Of script, only the body's
// onload calls on window.external (the HTML SDK's way into the host) run, after DocumentComplete.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting.Proxies;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using mshtml;
using MsHtmHstInterop;
using SHDocVw;

namespace AxSHDocVw
{
	public delegate void DWebBrowserEvents2_BeforeNavigate2EventHandler(object sender, DWebBrowserEvents2_BeforeNavigate2Event e);
	public delegate void DWebBrowserEvents2_NavigateComplete2EventHandler(object sender, DWebBrowserEvents2_NavigateComplete2Event e);
	public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object sender, DWebBrowserEvents2_DocumentCompleteEvent e);
	public delegate void DWebBrowserEvents2_NavigateErrorEventHandler(object sender, DWebBrowserEvents2_NavigateErrorEvent e);
	public delegate void DWebBrowserEvents2_NewWindow2EventHandler(object sender, DWebBrowserEvents2_NewWindow2Event e);
	public delegate void DWebBrowserEvents2_CommandStateChangeEventHandler(object sender, DWebBrowserEvents2_CommandStateChangeEvent e);

	public class DWebBrowserEvents2_BeforeNavigate2Event
	{
		public object pDisp, uRL, flags, targetFrameName, postData, headers;
		public bool cancel;
		public DWebBrowserEvents2_BeforeNavigate2Event(object pDisp, object uRL, object flags, object targetFrameName, object postData, object headers, bool cancel)
		{
			this.pDisp = pDisp; this.uRL = uRL; this.flags = flags; this.targetFrameName = targetFrameName;
			this.postData = postData; this.headers = headers; this.cancel = cancel;
		}
	}

	public class DWebBrowserEvents2_NavigateComplete2Event
	{
		public object pDisp, uRL;
		public DWebBrowserEvents2_NavigateComplete2Event(object pDisp, object uRL) { this.pDisp = pDisp; this.uRL = uRL; }
	}

	public class DWebBrowserEvents2_DocumentCompleteEvent
	{
		public object pDisp, uRL;
		public DWebBrowserEvents2_DocumentCompleteEvent(object pDisp, object uRL) { this.pDisp = pDisp; this.uRL = uRL; }
	}

	public class DWebBrowserEvents2_NavigateErrorEvent
	{
		public object pDisp, uRL, frame, statusCode;
		public bool cancel;
		public DWebBrowserEvents2_NavigateErrorEvent(object pDisp, object uRL, object frame, object statusCode, bool cancel)
		{
			this.pDisp = pDisp; this.uRL = uRL; this.frame = frame; this.statusCode = statusCode; this.cancel = cancel;
		}
	}

	public class DWebBrowserEvents2_NewWindow2Event
	{
		public object ppDisp;
		public bool cancel;
		public DWebBrowserEvents2_NewWindow2Event(object ppDisp, bool cancel) { this.ppDisp = ppDisp; this.cancel = cancel; }
	}

	public class DWebBrowserEvents2_CommandStateChangeEvent
	{
		public int command;
		public bool enable;
		public DWebBrowserEvents2_CommandStateChangeEvent(int command, bool enable) { this.command = command; this.enable = enable; }
	}

	public class AxWebBrowser : Control, ISupportInitialize
	{
		const int navOpenInNewWindow = 0x1;
		const int INET_E_RESOURCE_NOT_FOUND = unchecked((int)0x800C0005);	// no network here
		const int INET_E_OBJECT_NOT_FOUND = unchecked((int)0x800C0006);	// no such file

		private HtmlPage m_document;
		private string m_url = "";
		private tagREADYSTATE m_readyState = tagREADYSTATE.READYSTATE_UNINITIALIZED;
		private bool m_busy;
		private int m_navigation;	// counts navigations; a newer one started from an event handler supersedes the current one
		private readonly ArrayList m_history = new ArrayList();
		private int m_current = -1;

		public event DWebBrowserEvents2_BeforeNavigate2EventHandler BeforeNavigate2;
		public event DWebBrowserEvents2_NavigateComplete2EventHandler NavigateComplete2;
		public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;
		public event DWebBrowserEvents2_NavigateErrorEventHandler NavigateError;
		public event DWebBrowserEvents2_NewWindow2EventHandler NewWindow2;
		public event DWebBrowserEvents2_CommandStateChangeEventHandler CommandStateChange;
		public event EventHandler DownloadBegin;
		public event EventHandler DownloadComplete;

		public void BeginInit() { }
		public void EndInit() { }

		/// <summary>The browser's automation object: the control itself (a NewWindow2 handler hands it back as ppDisp).</summary>
		public object Application { get { return this; } }
		public object GetOcx() { return this; }
		public object Document { get { return m_document == null ? null : AsComObject(m_document); } }
		public string LocationURL { get { return m_url; } }
		public string LocationName { get { return m_document != null && m_document.title.Length > 0 ? m_document.title : m_url; } }
		public tagREADYSTATE ReadyState { get { return m_readyState; } }
		public bool Busy { get { return m_busy; } }

		public void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			string url = URL == null ? "" : URL.ToString();
			int flags = Flags is int ? (int)Flags : 0;
			string target = TargetFrameName == null ? "" : TargetFrameName.ToString();
			if ((flags & navOpenInNewWindow) != 0 || (target.Length > 0 && target != "_self" && target != "_top" && target != "_parent"))
			{
				DWebBrowserEvents2_NewWindow2Event nw = new DWebBrowserEvents2_NewWindow2Event(null, false);
				if (NewWindow2 != null) NewWindow2(this, nw);
				AxWebBrowser other = nw.ppDisp as AxWebBrowser;
				if (!nw.cancel && other != null)
				{
					object noFlags = flags & ~navOpenInNewWindow, self = "";
					other.Navigate2(ref URL, ref noFlags, ref self, ref PostData, ref Headers);
				}
				return;	// without a host for the new window there is no window to open
			}
			Load(url, flags, target, PostData, Headers, -1);
		}

		public void GoBack()
		{
			if (m_current <= 0) throw new COMException("No page to go back to", unchecked((int)0x80004005));
			Load((string)m_history[m_current - 1], 0, "", null, null, m_current - 1);
		}

		public void GoForward()
		{
			if (m_current >= m_history.Count - 1) throw new COMException("No page to go forward to", unchecked((int)0x80004005));
			Load((string)m_history[m_current + 1], 0, "", null, null, m_current + 1);
		}

		/// <summary>Reloads the current page; like IE, a refresh raises only DownloadBegin/DownloadComplete.</summary>
		public new void Refresh()
		{
			Reload();
			base.Refresh();
		}

		public void Refresh2(ref object Level)
		{
			Reload();
		}

		public void Stop()
		{
			m_navigation++;	// abandons a navigation in progress
			m_busy = false;
			if (m_readyState == tagREADYSTATE.READYSTATE_LOADING)
				m_readyState = m_document != null ? tagREADYSTATE.READYSTATE_COMPLETE : tagREADYSTATE.READYSTATE_UNINITIALIZED;
		}

		public void DoVerb(int verb)
		{
			if (verb == -4 || verb == -5 || verb == -1)	// OLEIVERB_UIACTIVATE, INPLACEACTIVATE, SHOW
				Focus();
		}

		private void Reload()
		{
			if (m_url.Length == 0) return;
			m_busy = true;
			if (DownloadBegin != null) DownloadBegin(this, EventArgs.Empty);
			string text = ReadPage(m_url);
			if (text != null)
				m_document = new HtmlPage(this, m_url, text, m_document != null ? m_document.UIHandler : null);
			Invalidate();
			m_busy = false;
			if (DownloadComplete != null) DownloadComplete(this, EventArgs.Empty);
		}

		/// <param name="historyIndex">the history entry navigated to (back/forward), or -1 for a new entry</param>
		private void Load(string url, int flags, string target, object postData, object headers, int historyIndex)
		{
			int navigation = ++m_navigation;
			DWebBrowserEvents2_BeforeNavigate2Event before = new DWebBrowserEvents2_BeforeNavigate2Event(this, url, flags, target, postData, headers, false);
			if (BeforeNavigate2 != null) BeforeNavigate2(this, before);
			if (before.cancel || navigation != m_navigation) return;

			m_busy = true;
			m_readyState = tagREADYSTATE.READYSTATE_LOADING;
			if (DownloadBegin != null) DownloadBegin(this, EventArgs.Empty);
			if (navigation != m_navigation) return;

			string text = ReadPage(url);
			if (text == null)
			{
				int status = IsLocal(url) ? INET_E_OBJECT_NOT_FOUND : INET_E_RESOURCE_NOT_FOUND;
				DWebBrowserEvents2_NavigateErrorEvent error = new DWebBrowserEvents2_NavigateErrorEvent(this, url, target, status, false);
				if (NavigateError != null) NavigateError(this, error);
				if (navigation != m_navigation) return;
				if (error.cancel)
				{
					m_busy = false;
					m_readyState = m_document != null ? tagREADYSTATE.READYSTATE_COMPLETE : tagREADYSTATE.READYSTATE_UNINITIALIZED;
					if (DownloadComplete != null) DownloadComplete(this, EventArgs.Empty);
					return;
				}
				text = "";	// IE goes on to its error page: here an empty one
			}

			m_document = new HtmlPage(this, url, text, m_document != null ? m_document.UIHandler : null);
			Invalidate();
			m_url = url;
			if (historyIndex < 0)
			{
				if (m_current < m_history.Count - 1) m_history.RemoveRange(m_current + 1, m_history.Count - m_current - 1);
				m_history.Add(url);
				m_current = m_history.Count - 1;
			}
			else
				m_current = historyIndex;
			m_readyState = tagREADYSTATE.READYSTATE_INTERACTIVE;
			if (NavigateComplete2 != null) NavigateComplete2(this, new DWebBrowserEvents2_NavigateComplete2Event(this, url));
			if (navigation != m_navigation) return;

			m_busy = false;
			if (DownloadComplete != null) DownloadComplete(this, EventArgs.Empty);
			if (CommandStateChange != null)
			{
				CommandStateChange(this, new DWebBrowserEvents2_CommandStateChangeEvent((int)CommandStateChangeConstants.CSC_NAVIGATEBACK, m_current > 0));
				CommandStateChange(this, new DWebBrowserEvents2_CommandStateChangeEvent((int)CommandStateChangeConstants.CSC_NAVIGATEFORWARD, m_current < m_history.Count - 1));
			}
			if (navigation != m_navigation) return;

			m_readyState = tagREADYSTATE.READYSTATE_COMPLETE;
			if (DocumentComplete != null) DocumentComplete(this, new DWebBrowserEvents2_DocumentCompleteEvent(this, url));
			if (navigation == m_navigation) m_document.Load();
		}

		/// <summary>
		/// The document as IE hands it out: a COM object (so Marshal.ReleaseComObject takes it). Under Mono a COM
		/// callable wrapper of the plain document, seen through Mono's COM proxy; elsewhere the plain document.
		/// </summary>
		private static object AsComObject(object o)
		{
			Type proxy = typeof(object).Assembly.GetType("Mono.Interop.ComInteropProxy");
			ConstructorInfo wrap = proxy == null ? null : proxy.GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(IntPtr) }, null);
			if (wrap == null) return o;
			return ((RealProxy)wrap.Invoke(new object[] { Marshal.GetIUnknownForObject(o) })).GetTransparentProxy();
		}

		private static bool IsLocal(string url)
		{
			return url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) || url.IndexOf("://") < 0;
		}

		/// <summary>Page text of a file: URL, a local path or about:blank; null when there is none (no network here).</summary>
		private static string ReadPage(string url)
		{
			if (url.StartsWith("about:", StringComparison.OrdinalIgnoreCase)) return "";
			if (!IsLocal(url)) return null;
			string path = url;
			if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
			{
				Uri uri;
				path = Uri.TryCreate(url, UriKind.Absolute, out uri) ? uri.LocalPath : url.Substring(5).TrimStart('/');
			}
			int hash = path.IndexOf('#');
			if (hash >= 0) path = path.Substring(0, hash);
			try
			{
				return File.Exists(path) ? File.ReadAllText(path) : null;
			}
			catch (IOException) { return null; }
			catch (UnauthorizedAccessException) { return null; }
		}

		/// <summary>Draws the page plainly: its text wrapped at the control's width (as HtmlBody measures it), scrolled by the body's scrollTop.</summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(Color.White);
			if (m_document == null) return;
			HtmlBody body = (HtmlBody)m_document.body;
			TextRenderer.DrawText(e.Graphics, body.innerText, Font, new Rectangle(0, -body.scrollTop, ClientSize.Width, body.scrollHeight), Color.Black, TextFormatFlags.WordBreak);
		}

		protected override void OnResize(EventArgs e) { base.OnResize(e); Invalidate(); }

		// Keys pressed in the browser go to the host's IDocHostUIHandler.TranslateAccelerator, as IE hands them on.
		protected override bool IsInputKey(Keys keyData) { return true; }
		protected override void OnKeyDown(KeyEventArgs e) { base.OnKeyDown(e); Translate(0x0100, e); }	// WM_KEYDOWN
		protected override void OnKeyUp(KeyEventArgs e) { base.OnKeyUp(e); Translate(0x0101, e); }		// WM_KEYUP

		private void Translate(uint message, KeyEventArgs e)
		{
			if (m_document == null || m_document.UIHandler == null) return;
			tagMSG msg = new tagMSG();
			msg.hwnd = Handle;
			msg.message = message;
			msg.wParam = (uint)e.KeyCode;
			Guid group = Guid.Empty;
			try
			{
				m_document.UIHandler.TranslateAccelerator(ref msg, ref group, 0);
			}
			catch (COMException ex)
			{
				e.Handled = ex.ErrorCode == 0;	// S_OK: the host handled it
			}
		}
	}

	/// <summary>The plain document of a loaded page: its URL, title and body; nothing is laid out (the control draws the body's text).</summary>
	internal class HtmlPage : IHTMLDocument2, IHTMLDocument4, ICustomDoc, IHTMLWindow2
	{
		private readonly AxWebBrowser m_browser;
		private readonly string m_url;
		private readonly string m_title;
		private readonly HtmlBody m_body;
		private IHTMLElement m_active;
		internal IDocHostUIHandler UIHandler;
		private readonly string m_onload;

		internal HtmlPage(AxWebBrowser browser, string url, string text, IDocHostUIHandler handler)
		{
			m_browser = browser;
			m_url = url;
			UIHandler = handler;
			Match title = Regex.Match(text, @"<title[^>]*>(.*?)</title\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			m_title = title.Success ? Text(title.Groups[1].Value) : "";
			Match body = Regex.Match(text, @"<body([^>]*)>(.*?)(</body\s*>|$)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			string attributes = body.Success ? body.Groups[1].Value : "";
			Match onload = Regex.Match(attributes, @"\bonload\s*=\s*(""([^""]*)""|'([^']*)')", RegexOptions.IgnoreCase);
			m_onload = onload.Success ? onload.Groups[2].Value + onload.Groups[3].Value : "";
			string inner = body.Success ? body.Groups[2].Value : Regex.Replace(text, @"<head[^>]*>.*?</head\s*>|<title[^>]*>.*?</title\s*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			Match scroll = Regex.Match(attributes, @"\bscroll\s*=\s*[""']?([^""'\s>]*)", RegexOptions.IgnoreCase);
			m_body = new HtmlBody(browser, Text(inner), scroll.Success ? scroll.Groups[1].Value : "");
			m_active = m_body;
		}

		/// <summary>Text content of HTML: scripts and styles dropped, tags removed, entities decoded, blanks folded.</summary>
		private static string Text(string html)
		{
			html = Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1\s*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			html = Regex.Replace(html, @"<br\s*/?>|</p\s*>|</div\s*>|</tr\s*>|</h\d\s*>|</li\s*>", "\n", RegexOptions.IgnoreCase);
			html = Regex.Replace(html, @"<!--.*?-->|<[^>]*>", "", RegexOptions.Singleline);
			html = Regex.Replace(html, @"[ \t\r\f]+", " ");
			html = Regex.Replace(html, @" ?\n[ \n]*", "\n");
			return WebUtility.HtmlDecode(html).Trim();
		}

		public string title { get { return m_title; } }
		public string url { get { return m_url; } }
		public IHTMLElement body { get { return m_body; } }
		public IHTMLElement activeElement { get { return m_active; } }
		public IHTMLWindow2 parentWindow { get { return WindowObject.Create(this); } }

		public void focus()
		{
			m_active = m_body;
			m_browser.Focus();
		}

		public void SetUIHandler(IDocHostUIHandler pUIHandler)
		{
			UIHandler = pUIHandler;
		}

		public void scrollBy(int x, int y)
		{
			m_body.scrollLeft += x;
			m_body.scrollTop += y;
		}

		/// <summary>
		/// The page's load event: its body's onload calls of the form window.external.A.B(literal, ...) are made on the object the
		/// host gives as window.external (IDocHostUIHandler.GetExternal); other script is not run.
		/// </summary>
		internal void Load()
		{
			foreach (string statement in m_onload.Split(';'))
			{
				Match call = Regex.Match(statement, @"^\s*window\.external((?:\.\w+)*)\.(\w+)\s*\((.*)\)\s*$", RegexOptions.Singleline);
				if (!call.Success || UIHandler == null) continue;
				object target;
				UIHandler.GetExternal(out target);
				foreach (string name in call.Groups[1].Value.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
					target = target == null ? null : target.GetType().GetProperty(name).GetValue(target, null);
				if (target == null) continue;
				ArrayList args = new ArrayList();
				foreach (Match a in Regex.Matches(call.Groups[3].Value, @"""([^""]*)""|'([^']*)'|([^,\s]+)"))
					args.Add(a.Groups[3].Success ? Literal(a.Groups[3].Value) : a.Groups[1].Value + a.Groups[2].Value);
				foreach (MethodInfo m in target.GetType().GetMethods())
					if (m.Name == call.Groups[2].Value && m.GetParameters().Length == args.Count)
					{
						ParameterInfo[] ps = m.GetParameters();
						object[] values = new object[args.Count];
						for (int i = 0; i < values.Length; i++)
							values[i] = Convert.ChangeType(args[i], ps[i].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
						m.Invoke(target, values);
						break;
					}
			}
		}

		private static object Literal(string text)
		{
			if (text == "true" || text == "false") return text == "true";
			double d;
			return double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? (object)d : text;
		}
	}

	internal class HtmlBody : IHTMLElement, IHTMLElement2, IHTMLScroller, IHTMLBodyElement, IHTMLStyle
	{
		private readonly Control m_view;
		private readonly string m_text;
		private int m_top, m_left;
		private string m_border = "";

		internal HtmlBody(Control view, string text, string scroll)
		{
			m_view = view;
			m_text = text;
			this.scroll = scroll;
		}

		public string tagName { get { return "BODY"; } }
		public string innerText { get { return m_text; } }
		public IHTMLStyle style { get { return this; } }
		public string border { get { return m_border; } set { m_border = value; } }
		public string scroll { get; set; }

		public int clientWidth { get { return m_view.ClientSize.Width; } }
		public int clientHeight { get { return m_view.ClientSize.Height; } }

		/// <summary>Height of the body text wrapped at the view's width in the view's font (the only layout there is).</summary>
		public int scrollHeight
		{
			get
			{
				if (m_text.Length == 0 || clientWidth <= 0) return clientHeight;
				Size text = TextRenderer.MeasureText(m_text, m_view.Font, new Size(clientWidth, int.MaxValue), TextFormatFlags.WordBreak);
				return Math.Max(clientHeight, text.Height);
			}
		}
		public int scrollWidth { get { return clientWidth; } }

		public int scrollTop
		{
			get { return m_top; }
			set { m_top = Math.Max(0, Math.Min(value, scrollHeight - clientHeight)); m_view.Invalidate(); }
		}
		public int scrollLeft
		{
			get { return m_left; }
			set { m_left = Math.Max(0, Math.Min(value, scrollWidth - clientWidth)); }
		}
	}

	/// <summary>
	/// The document's window as a COM object of its own (IUnknown + IHTMLWindow2.scrollBy over the plain document), as
	/// IE hands it out: callers release it with Marshal.ReleaseComObject. It answers no other interface (no IDispatch:
	/// no script to call).
	/// </summary>
	internal static class WindowObject
	{
		[UnmanagedFunctionPointer(CallingConvention.StdCall)] delegate int QueryInterfaceFn(IntPtr self, ref Guid iid, out IntPtr ppv);
		[UnmanagedFunctionPointer(CallingConvention.StdCall)] delegate int RefFn(IntPtr self);
		[UnmanagedFunctionPointer(CallingConvention.StdCall)] delegate int ScrollByFn(IntPtr self, int x, int y);

		static readonly QueryInterfaceFn s_queryInterface = QueryInterface;
		static readonly RefFn s_addRef = AddRef, s_release = Release;
		static readonly ScrollByFn s_scrollBy = ScrollBy;
		static readonly IntPtr s_vtable = VTable();
		static readonly Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");
		static readonly Guid IID_IHTMLWindow2 = typeof(IHTMLWindow2).GUID;

		// object layout: vtable, GC handle of the window, reference count
		internal static IHTMLWindow2 Create(IHTMLWindow2 window)
		{
			IntPtr self = Marshal.AllocHGlobal(3 * IntPtr.Size);
			Marshal.WriteIntPtr(self, 0, s_vtable);
			Marshal.WriteIntPtr(self, IntPtr.Size, GCHandle.ToIntPtr(GCHandle.Alloc(window)));
			Marshal.WriteIntPtr(self, 2 * IntPtr.Size, new IntPtr(1));
			object com = Marshal.GetObjectForIUnknown(self);
			Release(self);
			return (IHTMLWindow2)com;
		}

		static IntPtr VTable()
		{
			IntPtr v = Marshal.AllocHGlobal(4 * IntPtr.Size);
			Marshal.WriteIntPtr(v, 0, Marshal.GetFunctionPointerForDelegate(s_queryInterface));
			Marshal.WriteIntPtr(v, IntPtr.Size, Marshal.GetFunctionPointerForDelegate(s_addRef));
			Marshal.WriteIntPtr(v, 2 * IntPtr.Size, Marshal.GetFunctionPointerForDelegate(s_release));
			Marshal.WriteIntPtr(v, 3 * IntPtr.Size, Marshal.GetFunctionPointerForDelegate(s_scrollBy));
			return v;
		}

		static int QueryInterface(IntPtr self, ref Guid iid, out IntPtr ppv)
		{
			ppv = IntPtr.Zero;
			if (iid != IID_IUnknown && iid != IID_IHTMLWindow2) return unchecked((int)0x80004002);	// E_NOINTERFACE
			AddRef(self);
			ppv = self;
			return 0;
		}

		static int AddRef(IntPtr self)
		{
			int count = (int)Marshal.ReadIntPtr(self, 2 * IntPtr.Size) + 1;
			Marshal.WriteIntPtr(self, 2 * IntPtr.Size, new IntPtr(count));
			return count;
		}

		static int Release(IntPtr self)
		{
			int count = (int)Marshal.ReadIntPtr(self, 2 * IntPtr.Size) - 1;
			Marshal.WriteIntPtr(self, 2 * IntPtr.Size, new IntPtr(count));
			if (count == 0)
			{
				GCHandle.FromIntPtr(Marshal.ReadIntPtr(self, IntPtr.Size)).Free();
				Marshal.FreeHGlobal(self);
			}
			return count;
		}

		static int ScrollBy(IntPtr self, int x, int y)
		{
			((IHTMLWindow2)GCHandle.FromIntPtr(Marshal.ReadIntPtr(self, IntPtr.Size)).Target).scrollBy(x, y);
			return 0;
		}
	}
}
