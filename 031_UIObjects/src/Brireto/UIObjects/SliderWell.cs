/*
 * The track of a SliderBar, holding a thumb button named slider.button. Clicking the thumb
 * captures it, and dragging maps the pointer's X onto the bar's range. Clicking beside the thumb
 * moves the bar by GrossStep toward the click and, until the thumb reaches the click, repeats
 * every 50 ms after a 750 ms delay on a timer whose callbacks are posted back to the captured
 * synchronization context. Every position change goes through SliderBar.CurrentPos, whose setter
 * calls SetSliderPos here to place the thumb.
 */
using System;
using System.Xml;
using CommonUIManaged.Engine;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace CommonUIManaged.UIObjects
{
    public class SliderWell:UIObject
    {
        private Button m_nSliderButton = null;
        private SliderBar sliderbar=null;
        /// <summary>
        /// True once the thumb has reached or passed the clicked X, which stops the gross-step
        /// repeat.
        /// </summary>
        private bool m_bArrivePos = false;

        private bool m_bActive = true;
        /// <summary>
        /// Requires Loaded to have found the thumb; when false, mouse-down is ignored.
        /// </summary>
        public bool Active
		{
            set
            {
                m_nSliderButton.Enabled=value;
                m_bActive=value;
            }
		}
        public SliderWell(UIObject parent, System.Xml.XmlNode node, int iAssembly):base(parent, node, iAssembly)
		{
		}
        public override void Loaded()
		{
			m_nSliderButton = this["slider.button"] as Button;
            RegisterForMouseMessages();
            sliderbar = this.UIParent as SliderBar;
            base.Loaded();
		}
        private void GrossStep()
        {
            if(m_nCurrentPos>m_nSliderButton.OriginalRect.X)
            {
                sliderbar.CurrentPos+=sliderbar.GrossStep;
                // CurrentPos has already moved the thumb through SetSliderPos, so this compares
                // the new thumb X with the click.
                m_bArrivePos=(m_nCurrentPos<=m_nSliderButton.OriginalRect.X);
            }
            else if (m_nCurrentPos <m_nSliderButton.OriginalRect.X)
            {
                sliderbar.CurrentPos-=sliderbar.GrossStep;
                m_bArrivePos=(m_nCurrentPos>=m_nSliderButton.OriginalRect.X);
            }
        }
        protected override void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (!m_bActive)
                return;
            base.OnMouseDown(sender, e);

            m_nCurrentPos = e.X;
            if ((m_nSliderButton.OriginalRect.X <= m_nCurrentPos) && (m_nSliderButton.OriginalRect.Right >= m_nCurrentPos))
            {
                m_bArrivePos = true;
                m_nSliderButton.Capture = true;
            }
            else
            {
                // Example using SetSliderPos below, with range 0 to 100, the well at X 0, width
                // 200 and a thumb 20 wide: with the thumb at 90 (pos 50), a click at 150 steps pos
                // to 60, 70, 80 and 90, stopping when the thumb reaches 162.
                GrossStep();
                if (!m_bArrivePos)
                {
                    
                    if (null != stateTimer)
                    {
                        stateTimer.Dispose();
                        stateTimer = null;
                    }
                    AutoResetEvent autoEvent = new AutoResetEvent(false);
                    TimerCallback timerDelegate = new TimerCallback(TimerProc);
                    // The UI thread's SynchronizationContext travels as timer state; if there is
                    // none, TimerProc returns and no repeat happens.
                    stateTimer = new System.Threading.Timer(timerDelegate,
                                                       SynchronizationContext.Current,
                                                       750,
                                                       50);
                }
            } 
        }
        protected override void OnMouseUp(object sender, MouseEventArgs e)
        {
            base.OnMouseUp(sender, e);
            m_nSliderButton.Capture = false;
            if (null != stateTimer)
            {
                stateTimer.Dispose();
                stateTimer = null;
            }
        }
        private void TimerProc(Object stateInfo)
		{
            SynchronizationContext context = stateInfo as SynchronizationContext;
            if (null == context)
                return ;
            context.Post(delegate(object state)
            {
                // A post that arrives after mouse-up has disposed the timer does nothing.
                if (null == stateTimer || m_bArrivePos)
                    return ;
                GrossStep();
            }, null);
		}
        protected override void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (m_nSliderButton.Capture && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                int iPosRight;
                iPosRight = this.OriginalRect.Width - m_nSliderButton.OriginalRect.Width;
                float fSlideStep;
                // Integer arithmetic runs before the float conversion: FineStep 1, a pointer 90 px
                // past the well's X, range 100 and travel 180 give 90*100/180 = 50.
                fSlideStep = sliderbar.FineStep * (e.X - this.OriginalRect.X) * (sliderbar.SliderMax - sliderbar.SliderMin) / iPosRight + sliderbar.SliderMin;
                sliderbar.CurrentPos = (int)fSlideStep;
            }
        }
        private int m_nCurrentPos = 0;
        public void SetSliderPos(int pos)
        {
            int ipos = pos - sliderbar.SliderMin;
            int imaxNo = sliderbar.SliderMax-sliderbar.SliderMin;
            int iRight = this.OriginalRect.Width - m_nSliderButton.OriginalRect.Width;
            // Inverse of the drag mapping: pos 50 in 0 to 100 with 180 px of travel puts the thumb
            // at X + 90; the range is the divisor, so SliderMax must differ from SliderMin.
            int iNewPos = ipos * iRight / imaxNo + this.OriginalRect.X;
            m_nSliderButton.OriginalRect = new Rectangle(iNewPos, m_nSliderButton.OriginalRect.Y, m_nSliderButton.OriginalRect.Width, m_nSliderButton.OriginalRect.Height);
        }
        System.Threading.Timer stateTimer; 
    }
}
