/*
 * Represents a file or directory entry as a button. Setting FileInfo or DirectoryInfo records the
 * kind in type and copies the entry's name into Name. Only the "file" and "DVD" kinds are
 * selectable and return a path from GetItemSelectString. AcquireUIResource asks the parent to
 * reload textures that were never created or have been disposed.
 */
using System ;
using System.IO ;
using System.Xml ;
using System.Drawing ;
using System.Collections;
using System.Collections.Specialized ;
using System.Windows.Forms;
using CommonUIManaged.Engine ;
using CommonUIManaged.Utility ;


namespace CommonUIManaged.UIObjects {
	public class ThumbButton : Button {
                
		DirectoryInfo m_di = null ;
		FileInfo      m_fi = null ;
		/// <summary>
		/// Holds "file" or "direct" from the setters; "DVD" can only come through the Type
		/// property.
		/// </summary>
		string        type ;
		FILE_TYPE_SUPPORTED m_supported_file = FILE_TYPE_SUPPORTED.UNDEFINED ;

		public FILE_TYPE_SUPPORTED NamedFileType
		{
			get {return m_supported_file;}
			set {m_supported_file = value;}
		}

		/// <summary>
		/// Only "file" entries are checked on disk; every other kind counts as valid.
		/// </summary>
		public bool IsValid {

			get { 
				bool ok = false;
				if( type == "file" ) {
					ok = File.Exists( m_fi.FullName );
				} else {
					ok = true ;
				}
				return ok ;}
		}

		public FileInfo FileInfo {
			get { return m_fi ; }
			set { 
				m_fi = value ;
				type = "file" ;
				// Name is read from the new value, so assigning null throws here.
				Name = m_fi.Name ;
				}
			}

		public DirectoryInfo DirectoryInfo {
			get { return m_di ; }
			set { 
				m_di = value ;
				type = "direct" ;
				Name = m_di.Name ;
				}
			}

		public string Type {
			get { return type ; }
			set { type = value ; }
			}

		public bool IsDirectory {
			get { return m_di != null ; }
			}

		public bool IsFile {
			get { return m_fi != null ; }
			}
		public ThumbButton(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly) {
			}
		
		public override void Loaded() {

			Bitmap thumb;

			// A placeholder texture goes on the "thumb" bitmap before base.Loaded runs.
			thumb = this["thumb"] as Bitmap ;
			if (thumb != null) {
				thumb.Texture = ResourceManager.theResourceManager.GetTexture(0, "unknownvideo.icon");
			}

			base.Loaded ();
		}

		public override bool b_CanSelected()
		{
			if(type == "file" || type == "DVD")
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public override void KillFocus()
		{
			// A disabled button keeps its focus state.
			if(!Enabled)
				return;
			base.KillFocus();
		}
		
		public override string GetItemSelectString()
		{
			if(type == "file")
			{
				return this.FileInfo.FullName;
			}
			else if(type == "DVD")
			{
				string sPath = this.DirectoryInfo.FullName;
				// For 'C:\Movies' the result is 'C:\Movies\'; a path that already ends in a
				// backslash is returned unchanged.
				if (!sPath.EndsWith("\\"))
				{
					sPath += "\\";
				}
				return sPath;
			}
			return null;
		}
		public override void ResizeRelative(ResizeEngine scaler) {
			base.ResizeRelative(scaler) ;
			}

		public override void AcquireUIResource()
		{
			base.AcquireUIResource();
			Bitmap thumb;

			thumb = this["thumb"] as Bitmap ;
			if (thumb != null) {
				DirectUITexture texture = thumb.Texture;
				if(texture != null)
				{
					if(texture.D3D_Texture == null || texture.D3D_Texture.Disposed)
					{
						if(null != UIParent)
						{
							// The parent reloads this button's resources when the thumb texture is
							// missing or disposed.
							UIParent.GetBtnResource(this);
						}

					}
				}
			}


			ContentFolderButton content = this as ContentFolderButton;
			if(content != null)
			{
				ArrayList btnlist = content.BitmapList;
				StringCollection fileCollection = content.ContentFiles;
				for (int i=0; i<fileCollection.Count; i++)
				{
					// Indexes BitmapList by ContentFiles position, so BitmapList must hold at
					// least as many entries.
					Bitmap bitmap = btnlist[i]  as Bitmap;
					if(bitmap != null)
					{
						DirectUITexture texture = bitmap.Texture;
						if(texture != null)
						{
							if(texture.D3D_Texture == null || texture.D3D_Texture.Disposed)
							{
								FileBrowser fb = base.UIParent as FileBrowser;
								if(fb != null)
								{
									fb.GetBtnResource(this);
								}
								// One reload request covers the whole button, so the scan stops at
								// the first stale texture.
								break;
							}

						}
					}
				}
			}
			// Runs base again so the remaining pictures pick up textures after the parent reload.
			base.AcquireUIResource();	// the other pictures of the button/pane get their textures too
		}


	}
}
