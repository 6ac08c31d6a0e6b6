/*
 * Shows the local date and time in a text child, refreshed by a one-second Windows Forms timer
 * while the pane is visible.
 */
using System;

using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using System.Xml;
using System.Timers;

namespace VelmeNix.Panes
{
    public class TimePane : Pane
    {
        //Variables
        Text mTime;
        System.Windows.Forms.Timer clocktimer = null;


        public TimePane(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
        }

        public override void Loaded()
        {
            base.Loaded();
            mTime = this["time"] as Text;
            // The timer keeps ticking on the UI thread for as long as the pane exists, and each
            // tick is skipped while the pane is hidden.
            clocktimer = new System.Windows.Forms.Timer();
            clocktimer.Interval = 1000;
			clocktimer.Tick += new EventHandler(this.UpdateProc);
            clocktimer.Start();
        }

		protected void UpdateProc(object sender, EventArgs arg)
        {
            if (this.Visible)
            {
                UpdateTime();
            }
        }
        public override void UpdateTime()
        {
            if (false == Visible)
            {
				return;
            }

            DateTime pcTime = DateTime.Now;
            // "F" is the current culture's full date and long time pattern, so the format follows
            // the system locale.
            string newTime = pcTime.ToString("F");
            if (null != mTime)
            {
                mTime.Name = newTime;
            }
        }

		/// <summary>
		/// Passes straight through to the base, leaving the timer running while the pane is hidden.
		/// </summary>
		public override bool Visible
		{
			get
			{
				return base.Visible;
			}
			set
			{
				base.Visible = value;
			}
		}
    }
}
