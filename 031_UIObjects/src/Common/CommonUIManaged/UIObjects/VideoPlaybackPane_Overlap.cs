/*
 * Builds a list of text buttons and draws them, scaled to the current window size, onto a Direct3D
 * render target that is handed to the player as a video overlay. CreateList fills the list from
 * strings. FillOverlapSurface redraws only after the list is rebuilt or its selection changes, and
 * each OverlapButton paints itself relative to the list's top-left corner.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Font = System.Drawing.Font;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

namespace CommonUIManaged.UIObjects
{
	public class OverlapList :ListBoxWS
	{
		/// <summary>
		/// True once the surface has been drawn for the current contents; a selection change or
		/// CreateList resets it.
		/// </summary>
		private bool bNoChanged = false;
		public OverlapList(UIObject parent,XmlNode node,int iAssembly):base(parent,node,iAssembly)
		{
			this.SelectedIndexChanged += new EventHandler(this.OverlapList_SelectedIndexChanged);		
		}

		private void OverlapList_SelectedIndexChanged(object sender, EventArgs e)
		{			
			this.bNoChanged = false;
		}	

		public void CreateList(StringCollection list)
		{
			bNoChanged = false;
			OverlapButton temp = null;
			this.Clear();
			if (list.Count == 0)
				return;
			foreach(string s in list)
			{
				temp = CreateChild("list.button") as OverlapButton;
				temp.Name = s;
			}
			this.CreateScrbar("List.scrollbar");
		}

		public void FillOverlapSurface(PlayerBase player,Device device)
		{
			if ( bNoChanged )
				return;

			// The flag is set before the empty check, so an empty list is not retried until
			// something changes.
			bNoChanged = true;

			// Scale from the basis layout to the current window. For a basis width of 800 and a
			// window width of 1600, wFactor is 2, so a 12 pt font draws at 24 pt. Font size uses
			// the width factor only.
			float wFactor = (float)ResourceManager.theResourceManager.ResizeEngine.CurrentWndRect.Width/(float)ResourceManager.theResourceManager.ResizeEngine.BasisRect.Width;
			float hFactor = (float)ResourceManager.theResourceManager.ResizeEngine.CurrentWndRect.Height/(float)ResourceManager.theResourceManager.ResizeEngine.BasisRect.Height;

			if ( this.Count == 0 )
				return;

			OverlapButton original = this[0] as OverlapButton;
			if (original == null)
				return;

			Text text = original["text"] as Text;
			System.Drawing.SolidBrush drawingBrush = new System.Drawing.SolidBrush(text.CurrentColor);
			System.Drawing.Font drawFont = new Font(text.CurrentFont.DrawingFont.FontFamily,text.CurrentFont.DrawingFont.SizeInPoints*wFactor);
			
			Rectangle rect = new Rectangle((int)(OriginalRect.X*wFactor),(int)(OriginalRect.Y*hFactor),(int)(OriginalRect.Width*wFactor),(int)(OriginalRect.Height*hFactor));

			Surface surface = device.CreateRenderTarget(rect.Width,rect.Height,Format.X8R8G8B8,MultiSampleType.None,0,true);
			System.Drawing.Graphics g = surface.GetGraphics();
			// The same black with alpha 1 clears the surface and is passed to OverlaySurface.
			System.Drawing.Color c = System.Drawing.Color.FromArgb(1,System.Drawing.Color.Black);
			g.Clear(c);

			foreach (DictionaryEntry item in this.Children)
			{
				UIObject uio = item.Value as UIObject;
				original = uio as OverlapButton;
				if (original != null)
				{
					original.FillOverlapSurface(g,wFactor,hFactor,drawingBrush,drawFont,text.sf);
				}
			}
			g.ResetTransform();
			// Graphics must be released before the surface is handed to the player and disposed.
			surface.ReleaseGraphics();
			g.Dispose();
			
			player.OverlaySurface(surface,c,rect,1.0f);
			drawingBrush.Dispose();
			drawFont.Dispose();
			surface.Dispose();
			surface = null;
		}
	}
	public class OverlapButton:Button
	{
		public OverlapButton(UIObject parent,XmlNode node,int iAssembly):base(parent,node,iAssembly)
		{

		}
		public void FillOverlapSurface(System.Drawing.Graphics g,float wFactor,float hFactor,System.Drawing.SolidBrush b,System.Drawing.Font ft,System.Drawing.StringFormat sf)
		{
			// The position is taken relative to the parent list, so OriginalRect offsets are
			// scaled independently of where the list sits on screen.
			System.Drawing.Rectangle rect = new Rectangle((int)((OffsetLeft)*wFactor),(int)((OriginalRect.Top-UIParent.OriginalRect.Top)*hFactor),(int)(OriginalRect.Width*wFactor),(int)(OriginalRect.Height*hFactor));
			// The focused button gets a background image under its text; the image is loaded and
			// disposed on every draw.
			if (this.m_bFocus)
			{
				System.Drawing.Bitmap image = ResourceManager.theResourceManager.GetBitmappedImage(this.Assembly,"text.background");
				g.DrawImage(image,rect);
				image.Dispose();
			}
			g.DrawString(Name,ft, b, rect,sf);
		}
	}	
}
