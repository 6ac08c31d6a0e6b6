using System;

namespace CommonUIManaged
{
	/// <summary>What an experience plays (DMXExperience.Type: the numbers of DMX_Browser_MediaType).</summary>
	public class Experience
	{
		public enum Type
		{
			Unknown = 0,
			Audio = 1,
			Video = 2,
		}
	}
}
