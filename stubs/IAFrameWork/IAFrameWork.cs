// Stand-in for the InterActual framework library (IAFrameWork) that EvreDex links: CFrameWork, the event bus between the
// InterActual components (a component subscribes to named events; an event pushed on the bus reaches every subscriber of
// that name), and keyword_parser, the parser of the InterActual keyword commands an enhanced page sends
// ("navigate <url>", "startpcf", "stoppcf", "error <code>", "print <file>", "exitandlaunchexe <file>").
using System;
using System.Collections;
using System.Collections.Generic;

namespace IAFrameWork
{
	public delegate int PushEvent(string name, ref object parameter);

	public class CFrameWork
	{
		private class Subscription { public string Owner; public string Event; public PushEvent Sink; }
		private static readonly List<Subscription> s_bus = new List<Subscription>();
		private readonly List<Subscription> m_mine = new List<Subscription>();

		public int subscribe_events(ArrayList events, string owner, PushEvent sink)
		{
			lock (s_bus)
				foreach (object e in events)
				{
					Subscription s = new Subscription { Owner = owner, Event = (string)e, Sink = sink };
					s_bus.Add(s);
					m_mine.Add(s);
				}
			return 0;
		}

		public int release_events()
		{
			lock (s_bus)
			{
				foreach (Subscription s in m_mine)
					s_bus.Remove(s);
				m_mine.Clear();
			}
			return 0;
		}

		// Delivers the event to every subscriber of its name; returns how many received it.
		public static int push_event(string name, ref object parameter)
		{
			Subscription[] all;
			lock (s_bus)
				all = s_bus.ToArray();
			int n = 0;
			foreach (Subscription s in all)
				if (string.Equals(s.Event, name, StringComparison.OrdinalIgnoreCase))
				{
					s.Sink(name, ref parameter);
					n++;
				}
			return n;
		}
	}

	public class keyword_parser
	{
		public event Action<string> Navigate, Print, ExitAndLaunchExe;
		public event Action StartPCF, StopPCF;
		public event Action<int> ErrorMessage;

		public IntPtr ParentWindow { get; private set; }
		public System.Drawing.Rectangle VideoWindow { get; private set; }

		public void SetParentWindow(IntPtr hwndParent) { ParentWindow = hwndParent; }

		public void ResizeVideoWindowIfPresent(int nLeft, int nTop, int newWidth, int newHeight)
		{
			if (!VideoWindow.IsEmpty)
				VideoWindow = new System.Drawing.Rectangle(nLeft, nTop, newWidth, newHeight);
		}

		public void OpenVideoWindow(int nLeft, int nTop, int width, int height) { VideoWindow = new System.Drawing.Rectangle(nLeft, nTop, width, height); }

		// Parses one keyword command; returns 0 when it was understood, 1 otherwise.
		public int parse(string command)
		{
			string text = (command ?? "").Trim();
			int space = text.IndexOf(' ');
			string keyword = (space < 0 ? text : text.Substring(0, space)).ToLowerInvariant();
			string argument = space < 0 ? "" : text.Substring(space + 1).Trim();
			switch (keyword)
			{
				case "navigate": if (Navigate != null) Navigate(argument); return 0;
				case "startpcf": if (StartPCF != null) StartPCF(); return 0;
				case "stoppcf": if (StopPCF != null) StopPCF(); return 0;
				case "print": if (Print != null) Print(argument); return 0;
				case "exitandlaunchexe": if (ExitAndLaunchExe != null) ExitAndLaunchExe(argument); return 0;
				case "error":
					int code;
					if (!int.TryParse(argument, out code)) return 1;
					if (ErrorMessage != null) ErrorMessage(code);
					return 0;
			}
			return 1;
		}
	}
}
