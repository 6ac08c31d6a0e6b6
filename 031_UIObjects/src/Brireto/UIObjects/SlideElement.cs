using BelleNex;

namespace CommonUIManaged.UIObjects
{
	/// <summary>One picture of a slideshow with its transition and times; Native is the player engine's slide.</summary>
	public class SlideElement
	{
		private readonly Slide m_slide = new SlideClass();

		public object Native { get { return m_slide; } }

		public void SetDefault(string path) { m_slide.SetDefault(path); }
		public string TransitionName { set { m_slide.TransitionName = value; } }
		public double TransitionDuration { set { m_slide.TransitionDuration = value; } }
		public int SlideDuration { set { m_slide.SlideDuration = value; } }
		public uint BackColor { set { m_slide.BackColor = value; } }
	}
}
