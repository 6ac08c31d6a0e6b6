using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommonUIManaged.UIObjects;

namespace Program.Tests.Music
{
	/// <summary>
	/// Answers the message boxes a job shows, as a user would: while in use, a window timer presses the button of the given
	/// result on each DMX message box (MessageBoxEx) and OK on a WinForms message box; the texts shown are kept.
	/// </summary>
	sealed class Boxes : IDisposable
	{
		public readonly List<string> Shown = new List<string>();
		/// <summary>
		/// A WinForms timer ticks on this thread's message loop, so it still fires while a modal
		/// box runs its own loop.
		/// </summary>
		readonly Timer timer = new Timer();

		/// <param name="tick">tick the box's check ("don't show this again") before pressing the button</param>
		public Boxes(DialogResult answer, bool tick = false)
		{
			timer.Interval = 100;
			timer.Tick += delegate
			{
				// A snapshot, because answering a box closes it and changes OpenForms while the
				// loop runs.
				foreach (Form box in Application.OpenForms.Cast<Form>().ToArray())
				{
					if (box is MessageBoxEx)
					{
						List<EventLabel> buttons = new List<EventLabel>();
						foreach (Control c in box.Controls)
							buttons.AddRange(c.Controls.OfType<EventLabel>());
						// Falls back to the first button, so a box without the given result is
						// still closed.
						EventLabel press = buttons.FirstOrDefault(b => b.DialogResultValue == answer) ?? buttons.FirstOrDefault();
						// A box not yet shown, or still without buttons, is left to a later tick
						// and nothing is recorded for it.
						if (press == null || !box.Visible)
							continue;
						Shown.Add(string.Join(" ", box.Controls.OfType<Label>().Select(l => l.Text).Where(t => t != "")));
						foreach (CommonUIManaged.UIObjects.CheckBox check in box.Controls.OfType<CommonUIManaged.UIObjects.CheckBox>().Where(c => tick && c.Visible))
							typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(check, new object[] { EventArgs.Empty });
						// OnClick and OnMouseDown are protected, so they are reached by
						// reflection; the press is raised as a left mouse down.
						typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
							.Invoke(press, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
					}
					else if (box.GetType().Name == "MessageBoxForm" && box.Visible)	// System.Windows.Forms.MessageBox
					{
						// If the field is absent, only the caption and ": " are kept.
						Shown.Add(box.Text + ": " + box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box));
						// Setting DialogResult closes a modal form; this box is always answered
						// OK, whatever the given result.
						box.DialogResult = DialogResult.OK;
					}
				}
			};
			timer.Start();
		}

		public void Dispose()
		{
			// Stopped first, so no tick runs while the timer is disposed.
			timer.Stop();
			timer.Dispose();
		}
	}
}
