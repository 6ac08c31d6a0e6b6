/*
 * Maps coordinates between a basis window size and the current window size. Setting BasisRect and
 * CurrentWndRect stores scaling factors equal to basis divided by current. ScaleMouse, ScalePt and
 * WindowReverseScaleRect multiply by these factors to turn current-window coordinates into basis
 * coordinates, and WindowScaleRect divides by them to go the other way. The art rectangle is used
 * only by Stretch, and a separate HTML vertical factor is kept apart from the window factors.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CommonUIManaged.Utility
{
	public class ResizeEngine
	{
		/// <summary>
		/// Design size given to the constructor; only ArtRect and Stretch read it.
		/// </summary>
		protected Rectangle		m_artRect			= new Rectangle();
		protected Rectangle		m_basisWndRect		= new Rectangle();
		protected Rectangle		m_currentWndRect	= new Rectangle();

		/// <summary>
		/// Basis size divided by current size, and 1 until both rectangles are known; for example,
		/// a basis 800 wide and a current window 1600 wide give 0.5.
		/// </summary>
		private	float			m_xScalingFactor;
		private	float			m_yScalingFactor;

        /// <summary>
        /// 记录HTML元素在高精度下的放大倍数
        /// </summary>
        private float m_yHtmlScalingFactor = 0f;

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="rect">Art Rectangle</param> 
		public ResizeEngine(Rectangle rect)
		{
            m_artRect = rect;

            m_xScalingFactor = 1.0f;
            m_yScalingFactor = 1.0f;
		}

		public Rectangle ArtRect
		{
			get
			{
                return m_artRect;
			}
		}

		public Rectangle BasisRect
		{
			get
			{
                return m_basisWndRect;
			}
			set
			{
                m_basisWndRect = value;

                // Factors are recomputed only once a current rect exists, so BasisRect and
                // CurrentWndRect can be set in either order.
                if( !m_currentWndRect.IsEmpty )
                {
                    m_xScalingFactor = (float)m_basisWndRect.Width / (float)m_currentWndRect.Width;

                    m_yScalingFactor = (float)m_basisWndRect.Height / (float)m_currentWndRect.Height;
                }
			}
		}

		public Rectangle CurrentWndRect
		{
			get
			{
				return m_currentWndRect;
			}
			set
			{
                // When NowRunningFSE reports true, the incoming value is ignored: the current rect
                // copies the basis and both factors become 1, so every mapping is the identity.
                if( D3DApp.theApp.NowRunningFSE() )
                {
                    m_currentWndRect = BasisRect;

                    m_xScalingFactor = 1.0f;
                    m_yScalingFactor = 1.0f;
                }
                else
                {
                    m_currentWndRect = value;

                    // This is float division, so a zero current width or height gives an infinite
                    // factor instead of an exception.
                    m_xScalingFactor = (float)m_basisWndRect.Width / (float)m_currentWndRect.Width;
                    m_yScalingFactor = (float)m_basisWndRect.Height / (float)m_currentWndRect.Height;
                }
			}
		}

		public float AspectRatio
		{
			// Maintaens the aspect ratio of the basis window.  Original width divided by original heigh.
			get
			{ 
                if(m_basisWndRect.Height > 0)  // this may be 0 at early stage of initialization
                    return(float)m_basisWndRect.Width / m_basisWndRect.Height;
				
                else return 1.0f;
			}
		}

		//2004.5.21 Add
		public MouseEventArgs ScaleMouse(MouseEventArgs e)
		{
            int newX, newY;

            // The cast truncates: with factor 0.5, x = 1001 gives 500.5 and then 500.
            newX = (int)((float)e.X * m_xScalingFactor);
            newY = (int)((float)e.Y * m_yScalingFactor);

			MouseEventArgs newMouse = new MouseEventArgs(
                                                    e.Button, 
                                                    e.Clicks,
                                                    newX,
                                                    newY,
                                                    e.Delta);
            
            return newMouse;
		}

		public Point ScalePt(Point pt)
		{
            float xScaling, yScaling;

            xScaling = ((float)pt.X * m_xScalingFactor);
            yScaling = ((float)pt.Y * m_yScalingFactor);

            return new Point((int)xScaling, (int)yScaling);
		}

        /// <summary>
        /// Always 1, whatever the stored factors are; WindowScalingFactorX gives current size over
        /// basis size.
        /// </summary>
        public float ScalingFactorX
        {
            get
            {
                return 1.0f;
            }
        }

        public float ScalingFactorY
        {
            get
            {
                return 1.0f;
            }
        }

		/// <summary>
		/// Returns an unscaled copy with the same location and size.
		/// </summary>
		public Rectangle ScaleRect( Rectangle rect )
		{
            Rectangle newRect = new Rectangle( rect.Location, rect.Size );

            return newRect;
		}

        public Rectangle Stretch(Rectangle rect)
        {
            Rectangle newRect = rect;
            // Keeps the location and scales the size by basis over art using integer arithmetic.
            // For example, width 100, basis 1024 and art 800 give 102400 / 800 = 128. An art width
            // or height of 0 throws DivideByZeroException.
            newRect.Width = (rect.Width * BasisRect.Width)/ArtRect.Width;
            newRect.Height = (rect.Height * BasisRect.Height)/ArtRect.Height;

            return newRect;
        }

        public float WindowScalingFactorX
        {
            get
            {
                // Current size over basis size, for example 2 for a window 1600 wide with a basis
                // 800 wide.
                return (1.0f/m_xScalingFactor);
            }
        }

        public float WindowScalingFactorY
        {
            get
            {
                return (1.0f/m_yScalingFactor);
            }
        }

        public void CalcHTMLScalingFactorY(int curHeight)
        {
            // Until this is called, the field stays 0 and HTMLScalingFactorY falls back to
            // WindowScalingFactorY.
            m_yHtmlScalingFactor = (float)m_basisWndRect.Height / (float)curHeight;
        }

        public float HTMLScalingFactorY
        {
            get
            {
                if (m_yHtmlScalingFactor > 0)
                    return (1.0f / m_yHtmlScalingFactor);
                else
                    return (this.WindowScalingFactorY);
            }
        }

        public Rectangle WindowReverseScaleRect(Rectangle rect)
        {
            Rectangle	newRect   = new Rectangle();

            // Maps current-window coordinates to basis coordinates: with factor 0.5, x 1000 and
            // width 200 become 500 and 100.
            newRect.X = (int)(rect.X * m_xScalingFactor);
            newRect.Width = (int)(rect.Width * m_xScalingFactor);

            newRect.Y = (int)(rect.Y * m_yScalingFactor);
            newRect.Height = (int)(rect.Height * m_yScalingFactor);

            return newRect;
        }

        public Rectangle WindowScaleRect(Rectangle rect)
        {
            Rectangle	newRect   = new Rectangle();

            // Inverse of WindowReverseScaleRect, mapping basis coordinates to the current window:
            // with factor 0.5, x 500 becomes 1000.
            newRect.X = (int)(rect.X / m_xScalingFactor);
            newRect.Width = (int)(rect.Width / m_xScalingFactor);

            newRect.Y = (int)(rect.Y / m_yScalingFactor);
            newRect.Height = (int)(rect.Height / m_yScalingFactor);

            return newRect;
        }

        public RectangleF WindowScaleRect(RectangleF rect)
        {
            RectangleF newRect = new RectangleF();

            newRect.X = (rect.X / m_xScalingFactor);
            newRect.Width = (rect.Width / m_xScalingFactor);

            newRect.Y = (rect.Y / m_yScalingFactor);
            newRect.Height = (rect.Height / m_yScalingFactor);

            return newRect;
        }
	}


}
