using System;

namespace CommonUIManaged.Resource
{
	/// <summary>The string tables of the resource manager (its assembly numbers).</summary>
	public enum ResourceFile
	{
		Chapter_Resource = 0,
	}
}
