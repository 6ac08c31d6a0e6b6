using System;

namespace VelmeNix
{
	/// <summary>The InterActual player's states as DMXExperience.PlayState holds them (the numbers of Experience.State).</summary>
	public class PlayerState
	{
		public const int NOTMYPLAYER = -1;
		public const int STOP = 0;
		public const int PAUSE = 1;
		public const int PLAY = 2;
	}

	/// <summary>The program's window messages the InterActual player posts.</summary>
	public class NativeMethods
	{
		public enum WindowMessage
		{
			Escape = 0x0010,			// WM_CLOSE: the program closes (and starts LaunchOnExitExe)
			SetToolbarButtons = 1046,	// the control pane takes the player's buttons state
		}
	}
}
