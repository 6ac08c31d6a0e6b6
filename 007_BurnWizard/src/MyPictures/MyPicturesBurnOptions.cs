/*
 * Holds picture-burning settings as public fields whose defaults are zero numbers and indexes,
 * empty names and paths, and a soundtrack set to play.
 */
using CommonUIManaged.Engine;

namespace BurnWizard.Controls
{
	/// <summary>
	/// Burn options for picture burning
	/// </summary>
	public class MyPicturesBurnOptions : BurnOptions
	{
		public uint		TransitionDuration=0;
		public int		BackgroundColor=0;
		public int TransIndex = 0;
		public int DurationIndex = 0;
		public int BackgroundColorIndex = 0;
		public string TransitionName = "";
		public int Duration = 0;
		public string SoundTrackPath = "";
		public bool PlaySoundTrack = true;
		public string SlideshowTitle = "";
	}
}
