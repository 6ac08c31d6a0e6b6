using System;
using System.Xml;
using System.Drawing;
using Microsoft.DirectX.Direct3D;
using CommonUIManaged.Engine;

namespace CommonUIManaged.UIObjects
{
	public class Percentage : UIObject
	{
		private bool bSetWidthMax = false;
		private bool bSetHeightMax = false;
		/// <summary>
		/// Volatile because it is set from the job's thread and read while rendering.
		/// </summary>
		private volatile bool bMoved = false;

		public Percentage(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		public override void Loaded()
		{
			base.Loaded ();

			Enabled = false;
			Visible = false;
		}

		public override Rectangle OriginalRect 
		{ 
			set
			{
				base.OriginalRect = value;
			}

			get
			{
				return base.OriginalRect;
			}
		}

		public override void ProcessInitData()
		{
			base.ProcessInitData ();

			// Zero width or height in markup stretches to the parent's right or bottom edge minus
			// the offsets.
			if (OriginalRect.Width == 0)
			{
				bSetWidthMax = true;
			}

			if (bSetWidthMax)
			{
				m_originalRect.Width = UIParent.OriginalRect.Right - m_offsetRight - m_originalRect.X;
			}

			if (OriginalRect.Height == 0)
			{
				bSetHeightMax = true;
			}

			if (bSetHeightMax)
			{
				m_originalRect.Height = UIParent.OriginalRect.Bottom - m_offsetBottom - m_originalRect.Y;
			}

 			// The parent must be a ProgressBar. Its progress rect is taken after this size is
 			// final.
 			ProgressBar theParent = UIParent as ProgressBar;
			theParent.ObtainProgressRect(this);
		}

		public void UpdateItemRect(Rectangle rect)
		{
			OriginalRect = rect;
			bMoved = true;	// its art (the Bitmap in it) is placed there at the next drawing (SetPos comes from the job's thread)
		}

		/// <summary>The bar slides in from the left (ProgressBar.SetPos): its art shows only from its own place in the progress bar on.</summary>
		public override void RenderChildren(Device device)
		{
			if (bMoved)
			{
				bMoved = false;
				// Child rects and resources are rebuilt on the render thread, not the thread that
				// moved the bar.
				foreach (UIObject child in ChildList())
					child.ResizeRelative(ResourceManager.theResourceManager.ResizeEngine);
				AcquireUIResource();
			}
			Viewport full = device.Viewport;
			Viewport clip = full;
			// Clips from parent left + OffsetLeft to whichever right edge is smaller. Parent X
			// 100, OffsetLeft 10, right 400 and viewport right 1280 give X 110, width 290.
			clip.X = UIParent.ItemRect.X + OffsetLeft;
			clip.Width = Math.Max(0, Math.Min(full.X + full.Width, UIParent.ItemRect.Right) - clip.X);
			device.Viewport = clip;
			base.RenderChildren(device);
			// Restored so that later drawing is not clipped.
			device.Viewport = full;
		}

	}
}
