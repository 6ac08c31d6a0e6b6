using System;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;

namespace CommonUIManaged
{
	/// <summary>The program's players on the application: the audio player, the sound level, the play sources, full-screen video.</summary>
	public partial class D3DApp
	{
		/// <summary>Play states the panes compare DMXExperience.PlayState with (the numbers of Experience.State).</summary>
		public class State
		{
			public const int Stopped = 0;
			public const int Paused = 1;
			public const int Playing = 2;
		}

		private static AudioPlayer c_audioPlayer = null;
		private PlaySourceControl m_playSource = null;

		/// <summary>The program's one audio player (created by whoever plays audio first).</summary>
		public static AudioPlayer AudioPlayer
		{
			get { return c_audioPlayer; }
			set { c_audioPlayer = value; }
		}

		/// <summary>The volume icon of the view, hidden while a video plays full screen.</summary>
		public Bitmap VolumeIcon { get; set; }

		/// <summary>The compatibility mode the video player is forced into (setting Preference\ForceCompatibilityMode; 0 = none).</summary>
		public int ForceCompatibilityMode
		{
			get { return GetSettingValue.ForceCompatibilityMode; }
		}

		/// <summary>The sound level of the program (the mixer the HTML applications change too).</summary>
		public VolumeControl Volume
		{
			get { return CurrentState.DMXAudioMixer; }
		}

		/// <summary>The sources the program plays from: disc drives, folders, files.</summary>
		public PlaySourceControl PlaySource
		{
			get { return m_playSource ?? (m_playSource = new PlaySourceControl()); }
			protected set { m_playSource = value; }
		}

		/// <summary>True when the program holds a video's play back until it runs full-screen exclusive (not while windowed).</summary>
		public virtual bool SuspendPlayUntilFSE()
		{
			return NowRunningFSE();
		}

		/// <summary>Leaves full-screen exclusive mode for a windowed one (the program overrides; windowed here already).</summary>
		public virtual void SwitchFullScreenToNonExclusive() { }

		/// <summary>Goes back to full-screen exclusive mode (the program overrides; windowed here).</summary>
		public virtual void SwitchNonExclusiveToFSE() { }
	}
}
