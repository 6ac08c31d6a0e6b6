namespace CommonUIManaged.UIObjects
{
	/// <summary>Whether a thumbnail in the cache file is still wanted.</summary>
	public enum CacheItemState
	{
		NOTUSED = 0,
		USED = 1
	}

	public partial class CacheItem
	{
		/// <summary>An item for the thumbnail of that file: checked against the file when the cache is kept.</summary>
		public CacheItem(string filename) : this()
		{
			mName = filename;
			if (System.IO.File.Exists(filename))
				mModifytime = System.IO.File.GetLastWriteTime(filename);
			mNeedVerify = true;
		}

		private void ResetCacheItem()
		{
			mName = "";
			mModifytime = System.DateTime.MinValue;
			mOffpos = 0;
			mState = CacheItemState.NOTUSED;
			mItemLength = 0;
			mNeedVerify = false;
		}
	}
}
