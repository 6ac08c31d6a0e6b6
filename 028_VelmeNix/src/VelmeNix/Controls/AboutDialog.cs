/*
 * Shows a borderless 462 by 345 form with the locale splash image as its background, clipped so
 * its corner pixels are cut away. Any click closes it with OK and re-activates the main
 * application.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

using CommonUIManaged;
using CommonUIManaged.Engine;

using CommonUIManaged.Utility;

namespace VelmeNix.Controls
{
	/// <summary>
	/// Borderless about dialog showing the locale splash image; closes on click.
	/// </summary>
	public class AboutDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;

		public AboutDialog()
		{
			InitializeComponent();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Besides layout, this wires the click handler, loads the background and builds the clip
		/// region. The region is a 460 by 343 rectangle inset by one pixel, plus one-pixel edge
		/// strips that stop two pixels short of each corner.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// AboutDialog
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(462, 345);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "AboutDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "AboutDialog";
			this.DialogResult = DialogResult.None;
			this.ResumeLayout(false);
			this.Click += new EventHandler(AboutDialog_Click);
			LoadBackGroundImage();

			// Create a custom path
			GraphicsPath myPath = new GraphicsPath();
			myPath.AddRectangle(new Rectangle( 2, 0, 458, 1));
			myPath.AddRectangle(new Rectangle( 0, 2, 1, 341));
			myPath.AddRectangle(new Rectangle( 1, 1, 460, 343));
			myPath.AddRectangle(new Rectangle( 461, 2, 1, 341));
			myPath.AddRectangle(new Rectangle( 2, 344, 458, 1));
			// Set the form's region based on the path
			this.Region = new Region(myPath);
			myPath.Dispose();

		}

		///<summary>
		///Loads the locale splash image as the background.
		///</summary>
		public void LoadBackGroundImage()
		{
            // If the splash image cannot be loaded, the error is swallowed and the form shows no
            // background image.
            try
            {
                Image image;
                image = DMXSystemUtils.GetLocaleSplashImage();
                BackgroundImage =   image;
            }
            catch
            {
            }
        }

        private void AboutDialog_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
            // Hands focus back to the main application after the dialog closes.
            D3DApp.theApp.Activate();
        }
	}
}
