using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonUIManaged.UIObjects;
using Program.Tests.Engine;
using Xunit;

namespace Program.Tests.Browser
{
	/// <summary>
	/// Remote control: a key the remote receiver sends (its raw input, then the key) makes an edit box take letters the way a
	/// phone pad does (remote.chars.2 = "abc2": pressing 2 twice gives b); the same key from the keyboard is typed as it is.
	/// </summary>
	[Collection("DMX engine")]
	public class RemoteTests
	{
		/// <summary>
		/// The Win32 message numbers for raw input and a key press.
		/// </summary>
		private const int WM_INPUT = 0x00FF, WM_KEYDOWN = 0x0100;

		/// <summary>
		/// A remote key is WM_INPUT followed by WM_KEYDOWN, and a keyboard key is WM_KEYDOWN alone.
		/// Both pass the filter before the edit gets the character, so the edit knows which one
		/// sent it.
		/// </summary>
		private static void Key(TestSkin.App app, Edit edit, char key, bool fromRemote)
		{
			Message m;
			if (fromRemote)
			{
				m = Message.Create(app.Handle, WM_INPUT, IntPtr.Zero, IntPtr.Zero);
				app.RemoteControl.PreFilterMessage(ref m);
			}
			m = Message.Create(app.Handle, WM_KEYDOWN, new IntPtr(key), IntPtr.Zero);
			app.RemoteControl.PreFilterMessage(ref m);
			edit.OnKeyPress(edit, new KeyPressEventArgs(key));
		}

		[Fact]
		public void RemoteDigitKeysTypeLettersAndKeyboardDigitsTypeDigits()
		{
			using (TestSkin skin = new TestSkin(new Dictionary<string, string> {
				{ "Strings.ENU.xml", "<Strings><String id=\"remote.chars.2\">abc2</String></Strings>" },
				{ "Name.xml", "<Pane id=\"name.pane\" width=\"640\" height=\"480\"><Edit id=\"name\" offsetLeft=\"20\" offsetTop=\"20\" width=\"300\" height=\"30\" font=\"normal\" color=\"text.normal\"/></Pane>" } }))
			{
				TestSkin.App app = skin.Start();
				Pane pane = app.SetActivePane("Name.xml");
				Edit edit = (Edit)pane["name"];

				Key(app, edit, '2', true);
				Key(app, edit, '2', true);
				Assert.True(app.RemoteControl.RemotePressed);
				// Name holds the edit's text.
				Assert.Equal("b", edit.Name);

				// Without WM_INPUT the filter clears RemotePressed, and the digit is typed as it
				// is, after the b.
				Key(app, edit, '2', false);
				Assert.False(app.RemoteControl.RemotePressed);
				Assert.Equal("b2", edit.Name);
			}
		}
	}
}
