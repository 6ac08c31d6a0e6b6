/*
 * Fills the preview texture of every layout button in a LayoutList from the background thread that
 * LayoutList.CreateSupportLayout starts; LayoutList also subscribes to DrawErrorEvent.
 * DrawPictures shows the wait cursor and lets the list render each button's preview. The finally
 * block restores the default cursor whether rendering ends normally or not.
 */
using System;
using Graphics = System.Drawing.Graphics;
using Image = System.Drawing.Image;
using IO = System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using D3DApp = CommonUIManaged.D3DApp;
using RectangleF = System.Drawing.RectangleF;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using Bitmap = CommonUIManaged.UIObjects.Bitmap;

namespace PrintWizard.Controls
{
    public class DrawThread
    {
        LayoutList m_nList = null;
		System.Drawing.Bitmap dmxThumb = null;
		Graphics g = null;

        public DrawThread(LayoutList list)
        {
            m_nList = list;
        }
        public event EventHandler DrawErrorEvent;

        public void DrawPictures()
        {
            D3DApp.theApp.Cursor = Cursors.WaitCursor;
            try
            {
                for (int i = 0; i < m_nList.Count; i++)
                {
                    // Children that are not a LayoutButton are skipped; a LayoutButton's thumb
                    // child is used as a Bitmap with no null check.
                    LayoutButton item = m_nList[i] as LayoutButton;
                    if (null != item)
                    {
                        Bitmap bitmap = item["thumb"] as Bitmap;
                        bitmap.Texture = m_nList.GetLayoutBtnResource(item);
                    }
                }
            }
            catch (OutOfMemoryException)
            {
                // Only out-of-memory is caught here. LayoutList's handler then raises its own
                // ErrorEvent with the file it was drawing last.
                if (null != this.DrawErrorEvent)
                {
                    EventArgs arg = new EventArgs();
                    this.DrawErrorEvent(this, arg);
                }
            }
            finally
            {
                if (null != dmxThumb)
                {
                    dmxThumb.Dispose();
                }
                if (null != g)
                {
                    g.Dispose();
                }
                D3DApp.theApp.Cursor = Cursors.Default;
            }
        }
    }
}
