/*
 * Describes one print layout: a cell size, crop and rotate flags, and the list of cell rectangles
 * placed on the printable area. RefreshImageList rebuilds that list and turns the cell sideways
 * when that fits at least as many cells. The grid is capped at five columns and seven rows, and
 * cells are spaced with equal gaps. A zero cell height means a single cell covering the whole
 * area.
 */
using System;
using System.Collections;
using RectangleF = System.Drawing.RectangleF;
using SizeF = System.Drawing.SizeF;

namespace PrintWizard.Controls
{
    /// <summary>
    /// Layout for different layout type of the button
    /// </summary>
    public class LayoutItem
    {
        private SizeF m_nRectSize;
        private string m_nName;
        private bool m_nCropped;
        private bool m_nRotate;
        private ArrayList imageList;

        public LayoutItem(SizeF size, string name, bool crop, bool rotate)
        {
            m_nRectSize = size;
            m_nName = name;
            m_nCropped = crop;
            m_nRotate = rotate;
            imageList = new ArrayList();
        }

        public LayoutItem(float width, float height, string name, bool crop, bool rotate)
        {
            m_nRectSize.Width = width;
            m_nRectSize.Height = height;
            m_nName = name;
            m_nCropped = crop;
            m_nRotate = rotate;
            imageList = new ArrayList();
        }
        public string Name
        {
            get
            {
                return this.m_nName;
            }
        }
        public SizeF Size
        {
            get
            {
                return m_nRectSize;
            }
        }
        /// <summary>
        /// Tests the cell only in its upright orientation; a zero size fits any area whose size is
        /// not negative.
        /// </summary>
        public bool SupportPageSize(RectangleF printArea)
        {
            return (printArea.Width >= m_nRectSize.Width) && (printArea.Height >= m_nRectSize.Height);
        }
        public bool EnableCropped
        {
            get
            {
                return m_nCropped;
            }
        }
        public bool EnableRotated
        {
            get
            {
                return m_nRotate;
            }
        }
        public ArrayList LayoutInButton
        {
            get { return imageList; }
            set { imageList = value; }
        }
        public int Count
        {
            get { return imageList.Count; }
        }
        public void RefreshImageList(RectangleF m_nPrintableArea)
        {
            SizeF tempSize = m_nRectSize;
            imageList.Clear();
            // Full-page layouts are stored with zero size, and their only cell is the printable
            // area itself.
            if (0.0f == tempSize.Height)
            {
                imageList.Add(m_nPrintableArea);
                return;
            }
            // Ties go to the sideways orientation. Example: area 850 by 1100, cell 400 by 600.
            // Upright gives floor(1100/600)*floor(850/400)=1*2=2, sideways gives
            // floor(1100/400)*floor(850/600)=2*1=2, so the cell becomes 600 by 400.
            if (LayoutNumber(false, m_nPrintableArea) >= LayoutNumber(true, m_nPrintableArea))
            {
                tempSize.Width = m_nRectSize.Height;
                tempSize.Height = m_nRectSize.Width;
            }
            // If the area is narrower than the cell, this is zero and no cells are added at all.
            int x_num = (int)Math.Floor(m_nPrintableArea.Width / tempSize.Width);
            if (x_num > 5)
                x_num = 5;

            // Gaps are equal at both edges and between cells. In the example, one column leaves
            // (850-600)/2=125 on each side, and two rows give (1100-800)/3=100, placing the cells
            // at 100 and 600 below the area's top.
            float x_interval = (m_nPrintableArea.Width - x_num * tempSize.Width) / (x_num + 1);

            int y_num = (int)Math.Floor(m_nPrintableArea.Height / tempSize.Height);
            if (y_num > 7)
                y_num = 7;
            float y_interval = (m_nPrintableArea.Height - y_num * tempSize.Height) / (y_num + 1);

            for (int y = 0; y < y_num; y++)
            {
                for (int x = 0; x < x_num; x++)
                {
                    float cellx = x * tempSize.Width + (x + 1) * x_interval + m_nPrintableArea.X;
                    float celly = y * tempSize.Height + (y + 1) * y_interval + m_nPrintableArea.Y;
                    RectangleF cell = new RectangleF(cellx, celly, tempSize.Width, tempSize.Height);
                    imageList.Add(cell);
                }
            }
        }
        private double LayoutNumber(bool normal, RectangleF m_nPrintableArea)
        {
            double result = 0;
            if (normal)
            {
                result = Math.Floor(m_nPrintableArea.Height / m_nRectSize.Height) * Math.Floor(m_nPrintableArea.Width / m_nRectSize.Width);
            }
            else
            {
                result = Math.Floor(m_nPrintableArea.Height / m_nRectSize.Width) * Math.Floor(m_nPrintableArea.Width / m_nRectSize.Height);
            }
            return result;
        }
    }
}
