using System;

namespace CommonUIManaged.Experience
{
	/// <summary>What an experience plays (DMXExperience.Type: the numbers of DMX_Browser_MediaType).</summary>
	public enum Type
	{
		Unknown = 0,
		Audio = 1,
		Video = 2,
	}
}
