/*
 * Provides a borderless, see-through form and a helper that shapes a form to a bitmap. MyForm sets
 * the WS_EX_TRANSPARENT extended style, draws no background, and turns two window messages into
 * calls on delegates the owner assigns: a private message number calls OnFlash, and WM_DESTROY
 * calls OnStop then OnDestroy before default handling. BitmapRegion.CreateControlRegion sizes a
 * control to a bitmap and, for a form, clips it to the pixels that differ from the bitmap's
 * top-left colour.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AVCGadgetHost
{
    public class MyForm : Form
    {
        /// <summary>
        /// Private message number; any sender delivering this value to the window handle triggers
        /// OnFlash.
        /// </summary>
        private const int WM_AVCGADGET_FLASH = 2008;

        public delegate void OnFlashHandler();
        public delegate void OnStopHandler();
        public delegate void OnDestroyHandle();

        /// <summary>
        /// These are public delegate fields, not events: the owner assigns them, and WndProc calls
        /// each only when it is non-null.
        /// </summary>
        public OnFlashHandler OnFlash;
        public OnStopHandler OnStop;
        public OnDestroyHandle OnDestroy;

        public MyForm()
        {
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams ret = base.CreateParams;
                // 0x20 is WS_EX_TRANSPARENT, so windows beneath are painted before this one.
                ret.ExStyle |= 0x00000020;
                return ret;
            }
        }

        /// <summary>
        /// Repaints the parent's area under this form, children included, because the form paints
        /// no background of its own; does nothing without a parent.
        /// </summary>
        protected void InvalidateEx()
        {
            if (Parent == null)
                return;
            Rectangle rc = new Rectangle(this.Location, this.Size);
            Parent.Invalidate(rc, true);
        }

        /// <summary>
        /// Left empty so nothing is erased or drawn behind the content, including any
        /// BackgroundImage.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_AVCGADGET_FLASH)
            {
                if (OnFlash != null)
                {
                    OnFlash();
                }
            }
            else if (m.Msg == 0x0002)//WM_DESTROY
            {
                if (OnStop != null)
                {
                    OnStop();
                }
                if (OnDestroy != null)
                {
                    OnDestroy();
                }
            }

            // Every message, including the two handled above, still reaches default processing.
            base.WndProc(ref m);
        }
    }

    /// <summary>
    /// Summary description for BitmapRegion.
    /// </summary>
    public class BitmapRegion
    {
        public BitmapRegion()
        {
        }

        /// <summary>
        /// Returns without effect if either argument is null. Any control is resized to the bitmap,
        /// but only a Form also loses its border, takes the bitmap as background and is clipped to
        /// its shape.
        /// </summary>
        public static void CreateControlRegion(Control control, Bitmap bitmap)
        {
            if (control == null || bitmap == null)
            {
                return;
            }

            control.Width = bitmap.Width;
            control.Height = bitmap.Height;

            if (control is Form)
            {
                Form f = (Form)control;

                f.Width = control.Width;
                f.Height = control.Height;
                f.FormBorderStyle = FormBorderStyle.None;
                f.BackgroundImage = bitmap;

                System.Drawing.Drawing2D.GraphicsPath graphicsPath = CalculateControlGraphicsPath(bitmap);
                f.Region = new Region(graphicsPath);
            }
        }

        private static System.Drawing.Drawing2D.GraphicsPath CalculateControlGraphicsPath(Bitmap bitmap)
        {
            // The path is a set of one-pixel-tall rectangles, one per horizontal run of pixels not
            // matching the corner colour exactly; matching pixels anywhere, even inside the image,
            // are cut out.
            System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
            // Create GraphicsPath for our bitmap calculation
            Color colorTransparent = bitmap.GetPixel(0, 0); // Use top-left corner as our transparent area
            int rowOffset;
            int columnOffset;
            for (rowOffset = 0; rowOffset < bitmap.Height; rowOffset++)
            {
                columnOffset = 0;
                while (columnOffset < bitmap.Width)
                {
                    // For a row B,X,X,B,X with B the corner colour, a run starts at 1, the inner
                    // loop stops at 3 giving width 2, the outer increment skips column 3, and a
                    // second run at 4 ends at the width, giving width 1.
                    if (bitmap.GetPixel(columnOffset, rowOffset) != colorTransparent)
                    {
                        // Set the start of this segment
                        int startingColumn = columnOffset;

                        // Now let's find the end of this segment
                        for (; columnOffset < bitmap.Width; columnOffset++)
                        {
                            // Look for a matching color
                            if (bitmap.GetPixel(columnOffset, rowOffset) == colorTransparent)
                            {
                                // End of this segment
                                break;
                            }
                        }

                        // Add this segment as a rectangle
                        graphicsPath.AddRectangle(new Rectangle(startingColumn, rowOffset, columnOffset - startingColumn, 1 /*Height*/));
                    }
                    // Try to find another segment on the image...
                    columnOffset++;
                }
            }

            // A bitmap whose pixels all match the corner colour yields an empty path and therefore
            // an empty region.
            return graphicsPath;
        }
    }
}
