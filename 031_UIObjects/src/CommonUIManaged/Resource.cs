using System;

namespace CommonUIManaged
{
	/// <summary>The string tables of the resource manager (its assembly numbers).</summary>
	public class Resource
	{
		public enum ResourceFile
		{
			Chapter_Resource = 0,
		}
	}
}
