/*
 * Lists the layouts that fit the chosen paper as buttons and renders a small page preview into
 * each one. CreateSupportLayout copies the selected pictures, printable area and paper size from
 * the wizard information. It makes 5x7 the default layout when it fits, adds a button for every
 * layout whose upright cell fits, and starts a DrawThread that calls GetLayoutBtnResource for each
 * button. GetPreviousImage draws a white page scaled into the thumbnail, then each picture into
 * its cells. An out-of-memory failure during drawing comes out as ErrorEvent with the file being
 * drawn.
 */
using System;
using System.Xml;
using System.Threading;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;

using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using DirectUITexture = CommonUIManaged.Engine.DirectUITexture;
using Bitmap = CommonUIManaged.UIObjects.Bitmap;
using ResourceManager = CommonUIManaged.Engine.ResourceManager;
using D3DApp = CommonUIManaged.D3DApp;

namespace PrintWizard.Controls
{
    /// <summary>
    /// Layout lists of laying out button and bitmaps belong to the button.
    /// The choose button and print task will show in it.
    /// In the lists the preview function is implemented.
    /// </summary>
    public class LayoutList : ListBoxWS
    {
        private RectangleF m_nPrintableArea;
		private SizeF m_nPaperSize;
		private StringCollection m_nPrintPictures;
        DrawThread drawthread = null;
        Thread thread = null;
        int m_nPrintNumber = 1;
        /// <summary>
        /// Set to each picture as it is drawn, so an error report names the file that was being
        /// drawn when the failure happened.
        /// </summary>
        string filename;

        public delegate void DrawErrorHandler(string filename);
        public event DrawErrorHandler ErrorEvent;
        private void OnListErrorEvent(object o, EventArgs e)
        {
            // DrawThread raises this from its catch block, so it runs on the drawing thread. With
            // no ErrorEvent subscriber nothing happens here, and the thread's finally resets the
            // cursor.
            if (ErrorEvent != null)
            {
                D3DApp.theApp.Cursor = Cursors.Default;
                this.ErrorEvent(this.filename);
                if (thread != null)
                {
                    if (thread.IsAlive)
                    {
                        thread.Abort();
                    }
                    thread = null;
                }
            }
        }

        /// <summary>
        /// Scale that fits the whole paper inside the given size while keeping its proportions.
        /// Example: 100 by 80 against paper 850 by 1100 gives xScale 0.118 and yScale 0.073, so
        /// 0.073 is used and the page is drawn about 62 by 80.
        /// </summary>
        float Factor(float buttonWidth, float buttonHeight)
        {
            float xScale = buttonWidth / m_nPaperSize.Width;
            float yScale = buttonHeight / m_nPaperSize.Height;
            if (xScale > yScale)
            {
                return yScale;
            }

            return xScale;
        }
        public LayoutList(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
            this.ItemClicked += new EventHandler(OnItemClicked);
            this.EnableMultiSel(false);

            m_nPaperSize = new SizeF();
        }
        public override void Loaded()
        {
            base.Loaded();
            this.Clear();
        }
        bool SupportPrint5x7(ListDictionary list, RectangleF area)
        {
            LayoutItem item = list[PrintWizardInformation.LayoutType.Prints5x7] as LayoutItem;
            if ((item != null)
                && (item.SupportPageSize(area)))
            {
                return true;
            }
            return false;
        }
		public void CreateSupportLayout()
		{
            m_nPrintPictures = PrintWizardPlugin.MyPrintWizardInformation.SelectedPicturesForPrint;
            m_nPrintableArea = PrintWizardPlugin.MyPrintWizardInformation.PrintableArea;
			
			m_nPaperSize.Width = PrintWizardPlugin.MyPrintWizardInformation.PaperSize.Width;
			m_nPaperSize.Height = PrintWizardPlugin.MyPrintWizardInformation.PaperSize.Height;

			ListDictionary list = PrintWizardPlugin.MyPrintWizardInformation.PrintLayoutList;

            // When 5x7 fits, it becomes the current layout each time this runs, replacing any
            // earlier choice.
            if (SupportPrint5x7(list,m_nPrintableArea))
            {
                PrintWizardPlugin.MyPrintWizardInformation.MyLayoutType = PrintWizardInformation.LayoutType.Prints5x7;
            }

			IDictionaryEnumerator e = list.GetEnumerator();
			LayoutItem item = null;
			while(e.MoveNext())
			{
				item = e.Value as LayoutItem;
				// Only layouts whose upright cell fits the printable area get a button.
				if(item.SupportPageSize(m_nPrintableArea))
				{
					CreateLayoutBitmap(e.Key, item.Name);
				}
			}

            this.CreateScrbar("List.scrollbar");

            this.RecalcLayout(CommonUIManaged.Engine.ResourceManager.theResourceManager.ResizeEngine, -1, false);

            drawthread = new DrawThread(this);
            drawthread.DrawErrorEvent += new EventHandler(OnListErrorEvent);
            // Any previous drawing thread is aborted first, so only one thread fills textures at a
            // time.
            if (thread != null && thread.IsAlive)
            {
                thread.Abort();
                thread = null;
            }
            // The thread runs DrawPictures, which calls GetLayoutBtnResource on each button away
            // from the UI thread.
            thread = new Thread(new ThreadStart(drawthread.DrawPictures));

            thread.Start();
		}
        protected void CreateLayoutBitmap(object buttonID, string name)
        {
            LayoutButton bitem = null;
            try
            {
                bitem = this.CreateChild("thumb.button") as LayoutButton;
                UIObject resource = bitem["thumb"];

                // Setting ButtonID also recomputes the layout's cells, which the preview reads.
                bitem.ButtonID = (PrintWizardInformation.LayoutType)buttonID;
                bitem.Name = ResourceManager.theResourceManager.GetString(base.Assembly, name);

                // The button for the current layout type starts selected and is recorded in the
                // list's selection.
                if (bitem.ButtonID == PrintWizardPlugin.MyPrintWizardInformation.MyLayoutType)
                {
                    bitem.Selected = true;
                    SelectItemlist.Add(bitem);
                    selectstring.Add(bitem.Name);
                }
            }
            catch(Exception e)
            {
                // A half-created button is removed before the exception is passed on.
                if (null != bitem)
                {
                    base.Children.Remove(bitem.ID);
                }
                throw(e);
            }
        }
        protected void OnItemClicked(object sender, EventArgs e)
        {
            LayoutButton button= sender as LayoutButton;
            if (button != null)
            {
                PrintWizardPlugin.MyPrintWizardInformation.MyLayoutType = button.ButtonID;
            }
        }
        public void RefreshPictures()
        {
            m_nPrintNumber = PrintWizardPlugin.MyPrintWizardInformation.PrintNumber;
            LayoutButton item = null;
            Bitmap bitmap = null;
            for (int i = 0; i < base.Count; i++)
            {
                item = base[i] as LayoutButton;
                if(null != item)
                {
                    // Buttons with fewer cells than the copy count keep their old preview.
                    if (m_nPrintNumber <= item.LayoutCountInButton)
                    {
                        bitmap = item["thumb"] as Bitmap;
                        bitmap.Texture = GetPreviousImage(item);
                    }
                }
            }
        }
        public DirectUITexture GetLayoutBtnResource(LayoutButton button)
        {
            return GetPreviousImage(button);
        }
        protected DirectUITexture GetPreviousImage(LayoutButton button)
        {
            RectangleF btnRect = (RectangleF)button.OriginalRect;
            Bitmap btmp = button["thumb"] as Bitmap;
            RectangleF bmpRect = (RectangleF)btmp.OriginalRect;
            // The thumbnail's offset inside the button, scaled by zoomFactor, shifts where the
            // page is drawn.
            float x_offset = bmpRect.X - btnRect.X;
            float y_offset = bmpRect.Y - btnRect.Y;
            LayoutItem item = PrintWizardPlugin.MyPrintWizardInformation.PrintLayoutList[button.ButtonID] as LayoutItem;
            ArrayList list = item.LayoutInButton;

            float zoomFactor = this.Factor(bmpRect.Width, bmpRect.Height);
            float m_nPaperWidth = m_nPaperSize.Width * zoomFactor;
            float m_nPaperHeight = m_nPaperSize.Height * zoomFactor;
            RectangleF paperRect = new RectangleF(x_offset * zoomFactor + (bmpRect.Width - m_nPaperWidth) / 2,
                y_offset * zoomFactor + (bmpRect.Height - m_nPaperHeight) / 2, m_nPaperWidth, m_nPaperHeight);

            RectangleF m_nPrintableArea = PrintWizardPlugin.MyPrintWizardInformation.PrintableArea;

            // The bitmap takes the thumbnail's size, truncated to whole pixels.
            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap((int)bmpRect.Width, (int)bmpRect.Height);
            Graphics g = Graphics.FromImage(bmp);

            SolidBrush brush = new SolidBrush(Color.White);
            // For a non-zero rotation the page is drawn with its position and size transposed, the
            // same swap that CellImage.RotateImageRect applies.
            RectangleF paperrect = new RectangleF(paperRect.Y, paperRect.X, paperRect.Height, paperRect.Width);
            if (0 == PrintWizardPlugin.MyPrintWizardInformation.RotateAngle)
            {
                paperrect = paperRect;
            }
            g.FillRectangle(brush, paperrect);
            DrawPicture drawPicture = new DrawPicture();
            for (int i = 1; i <= list.Count; i++)
            {
                int count = i - 1;
                RectangleF rcell = (RectangleF)list[count];
                // Cell coordinates are in page units, so they are scaled by the same factor and
                // offset by the page's corner.
                RectangleF rpaint = new RectangleF(rcell.X * zoomFactor + paperRect.X, rcell.Y * zoomFactor + paperRect.Y, rcell.Width * zoomFactor, rcell.Height * zoomFactor);

                // Each picture fills m_nPrintNumber cells in a row. Example: with two copies,
                // three pictures and eight cells, cells 0-1 show picture 0, 2-3 picture 1 and 4-5
                // picture 2. The loop stops after the sixth cell because 6 equals 3*2.
                filename = m_nPrintPictures[count / m_nPrintNumber];
                drawPicture.Draw(
                    filename, rpaint, item.EnableCropped, item.EnableRotated, g, GraphicsUnit.Pixel, 100);

                if (i == m_nPrintPictures.Count * m_nPrintNumber)
                    break;
            }

            DirectUITexture m_DrawTexture = new DirectUITexture("test", bmp);
            bmp.Dispose();
            g.Dispose();

            return m_DrawTexture;
        }
        protected override void Destroy()
        {
            base.Destroy();
            if (null != thread)
            {
                if (thread.IsAlive)
                {
                    thread.Abort();
                }
                thread = null;
            }
        }
    }
}
