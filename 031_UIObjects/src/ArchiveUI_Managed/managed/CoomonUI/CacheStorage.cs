using System;
using System.Text;
using System.Collections;
using System.IO;

using ManageMMF;
using System.Runtime.Serialization.Formatters.Binary;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Disk cache kept in one memory-mapped file. Layout: byte 0 is the magic digit, bytes 1-2 are
	/// the header length (low byte first), the serialized header starts at offset 3, cached data
	/// follows it, and the serialized item table comes after the data.
	/// </summary>
	public class CacheStorage: IComparer
	{
		/// <summary>
		/// Prefix for the keys of removed items. They stay in the table under these names until
		/// MaintainCacheFile compacts their bytes away.
		/// </summary>
		private const string mDelString = "DMXDelete";
		private const int mMagicDigit = 6;
		private const int mDefaultCachedDataLength = 1048576;

		/// <summary>
		/// Members
		/// </summary>
		private MapFile mCurMapFile;                // current mapped file.
		private Hashtable mItemTable;              // key <-> Item(name, state, offpos)
		private CacheHeader mCacheHeader;       // CacheHeader and other information
		private int mCachedDataLength;             // Cached data length.
		private bool mbNeedDelete;                 // Cache file will be delete when close.
		private bool mbModify;                  // Cache file will be change when close.

		private void ResetCache()
		{
			mCurMapFile         = null;
			mItemTable          = null;
			mCacheHeader        = null;
			mCachedDataLength   = 0;
			mbNeedDelete        = false;
			mbModify            = false;
		}

		/// <summary>
		/// Default Constructor, not call prepareForCache(...)
		/// </summary>
		public CacheStorage()
		{
			ResetCache();
		}

		/// <summary>
		/// Constructor, call prapareForCache(...)
		/// </summary>
		public CacheStorage( string filename )
		{
			ResetCache();
			if ( File.Exists( filename ) ) 
				PrepareForCache( filename );
		}

		/// <summary>
		/// Obtain cache file name.
		/// </summary>
		public string GetCacheFileName()
		{
			if ( mCurMapFile != null )
				return mCurMapFile.GetDiskFileName();

			return null;
		}

		/// <summary>
		/// Compare fuction for sorting array.
		/// </summary>
		public int Compare( object x, object y )
		{
			CacheItem first = (CacheItem)GetItem( x.ToString() );
			CacheItem second = (CacheItem)GetItem( y.ToString() );

			if( first.ItemOffpos < second.ItemOffpos ) 
				return -1;
			else
				return 1;
			
		}

		/// <summary>
      		/// Preparatory function as cache.
	        /// </summary>
		/// <return>
		/// True:   success, else Fail.
		/// </return>
		public bool PrepareForCache( string filename )
		{
			mCurMapFile = new MapFile();
			try
			{
				mCurMapFile.OpenFileForMap( filename );
				mCacheHeader         = (CacheHeader)GetCacheHeader();
				mItemTable           = (Hashtable)GetHashTable();
				// New data is appended where the old item table began, because the table is
				// rewritten after the data at close.
				mCachedDataLength    = mCacheHeader.mHashTableOffset;
			}
			catch( Exception )
			{
				mCurMapFile.Dispose();
				mCurMapFile = null;
				System.IO.File.Delete(filename);
				ResetCache();
				return false;
			}
			return true;
		}

		/// <Summary>
		/// Get Cache Header, which is stored on disk file.
		/// </Summary>
		/// <return>
		/// Cache Header Object
		/// </return>
		private object GetCacheHeader()
		{
			// Only the first 500 bytes are mapped while the header is read.
			int cacheFileLength		= 500;
			byte[] Magic_Length		= new byte[3];

			mCurMapFile.CreateFileMap( cacheFileLength );
			mCurMapFile.DoFileMap( 0, cacheFileLength );
			mCurMapFile.Read( Magic_Length, 0, 3 );

			int mMagic_Length 	= (int)Magic_Length[0];
			// Little-endian 16-bit length, so at most 65535. For example, bytes 0x2C,0x01 give
			// 300.
			int mLength 		= (int)(Magic_Length[1] + (Magic_Length[2]<<8));

			if ( mMagic_Length != mMagicDigit || mLength <= 0 )
				throw new Exception("Invalid Cache File!");

			byte[] cacheHeaderData = new byte[ mLength ];

			mCurMapFile.Read( cacheHeaderData , 3, mLength );
			mCurMapFile.CloseFileMap();
			MemoryStream stream=new MemoryStream(cacheHeaderData);
			BinaryFormatter Formatter = new BinaryFormatter();
			object obj=Formatter.Deserialize(stream);
			return  obj;
		}

		/// <Summary>
		/// Get HashTable, which is stored on disk file
		/// </Summary>
		private object GetHashTable()
		{
			int cacheFileLength = mCacheHeader.mHashTableOffset + mCacheHeader.mHashTableSize;

			mCurMapFile.CreateFileMap( cacheFileLength );
			mCurMapFile.DoFileMap( 0, cacheFileLength );			

			byte[] hashTableData = new byte[ mCacheHeader.mHashTableSize ];

			mCurMapFile.Read( hashTableData, mCacheHeader.mHashTableOffset, mCacheHeader.mHashTableSize );

			MemoryStream stream=new MemoryStream(hashTableData);
			BinaryFormatter Formatter = new BinaryFormatter();
			object obj=Formatter.Deserialize(stream);
			return  obj;
		}

		/// <Summary>
		/// Obtain Cached data
		/// </Summary>
		/// <return>
		/// Cached object
		/// </return>
		public object GetData( string key )
		{
			CacheItem item = (CacheItem)GetItem( key );
			if ( item == null )
				return null;

			// With verification on, the key is treated as a file path. A changed last-write time
			// turns the entry into a deletion placeholder and reports a miss.
			if ( item.ItemVerify )
			{
				DateTime dt = File.GetLastWriteTime( key );
				if ( !item.ItemTime.Equals( dt ) )
				{
					RemoveData( key );
					return null;
				}
			}
			byte[] tmp = new byte[item.ItemLength];
			int bytesRead = mCurMapFile.Read( tmp, item.ItemOffpos, item.ItemLength );
			if ( bytesRead < item.ItemLength )
				return null;

			// Marking the item USED keeps it through MaintainCacheFile.
			CacheItem item1 = (CacheItem)mItemTable[key];
			item1.ItemState = CacheItemState.USED;
			
			return DeserializeObject( tmp );
		}

		/// <Summary>
		/// Get a item with key. Key could be filename or others string.
		/// </Summary>
		/// <return>
		/// Object. Object is CacheItem or others which you added.
		/// </return>
		public object GetItem( string key )
		{
			if ( mItemTable == null )
				return null;

			return mItemTable[ key ];
		}

		/// <Summary>
		/// Add data to cache storage
		/// </Summary>
		/// <return>
		/// True: success. Otherwise, fail.
		/// </return>
		public bool AddData( CacheItem item, object obj )
		{
			if ( mCurMapFile == null )
				return false;

			// Data is always appended at the current end of data, and the item records its own
			// offset and length.
			byte[] bytes = SerilizeObject( obj );

			item.ItemLength = (int)bytes.Length;

			if ( mCurMapFile.Write( bytes, mCachedDataLength, item.ItemLength ) == false )
				return false;

			item.ItemOffpos    = mCachedDataLength;
			mCachedDataLength += item.ItemLength;
			item.ItemState     = CacheItemState.USED;

			// Hashtable.Add throws if the item name is already a key.
			AddItem( item.ItemName, item );

			mbModify = true;
			// New data cancels a deletion that RemoveData scheduled earlier.
			mbNeedDelete = false;
			return true;
		}

		/// <summary>
		/// How many Item Do we have?
		/// </summary>
		public int ItemCount()
		{
			// -1 means no table is loaded, which is distinct from an empty table.
			if ( mItemTable == null )
				return -1;

			return mItemTable.Count;
		}

		/// <Summary>
		/// Add item to cache storage.
		/// </Summary>
		private bool AddItem( string key, object obj )
		{
			if ( mItemTable == null )
				return false;

			mItemTable.Add( key, obj );
			return true;
		}
		/// <Summary>
		/// Remove a item from cache storage
		/// </Summary>
		/// <return>
		/// True: success. Otherwise, fail.
		/// </return>
		public bool RemoveData( string key )
		{
			CacheItem item = (CacheItem)RemoveItem( key );
			if ( item == null ) 
				return false;

			StringBuilder builder = new StringBuilder( mDelString );
			bool bFound = false;
			int i = 0;
			// Tries DMXDelete0 up to DMXDelete(n-1) for the first unused key, where n is the item
			// count.
			for ( ; i<ItemCount(); i++ )
			{
				builder = builder.Append( i );
				if ( GetItem( builder.ToString() ) == null )
				{
					bFound = true;
					break;
				}
				builder = builder.Remove( mDelString.Length, builder.Length - mDelString.Length );
			}

			// If all n candidate names are taken, every entry is a placeholder, so no live data
			// remains and the file is flagged for deletion. With an empty table the loop never
			// runs, and the name becomes DMXDelete1.
			if ( !bFound )
			{
				builder = builder.Append( i+1 );
				mbNeedDelete = true;
			}

			item.ItemName = builder.ToString();
			item.ItemState = CacheItemState.NOTUSED;
			item.ItemTime = new DateTime( 0 );

			AddItem( item.ItemName, item );

			return true;
		}

		/// <Summary>
		/// Remove a item from HashTable
		/// </Summary>
		private object RemoveItem( string key )
		{
			object ret = GetItem( key );
			if ( ret != null )
			{
				ret = mItemTable[ key ];
				mItemTable.Remove( key );
			}
			return ret;
		}

		/// <Summary>
		/// Create an empty cache file.
		/// </Summary>
		/// <return>
		/// True: success. False: fail. 
		/// </return>
		public bool CreateCacheFile( string filename )
		{
			bool ret = true;
			mCacheHeader = new CacheHeader();
			mItemTable = new Hashtable();

			// A fresh header is serialized only to measure it. Data starts after the 3-byte prefix
			// plus this size, so a 200-byte header puts data at 203.
			MemoryStream mem = new MemoryStream();
			BinaryFormatter Formatter = new BinaryFormatter();

			Formatter.Serialize( mem, mCacheHeader );
			byte[] bytes = mem.ToArray();

			mCachedDataLength = (int)( bytes.GetLength(0) + 3 );

			mCacheHeader.mCachedDataOffset = mCachedDataLength;

			if ( mCurMapFile != null )
			{
				// Any previously open map is released before the file is opened again.
				mCurMapFile.CloseFileMap();
				mCurMapFile.Dispose();
				mCurMapFile = null;
			}
			mCurMapFile = new MapFile();
			try
			{
				mCurMapFile.OpenFileForMap( filename );
				// Maps 1 MB up front for data added during this session.
				mCurMapFile.CreateFileMap( mDefaultCachedDataLength );
				mCurMapFile.DoFileMap( 0, mDefaultCachedDataLength );
				mbModify = true;
			}
			catch ( Exception )
			{
				ret = false;
				mCurMapFile.Dispose();
				mCurMapFile = null;
				ResetCache();
			}
			return ret;
		}

		/// <summary>
		/// Serilize Object to byte array.
		/// </summary>
		public byte[] SerilizeObject( object obj )
		{
			// obj must be a MemoryStream. Any other type makes 'as' yield null, and ToArray then
			// throws.
			MemoryStream stream = obj as MemoryStream;
			return stream.ToArray();
		}

		/// <summary>
		/// Deserialize byte array to Object
		/// </summary>
		public object DeserializeObject( byte[] buffer )
		{
			// Returns a MemoryStream over the cached bytes, not a deserialized object.
			MemoryStream mem = new MemoryStream( buffer );
			return mem;
		}

		/// <summary>
		/// Maintain cache storage file, clear unused cached data.
		/// </summary>
		private void MaintainCacheFile()
		{
			if ( mItemTable == null || mItemTable.Count == 0 ) 
				return;

			// Items are collected into copies because mItemTable cannot change while its keys are
			// being enumerated.
			Hashtable needRemoveTable = new Hashtable();
			Hashtable needMaintainTable = new Hashtable( mItemTable );
			IEnumerator ie = mItemTable.Keys.GetEnumerator();

			while ( ie.MoveNext() )
			{
				CacheItem item = (CacheItem)GetItem((string)ie.Current);
				if ( item.ItemState == CacheItemState.NOTUSED || ( item.ItemVerify && !File.Exists( item.ItemName ) ) )
				{
					needRemoveTable.Add( item.ItemName, item );
					needMaintainTable.Remove( item.ItemName );
				}
			}

			if ( needRemoveTable.Count == 0 )
				return;	// no item will be remove 

			if ( needMaintainTable.Count == 0 ) 
			{
				mbNeedDelete = true;	// cache file is empty;
				return;
			}

			SortedList maintainArray = new SortedList( needMaintainTable, this );
			SortedList removeArray = new SortedList( needRemoveTable, this );
			// Removals run from the highest offset down. Moving bytes left of a removed item then
			// never shifts items still waiting to be removed.
			for ( int rmCnt = removeArray.Count - 1; rmCnt >= 0; rmCnt-- )
			{
				CacheItem rmItem = (CacheItem)removeArray.GetByIndex( rmCnt );
				int i,j;
				for ( i = 0; i < maintainArray.Count; i++ )
				{
					CacheItem miItem = (CacheItem)maintainArray.GetByIndex(i);
					if ( miItem.ItemOffpos > rmItem.ItemOffpos )
						break;
				}
				if ( i < maintainArray.Count )
				{
					CacheItem miItem = (CacheItem)maintainArray.GetByIndex(i);

					try
					{
						// Shifts everything from the next kept item to the end of data down onto
						// the removed item. Example: removed at 100 with length 50, next kept at
						// 150, data end 400. This moves 250 bytes to 100, data end becomes 350,
						// and later offsets drop by 50.
						mCurMapFile.MoveMapMemory( miItem.ItemOffpos, rmItem.ItemOffpos, mCachedDataLength - miItem.ItemOffpos );
					}
					catch ( Exception )
					{
						// Compaction stops here, and the table is still written at close.
						mbModify = true;
						return;
					}
					mCachedDataLength -= rmItem.ItemLength;
					for (; i < maintainArray.Count; i++ )
					{
						miItem = (CacheItem)maintainArray.GetByIndex(i);
						((CacheItem)mItemTable[miItem.ItemName]).ItemOffpos -= rmItem.ItemLength;
					}

				}
				RemoveItem( rmItem.ItemName );
			}
			mbModify = true;
		}

		/// <Summary>
		/// Construct Cache File.
		/// </Summary>
		private void ConstructCacheFile( string filename )
		{
			if ( mCurMapFile != null )
			{
				mCurMapFile.Dispose();
				mCurMapFile = null;
			}

			// The item table is written right after the compacted data.
			mCacheHeader.mHashTableOffset = mCachedDataLength;

			// An empty table leaves nothing worth keeping, so the file is removed.
			if ( ItemCount() < 1 )
			{
				if ( File.Exists( filename ) )
					File.Delete( filename );
				return;
			}

			MemoryStream mem = new MemoryStream();
			BinaryFormatter Formatter = new BinaryFormatter();

			Formatter.Serialize( mem, mItemTable );
			byte[] bytes = mem.ToArray();

			mCacheHeader.mHashTableSize = (int)bytes.Length;
			// mCachedDataLength now becomes the total file length.
			mCachedDataLength          += mCacheHeader.mHashTableSize;

			mCurMapFile = new MapFile();
			
			mCurMapFile.OpenFileForMap( filename );
			mCurMapFile.CreateFileMap( mCachedDataLength );
			mCurMapFile.DoFileMap( 0, mCachedDataLength );

			mCurMapFile.Write( bytes, mCacheHeader.mHashTableOffset, (int)bytes.Length );

			MemoryStream mem1 = new MemoryStream();
			// The header is serialized after the table offset and size are set, so it records
			// them.
			Formatter.Serialize( mem1, mCacheHeader );
			byte[] bytes1 = mem1.ToArray();

			mCurMapFile.Write( bytes1, 3, (int)bytes1.Length );

			byte[] bytes2 = new byte[3];
			bytes2[0] = mMagicDigit;
			bytes2[1] = (byte)(bytes1.Length & 0xFF);
			bytes2[2] = (byte)(bytes1.Length >> 8);
			// The length prefix is written after the header, using the header's actual size.
			mCurMapFile.Write( bytes2, 0, 3 );

			mCurMapFile.Dispose();
			mCurMapFile = null;

			File.SetAttributes( filename, FileAttributes.Hidden );
		}

		/// <summary>
		/// Close and finish cache. Remove cache file if NeedDelete(); keep it if NeedModify();
		/// </summary>
		public void CloseCache()
		{
			if ( mCurMapFile != null ) 
			{
				string tmpFileName = mCurMapFile.GetDiskFileName();
				if ( !mbNeedDelete )
				{
					// MaintainCacheFile can set mbNeedDelete, which is why it is checked again
					// below.
					MaintainCacheFile();
					// The map must be released before ConstructCacheFile reopens the same file.
					mCurMapFile.Dispose();
					mCurMapFile = null;
					if ( mbModify )
						ConstructCacheFile( tmpFileName );
				}
				if ( mbNeedDelete )
				{
					if ( mCurMapFile != null )
					{
						mCurMapFile.Dispose();
						mCurMapFile = null;
					}
					File.Delete( tmpFileName );
				}
				ResetCache();
			}
		}

	}// End of class CacheStorage.
}
