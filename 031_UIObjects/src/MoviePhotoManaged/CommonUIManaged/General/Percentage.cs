using System.Xml;
using System.Drawing;
using Microsoft.DirectX.Direct3D;

namespace CommonUIManaged.UIObjects
{
	public class Percentage : UIObject
	{
		private bool bSetWidthMax = false;
		private bool bSetHeightMax = false;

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

 			ProgressBar theParent = UIParent as ProgressBar;
			theParent.ObtainProgressRect(this);
		}

		public void UpdateItemRect(Rectangle rect)
		{
			OriginalRect = rect;
		}

	}
}
