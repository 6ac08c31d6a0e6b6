using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using System.Drawing;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for TextureSibling.
	/// </summary>
	public class TextureSibling
	{
		/// <summary>
		/// Draws one texture as a single quad. SiblingH is placed at this quad's right edge,
		/// SiblingV at its bottom edge, and SiblingAnim is the next animation frame, so each link
		/// can start its own chain.
		/// </summary>
		private Bitmap				m_parentBitmap;
		private string				m_imgName;
		public DirectUITexture		m_texture;
		private bool				m_bTextureOverride = false;

		// this object might have attached another TextureSibling class that can be optionally horizontally or vertically 
		// combined with out texture class to create the final image.
		private TextureSibling		m_siblingH = null;
		private TextureSibling		m_siblingV = null;
		private TextureSibling		m_siblingAnim = null;
		private VertexBuffer		m_vertexes;
		private Rectangle			m_vertexRect = new Rectangle();

		bool						m_bAlphaBlendEnable = true;

		private int					m_nUVLeft;
		private int					m_nUVRight;
		private int					m_nUVTop;
		private int					m_nUVBottom;
		private int					m_nFixedW;
		private int					m_nFixedH;
		private bool				m_bStretchW;
		private bool				m_bStretchH;
		private bool				m_bSizeWithUV;

		public TextureSibling(Bitmap parent)
		{
			m_parentBitmap = parent;
			m_bAlphaBlendEnable = true;
		}

		public bool TextureOverride
		{
			set
			{
				m_bTextureOverride = value;
			}
		}

		/// <summary>
		/// Setting this pushes the value down every sibling chain, so the whole composite blends
		/// alike.
		/// </summary>
		public bool AlphaBlendEnable
		{
			get { return m_bAlphaBlendEnable; }
			set
			{
				if (m_siblingH != null)
					m_siblingH.AlphaBlendEnable = value;
				if (m_siblingV != null)
					m_siblingV.AlphaBlendEnable = value;
				if (m_siblingAnim != null)
					m_siblingAnim.AlphaBlendEnable = value;
				m_bAlphaBlendEnable = value;
			}
		}

		public string ImageName
		{
			get { return m_imgName; }
			set { m_imgName = value; }
		}

		public int AnimCount
		{
			get
			{
				return GetAnimCount(0);
			}
		}

		/// <summary>
		/// Counts this link plus every SiblingAnim link after it. A lone texture gives 1, and a
		/// chain A to B to C gives 3.
		/// </summary>
		private int GetAnimCount(int nSubtotal)
		{
			nSubtotal++;
			if (m_siblingAnim != null)
				return m_siblingAnim.GetAnimCount(nSubtotal);
			else
				return nSubtotal;
		}

		public TextureSibling SiblingAnim
		{
			get { return m_siblingAnim; }
			set { m_siblingAnim = value; }
		}

		public TextureSibling SiblingH
		{
			get { return m_siblingH; }
			set { m_siblingH = value; }
		}

		public TextureSibling SiblingV
		{
			get { return m_siblingV; }
			set { m_siblingV = value; }
		}

		/// <summary>
		/// True only when this node and every sibling have a live D3D texture and vertex buffer.
		/// RenderClient draws nothing until then.
		/// </summary>
		public bool Ready()
		{
			if ((m_texture == null) || (m_texture.D3D_Texture == null) || (m_texture.D3D_Texture.Disposed))
				return false;
			if ((m_vertexes == null) || (m_vertexes.Disposed))
				return false;

			if (m_siblingH != null)
				if (!m_siblingH.Ready())
					return false;

			if (m_siblingV != null)
				if (!m_siblingV.Ready())
					return false;

			if (m_siblingAnim != null)
				if (!m_siblingAnim.Ready())
					return false;

			return true;
		}

		/// <summary>
		/// Does nothing without a texture wrapper. Otherwise the held D3D texture is disposed
		/// before temp's is taken over, and usage is counted only when one arrived. temp itself
		/// must not be null.
		/// </summary>
		public void	SetD3DTexture(DirectUITexture temp)
		{
			if (m_texture == null)
				return;

			// release the texture if we already hold one
			if (m_texture.D3D_Texture != null)
			{
				m_texture.D3D_Texture.Dispose();
				m_texture.D3D_Texture = null;
			}

			// assign the new texture
			m_texture.D3D_Texture = temp.D3D_Texture;
			if(m_texture.D3D_Texture != null)
				m_texture.AddUsage();
		}

		public DirectUITexture Texture
		{
			get { return m_texture; }
			set
			{
				// release the texture if we already hold one
				ReleaseTexture();

				// The previous texture is released first. The sibling names must be non-null,
				// because Length is read on each. Each sibling's own Texture setter recurses, so
				// nested chains are built depth first.
				m_texture = value;
				if (m_texture != null)
				{
					m_texture.AddUsage();

					// query the UV positions of the source texture.
					GetUVCoordinatesFromTexture();

					// now created any sibling resources
					string siblingH = m_texture.SiblingH;
					string siblingV = m_texture.SiblingV;
					string siblingAnim = m_texture.SiblingAnim;

					if (siblingH.Length > 0)
					{
						m_siblingH = new TextureSibling(m_parentBitmap);
						m_siblingH.Texture = ResourceManager.theResourceManager.GetTexture(m_parentBitmap.Assembly, siblingH);
						m_siblingH.ImageName = siblingH;
					}

					if (siblingV.Length > 0)
					{
						m_siblingV = new TextureSibling(m_parentBitmap);
						m_siblingV.Texture = ResourceManager.theResourceManager.GetTexture(m_parentBitmap.Assembly, siblingV);
						m_siblingV.ImageName = siblingV;
					}

					if (siblingAnim.Length > 0)
					{
						m_siblingAnim = new TextureSibling(m_parentBitmap);
						m_siblingAnim.Texture = ResourceManager.theResourceManager.GetTexture(m_parentBitmap.Assembly, siblingAnim);
						m_siblingAnim.ImageName = siblingAnim;
					}
				}
			}
		}

		public void LoadImage()
		{
			Texture = ResourceManager.theResourceManager.GetTexture(m_parentBitmap.Assembly, m_imgName);
		}

		/// <summary>
		/// Reloads a lost D3D texture, preferring the image name unless TextureOverride is set,
		/// then the file name. Returns true only when a reload happened; vertexes are rebuilt
		/// either way.
		/// </summary>
		public bool AcquireUIResource()
		{
			if (m_texture == null)
				return false;

			bool bHaveReset = false;

			if (m_texture.D3D_Texture == null || m_texture.D3D_Texture.Disposed)
			{
				if (m_imgName != null && m_bTextureOverride == false)
				{
					int asm;

					// reload a new texture
					asm = m_texture.Assembly;
					// The assembly is captured before Dispose so the reload looks in the same
					// place.
					m_texture.Dispose();

					// get the resource, unable to do it for non hard-coded images
					DirectUITexture temp = ResourceManager.theResourceManager.GetTexture(asm, m_imgName);
					SetD3DTexture(temp);

					bHaveReset = true;
				}
				else if (m_texture.FileName != null)
				{
					// reload the texture from its file
					string fileName = m_texture.FileName;
					int asm = m_texture.Assembly;
					m_texture.Dispose();

					SetD3DTexture(ResourceManager.theResourceManager.GetTexture(asm, fileName));

					bHaveReset = true;
				}
			}

			CreateVertexes();

			return bHaveReset;
		}

		/// <summary>
		/// Create occurs to associated resources when a parent component of the resource tree is created.
		/// Make this the responsibility of the current component to create its own resources.
		/// </summary>
		public void CreateVertexes()
		{
			if (m_vertexes == null || m_vertexes.Disposed)
			{
				// A default-pool buffer; the Created handler refills the vertices whenever the
				// buffer is recreated.
				m_vertexes = new VertexBuffer(typeof(CustomVertex.TransformedColoredTextured), 4,
					D3DApp.theApp.theDevice, Usage.WriteOnly, CustomVertex.TransformedColoredTextured.Format, Pool.Default);

				m_vertexes.Created +=new EventHandler(OnVertexBufferCreated);
			}
			// Filled explicitly too, so an existing buffer picks up the current rect and colour.
			OnVertexBufferCreated(m_vertexes, null);

			if (m_siblingH != null)
				m_siblingH.CreateVertexes();
			if (m_siblingV != null)
				m_siblingV.CreateVertexes();
			if (m_siblingAnim != null)
				m_siblingAnim.CreateVertexes();
		}

		public void GetUVCoordinatesFromTexture()
		{
			if (m_texture != null)
			{
				m_nUVRight = m_texture.UVRight;
				m_nUVBottom = m_texture.UVBottom;
				m_nUVLeft = m_texture.UVLeft;
				m_nUVTop = m_texture.UVTop;
				m_nFixedW = m_texture.FixedWidth;
				m_nFixedH = m_texture.FixedHeight;
				m_bStretchW = m_texture.StretchWidth;
				m_bStretchH = m_texture.StretchHeight;
				m_bSizeWithUV = m_texture.SizeWithUV;
			}
		}

		private int WidthUV()
		{
			return m_nUVRight - m_nUVLeft;
		}

		private int HeightUV()
		{
			return m_nUVBottom - m_nUVTop;
		}

		/// <summary>
		/// This allows us to get a count of stretchable textures with the same dimensions of our item
		/// </summary>
		public int StretchWidthCount(int nWorkingCount)
		{
			if (m_bStretchW)
				nWorkingCount++;

			if (m_siblingH != null)
				return m_siblingH.StretchWidthCount(nWorkingCount);
			return nWorkingCount;
		}

		/// <summary>
		/// This allows us to get a count of stretchable textures with the same dimensions of our item
		/// </summary>
		public int StretchHeightCount(int nWorkingCount)
		{
			if (m_bStretchH)
				nWorkingCount++;

			if (m_siblingV != null)
				return m_siblingV.StretchHeightCount(nWorkingCount);
			return nWorkingCount;
		}

		/// <summary>
		/// This allows us to get a total of the width of all sibling width textures
		/// </summary>
		public int SumOfWidths(int nWorkingSum)
		{
			// A fixed width wins over the UV width. For example, UV 10 to 42 gives 32, and a
			// sibling with fixed width 20 brings the sum to 52.
			if (m_nFixedW > 0)
				nWorkingSum += m_nFixedW;
			else
				nWorkingSum += this.WidthUV();

			if (m_siblingH != null)
				return m_siblingH.SumOfWidths(nWorkingSum);
			return nWorkingSum;
		}

		/// <summary>
		/// This allows us to get a total of the height of all sibling height textures
		/// </summary>
		public int SumOfHeights(int nWorkingSum)
		{
			if (m_nFixedH > 0)
				nWorkingSum += m_nFixedH;
			else
				nWorkingSum += this.HeightUV();

			if (m_siblingV != null)
				return m_siblingV.SumOfHeights(nWorkingSum);
			return nWorkingSum;
		}

		public void SizeToItemRect(Rectangle itemRect)
		{
			if (m_texture == null)
				return;

			// descide how to calculate the width & height of our own texture
			m_vertexRect.X = itemRect.X;
			m_vertexRect.Y = itemRect.Y;

			bool bSizeWithUV;
			// The caller's rect is used only when SizeWithUV is off, there are no H or V siblings,
			// and the rect has positive size. Otherwise sizing comes from UV, fixed and stretch
			// values.
			if (m_bSizeWithUV == true)
				bSizeWithUV = true;
			else if (m_siblingH == null && m_siblingV == null && itemRect.Width > 0 && itemRect.Height > 0)
				bSizeWithUV = false;
			else
				bSizeWithUV = true;

			if (bSizeWithUV == false)
			{
				m_vertexRect.Width = itemRect.Width;
				m_vertexRect.Height = itemRect.Height;
			}
			else
			{
				if (m_bStretchW)
					m_vertexRect.Width = m_parentBitmap.StretchSiblingWidth() + WidthUV();
				else if (m_nFixedW > 0)
					m_vertexRect.Width = m_nFixedW;
				else 
					m_vertexRect.Width = WidthUV();

				if (m_bStretchH)
					m_vertexRect.Height = m_parentBitmap.StretchSiblingHeight() + HeightUV();
				else if (m_nFixedH > 0)
					m_vertexRect.Height = m_nFixedH;
				else
					m_vertexRect.Height = HeightUV();

				if (m_siblingH != null)
				{
					// The zero-size rect forces the sibling onto UV-based sizing, starting at this
					// quad's right edge.
					Rectangle itemRect2 = new Rectangle(m_vertexRect.X + m_vertexRect.Width, m_vertexRect.Y, 0, 0);
					m_siblingH.SizeToItemRect(itemRect2);
				}

				if (m_siblingV != null)
				{
					Rectangle itemRect2 = new Rectangle(m_vertexRect.X, m_vertexRect.Y + m_vertexRect.Height, 0, 0);
					m_siblingV.SizeToItemRect(itemRect2);
				}
			}

			// Every animation frame gets the same item rect as this one.
			if (m_siblingAnim != null)
				m_siblingAnim.SizeToItemRect(itemRect);

		}

		/// <summary>  
		/// Raises the on vertex created event.  
		/// </summary>
		public void OnVertexBufferCreated(object sender, System.EventArgs e)
		{
			VertexBuffer sourceVertexBuffer = (VertexBuffer)sender;

			if (sourceVertexBuffer == null)
			{
				return;
			}

			Device device = D3DApp.theApp.theDevice;
			CustomVertex.TransformedColoredTextured[] verts = new CustomVertex.TransformedColoredTextured[4];

			for (int i = 0; i < 4; i++)
			{
				verts[i].Z = 1.0f;
				verts[i].Rhw = 1.0f;

				// this generates the alpha effect for this application
				int colorAlpha = (int)m_parentBitmap.m_alpha;
				// Alpha above 255 folds back, so 300 becomes 210. Any effect other than None
				// forces opaque vertex alpha.
				if(colorAlpha > 255)
					colorAlpha = 255 - (colorAlpha - 255);

				if((int)m_parentBitmap.m_effect != (int)UIEffects.None)
					colorAlpha = 255;

				verts[i].Color = System.Drawing.Color.FromArgb(colorAlpha, m_parentBitmap.m_red, m_parentBitmap.m_green, m_parentBitmap.m_blue).ToArgb();
			}

			// Vertex order is bottom-left, top-left, bottom-right, top-right, which is what the
			// two-triangle strip in RenderClient expects.
			verts[0].X = m_vertexRect.X;
			verts[0].Y = m_vertexRect.Y + m_vertexRect.Height;
			verts[1].X = m_vertexRect.X;
			verts[1].Y = m_vertexRect.Y;
			verts[2].Y = m_vertexRect.Y + m_vertexRect.Height;
			verts[2].X = m_vertexRect.X + m_vertexRect.Width;
			verts[3].X = m_vertexRect.X + m_vertexRect.Width;
			verts[3].Y = m_vertexRect.Y;

			// apply UV texture coordinates.
			float DeltaV		= 0.5f / m_texture.TextureHeight;
			float DeltaU		= 0.5f / m_texture.TextureWidth;

			float VStart		= m_nUVTop / (float)m_texture.TextureHeight + DeltaV;
			float VEnd			= m_nUVBottom / (float)m_texture.TextureHeight + DeltaV;

			float UStart		= m_nUVLeft / (float)m_texture.TextureWidth + DeltaU;
			float UEnd			= m_nUVRight / (float)m_texture.TextureWidth + DeltaU;

			// bottom left corner 
			verts[0].Tu = UStart;
			verts[0].Tv = VEnd;

			// top left corner
			verts[1].Tu = UStart;
			verts[1].Tv = VStart;

			// bottom right corner
			verts[2].Tu = UEnd;
			verts[2].Tv = VEnd;

			// top right corner
			verts[3].Tu = UEnd;
			verts[3].Tv = VStart;

			sourceVertexBuffer.SetData(verts, 0, LockFlags.None);
		}

		/// <summary>
		/// Cause a render of our combined internal textures.
		/// </summary>
		public void RenderClient(Device device, int nFrame)
		{
			if (!Ready())
				return;

			// animation frames are held externally to the master frame, allowing each animated object to have a unique count of frames to animate.
			if (m_siblingAnim != null && nFrame > 0)
			{
				m_siblingAnim.RenderClient(device, nFrame - 1);
				return;
			}

			// do not clobber states
			bool savedAlphaBlendEnable = device.RenderState.AlphaBlendEnable;

			device.RenderState.AlphaBlendEnable = m_bAlphaBlendEnable;

			device.SetTexture(0, m_texture.D3D_Texture);

			device.VertexFormat = CustomVertex.TransformedColoredTextured.Format;
			device.SetStreamSource(0, m_vertexes, 0);

			// draw
			bool hideElement = false;
			// With a player present and the follow-me pane absent or hidden, bitmaps with these
			// two names are skipped. Their H and V siblings still render.
			if (D3DApp.theApp.player != null)
			{
				if (D3DApp.theApp.View.DMXFollowMePane == null || (D3DApp.theApp.View.DMXFollowMePane != null && D3DApp.theApp.View.DMXFollowMePane.Visible == false))
				{
					if (m_parentBitmap.ImageName == "dmx.background.image" || m_parentBitmap.ImageName == "streak.animation")
						hideElement = true;
				}
			}

			if (hideElement == false)
				device.DrawPrimitives(PrimitiveType.TriangleStrip, 0, 2);

			// all done
			device.RenderState.AlphaBlendEnable = savedAlphaBlendEnable;

			// H and V siblings draw after this quad with the same frame number.
			if (m_siblingH != null)
				m_siblingH.RenderClient(device, nFrame);
			if (m_siblingV != null)
				m_siblingV.RenderClient(device, nFrame);

		}

		/// <summary>
		/// Release our D3D texture (but not our vertex data).
		/// </summary>
		public void ReleaseTexture()
		{
			// Releases by file name when there is one, else by ID. The m_texture reference itself
			// is kept.
			if (m_texture != null)
			{
				if (m_texture.FileName != null)
					ResourceManager.theResourceManager.ReleaseImage(m_parentBitmap.Assembly, m_texture.FileName);
				else
					ResourceManager.theResourceManager.ReleaseImage(m_parentBitmap.Assembly, m_texture.ID);
			}

			if (m_siblingH != null)
				m_siblingH.ReleaseTexture();
			if (m_siblingV != null)
				m_siblingV.ReleaseTexture();
			if (m_siblingAnim != null)
				m_siblingAnim.ReleaseTexture();
		}

		public void ReleaseUIResource()
		{
			ReleaseVertexes();
		}

		/// <summary>
		/// Release our persistant vertices if we have any living
		/// </summary> 
		public void ReleaseVertexes()
		{
			// Nulled after disposal so CreateVertexes builds a new buffer.
			if ((m_vertexes != null) && (!m_vertexes.Disposed))
			{  
				m_vertexes.Dispose();
				m_vertexes = null;
			}

			if (m_siblingH != null)
				m_siblingH.ReleaseVertexes();
			if (m_siblingV != null)
				m_siblingV.ReleaseVertexes();
			if (m_siblingAnim != null)
				m_siblingAnim.ReleaseVertexes();
		}
	}
}
