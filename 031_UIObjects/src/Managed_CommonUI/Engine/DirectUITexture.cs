/*
 * Wraps a Direct3D texture built either from a Bitmap or from an encoded image stream, and records
 * the UV rectangle, sizing flags and sibling resource names that describe how the image is used.
 * The Bitmap path copies the pixels into a texture sized by RectUtils.GetNearestPow2Rect, so the
 * UV rectangle and the texture size can differ. The stream path lets Direct3D decode the image and
 * takes its size from the first surface. Usage counting and the dispose pattern come from
 * Resource, and Destroy here also releases the texture.
 */
using System.IO;
using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using CommonUIManaged.Utility;

namespace CommonUIManaged.Engine
{
	public class DirectUITexture : Resource
	{
		#region Fields
		private int m_nUVLeft;                              /* texture UV property  left*/
		private int m_nUVRight;                             /* texture UV property right */
		private int m_nUVTop;                               /* texture UV property top*/
		private int m_nUVBottom;                            /* texture UV property bottom*/

		private int m_nFixedWidth;                          /* the width of this texture */
		private int m_nFixedHeight;                         /* the height of this texture */

		private bool m_bStretchWidth;                       /* to stretch the texture width or not */
		private bool m_bStretchHeight;                      /* to stretch the texture height or not */		
		private bool m_bSizeWithUV;                         /* the width and height are calc with uv data or not */

		private string m_sSiblingH;                         /* the resource brother along with the horizontal axe */
		private string m_sSiblingV;                         /* the resource brother along with the vertical axe */
		private string m_sSiblingAnim;                      /* the resource brother along with the animation axe */

		private string m_location;							/* Custom UI - the resource location */
		private string m_fileName;							/* Custom UI - the resource file name */

		private Texture m_texture;

		private int m_textureWidth = 0;
		private int m_textureHeight = 0;
		#endregion

		#region Properties
		public int Assembly { get { return m_Assembly; } }
		/// <summary>
		/// Width and Height take the absolute difference of the UV edges, so swapped edges still
		/// give a positive size: left 10 and right 4 gives 6.
		/// </summary>
		public int Width		                { get { return Math.Abs(m_nUVRight - m_nUVLeft);} }
		public int Height		                { get { return Math.Abs(m_nUVBottom - m_nUVTop);} }

		public int TextureWidth		            { get { return m_textureWidth; } }
		public int TextureHeight	            { get { return m_textureHeight; } }

		
		public Texture D3D_Texture	            { get { return m_texture; } set { m_texture = value; } }
		
		public string LocationName              { get { return m_location; } set{ m_location = value;}}
		public string FileName				    { get { return m_fileName; } set{ m_fileName = value;}}
		#endregion


		/// <summary>
		/// Stays 0 until SetAssembly is called; read back through the Assembly property.
		/// </summary>
		private int m_Assembly = 0;
		public DirectUITexture(string szID, Bitmap bmp) : base(szID)
		{
			// Sibling names start as empty strings rather than null.
			m_sSiblingH = "";
			m_sSiblingV = "";
			m_sSiblingAnim = "";

			CreateTextureFromImage(bmp);
		}
		

		/* Destructor */
		~DirectUITexture()
		{
			// Resource's finalizer also calls Destroy, but the m_bDisposed check makes the second
			// call do nothing.
			Destroy();
		}
		
	
		private void CreateTextureFromImage(Bitmap bmp)
		{
			// FormatRC is the bitmap's own size. The texture is allocated at the size of the
			// rectangle derived from it, but only the FormatRC region at the top left is filled.
			Rectangle FormatRC =  new Rectangle(0, 0, bmp.Width, bmp.Height);
			
			Rectangle NearestFormatRC = RectUtils.GetNearestPow2Rect(FormatRC);

			Surface source = null;
			// Tries a default-pool surface first. If that throws, it falls back to a system-memory
			// surface.
			try
			{
				source = Surface.FromBitmap(D3DApp.theApp.theDevice,bmp, Pool.Default);
			}
			catch
			{
				source = Surface.FromBitmap(D3DApp.theApp.theDevice,bmp, Pool.SystemMemory);
			}
			
					
			// One mip level in A8R8G8B8 format, in the managed pool, so Direct3D keeps a copy that
			// survives device loss.
			m_texture = new Texture(D3DApp.theApp.theDevice, 
				NearestFormatRC.Width, NearestFormatRC.Height,  
				1, Usage.None,
				Format.A8R8G8B8, Pool.Managed);
					
												
			Surface dest = m_texture.GetSurfaceLevel(0);
			

			        
			try
			{
				// Source and destination rectangles are both FormatRC, so pixels are copied one to
				// one with no scaling, and point filtering never blends.
				SurfaceLoader.FromSurface(dest,
				FormatRC,
				source,
				FormatRC,
				Filter.Point, 0 );
			}
            catch
			{
            }
			// Both surfaces are released once the copy is done; m_texture keeps the pixel data.
			source.Dispose();
			dest.Dispose();

			// The UV rectangle covers only the bitmap, not the padded texture. With a 100x50
			// bitmap and a 128x64 texture, Width is 100 while TextureWidth is 128.
			m_nUVLeft = 0;
			m_nUVTop = 0;
			m_nUVRight = bmp.Width;
			m_nUVBottom = bmp.Height;
			m_nFixedWidth = 0;
			m_nFixedHeight = 0; 
 
			m_bStretchWidth = false;
			m_bStretchHeight = false;
			m_bSizeWithUV = false;
			

			
			m_textureWidth = NearestFormatRC.Width;
			m_textureHeight = NearestFormatRC.Height;
            
		}


		///////////////////////////////////////////
		/* Constructor for Custom UI */
		/////////////////////////////////////////////
		public DirectUITexture(string szID, MemoryStream imageData) : base (szID)
		{
			// Direct3D decodes the stream, so the texture size is whatever the loader chose; it is
			// read back from level 0 below.
			m_texture = new Texture(D3DApp.theApp.theDevice, imageData, Usage.None, Pool.Managed);

			m_sSiblingH = "";
			m_sSiblingV = "";
			m_sSiblingAnim = "";			
			
			Surface dest = m_texture.GetSurfaceLevel(0);
			m_textureWidth = dest.Description.Width;
			m_textureHeight = dest.Description.Height;

			m_nUVLeft = 0;
			m_nUVTop = 0;
			// Here the UV rectangle spans the whole loaded texture, so Width equals TextureWidth.
			m_nUVRight = m_textureWidth;
			m_nUVBottom = m_textureHeight;
			m_nFixedWidth = 0;
			m_nFixedHeight = 0; 
 
			m_bStretchWidth = false;
			m_bStretchHeight = false;
			m_bSizeWithUV = false;					
		}
		
		
		public string SiblingH { get { return m_sSiblingH; } set { m_sSiblingH = value; } }
		public string SiblingV { get { return m_sSiblingV; } set { m_sSiblingV = value; } }
		public string SiblingAnim { get { return m_sSiblingAnim; } set { m_sSiblingAnim = value; } }
		
		public int UVLeft { get { return m_nUVLeft; } set { m_nUVLeft = value; } }
		public int UVRight { get { return m_nUVRight; } set { m_nUVRight = value; } }
		public int UVTop { get { return m_nUVTop; } set { m_nUVTop = value; } }
		public int UVBottom { get { return m_nUVBottom; } set { m_nUVBottom = value; } }
		public int FixedWidth { get { return m_nFixedWidth; } set { m_nFixedWidth = value; } }
		public int FixedHeight { get { return m_nFixedHeight; } set { m_nFixedHeight = value; } }
		public bool StretchWidth { get { return m_bStretchWidth; } set { m_bStretchWidth = value; } }
		public bool StretchHeight { get { return m_bStretchHeight; } set { m_bStretchHeight = value; } }
		public bool SizeWithUV { get { return m_bSizeWithUV; } set { m_bSizeWithUV = value; } }

		/* destroy this resource */
		protected override void Destroy()
		{
			// Guards against running twice, for example once from Dispose and once from a
			// finalizer.
			if(!m_bDisposed)
			{
				//release texture
				if(m_texture != null)
				{	
					m_texture.Dispose();
				}
				// Nulling the field makes D3D_Texture return null after destruction.
				m_texture = null;
				
				
				m_bDisposed = true;

				// Resets the usage count, so UsageCount reports 0 once the resource is destroyed.
				m_count = 0;
				
			}
		}

		
		public void SetAssembly(int i)
		{
			this.m_Assembly = i;
		}
	}
}
