using System.Drawing;
using CommonUIManaged.Engine;

namespace PrintWizard.Controls
{
    /// <summary>
    /// layout for per picture
    /// </summary>
    public class CellImage
    {
        /// <summary>
        /// Fits one image into one cell. Set ImageSize before reading DrawImageRect or
        /// imagePortRect, because the zoom factor is only computed when ImageSize assigns
        /// IsRotateType.
        /// </summary>
        protected RectangleF m_nDrawImageRect;
        protected SizeF m_nImageSize;
        protected bool m_nZoomBaseWidth;
        protected bool m_nIsRotate;
        protected bool m_nIsCropped;
        protected bool m_nRotated;//the whole picture has been rotate pi/2 for printing
        protected SizeF m_nRotatedImageSize;//when use pi/2 rotatabe,the picture is rotate ,size width and height have been changed

        protected float m_nZoomedFactor;//the real Zoomed factor

        public CellImage(RectangleF drawImageRect, bool crop, bool rotate)
        {
            m_nDrawImageRect = drawImageRect;
            m_nIsCropped = crop;
            m_nIsRotate = rotate;
        }

        public bool IsRotateType
        {
            get
            {
                // True only when rotation is allowed for this layout and the ImageSize setter
                // chose the rotated orientation.
                return (this.m_nIsRotate && m_nRotated);
            }
            set
            {
                this.m_nRotated = value;
                // Width and height are swapped so that the zoom factor and the ports below are
                // computed for the rotated image. ImageSize always assigns false first, so one
                // size assignment swaps at most once.
                if(m_nRotated)//if rotated, first:pi/2 rotate the whole picture,using for it's easy to print
                {
                    //exchange width and height
                    float tmp = m_nImageSize.Width;
                    m_nImageSize.Width = m_nImageSize.Height;
                    m_nImageSize.Height = tmp;
                }
                // The zoom factor is cached here, and the rect getters read only the cached value.
                m_nZoomedFactor=ZoomedFactor;
            }
        }
        /// <summary>
        ///  RotateType flag for Picture's RotateFlipType
        ///  which has effective for the picture drawing.
        /// </summary>
        public System.Drawing.RotateFlipType RotateType
        {
            get
            {
                RotateFlipType flipType = RotateFlipType.RotateNoneFlipNone;
                // Rotated cells turn 90 more on an unrotated page, 180 at 90, and not at all at
                // 270. Unrotated cells simply follow the page angle.
                if (IsRotateType)
                {
                    //second:if pi/2 rotatable,pi/2 rotate again,because location changed
                    if (PrintWizardPlugin.MyPrintWizardInformation.RotateAngle == 0)
                    {
                        flipType = RotateFlipType.Rotate90FlipNone;
                    }
                    if (90 == PrintWizardPlugin.MyPrintWizardInformation.RotateAngle)
                    {
                        flipType = RotateFlipType.Rotate180FlipNone;
                    }
                }
                else
                {//not type, check pi/2 rotatable,if it's ,rotate again,because can't be cropped
                    if (90 == PrintWizardPlugin.MyPrintWizardInformation.RotateAngle)
                    {//only pi/2 rotatable
                        flipType = RotateFlipType.Rotate90FlipNone;
                    }
                    if (270 == PrintWizardPlugin.MyPrintWizardInformation.RotateAngle)
                    {//only -pi/2 rotatable
                        flipType = RotateFlipType.Rotate270FlipNone;
                    }
                }
                return flipType;
            }
        }
        protected float ZoomedFactor
        {
            get
            {
                float height_zoomfactor = this.m_nDrawImageRect.Height / this.m_nImageSize.Height;
                float width_zoomfactor = this.m_nDrawImageRect.Width / this.m_nImageSize.Width;   
                // True when the height factor is not larger than the width factor.
                bool m_height_width = !(height_zoomfactor > width_zoomfactor);
               
                // Cropped takes the larger factor so the image covers the cell. Uncropped takes
                // the smaller factor so it fits. For a 400x600 cell and an 800x800 image, h=0.75
                // and w=0.5, so cropped uses 0.75 and uncropped uses 0.5.
                if (m_nIsCropped==m_height_width)
                {
                    return width_zoomfactor;
                }

                return height_zoomfactor;
            }
        }
        /// <summary>
        /// return print area
        /// </summary>
        public RectangleF DrawImageRect
        {
            get
            {
                RectangleF m_nDrawRect = new RectangleF(m_nDrawImageRect.X, m_nDrawImageRect.Y, m_nDrawImageRect.Width, m_nDrawImageRect.Height);
                // A cropped image fills the whole cell. An uncropped one is centred: 800x800 at
                // 0.5 is 400x400 in a 400x600 cell, with Y moved by 100.
                if (!m_nIsCropped)
                {//centered ,if not cropped
                    
                    float return_width = m_nImageSize.Width * m_nZoomedFactor;
                    m_nDrawRect.X += (m_nDrawRect.Width - return_width) / 2;
                    m_nDrawRect.Width = return_width;
                    return_width = m_nImageSize.Height * m_nZoomedFactor;
                    m_nDrawRect.Y += (m_nDrawRect.Height - return_width) / 2;
                    m_nDrawRect.Height = return_width;
                }
                // The cell is divided by 100, then its axes are swapped for a rotated page.
                return this.RotateImageRect(new RectangleF(m_nDrawRect.X / 100f, m_nDrawRect.Y / 100f, m_nDrawRect.Width / 100f, m_nDrawRect.Height / 100f));
            }
        }
        public System.Drawing.Size ImageSize
        {
            set
            {
                this.m_nImageSize = value;
                // Resetting to unrotated first keeps the width/height swap in the setter from
                // happening twice.
                IsRotateType = false;
                if (m_nIsRotate)
                {
                    //the default cropped type
                    float height_width = this.ImageZoomFactor(m_nImageSize.Width, m_nImageSize.Height);

                    //to see if rotated hight_width factor is larger than not rotated
                    //when it's true, rotate this image.
                    float width_height = this.ImageZoomFactor(m_nImageSize.Height, m_nImageSize.Width);
                    // Rotate when the image fits larger turned on its side than upright.
                    if (height_width < width_height)
                    {
                        IsRotateType = true;
                    }
                    else if (height_width == width_height)
                    {
                        //if equals,using type that is same direction
                        IsRotateType = (this.m_nDrawImageRect.Width < this.m_nDrawImageRect.Height);
                    }
                }
 
            }
        }
        /// <summary>
        /// ImagePort adapt to drawInfo ,this is picture's port ,
        /// which has effective for the picture drawing.ImagerPort is same as ImageSize when the picture no crop.
        /// </summary>
        public RectangleF imagePortRect
        {
            get
            {
                // The source rectangle is the whole image unless cropped.
                RectangleF m_nImagePort = new RectangleF(0, 0, (float)m_nImageSize.Width, (float)m_nImageSize.Height);
                // When cropped, take the centred part of the image that the zoomed cell covers. A
                // 400x600 cell at 0.75 over an 800x800 image gives width 533.3 at X 133.3, and
                // height 800 at Y 0.
                if (m_nIsCropped)
                {
                    //cropped
                    float return_width = (m_nDrawImageRect.Width) / m_nZoomedFactor;
                    m_nImagePort.X += (m_nImageSize.Width - return_width) / 2;
                    m_nImagePort.Width = return_width;
                    return_width = (m_nDrawImageRect.Height) / m_nZoomedFactor;
                    m_nImagePort.Y += (m_nImageSize.Height - return_width) / 2;
                    m_nImagePort.Height = return_width;
                }

                return this.RotateImageRect(m_nImagePort);
            }
        }
        /// <summary>
        /// Largest uniform factor that fits the image in the cell. For an 800x600 image in a
        /// 400x600 cell, the height gives 1.0, but width 800 overflows 400, so the result is 0.5.
        /// </summary>
        protected float ImageZoomFactor(float imageWidth, float imageHight)
        {
            float zoomedFactor = ((float)this.m_nDrawImageRect.Height) / imageHight;
            float width = (imageWidth * zoomedFactor);
            if (width > m_nDrawImageRect.Width)
            {
                //cross the draw rect,so it can only size as width 
                zoomedFactor = ((float)this.m_nDrawImageRect.Width) / imageWidth;
            }
            return zoomedFactor;
        }
        /// <summary>
        /// Any non-zero angle swaps both axes, so 90 and 270 are handled alike.
        /// </summary>
        protected RectangleF RotateImageRect(RectangleF rect)
        {
            if (0 != PrintWizardPlugin.MyPrintWizardInformation.RotateAngle)
            {
                //90 and 270 degree rotated,exchange x with y,width with height
                float temporary = rect.X;
                rect.X = rect.Y;
                rect.Y = temporary;
                temporary = rect.Width;
                rect.Width = rect.Height;
                rect.Height = temporary;

            }
            return rect;
        }
    }
}
