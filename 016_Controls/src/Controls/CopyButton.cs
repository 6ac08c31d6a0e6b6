/*
 * Track row used while copying: it shows a track's title and duration, and once that track starts
 * it hides the duration and shows a progress bar and percentage, with the bar bitmap resized to
 * the fraction done.
 */
using System;

using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;

namespace CDRip.Controls
{
	public class CopyButton : Button
	{
		private Text mTitle;
		private Text mTime;
        private Text mPercent;
        private Bitmap mProgress;

		public CopyButton(UIObject parent, System.Xml.XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		public override void Loaded()
		{
			base.Loaded ();
			// Children are looked up by name from the button's layout; progress and percent start
			// hidden, with the percent at 0%.
			this.mTitle = this["text"]   as Text;
			this.mTime  = this["time"]   as Text;
            this.mProgress = this["progress"] as Bitmap;
            this.mPercent  = this["percent"] as Text;
            this.mProgress.Visible = false;
            this.mPercent.Visible = false;
            this.mPercent.Name = "0%";
        }

        public MediaTrack Track
		{
			set
			{
                // Name carries the displayed string for these Text children.
                this.mTitle.Name = value.Title;
				this.mTime.Name = value.Duration;
			}
		}

		public override bool b_CanSelected()
		{
			return false;
		}

		public override string GetItemSelectString()
		{
			return this.mTitle.Name;
		}

        public void ShowProgress()
        {
            this.mProgress.Visible = true;
            this.mPercent.Visible = true;
        }

        public void SetProgress(double progress)
        {
            // Example: for a 200 by 40 button at progress 0.5, the bar is 200 * 0.9 * 0.5 = 90
            // wide and 20 high, sits at the progress bitmap's existing corner, and the text reads
            // 50%.
            System.Drawing.Rectangle newRect = this.OriginalRect;
            double barWidth = Convert.ToDouble(newRect.Width) * 0.9f;
            
            double finishedWidth = barWidth * progress;
            
            double preHeight = Convert.ToDouble(newRect.Height) * 0.5;
            
            newRect.Height = Convert.ToInt16(preHeight);
            newRect.Width = Convert.ToInt16(finishedWidth);
            newRect.X = this.mProgress.OriginalRect.X;
            newRect.Y = this.mProgress.OriginalRect.Y;
            this.mProgress.OriginalRect = newRect;

            UInt16 percent = Convert.ToUInt16(progress * 100);
            this.mPercent.Name = Convert.ToString(percent) + "%";
        }

        public void HideTime()
        {
            this.mTime.Visible = false;
        }
    }
}
