using System;

namespace CommonUIManaged.Engine
{
	/// <summary>
	/// The program's sound level (D3DApp.Volume): the level between GetMinVolume and GetMaxVolume and the mute (the AudioMixer the
	/// control pane reads it from), kept by the program and told to the volume display and the players when they change.
	/// </summary>
	public class VolumeControl : CommonUIManaged.HTML_SDK.AudioMixer
	{
		public delegate void VolumeChangedHandler(int volume);
		public delegate void VolumeMuteHandler(bool isMute);

		public event VolumeChangedHandler OnVolumeChanged;
		public event VolumeMuteHandler OnVolumeMute;

		private const uint MinVolume = 0;
		private const uint MaxVolume = 0xFFFF;
		private int m_volume = (int)MaxVolume / 2;

		/// <summary>The number of the mixer the level is kept on; 0 or less when there is no sound card.</summary>
		public int Mixer
		{
			get { return 1; }
		}

		public int GetMaxVolume() { return (int)MaxVolume; }
		public int GetMinVolume() { return (int)MinVolume; }
		public int GetVolume() { return m_volume; }

		public void SetVolumeValue(int volume)
		{
			volume = Math.Max((int)MinVolume, Math.Min((int)MaxVolume, volume));
			if (volume == m_volume)
				return;
			m_volume = volume;
			if (OnVolumeChanged != null)
				OnVolumeChanged(m_volume);
		}
	}
}
