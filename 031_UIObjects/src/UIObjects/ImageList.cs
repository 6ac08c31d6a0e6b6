/*
 * A list box of image thumbnails where each child is an ImageButton stored in m_children under its
 * index as a string ("0", "1", ...). AddImage turns a GDI bitmap handle into a normal and a
 * highlighted texture and creates a child for it, skipping URLs already present. RemoveImage finds
 * a child by URL, then RemoveChild drops it and renumbers the later children so the keys stay
 * contiguous. Layout adds each child's offsets to its rectangle, and CurrentRequiredRect sizes the
 * control from the item count.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;
using Microsoft.DirectX.Direct3D;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for ImageList.
	/// </summary>
	public class ImageList : ListBox
	{
		/// <summary>
		/// Added to the height in CurrentRequiredRect after scaling, so these pixels are never
		/// scaled.
		/// </summary>
		protected int m_nBorderOfBottom = 2;
		protected int m_nBorderOfLeft = 0;

		public ImageList(UIObject parent, XmlNode node, int iAssembly)
			: base(parent, node, iAssembly)
		{
		}

		public override void Loaded()
		{
			base.Loaded ();
			// Empties the list once the base class has loaded, so it starts with no thumbnails
			// before AddImage runs.
			Clear();
		}

		/// <summary>
		/// Returns the new Count, the unchanged Count when the URL is already listed, or -1 when
		/// the bitmap cannot be converted or highlighted, in which case no child is created.
		/// </summary>
		public int AddImage(IntPtr hBmp, string strUrl)
		{
			if(-1 != FindDuplicateChild(strUrl))
			{
				return Count;
			}
			System.Drawing.Bitmap bmp = null;
			System.Drawing.Bitmap highlightBmp = null;
			try{
				bmp = System.Drawing.Bitmap.FromHbitmap(hBmp);
				highlightBmp = GDIUtil.GetHighlightedImage(bmp);
			} catch(System.Exception e){Trace.WriteLine(e.Message); return -1;}
			DirectUITexture normaltex = new DirectUITexture("thumbnail.normal", bmp);
			DirectUITexture highlighttex = new DirectUITexture("thumbnail.focus", highlightBmp);

			try
			{
				// If the created child is not an ImageButton, nothing is assigned to it, but Count
				// is still returned.
				ImageButton button = CreateChild("thumbnail.image") as ImageButton;
				if(button != null)
				{
					button.NormalImageTexture = normaltex;
					button.FocusImageTexture = highlighttex;
					button.URL = strUrl;
				}
			}
			catch(System.Exception e)
			{
				ErrorMessageBox.ShowError(e);
			}

			return Count;
		}

		/// <summary>
		/// Unknown URLs do nothing. After a removal the selection goes back to 0, and if one item
		/// or none is left the list is cleared entirely; for example, removing one of two images
		/// leaves an empty list.
		/// </summary>
		public void RemoveImage(string strUrl)
		{
			int idx = -1;
			if(-1 == (idx = FindDuplicateChild(strUrl)))
			{
				return;
			}
			RemoveChild(idx);
			this.SelectedIndex = 0;
			if( this.Count <= 1 ) {
				this.Clear();
			}
		}

		/// <summary>
		/// A linear scan over keys "0" to Count-1, which relies on RemoveChild keeping those keys
		/// contiguous.
		/// </summary>
		protected int FindDuplicateChild(string strUrl)
		{
			for(int i = 0; i< m_children.Count; ++i)
			{
				ImageButton cmpButton = m_children[i.ToString()] as ImageButton;
				if(cmpButton.URL.Equals(strUrl))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// With keys 0 to 3, removing index 1 re-keys child 2 as "1" and child 3 as "2". The count
		/// is read before the removal, so the loop still visits every old index after idx.
		/// </summary>
		protected void RemoveChild(int idx)
		{
			ImageButton cur = this[idx] as ImageButton;
			int count = this.Count;

			if(null!=cur)
				RemoveChild(cur);

			for(int i=idx+1; i<count; ++i)
			{
				cur = this[i] as ImageButton;
				// The old key is removed before the child is re-added under its new key, so each
				// key maps to exactly one child.
				m_children.Remove(i.ToString());
				if(null != cur)
				{
					cur.ID = (i-1).ToString();
				}
				m_children.Add(cur.ID,cur);
			}
		}

		public override Rectangle OriginalRect
		{
			get{
				return base.OriginalRect;
			}
			set{
				base.OriginalRect = value;
				// Passing -1 makes RecalcLayout reposition every child, starting from index 0.
				RecalcLayout(ResourceManager.theResourceManager.ResizeEngine,-1,true);
			}
		}

		public Rectangle CurrentRequiredRect
		{
			get{
				// The height is the unscaled item count times the cell height; for example, 5
				// items with 40-pixel cells give 200, which is then scaled and 2 is added.
				Rectangle rct = new Rectangle(0,0,this.OriginalRect.Width,this.Count * this.CellSize.Height);
				rct = ResourceManager.theResourceManager.ResizeEngine.WindowScaleRect(rct);
				rct.Width += m_nBorderOfLeft;
				rct.Height += m_nBorderOfBottom;
				return rct;
			}
		}

		public override void RecalcLayout(CommonUIManaged.Utility.ResizeEngine scaler,int nIndex, bool bForResize)	
		{
			base.RecalcLayout(scaler,nIndex,bForResize);
			// -1 means start at the first child; any other value starts at that index.
			for(int i=nIndex == -1?0:nIndex; i<m_children.Count; ++i)
			{
				UIObject obj = m_children[i.ToString()] as UIObject;
				Rectangle rct = obj.OriginalRect;
				rct.X += obj.OffsetLeft;
				rct.Y += obj.OffsetTop;
				obj.OriginalRect = rct;
			}
		}
		
		/// <summary>
		/// Enter or space is handled as a click on the selected item and marked handled so it goes
		/// no further.
		/// </summary>
		public override void OnSelectionKey(object sender, KeyEventArgs e)			//enter or space key
		{
			OnClick(m_selectedItem as object, e);
			e.Handled = true;
		}

		public override void RenderBackground(Microsoft.DirectX.Direct3D.Device device)
		{
			
			base.RenderBackground (device);
		}

		public override void RenderChildren(Microsoft.DirectX.Direct3D.Device device)
		{
			base.RenderChildren (device);
		}

		public override void RenderClient(Microsoft.DirectX.Direct3D.Device device)
		{
			base.RenderClient (device);
		}
	}
}
