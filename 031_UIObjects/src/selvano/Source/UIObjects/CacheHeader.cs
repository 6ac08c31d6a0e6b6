/*
 * Holds three integers that describe a cache file's layout: the hash table's offset and size and
 * where the cached data starts, all starting at zero.
 */
using System;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// CacheHeader 用于描述一个缓存文件的格式，在缓存文件的第一个存储位置保存一个结构，
    /// 用于描述缓存文件的类型
	/// </summary>
	[Serializable]
	public class CacheHeader
	{
		public int mHashTableOffset;
		public	int mHashTableSize;
		public int mCachedDataOffset;

		public CacheHeader()
		{
			mHashTableOffset = 0;
			mHashTableSize = 0;
			mCachedDataOffset = 0;
		}
	}
}
