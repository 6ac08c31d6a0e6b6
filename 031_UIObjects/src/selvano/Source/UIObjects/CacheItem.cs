/*
 * Describes one entry of a cache file: its name, modification time, offset, length, state and
 * whether it needs verifying. Each is a plain settable property, and the parameterless constructor
 * sets the starting values through ResetCacheItem.
 */
using System;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// CacheItem 对缓存文件中的数据进行描述，以便管理
	/// </summary>
	[Serializable]
	public partial class CacheItem
	{
		private string mName;
		private DateTime mModifytime;
		private int mOffpos;
		private CacheItemState mState;
		private int mItemLength;
		private bool mNeedVerify;
		
		public CacheItem()
		{
			ResetCacheItem();
		}
		
		public string ItemName
		{
			set
			{
				mName = value;
			}
			get
			{
				return mName;
			}
		}
		
		public DateTime ItemTime
		{
			set
			{
				mModifytime = value;
			}
			get
			{
				return mModifytime;
			}
		}
		public	int ItemOffpos
		{
			set
			{
				mOffpos = value;
			}
			get
			{
				return mOffpos;
			}
		}
		public	CacheItemState ItemState
		{
			set
			{
				mState = value;
			}
			get
			{
				return mState;
			}
		}
		public	int ItemLength
		{
			set
			{
				mItemLength = value;
			}
			get
			{
				return mItemLength;
			}
		}
		public	bool ItemVerify
		{
			set
			{
				mNeedVerify = value;
			}
			get
			{
				return mNeedVerify;
			}
		}
	}
}
