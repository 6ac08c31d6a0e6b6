using System;
using BelleNex;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// A slide for the slideshow player (SlidePlayer.AddSlide): the picture and how it is shown, kept on the player's Slide object.
	/// </summary>
	public class SlideElement
	{
		private Slide m_slide = new SlideClass();

		public object Native
		{
			get{return m_slide;}
		}

		public void SetDefault(string path)
		{
			m_slide.SetDefault(path);
		}

		public string TransitionName
		{
			set{m_slide.TransitionName = value;}
		}

		public double TransitionDuration
		{
			set{m_slide.TransitionDuration = value;}
		}

		public int SlideDuration
		{
			set{m_slide.SlideDuration = value;}
		}

		public uint BackColor
		{
			set{m_slide.BackColor = value;}
		}
	}
}
