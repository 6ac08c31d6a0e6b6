/*
 * Draws a progress bar whose fill is a Percentage child slid sideways over a background bitmap.
 * The constructor reads an optional width adjustment from the XML node. Loaded looks up the named
 * children and records the fill's base rectangle. SetPos then moves the fill and updates the
 * percent text. The last progress value is kept so ResizeSelf can apply it again after scaling.
 */
using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Drawing;
using System.Xml;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

namespace CommonUIManaged.UIObjects
{
	public class ProgressBar : UIObject
	{
		protected Rectangle m_rectProgress;
		/// <summary>
		/// Extra pixels added to the fill rectangle's width; a missing or unparsable
		/// highlight_width_adjust attribute leaves it 0.
		/// </summary>
		private int m_highlight_width_adjust=0;
		
		/// <summary>
		/// Last value passed to SetPos after clamping; ResizeSelf applies it again.
		/// </summary>
		private double  m_nOldProgress = 0.0f;
	
		private Bitmap		m_background = null;

		protected Percentage m_percentage = null;
		private Text			m_txtStatus   = null;
		private Text			m_txtPercent  = null;
		
 		public ProgressBar(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
 			m_szStyle = "ProgressBar";
 			
 			try
 			{
 				XmlAttributeCollection attrs= node.Attributes;
 				XmlNode temp = attrs.GetNamedItem("highlight_width_adjust");
 				if(temp!=null)
 					m_highlight_width_adjust=XmlConvert.ToInt32(temp.Value);
 			}
 			catch
 			{
 				m_highlight_width_adjust=0;
 			}
 			
		}

		public override void Loaded()
		{
			base.Loaded ();

			m_txtStatus = this["status.text"] as Text;
			m_txtPercent= this["percent.text"] as Text;

			if (m_txtPercent != null)
			{
				m_txtPercent.Name = "0%";
			}
			
			m_background = this["progressbar.background"] as Bitmap;
			m_percentage = this["progressbar.percentage"] as Percentage;

			ObtainProgressRect(m_percentage);

			if (null == m_background || null == m_percentage)
			{
				throw new CommonUIManagedException(Assembly, "error.cantcreateobject", "Progress Bar");
			}

			// The bar itself takes no input; it only displays.
			Enabled = false;
		}
		
		public void SetStatus(String status)
		{
			if (Visible == false)
      		{
				return;
			}
			if (m_txtStatus != null)
				m_txtStatus.Name = status;
		}
			
		public virtual void ObtainProgressRect(Percentage percentage)
		{
			m_rectProgress = percentage.OriginalRect;
			m_rectProgress.Width+=m_highlight_width_adjust;
		}
		
		 
		public virtual void SetPos(double progress)
		{
			if (Visible == false)
      		{
				return;
			}
			// Only the upper end is clamped, so any value above 1 becomes 1.
			if (progress > 1.0f)
			{
				progress = 1.0f;
			}

			m_nOldProgress = progress;

			Rectangle rectProgress = m_rectProgress;
			
			//shield the highlight
			int shield=m_percentage.OffsetLeft;
			
			// The usable width excludes the fill's left offset, so the highlight at the left stays
			// covered.
			int realWidth = ItemRect.Width - shield;
			//get the real width of the bar and highlight,shield left
					
			double dblWidth = Convert.ToDouble(realWidth);
			dblWidth = dblWidth*(progress);
			//calculate the end
			
			Int16 iWidth = Convert.ToInt16(dblWidth + 0.5);

			// Slides the fill left so only its right part shows. With X 100, fill width 200,
			// shield 10 and iWidth 95, X becomes 100 - (200 - 95 - 10) = 5.
			rectProgress.X = OriginalRect.X - (m_rectProgress.Width - iWidth-shield);
			
			// update rect
			m_percentage.UpdateItemRect(rectProgress);
			// fore the progres item to update...yuck
			if ( m_percentage.Visible == false )
			{
				m_percentage.Visible = true;
			}

			if (m_txtPercent != null)
			{
				// Rounds to the nearest percent, e.g. 0.456 gives 46%.
				UInt16 percentage = Convert.ToUInt16((progress * 100) + 0.5);
				m_txtPercent.Name = Convert.ToString(percentage) + "%";
			}
		}

		public override void ResizeSelf(ResizeEngine scaler)
		{
			base.ResizeSelf (scaler);
			// Scaling changes ItemRect, so the fill is repositioned from the stored progress.
			SetPos(m_nOldProgress);		
		}
	}
}
