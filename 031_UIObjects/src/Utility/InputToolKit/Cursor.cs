namespace CommonUIManaged.Utility.InputToolKit
{
	/// <summary>
	/// The mouse cursor over the DMX window: hidden while the remote or the keyboard drives the view, shown again on
	/// mouse activity or when a dialog comes up.
	/// </summary>
	public class Cursor
	{
		private static bool s_hidden;

		public static void HideCursor()
		{
			if (!s_hidden)
			{
				System.Windows.Forms.Cursor.Hide();
				s_hidden = true;
			}
		}

		public static void ShowCursor()
		{
			if (s_hidden)
			{
				System.Windows.Forms.Cursor.Show();
				s_hidden = false;
			}
		}

		/// <summary>Puts the cursor back into the state the view keeps (true: hidden).</summary>
		public static void SetCursorCurState(bool bHidden)
		{
			if (bHidden)
				HideCursor();
			else
				ShowCursor();
		}
	}
}
