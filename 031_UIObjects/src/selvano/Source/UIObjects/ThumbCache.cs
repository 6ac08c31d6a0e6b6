/*
 * Caches thumbnail bitmaps for a folder in a single file, named by CACHEFILENAME, inside that
 * folder. Entries are stored through CacheStorage as PNG data keyed by file name. Setting
 * CurrentPath opens the storage, and the cache counts as ready only if the file already exists;
 * otherwise CreateCache or the first AddCacheThumb creates it. GetCacheThumb decodes stored data
 * and removes entries that fail to decode. Reads, writes, opening and closing all lock on the
 * instance.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Drawing.Imaging;

namespace CommonUIManaged.UIObjects
{
    /// <summary>
    /// ThumbCache
    /// 用于管理Thumb的缓存文件
    /// </summary>
	public class ThumbCache
	{
		public static  string	CACHEFILENAME = @"\cache.dmx";
		public	ThumbCache()
		{
			mCurrentCacheFile = null;
			mCacheService = null;
			mCacheStorage = null;
			mbCacheReady = false;
			mbCreated = false;
		}
		
		public 	ThumbCache(string filename)
		{
			CurrentPath = filename;
		}
		
		public string CurrentPath
		{
			set
			{
				// Appends CACHEFILENAME to the folder; for example, "Thumbs" becomes
				// "Thumbs\cache.dmx".
				StringBuilder str = new StringBuilder(value);
				str.Append(CACHEFILENAME);
				if (mCurrentCacheFile != null)
				{
					if (str.ToString().CompareTo(value) == 0)
						return;
					// Switching to a path while a cache is open first closes the open cache.
					CloseCache();
				}
				mCurrentCacheFile = str.ToString();
				lock(this)
				{
					try
					{
						if (File.Exists(mCurrentCacheFile))
						{
							mCacheStorage = new CacheStorage(mCurrentCacheFile);
							mCacheService = new CacheService(mCacheStorage);
							if (File.Exists(mCurrentCacheFile))
								mbCacheReady = true;
						}
						else
						{
							mCacheStorage = new CacheStorage();
							mCacheService = new CacheService(mCacheStorage);
							mbCacheReady = false;
						}
						// If opening throws, the instance is marked as running without a cache,
						// and CreateCache then makes no file.
						mbWithoutCache = false;
					}
					catch
					{
						mbCacheReady = false;
						mbWithoutCache = true;
					}
				}			
			}
			// Strips CACHEFILENAME off again to return the folder; returns null when no cache file
			// is set, including after CloseCache.
			get
			{
				if (mCurrentCacheFile != null)
				{
					StringBuilder str = new StringBuilder(mCurrentCacheFile);
					String str2 = CACHEFILENAME;
					str.Remove(str.Length - str2.Length, str2.Length);
					return str.ToString();
				}
				return mCurrentCacheFile;
			}
		}
		
		public void ClearCacheImg()
		{
		}
		
		/// <summary>
		/// Creates the file only when no existing cache was opened and opening did not fail;
		/// mbCreated is set even if creation fails, so AddCacheThumb does not try again.
		/// </summary>
		public void CreateCache(String foldername)
		{
			CurrentPath = foldername;
			if (!mbCacheReady && !mbWithoutCache)
			{
				if (mCacheStorage.CreateCacheFile(mCurrentCacheFile))
					mbCacheReady = true;
				mbCreated = true;
			}
		}
		
		private bool ClearDirtyRecord()
		{
			return true;
		}

		public void SaveCache(string currentpath)
		{
			CloseCache();
		}
		
		public System.Drawing.Bitmap GetCacheThumb(string filename)
		{
			lock(this)
			{
				System.Drawing.Bitmap img = null;
				bool brm = false;
				// When the cache is not ready, or there is no storage, null is returned without
				// any lookup.
				if (mbCacheReady && mCacheStorage != null)
				{					
					try
					{
						object data = mCacheStorage.GetData(filename);
						if (data != null)
						{
							img = System.Drawing.Image.FromStream((Stream)data)as System.Drawing.Bitmap;
							if (img == null) //图片数据看来不完整
								brm = true;
						}
					}
					catch
					{
						brm = true;
						img = null;
					}
					// Data that throws while decoding, or that decodes to something other than a
					// Bitmap, is removed so it is not read again; a failed removal is ignored, and
					// null is returned.
					if (brm)	//如果数据看来不完整，应该清除该项
					{
						try
						{
							mCacheStorage.RemoveData(filename);
						}
						catch
						{
						}
					}
					return img;
				}
				return null;
			}
		}
		
		public void AddCacheThumb(string filename,System.Drawing.Bitmap thumb)
		{
			lock(this)
			{
				// The first add on a path with no ready cache creates the cache file, unless
				// creation has already been tried or no path is set.
				if (!mbCacheReady && !mbCreated)
				{
					if (mCurrentCacheFile == null)
						return;
					CreateCache(CurrentPath);
				}
				MemoryStream files = new MemoryStream();
				// The thumbnail is encoded as PNG into a memory stream, which AddData stores under
				// the file name.
				thumb.Save(files,ImageFormat.Png);
				CacheItem item = new CacheItem(filename);
				if (mCacheStorage != null && !mCacheStorage.AddData(item,files))
					item = null;
			}
		
		}
		
		/// <summary>
		/// The cache counts as empty when there is no storage, when it is not ready, or when the
		/// storage holds no items.
		/// </summary>
		public bool IsEmpty()
		{
			if (mCacheStorage == null || !mbCacheReady)
				return true;

			if (mCacheStorage.ItemCount() <= 0)
				return true;

			return false;
		}
		
		/// <summary>
		/// Clearing mCurrentCacheFile makes CurrentPath read null, so later adds return without
		/// creating a file until a new path is set.
		/// </summary>
		public void CloseCache()
		{
			lock(this)
			{
				if (mCacheStorage != null)
					mCacheStorage.CloseCache();
				if (mCacheService != null)
					mCacheService.CloseCache();
				mCurrentCacheFile = null;
				mbCacheReady = false;
			}
		}
		
		///
		/// Fileds
		///

		///
		/// Current being used cache file name
		///
		private string mCurrentCacheFile;

		///
		/// Cache service, maintaining the consistency of
		/// cache file and the storage, e.g. remove old items,
		/// remove empty files.
		///
		private CacheService mCacheService;
        	
		///
		/// Cache storage used to access the cache files
		///
		private CacheStorage mCacheStorage;
        	
		///
		/// Determines whether the cache is ready - open or readabled
		///
		private bool mbCacheReady;
		///
		/// Created the cache, and we should have a cache file, 
		/// or define not to cache
		///
		private bool mbCreated;

		/// <summary>
		/// Set when opening the storage threw; it blocks CreateCache until a later CurrentPath
		/// assignment succeeds.
		/// </summary>
		private	bool	mbWithoutCache = false;
	}
}
