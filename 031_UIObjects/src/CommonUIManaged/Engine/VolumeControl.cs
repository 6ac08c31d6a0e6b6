using System;

namespace CommonUIManaged.Engine
{
	/// <summary>
	/// The program's sound level (D3DApp.Volume): the level between GetMinVolume and GetMaxVolume and the mute, kept by the
	/// program and told to the volume display and the players when they change. The HTML applications' AudioMixer is one.
	/// </summary>
	public class VolumeControl
	{
		public delegate void VolumeChangedHandler(int volume);
		public delegate void VolumeMuteHandler(bool isMute);

		public event VolumeChangedHandler OnVolumeChanged;
		public event VolumeMuteHandler OnVolumeMute;

		private const int MinVolume = 0;
		private const int MaxVolume = 0xFFFF;
		private int m_volume = MaxVolume / 2;
		private bool m_mute = false;

		/// <summary>The number of the mixer the level is kept on; 0 or less when there is no sound card.</summary>
		public int Mixer
		{
			get { return 1; }
		}

		public int GetMaxVolume() { return MaxVolume; }
		public int GetMinVolume() { return MinVolume; }
		public int GetVolume() { return m_volume; }
		public bool GetMute() { return m_mute; }

		/// <summary>Sets the level to a percent of the range (the volume bar's position).</summary>
		public void SetVolumeValue(int percent)
		{
			int volume = MinVolume + (MaxVolume - MinVolume) * Math.Max(0, Math.Min(100, percent)) / 100;
			if (volume == m_volume)
				return;
			m_volume = volume;
			if (OnVolumeChanged != null)
				OnVolumeChanged(m_volume);
			D3DApp.theApp.UpdateVolumeButtons();	// as the mixer's change message does
		}

		protected void SetMute(bool mute)
		{
			if (mute == m_mute)
				return;
			m_mute = mute;
			if (OnVolumeMute != null)
				OnVolumeMute(m_mute);
			D3DApp.theApp.UpdateVolumeButtons();
		}
	}
}
