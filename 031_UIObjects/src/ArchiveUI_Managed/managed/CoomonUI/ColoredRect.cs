/*
 * Draws a rectangle filled with one colour from four pre-transformed, coloured vertices, drawn as
 * a two-triangle strip with alpha blending. AcquireUIResource creates the vertex buffer if needed
 * and fills it at once through OnVertexBufferCreated. The same handler also runs on the buffer's
 * Created event. The fill reads m_vertexRect and m_color, so changes to Position or Color show
 * only after the next fill. RenderClient skips drawing when the control is hidden or lies outside
 * the viewport, and it restores the blend states it changes.
 */
using System;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace CommonUIManaged.UIObjects
{
	public class ColorRect : UIObject
	{
		public ColorRect(UIObject parent, System.Xml.XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

        /// <summary>
        /// Only the setter is overridden, and it ignores the value; the getter is inherited.
        /// </summary>
        public override bool Enabled
		{
			set
            {}
		}
		public override bool Visible
		{
			get { return base.Visible; }
			set
			{
				base.Visible = value;
			}

		}
		public override void AcquireUIResource()
		{
			if ( m_vertexes == null || m_vertexes.Disposed )
			{
				m_vertexes = new VertexBuffer( typeof(CustomVertex.TransformedColored),
											   4,
											   D3DApp.theApp.theDevice,
											   Usage.WriteOnly,
											   CustomVertex.TransformedColored.Format,
											   Pool.Default );
				m_vertexes.Created += new EventHandler(this.OnVertexBufferCreated);
			}

            ResizeRelative(ResourceManager.theResourceManager.ResizeEngine);
       
            // This fills the buffer right away, because the Created subscription alone is not
            // relied on for the first fill.
            OnVertexBufferCreated( m_vertexes, null );
		}
	    protected override void ReleaseUIResource()
		{
			if ( m_vertexes != null && !m_vertexes.Disposed )
			{
				m_vertexes.Dispose();
				m_vertexes = null;
			}
		}
        public Rectangle Position
        {
            get { return m_vertexRect; }
            set { m_vertexRect = value; }
        }
		private Rectangle m_vertexRect;
		private Microsoft.DirectX.Direct3D.VertexBuffer m_vertexes = null;

		public Color Color
		{
			get { return m_color; }
			set { m_color = value; }
		}
		private System.Drawing.Color m_color;
		protected virtual void OnVertexBufferCreated( object sender, EventArgs e )
		{
			VertexBuffer buffer = (VertexBuffer)sender;
			if ( buffer == null )
				return;

			Device device = D3DApp.theApp.theDevice;

			CustomVertex.TransformedColored[] vertexes = new CustomVertex.TransformedColored[4];

			for (int i = 0; i < 4; i++ )
			{
				// Rhw 1 with TransformedColored means X/Y are screen pixels, with no transform
				// applied.
				vertexes[i].Z = 1.0f;
				vertexes[i].Rhw = 1.0f;
				vertexes[i].Color = m_color.ToArgb();
			}

            // The order bottom-left, top-left, bottom-right, top-right gives strip triangles
            // (0,1,2) and (1,2,3), which together cover the rectangle. For example, X=10, Y=20,
            // Width=30, Height=40 gives (10,60), (10,20), (40,60), (40,20).
            vertexes[0].X = m_vertexRect.X;
            vertexes[0].Y = m_vertexRect.Bottom;
            vertexes[1].X = m_vertexRect.X;
            vertexes[1].Y = m_vertexRect.Y;
			vertexes[2].Y = m_vertexRect.Bottom;
			vertexes[2].X = m_vertexRect.Right;
			vertexes[3].X = m_vertexRect.Right;
			vertexes[3].Y = m_vertexRect.Y;

			buffer.SetData( vertexes, 0, Microsoft.DirectX.Direct3D.LockFlags.None );
		}


		public override void RenderClient( Device device )
		{
            if (!m_visible)
                return;

            Viewport viewport = device.Viewport;
            Rectangle rt = new Rectangle(viewport.X, viewport.Y, viewport.Width, viewport.Height);
            // This culls rectangles that do not overlap the current viewport.
            if (!m_vertexRect.IntersectsWith(rt))
                return;

			if ( m_vertexes != null )
			{
				// The blend states are saved here so that, after the draw, other controls see the
				// render state unchanged.
				bool bAlphaBlendEnable = device.RenderState.AlphaBlendEnable;
				Blend SourceBlend = device.RenderState.SourceBlend;
				Blend DestinationBlend = device.RenderState.DestinationBlend;

				device.RenderState.AlphaBlendEnable = true;
				device.RenderState.SourceBlend = Blend.SourceAlpha;
				device.RenderState.DestinationBlend = Blend.InvSourceAlpha;
				device.SetTexture( 0, null );
				device.VertexFormat = CustomVertex.TransformedColored.Format;
				device.SetStreamSource( 0, m_vertexes, 0 );
				// Two primitives, because a four-vertex strip forms two triangles.
				device.DrawPrimitives( PrimitiveType.TriangleStrip, 0, 2 );
				device.RenderState.AlphaBlendEnable = bAlphaBlendEnable;
				device.RenderState.SourceBlend	= SourceBlend;
				device.RenderState.DestinationBlend = DestinationBlend;
			}

			base.RenderClient( device );
		}

        public override void ResizeRelative(Utility.ResizeEngine scaler)
        {
            base.ResizeRelative(scaler);
        }

        protected override void Destroy()
		{
			if ( m_vertexes != null && !m_vertexes.Disposed )
			{
				m_vertexes.Dispose();
			}

			base.Destroy();
		}
        public override bool CanReceiveFocus()
        {
            return false;
        }

	}
}
