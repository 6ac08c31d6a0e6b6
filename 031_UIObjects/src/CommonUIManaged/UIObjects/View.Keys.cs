// Part of View (written, declared nowhere): a key a browser pane's message hook takes from the browser window.
using System;
using System.Windows.Forms;

namespace CommonUIManaged.UIObjects
{
	public partial class View
	{
		/// <summary>Handles a key the browser window got as if the program's window had: up or down, with Ctrl/Alt/Shift.</summary>
		public void OnKey(bool bKeyUp, Window.KeyState keyState, int key, IntPtr lParam)
		{
			Keys keys = (Keys)key;
			if ((keyState & Window.KeyState.Control) != 0) keys |= Keys.Control;
			if ((keyState & Window.KeyState.Alt) != 0) keys |= Keys.Alt;
			if ((keyState & Window.KeyState.Shift) != 0) keys |= Keys.Shift;
			KeyEventArgs e = new KeyEventArgs(keys);
			if (bKeyUp)
				OnFormsKeyUp(this, e);
			else
				OnFormsKeyDown(this, e);
		}
	}
}
