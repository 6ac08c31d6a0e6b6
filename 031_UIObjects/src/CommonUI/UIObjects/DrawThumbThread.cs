/*
 * Draws thumbnails for a fixed list of buttons on one background thread, taking each image from a
 * ThumbCache when present and otherwise rendering it from the file through GenericThumb. Each
 * drawn button, and each content file of a ContentFolderButton, goes through
 * DrawThumbPictureThread, whose results become textures via RenderThumb; new images are added to
 * the cache, which is saved when the run ends. The stop flag and the mutex are static and shared
 * by all instances, so stopping one stops every running one, and drawing and cache saves across
 * instances happen one at a time.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Specialized;
using System.Threading;

using CommonUIManaged.Engine;

using Microsoft.DirectX.Direct3D;

namespace CommonUIManaged.UIObjects
{
	public class DrawThumbThread
	{
		private int m_nAssembly;
		private Array m_nButtonList = null;
		private Array m_nAlreadyRead = null;
		private static Mutex m_Mutex = new Mutex();
		private static Boolean mStop = false;
		private FILE_TYPE_SUPPORTED m_type = FILE_TYPE_SUPPORTED.ALL;
		private ThumbCache cache = null;
		private string m_cachePath = "";

		Thread m_thread = null;

		private int m_currentpos = 0;

		public DrawThumbThread(ArrayList buttonList, int iAssembly, ThumbCache cache_p, FILE_TYPE_SUPPORTED type)
		{
			// Both arrays hold one slot more than the list; the extra button slot stays null and
			// is only marked read.
			m_nButtonList = Array.CreateInstance(typeof(ThumbButton), (Int32)buttonList.Count + 1);
			m_nAlreadyRead = Array.CreateInstance(typeof(bool), (Int32)buttonList.Count + 1);

			buttonList.CopyTo(m_nButtonList);

			m_nAssembly = iAssembly;

			cache = cache_p;
			m_type = type;
		}

		public DrawThumbThread(ArrayList buttonList, int iAssembly, ThumbCache cache_p)
			:this(buttonList,iAssembly, cache_p, FILE_TYPE_SUPPORTED.ALL)
		{
		}

		public void Start()
		{
			// Calling Start again while a thread is recorded does nothing.
			if(m_thread != null)
				return;

			mStop = false;
			m_thread = new Thread(new ThreadStart(DrawThumb));
			// A background thread does not keep the process alive; the apartment state is set
			// before Start.
			m_thread.IsBackground = true;
			m_thread.ApartmentState = ApartmentState.STA;
			m_thread.Start();
		}

		public void Abort()
		{	
			mStop = true;

			if(m_thread != null)
			{
				m_thread.Join();
				m_thread = null;
			}
		}

		public void DrawThumb()
		{

			// Loops while any entry is unread; each pass walks the whole array.
			Int32 iLoop = Array.IndexOf(m_nAlreadyRead, false);

			while(iLoop != -1)
			{
				// Stays true unless the pass jumped ahead; after a complete pass the shared stop
				// flag is set so the loop ends.
				bool bComplete = true;
				if(mStop)
					break;
				
				for(Int32 i = 0; i < m_nButtonList.Length; i++)
				{
					// When the device is gone the thread ends at once, skipping the cache save at
					// the end.
					if(D3DApp.theApp.theDevice == null || D3DApp.theApp.theDevice.Disposed)
					{
						return;
					}
					// A nonzero CurrentPos moves the pass to that index once; jumping from 0 to 10
					// skips 0–9, so bComplete turns false and another pass picks them up.
					if(m_currentpos != 0 && m_currentpos < m_nButtonList.Length)
					{
						if(i < m_currentpos)
							bComplete = false;
						i = m_currentpos;
						m_currentpos = 0;
					}

					if(!(bool)m_nAlreadyRead.GetValue(i))
					{
						if(mStop)
							break;

						ThumbButton btnThumb = m_nButtonList.GetValue(i) as ThumbButton;
						if(btnThumb != null)
						{
							if(btnThumb.Type == "file")
							{
								Bitmap image = btnThumb["thumb"] as Bitmap;
								if(image != null)
								{
									EnterMutex();
									DrawThumbPictureThread(image, btnThumb.FileInfo.FullName, btnThumb.NamedFileType);									
									LeaveMutex();
								}
							} 
						
							// A folder button draws each of its content files into the bitmap at
							// the same index.
							ContentFolderButton btnFolderThumb = btnThumb as ContentFolderButton;
							if(btnFolderThumb != null)
							{
								ArrayList thumbList = btnFolderThumb.BitmapList;
								StringCollection fileList = btnFolderThumb.ContentFiles;
								for(Int16 j = 0; j < fileList.Count; j++)
								{
									EnterMutex();
									DrawThumbPictureThread(thumbList[j] as Bitmap, fileList[j].ToString(), btnThumb.NamedFileType);
									LeaveMutex();
								}

							}
						}		
						// Marked read even when nothing was drawn, so the entry is not retried.
						m_nAlreadyRead.SetValue(true, i);
					}
				}

				//新たに追加されているかもしれないので、最後まで到達している場合、再度チェックする
				if(bComplete)
					mStop = true;

				iLoop = Array.IndexOf(m_nAlreadyRead, false);
			
			}
			// Yields the rest of the time slice, then saves the cache under the mutex.
			Thread.Sleep(0);
			EnterMutex();
			if(m_cachePath != null)
				cache.SaveCache(m_cachePath);
			LeaveMutex();
			// Clears the reference so Start can launch a new thread.
			m_thread = null;
		}

		private void EnterMutex()
		{
			m_Mutex.WaitOne();
		}

		private void LeaveMutex()
		{
			m_Mutex.ReleaseMutex();
		}

		public string CachePath
		{
			set
			{
				m_cachePath = value;
			}
		}

		public int CurrentPos
		{
			set
			{
				m_currentpos = value;
			}
		}

		/// <summary>
		/// 中断
		/// </summary>
		public void Terminate()
		{
			mStop = true;
			// Waits only on a live thread, then saves the cache as well.
			if(m_thread != null && m_thread.IsAlive){
				m_thread.Join();
				//キャッシュを保存
				if(m_cachePath != null)
					cache.SaveCache(m_cachePath);
			}
		}

		//texture rendering
		protected void RenderThumb(Bitmap thumb, string BitmapName, System.Drawing.Bitmap dmxThumb)
		{			
			if(dmxThumb != null)
			{
				DirectUITexture texture = new DirectUITexture(BitmapName, dmxThumb);
				// The texture is registered under the file path only when no image of that name
				// exists yet.
				if(ResourceManager.theResourceManager[m_nAssembly].Image[BitmapName] == null)
				{
					ResourceManager.theResourceManager[m_nAssembly].Image[BitmapName] = texture;
				}
				if (thumb != null)
				{
					thumb.Texture = texture;
					thumb.Texture.Release();
				}
			}
		}

		//texture rendering
		protected void RenderThumb(Bitmap thumb, string BitmapName, DirectUITexture texture)
		{
			if(texture != null)
			{
				if(ResourceManager.theResourceManager[m_nAssembly].Image[BitmapName] == null)
				{
					ResourceManager.theResourceManager[m_nAssembly].Image[BitmapName] = texture;
				}
				if (thumb != null)
				{
					thumb.Texture = texture;
					thumb.Texture.Release();
				}
			}
		}

		protected void DrawThumbPictureThread(Bitmap thumb, string BitmapName)
		{
			DrawThumbPictureThread(thumb, BitmapName, FILE_TYPE_SUPPORTED.UNDEFINED);
		}
		protected void DrawThumbPictureThread(Bitmap thumb, string BitmapName, FILE_TYPE_SUPPORTED eType)
		{
			System.Drawing.Bitmap theBitmap = null;
			GenericThumb gt = null;
			try
			{
				//キャッシュファイルが既に保存されている場合、キャッシュを利用
				System.Drawing.Bitmap thumbImage = cache.GetCacheThumb(BitmapName);

				// On a cache hit a copy of the cached image becomes the texture, and the copy is
				// disposed in finally.
				if(thumbImage != null)
				{
					theBitmap  = new System.Drawing.Bitmap(thumbImage);
					RenderThumb(thumb, BitmapName, theBitmap);	
				}else
				{
					bool bExists = true;
					System.IO.FileInfo finfo = new System.IO.FileInfo(BitmapName);
					// Missing or zero-length files are skipped, leaving the bitmap's texture as it
					// was.
					bExists = (finfo.Exists && finfo.Length > 0);
					if(true == bExists)
					{
						// UNDEFINED means the type given to the constructor is used.
						gt = new GenericThumb(eType == FILE_TYPE_SUPPORTED.UNDEFINED ? m_type:eType);
						gt.Path = BitmapName;
						gt.event_complete += new EventHandler(OnComplete);
						gt.Render(thumb);
					}
				}
			}
			catch(Exception e)
			{
				string message = e.Message;
				// Any failure shows the "unknownvideo.icon" texture from assembly 0 when a device
				// exists.
				if(D3DApp.theApp.theDevice != null)
				{
					DirectUITexture ut = ResourceManager.theResourceManager.GetTexture(0, "unknownvideo.icon");
					RenderThumb(thumb, BitmapName, ut);
				}
			}finally
			{
				if(theBitmap != null)
				{
					theBitmap.Dispose();
				}
				if(gt != null)
				{
					gt.Dispose();
					gt = null;
				}
			}
		}

		private void OnComplete(object sender, EventArgs e)
		{
			try{
				RenderThumbArgments args = e as RenderThumbArgments;
				// A null image gets the same fallback icon, while a real one is also cached under
				// its path; any exception here, including a different argument type, is discarded.
				if(args.Image != null)
				{
					RenderThumb(args.Surface, args.Path, args.Image);	
					cache.AddCacheThumb(args.Path,args.Image);
				}else
				{
					DirectUITexture ut = ResourceManager.theResourceManager.GetTexture(0, "unknownvideo.icon");
					RenderThumb(args.Surface, args.Path, ut);
				}
			}catch(Exception ex)
			{
				string message = ex.Message;
			}
		}
	}
}
