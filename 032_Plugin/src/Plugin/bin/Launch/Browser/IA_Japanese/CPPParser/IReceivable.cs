// EvreDex.IReceivable, declared nowhere in the project (its C++/CLI half is decompiled in 032 IADLL.cs): the receivable
// side of the InterActual framework. The parser fires the page's commands on it (Fire_*), the host listens to its events,
// and the framework's named events reach push_event.
using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace EvreDex
{
	public class IReceivable : IDisposable
	{
		public delegate void __Delegate_Navigate(string url);
		public delegate void __Delegate_StartPCF();
		public delegate void __Delegate_StopPCF();
		public delegate void __Delegate_Print(string filepath);
		public delegate void __Delegate_DisplayErrorMessage(int errCode);
		public delegate void __Delegate_ExitAndLaunchExe(string exeFilePath);

		public event __Delegate_Navigate Navigate;
		public event __Delegate_StartPCF StartPCF;
		public event __Delegate_StopPCF StopPCF;
		public event __Delegate_Print Print;
		public event __Delegate_DisplayErrorMessage DisplayErrorMessage;
		public event __Delegate_ExitAndLaunchExe ExitAndLaunchExe;

		private IAFrameWork.CFrameWork m_link;

		public void Fire_Navigate(string url) { if (Navigate != null) Navigate(url); }
		public void Fire_StartPCF() { if (StartPCF != null) StartPCF(); }
		public void Fire_StopPCF() { if (StopPCF != null) StopPCF(); }
		public void Fire_Print(string filepath) { if (Print != null) Print(filepath); }
		public void Fire_ErrorMessage(int errCode) { if (DisplayErrorMessage != null) DisplayErrorMessage(errCode); }
		public void Fire_ExitAndLaunchExe(string exeFilePath) { if (ExitAndLaunchExe != null) ExitAndLaunchExe(exeFilePath); }

		// Joins the framework: its "navigate" event (the page to show) reaches Navigate.
		public void instantiate()
		{
			if (m_link != null)
				return;
			m_link = new IAFrameWork.CFrameWork();
			m_link.subscribe_events(new ArrayList { IAFrameWorkHandler.gcEventNavigate }, "IReceivable", OnFrameworkNavigate);
		}

		private int OnFrameworkNavigate(string name, ref object parameter)
		{
			Fire_Navigate(parameter as string);
			return 0;
		}

		// the framework's events this receivable subscribed to arrive here
		public virtual int push_event(string par1, ref object par2)
		{
			return 0;
		}

		public virtual int subscribe_events(ArrayList events, string owner)
		{
			return 0;
		}

		public virtual void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public virtual void Dispose(bool disposing)
		{
			if (m_link != null)
				m_link.release_events();
			m_link = null;
		}
	}

	public partial class IAFrameWorkHandler
	{
		// the handler's framework hears the named events and hands them to push_event
		public override int subscribe_events(ArrayList events, string owner)
		{
			return m_pFrameWork.subscribe_events(events, owner, this.push_event);
		}
	}

	public partial class IAComParser
	{
		// Ties the parser to its receivable: the keyword commands of the page reach the receivable's events.
		public int FinalConstruct(IAFrameWorkHandler handler)
		{
			m_pBrowserDispatch = handler;
			m_pEngine = new IAFrameWork.keyword_parser();
			m_pEngine.Navigate += this.DoNavigation;
			m_pEngine.StartPCF += this.StartPCF;
			m_pEngine.StopPCF += this.StopPCF;
			m_pEngine.ErrorMessage += this.DisplayErrorMessage;
			m_pEngine.Print += handler.Fire_Print;
			m_pEngine.ExitAndLaunchExe += handler.Fire_ExitAndLaunchExe;
			return 0;
		}

		// one keyword command of the enhanced page
		public int ParseKeyword(string command)
		{
			return m_pEngine == null ? 1 : m_pEngine.parse(command);
		}

		// The browser's events, as the parser sees them: they go on the InterActual event bus under the framework's names.
		// A page asks for an InterActual command by navigating to "interactual:<keyword command>": the parser runs it instead.
		public void BeforeNavigate(string url, int flags, string targetFrameName, ref bool cancel)
		{
			const string scheme = "interactual:";
			if (url != null && url.StartsWith(scheme, StringComparison.OrdinalIgnoreCase))
			{
				cancel = true;
				ParseKeyword(Uri.UnescapeDataString(url.Substring(scheme.Length)));
				return;
			}
			object parameter = url;
			IAFrameWork.CFrameWork.push_event(IAFrameWorkHandler.gcEvent_BeforeNavigate, ref parameter);
		}

		public void NavigateComplete2(object pDisp, string url)
		{
			object parameter = url;
			IAFrameWork.CFrameWork.push_event(IAFrameWorkHandler.gcEvent_NavigateComplete2, ref parameter);
		}

		public void DocumentComplete(object pDisp, string url)
		{
			object parameter = url;
			IAFrameWork.CFrameWork.push_event(IAFrameWorkHandler.gcEvent_NavigateComplete, ref parameter);
		}

		public void NewWindow2(ref object ppDisp, ref bool cancel)
		{
			object parameter = ppDisp;
			IAFrameWork.CFrameWork.push_event(IAFrameWorkHandler.gcEvent_NewWindow2, ref parameter);
		}

		// the framework has no download progress to report
		public void DownloadBegin() { }
		public void DownloadComplete() { }

		protected virtual void Dispose(bool disposing)
		{
			m_pEngine = null;
			m_pBrowserDispatch = null;
		}
	}

	// the InterActual mediator the native parser registered with (m_pMediator); the framework stand-in has none
	public interface IMediator
	{
	}

	// The mixed-mode EvreDex DLL's start (C runtime and native statics); nothing to start in managed code.
	public static class DLLInit
	{
		public static void MInitialize()
		{
		}
	}
}
