using System;

namespace CommonUIManaged.Engine
{
	/// <summary>The play states of the player state machine (PlayerBase.State, DMXExperience.PlayState).</summary>
	public class StateMachine
	{
		public class States
		{
			public const int STOPPED = 0;
			public const int PAUSED = 1;
			public const int PLAYING = 2;
		}
	}
}
