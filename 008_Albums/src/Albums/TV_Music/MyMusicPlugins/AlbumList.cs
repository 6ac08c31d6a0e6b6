using System;
using System.Collections.Specialized;
using System.Xml;

using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;

using MyMusic.Engine;


namespace MyMusic.Controls
{
	/// <summary>
	/// Button responsible for Album button
	/// </summary>
	public class AlbumButton : Button
	{
        /// <summary>
        /// Drive
        /// </summary>
        private string        mCDDrive = "";        // If from CD, the CD drive
		/// <summary>
		/// Styling
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="node"></param>
		/// <param name="iAssembly"></param>
		public AlbumButton( UIObject parent, XmlNode node, int iAssembly ) : base( parent, node, iAssembly )
		{
		}


        /// <summary>
        /// Retrieves the drive   
        /// </summary>
        public string CDDrive
        {
            get
            {
                return mCDDrive;
            }
        }
        /// <summary>
        /// Shows the CD icon
        /// </summary>
        /// <param name="drive"></param>
        public void ShowCDIcon( string drive )
        {
            mCDDrive = drive;

            // Setup the show button/hide logo sections
            string              styleID         = "descendant::*[@id='" + "cd.icon" + "']";
            XmlNode             styleNode       = this.m_styleNode.SelectSingleNode( styleID );

            UIObject            o = ResourceManager.theResourceManager[m_assembly].ObjectFactory(this, styleNode);
            if(o != null)
            {
                m_children.Add(o.ID,o);                    
                o.Loaded();

                // Make the button visible
                o.Visible     = true;
            }
        }
        /// <summary>
        /// Sets the art of the button
        /// </summary>
        /// <param name="texture"></param>
		public void SetArt( DirectUITexture texture )
		{
			Bitmap		bitmap = this[ "thumb" ] as Bitmap;
			bitmap.Texture = texture;
		}


        /// <summary>
        /// Acquires resource from the service when needed
        /// </summary>
        public override void AcquireUIResource()
        {
            Bitmap bitmap = this["thumb"] as Bitmap;

            if (bitmap != null &&
                bitmap.Texture != null &&
                bitmap.Texture.D3D_Texture     != null &&
                bitmap.Texture.D3D_Texture.Disposed )
            {
                AlbumList       list    = this.UIParent as AlbumList;
                if (list != null)
                {
                    list.GetBtnResource(this);
                }
            }
            base.AcquireUIResource();	// the other pictures of the button/pane get their textures too
        }

	}

	/// <summary>
	/// Album art thread
	/// </summary>
	class AlbumArt
	{
        /// <summary>
        /// list
        /// </summary>
		private AlbumList			m_list;
        /// <summary>
        /// thread
        /// </summary>
		private System.Threading.Thread t;
        /// <summary>
        /// event
        /// </summary>
        private System.Threading.AutoResetEvent abortEvent;
        /// <summary>
        /// Stop
        /// </summary>
        private bool mStop;
        /// <summary>
        /// handler
        /// </summary>
        private MediaHandler mHandler;
        /// <summary>
        /// Image Cache
        /// </summary>
        private ImageCache mCache;
        /// <summary>
        /// AlbumArt ctor
        /// </summary>
        /// <param name="_handler"></param>
        /// <param name="_cache"></param>
		public AlbumArt( MediaHandler _handler, ImageCache _cache )
		{
            mHandler = _handler;
            mCache = _cache;
            abortEvent = new System.Threading.AutoResetEvent(true);

            t = null;
		}


        /// <summary>
        /// Start thread
        /// </summary>
        /// <param name="list"></param>
		public void Start(AlbumList list)
		{
            t = new System.Threading.Thread(new System.Threading.ThreadStart(GetArt));

            t.IsBackground = true;
            t.ApartmentState = System.Threading.ApartmentState.STA;

            m_list = list;
            mStop = false;

            t.Start();
		}
        /// <summary>
        /// Abort thread
        /// </summary>
        public void Abort()
        {
            mStop = true;

            abortEvent.WaitOne();

            if (t != null)
            {
                t.Join();

                t = null;
            }

            abortEvent.Set();
        }

		/// <summary>
		/// Get artwork from service
		/// </summary>
		public void GetArt()
		{            
			int count = m_list.Count;
			
			for (int i= 0; i < count; i++)
			{
                if (mStop)
                {
                    break;
                }    

				AlbumButton b = m_list[ i ] as AlbumButton;
				if ( b != null )
				{
                    ImageCache.ImageInfo info = mCache.GetImage(b.Name);

					DirectUITexture temp;

                    if (info != null)
                    {
                        temp = info.Image;
                    }
                    else
                    {
                        temp = mHandler.GetAlbumCover(b.Name);

                        if (temp != null)
                        {
                            mCache.AddImage(b.Name, temp);
                        }
                    }
                    if (temp != null)
                    {
                        b.SetArt(temp);
                    }
				}                
			}

            System.GC.Collect();
		}
    }


	/// <summary>
	/// Button responsible for album list
	/// </summary>
	public class AlbumList : BackAbleList
	{

        /// <summary>
        /// Last CD album
        /// </summary>
        private StringCollection mLastCDAlbums = new StringCollection();

        /// <summary>
        /// Store album titles
        /// </summary>
        StringCollection        mCDList = new StringCollection();
        /// <summary>
        /// album titles
        /// </summary>
        StringCollection        mContent = new StringCollection();

        /// <summary>
        /// Event to tell the owner the CD album has been clicked
        /// </summary>
        public EventHandler   CDAlbumClick;
        /// <summary>
        /// Event to tell the owner the abulm has been clicked
        /// </summary>
        public EventHandler   AlbumClick;

        /// <summary>
        /// Handler to the music manager
        /// </summary>
        private MediaHandler mHandler;
        /// <summary>
        /// Image Cache
        /// </summary>
        private ImageCache mCache;        
        /// <summary>
        /// Album art
        /// </summary>
		private AlbumArt artThread = null;
		/// <summary>
		/// Styling
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="node"></param>
		/// <param name="iAssembly"></param>
		public AlbumList( UIObject parent, XmlNode node, int iAssembly ) : base( parent, node, iAssembly )
		{				
		}

        /// <summary>
        /// Init the list with a bunch of stuffs
        /// </summary>
        /// <param name="handler"></param>
        /// <param name="cache"></param>
        public void Init( MediaHandler handler, ImageCache cache)
        {
            this.m_nTipsGenerator = new AlbumListTips( handler );
            mHandler = handler;
            mCache = cache;
            artThread = new AlbumArt(handler, cache);
        }

        /// <summary>
        /// Retrieves resource of the specified button
        /// </summary>
        /// <param name="b"></param>
        public void GetBtnResource( AlbumButton b )
        {
            if (b != null)
            {
                DirectUITexture         temp = mHandler.GetAlbumCover(b.Name);

                if ( temp != null )
                {
                    mCache.AddImage(b.Name, temp);
                    b.SetArt(temp);
                }
            }
        }
        /// <summary>
        /// Are the 2 collections different
        /// </summary>
        /// <param name="lhs"></param>
        /// <param name="rhs"></param>
        /// <returns></returns>
        private bool IsDifferent( StringCollection lhs,
                                StringCollection rhs)
        {
            if (lhs.Count != rhs.Count)
            {
                return true;
            }

            for (int i = 0; i < lhs.Count; i++)
            {
                if (lhs[i] != rhs[i])
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Whether the CD albums are changed
        /// </summary>
        /// <param name="CDList"></param>
        /// <returns></returns>
        private bool IsCDChanged(StringCollection CDList)
        {
            for (int i = 0; i < CDList.Count; i++)
            {
                string drive = CDList[i];
                string album = mHandler.GetAlbumForCD(drive);

                if (mLastCDAlbums[i] != album)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Receive a sift of CD collection and local album
        /// </summary>
        /// <param name="CDList"></param>
        /// <param name="content"></param>
        public void Receive(StringCollection CDList,
                            StringCollection content // local album
            )
        {
            Stop();

            mContentIsChanged = IsDifferent( CDList, mCDList)                        ||
                                IsDifferent( content, mContent)                      ||
                                IsCDChanged(CDList);

            if (mContentIsChanged)
            {
                mCDList = CDList;
                mContent = content;
            }

        }
		/// <summary>
		/// Create content
		/// </summary>
		protected override void CreateContent()
		{
            mSpecialChild   = mCDList.Count;

            foreach (string s in this.mCDList)
            {
                AlbumButton     b = this.CreateChild("album") as AlbumButton;           

                b.ShowCDIcon(s);
                b.Click += CDAlbumClick;

                b.Name = mHandler.GetAlbumForCD(s);

                this.mLastCDAlbums.Add(b.Name);

                DirectUITexture temp = mHandler.GetAlbumCoverForCD(s);
                mCache.AddImage(b.Name, temp);

                if (temp != null)
                {
                    b.SetArt(temp);
                }
            }

            foreach (string s in mContent)
            {
                AlbumButton     b = this.CreateChild("album") as AlbumButton;
                b.Click += AlbumClick;

                b.Name = s;    
            }
 		}
        /// <summary>
        /// default sort
        /// </summary>
        protected override void DefaultSort()
        {
            this.SortAlbum(true);
        }
        /// <summary>
        /// Refresh
        /// </summary>
        protected override void Refresh()
        {
            this.artThread.Start(this);
        }

        public void Stop()
        {
            this.artThread.Abort();
        }
		/// <summary>
		/// Sort by album
		/// </summary>
		/// <param name="isAscending"></param>
		public void SortAlbum(bool isAscending)
		{		
			Sort( new NameComparer(), isAscending );
		}
        /// <summary>
        /// Destory thread
        /// </summary>
        protected override void Destroy()
        {
            artThread.Abort();

            base.Destroy();
        }

		/// <summary>
		/// Resize with the engine
		/// </summary>
		/// <param name="scaler"></param>
		public override void ResizeRelative(ResizeEngine scaler)
		{          
			if (artThread != null)
			{
				artThread.Abort();
			}

			base.ResizeRelative(scaler);	

			if (artThread != null)
			{
				artThread.Start(this);
			}
		}
        /// <summary>
        /// release all of the album resource
        /// </summary>
        public override void RecoverResource()
        {
            mCache.Clear();

            if (artThread != null)
            {
                artThread.Abort();
            }

            if (artThread != null)
            {
                artThread.Start(this);
            }
        }

    }


	/// <summary>
	/// Tips Generator for album list
	/// </summary>
	public class AlbumListTips : BackAbleListToolTips
	{
        /// <summary>
        /// hanlder
        /// </summary>
        private MediaHandler mHandler;

        /// <summary>
		/// constructor
		/// </summary>
        public AlbumListTips(MediaHandler handler)
		{
            this.mHandler = handler;
		}

        /// <summary>
        /// Generate tips for album referred by th eindex
        /// </summary>
        /// <param name="assembly"></param>
        /// <param name="button"></param>
        /// <param name="title"></param>
        /// <param name="contents"></param>
        public override void Generate(int assembly, Button button,
            out string title, out string contents)
        {
            base.Generate(assembly, button, out title, out contents);

            if (this.m_nReturnButton)
            {
                return;
            }

            AlbumButton b = button as AlbumButton;

            if (b != null)
            {
                string artist = "";

                title = b.Name;

                string byText = ResourceManager.theResourceManager.GetString(assembly, "tips.music.string.by");

                string drive = b.CDDrive;

                if (drive != "")
                {
                    artist = mHandler.GetArtistForCD(drive);
                }
                else
                {
                    artist = mHandler.GetArtistForAlbum(title);
                }

                if (artist != "")
                {
                    contents = string.Format(byText, artist);
                }
            }
        }
	}
}
