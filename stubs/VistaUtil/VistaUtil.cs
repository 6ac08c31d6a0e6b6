// Stand-in for VistaUtil, the interop of the Vista helper COM server (VistaHelperClass) the DVD settings dialog asks
// whether the default audio device is S/PDIF. Here it reads the default (first) ALSA playback device's name in
// /proc/asound/pcm and answers whether it is an S/PDIF (IEC958) output; without sound devices the answer is no.
using System;
using System.IO;

namespace VistaUtil
{
	public class VistaHelperClass
	{
		public bool IsSPDIFDefaultAudioDevice
		{
			get
			{
				const string pcm = "/proc/asound/pcm";
				if (!File.Exists(pcm)) return false;
				foreach (string line in File.ReadAllLines(pcm))
				{
					if (line.IndexOf("playback", StringComparison.OrdinalIgnoreCase) < 0) continue;
					string name = line.ToUpperInvariant();
					return name.Contains("IEC958") || name.Contains("SPDIF") || name.Contains("S/PDIF");
				}
				return false;
			}
		}
	}
}
