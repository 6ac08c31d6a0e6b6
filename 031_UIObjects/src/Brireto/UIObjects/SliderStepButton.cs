/*
 * A step button that changes its parent SliderBar's CurrentPos by FineStep, down or up depending
 * on SliderType, once per click and then repeatedly while held. Mouse-down starts a thread-pool
 * timer that waits 750 ms and then ticks every 50 ms. Each tick is marshalled to the UI thread,
 * which steps again while the pointer stays inside the button and otherwise stops the repeat until
 * the next press. Mouse-up and the next mouse-down dispose the timer.
 */
using System;
using System.Xml;
using CommonUIManaged.Engine;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;

namespace CommonUIManaged.UIObjects
{
    public class SliderStepButton:Button
    {
        public enum Type
        {
            Minus,
            Plus
        }
        /// <summary>
        /// SliderBar.Loaded sets this; until then the field holds the enum default, Minus.
        /// </summary>
        public SliderStepButton.Type SliderType
        {
            set
            {
                m_nSliderType=value;
            }
        }
        public SliderStepButton(UIObject parent, XmlNode node, int iAssembly):base(parent, node, iAssembly)
		{

		}
		#region 事件响应部分
		public override void Loaded()
		{
			base.Loaded();
			this.Click += new System.EventHandler(this.OnSliderStepButtonClick);
		}
        private void OnSliderStepButtonClick(object sender, System.EventArgs e)
		{

            SliderFunc();
		}
        protected override void	OnMouseDown(object sender, MouseEventArgs e)
		{
			base.OnMouseDown(sender, e);
            m_bOutofRange = false;
            
            DisposeTimer();
            AutoResetEvent autoEvent = new AutoResetEvent(false);
            TimerCallback timerDelegate = new TimerCallback(TimerProc);
            // Waits 750 ms before the first repeat, then repeats every 50 ms; the previous timer
            // is disposed first, so only one runs.
            stateTimer = new System.Threading.Timer(timerDelegate, autoEvent, 750, 50);
		}
        protected override void	OnMouseUp(object sender, MouseEventArgs e)
		{
			// Once the repeat has seen the pointer leave, the base mouse-up handling is skipped.
			if( !m_bOutofRange ) base.OnMouseUp(sender, e);

			SetFocus();

			Capture = false;

			// Setting the flag before disposing the timer makes any tick already queued through
			// BeginInvoke return without stepping.
			m_bOutofRange = true;

            // Remove the timer from the button;
            DisposeTimer();
		}
        protected override void OnMouseLeave(object sender, System.EventArgs e)
		{
			base.OnMouseLeave(sender, e);
			Capture = false;

			KillFocus();
		}
        protected override void OnMouseEnter(object sender, System.EventArgs e)
		{
			if(HasFocus) return;

				// Takes focus from whichever sibling under the same parent holds it, so only one
				// child shows focus.
				UIObject item = UIParent.FindObjectWithFocus(this);
				if(item != null)
					if(item != this)
						item.KillFocus();
			
			SetFocus();
		}

        private void MoveOutofRange()
		{
			if( Capture && HasFocus )
			{
				SetState("focus");
			}
		}
 
		protected override void OnMouseMove(object sender, MouseEventArgs e)
		{
			base.OnMouseMove(sender, e);
			
			if(HasFocus)
				SetFocus();
		}
		#endregion

        #region "Slider"按钮相关
		private bool m_bOutofRange = false;
        private void DisposeTimer()
        {
            if (null != stateTimer)
            {
                stateTimer.Dispose();
                stateTimer = null;
            }
        }
        private void TimerProc(Object stateInfo)
		{
            // Timer callbacks run on a thread-pool thread, so the step is posted to the
            // application's UI thread.
            D3DApp.theApp.BeginInvoke(new MethodInvoker(OnTimerTick));
		}
        private void OnTimerTick()
		{
            if (m_bOutofRange)
                return ;

			// Check the mouse location.
			Point p = Control.MousePosition;
			p = D3DApp.theApp.PointToClient(p);
            // Steps only while the cursor, in client coordinates, is inside the button; once it
            // leaves, repeat stops for the rest of this press even if it returns.
            if(this.OriginalRect.Contains(p))
            {
                SliderFunc();
                return;
            }
            m_bOutofRange = true;
            MoveOutofRange();
		}
        void SliderFunc()
        {
            SliderBar sliderbar;
            sliderbar=UIParent as SliderBar;
            if(sliderbar==null)
                return ;
            if(m_nSliderType==SliderStepButton.Type.Minus)
            {
                // CurrentPos clamps the result: at 100 with max 100, plus stays at 100.
                sliderbar.CurrentPos-=sliderbar.FineStep;
            }
            else if(m_nSliderType==SliderStepButton.Type.Plus)
            {
                sliderbar.CurrentPos+=sliderbar.FineStep;
            }
        }
        private SliderStepButton.Type m_nSliderType;
        private System.Threading.Timer stateTimer = null;
        #endregion
    }
}
