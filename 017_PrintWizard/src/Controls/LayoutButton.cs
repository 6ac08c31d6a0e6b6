/*
 * A thumbnail button that stands for one layout type in the layout list. Setting ButtonID makes
 * the shared LayoutItem for that type recompute its cell rectangles against the current printable
 * area. LayoutCountInButton and the list's preview rendering then read cells that match the paper.
 * AcquireUIResource rebuilds the preview through the parent LayoutList when the thumbnail's device
 * texture has been lost.
 */
using System;
using System.Xml;
using CommonUIManaged.UIObjects;
using SizeF = System.Drawing.SizeF;
using RectangleF = System.Drawing.RectangleF;
using CommonUIManaged.Engine;
using DirectUITexture = CommonUIManaged.Engine.DirectUITexture;
using Bitmap = CommonUIManaged.UIObjects.Bitmap;

namespace PrintWizard.Controls
{
    /// <summary>
    /// Button user clicks in the lists of layout
    /// </summary>
    public class LayoutButton : ThumbButton
    {
        /// <summary>
        /// Key into PrintLayoutList; it must be set before LayoutCountInButton or the preview code
        /// can look up the LayoutItem.
        /// </summary>
        private PrintWizardInformation.LayoutType buttonID;
        private RectangleF m_nPrintableArea;
        private SizeF m_nThumbSize;

        public LayoutButton(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
        }

        public override void Loaded()
        {
            base.Loaded();
        }
        public int LayoutCountInButton
        {
            get
            {
                // Counts the cells made by the item's last RefreshImageList, which
                // LayoutImageInPaper runs every time ButtonID is set.
                LayoutItem info = PrintWizardPlugin.MyPrintWizardInformation.PrintLayoutList[buttonID] as LayoutItem;
                return info.LayoutInButton.Count;
            }
        }
        /// <summary>
        /// Button paper label
        /// </summary>
        public PrintWizardInformation.LayoutType ButtonID
        {
            get { return buttonID; }
            set
            {
                buttonID = value;
                LayoutImageInPaper();
            }
        }
        private void LayoutImageInPaper()
        {
            // There is one LayoutItem per layout type, so refreshing it here changes the cells
            // that every reader of that item sees.
            m_nPrintableArea = PrintWizardPlugin.MyPrintWizardInformation.PrintableArea;
            LayoutItem info = PrintWizardPlugin.MyPrintWizardInformation.PrintLayoutList[buttonID] as LayoutItem;
            info.RefreshImageList(m_nPrintableArea);
            m_nThumbSize = info.Size;
        }
        private double LayoutNumber(bool normal)
        {
            double result = 0;
            if (normal)
            {
                result = Math.Floor(m_nPrintableArea.Height / m_nThumbSize.Height) * Math.Floor(m_nPrintableArea.Width / m_nThumbSize.Width);
            }
            else
            {
                result = Math.Floor(m_nPrintableArea.Height / m_nThumbSize.Width) * Math.Floor(m_nPrintableArea.Width / m_nThumbSize.Height);
            }
            return result;
        }
        public override string GetItemSelectString()
        {
            return buttonID.ToString();
        }
        public override bool b_CanSelected()
        {
            return true;
        }
        public override void AcquireUIResource()
        {
            Bitmap bitmap = this["thumb"] as Bitmap;
            if (null != bitmap)
            {
                if (null != bitmap.Texture)
                {
                    // A texture whose device object is missing or disposed is dropped and rebuilt
                    // by the parent list. A null texture, or a parent that is not a LayoutList,
                    // leaves the thumbnail as it is.
                    if (null == bitmap.Texture.D3D_Texture || bitmap.Texture.D3D_Texture.Disposed)
                    {
                        bitmap.Texture.Dispose();
                        LayoutList parent = this.UIParent as LayoutList;
                        if (parent != null)
                        {
                            bitmap.Texture = parent.GetLayoutBtnResource(this);
                        }
                    }
                }
            }
            base.AcquireUIResource();	// the other pictures of the button/pane get their textures too
        }
    }
}
