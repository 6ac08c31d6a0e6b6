using System.Windows.Forms;

namespace CommonUIManaged.UIObjects
{
	public partial class MessageBox
	{
		/// <summary>The results an HTML application gets from a box (the dialog result numbers; a box that timed out ends as Abort).</summary>
		public enum DMXMessageBoxResult
		{
			IDOK = (int)DialogResult.OK,
			IDCANCEL = (int)DialogResult.Cancel,
			IDTIMEOUT = (int)DialogResult.Abort,
			IDRETRY = (int)DialogResult.Retry,
			IDCONTINUE = 11
		}

		public MessageBox(string text, string caption, MessageBox.DMXMessageBoxButtons buttons)
			: this(text, caption, buttons, null, 0)
		{
		}

		/// <summary>A box with an OK button.</summary>
		public static DialogResult Show(string text, string caption)
		{
			// The trailing 0 picks the overload with a numeric last parameter. It cannot convert
			// to DMXMessageBoxDefButton, which is a class.
			return Show(text, caption, DMXMessageBoxButtons.OK, 0);
		}

		public static DialogResult Show(string text, string caption, MessageBox.DMXMessageBoxButtons buttons)
		{
			return Show(text, caption, buttons, 0);
		}
	}
}
