using System.Drawing;

namespace VelmeNix.FollowMe
{
	// The follow-me (mini player) strip: its default size in view coordinates (MusicFollowMePane.xml).
	public class FollowMe
	{
		public static readonly Size DEFAULT_FOLLOW_ME_SIZE = new Size(230, 90);
	}
}
