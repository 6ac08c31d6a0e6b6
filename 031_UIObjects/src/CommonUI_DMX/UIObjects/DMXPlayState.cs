using System;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// The video player's play states kept in DMXExperience.PlayState; the numbers are those of Experience.State
	/// (Idle = Stopped, Waiting = Buffering, Ended = Finished) and two more for chapter jumps.
	/// </summary>
	public class DMXPlayState
	{
		public const int Idle = 0;
		public const int Paused = 1;
		public const int Playing = 2;
		public const int Waiting = 3;
		public const int Ended = 4;
		public const int GotoPrevPG = 8;
		public const int GotoNextPG = 9;
	}

	/// <summary>Compatibility modes of the video player (setting ForceCompatibilityMode).</summary>
	public enum DMXPlayerCompatibilityMode
	{
		GDIPLUSIMAGE = 4,
	}

	/// <summary>Debug dumps of the video texture (setting DebugVideoMode).</summary>
	public enum JPEGDebugType
	{
		PauseMod = 1,
	}
}
