using System;

namespace VelmeNix
{
	/// <summary>Play states of the video playback (DMXExperience.PlayState; the numbers of Experience.State).</summary>
	public enum PlayStates
	{
		dpsPaused = 1,
	}

	/// <summary>What the playback home shows for DMXExperience.PlayState: nothing loaded, stopped, playing.</summary>
	public enum PLAY_STATE_ENUM
	{
		PLAY_STATE_NOMEDIA = -1,
		PLAY_STATE_STOP = 0,
		PLAY_STATE_PLAY = 2,
	}

	/// <summary>The disc domains the playback home tells apart (BasicPlayer.Domain: the player's SMP_DVD_DOMAIN numbers).</summary>
	public class VIDEO_DOMAIN
	{
		public const int VIDEO_DOMAIN_MENU = (int)BelleNex.SMP_DVD_DOMAIN.DVD_DOMAIN_VIDEOMANAGERMENU;
	}
}
