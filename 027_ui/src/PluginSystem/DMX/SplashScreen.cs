using System.Drawing;
using System.Windows.Forms;

namespace DMX.Controls
{
	/// <summary>The picture shown while the program starts (MainClass), closed when loading is complete.</summary>
	public class SplashScreen : Form
	{
		private static SplashScreen s_form;

		private SplashScreen(Image image)
		{
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			BackgroundImage = image;
			ClientSize = image.Size;
		}

		/// <summary>Shows the splash image; a start by the system (-sys) stays quiet.</summary>
		public static void ShowSplashScreen(Image image, bool bCalledBySys)
		{
			if (image == null || bCalledBySys || s_form != null)
				return;
			s_form = new SplashScreen(image);
			s_form.Show();
			Application.DoEvents();
		}

		public static void CloseForm()
		{
			if (s_form == null)
				return;
			s_form.Close();
			s_form.Dispose();
			s_form = null;
		}
	}
}
