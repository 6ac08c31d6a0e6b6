/*
 * A TextBlock that measures its text whenever Text changes. Text wider than AllowTextWidth widens
 * the control and slides it back and forth forever through a named TranslateTransform. Shorter
 * text resets the width to 100, stops the animation and removes the transform.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Media;

namespace WPFCustomControlLibrary
{
    public class ScrollableTextBlock : TextBlock
    {
        private TranslateTransform _TransTF = new TranslateTransform(0, 0);
        private Storyboard _SB = new Storyboard();

        private const string _TransName = "RegistedTransTF";
        public static readonly DependencyProperty IsNeedScrollProperty;
        public static readonly DependencyProperty AllowTextWidthProperty;

        public ScrollableTextBlock()
        {
            // The storyboard finds its target by name. This private name scope lets Begin(this)
            // resolve "RegistedTransTF" to the transform field.
            NameScope.SetNameScope(this, new NameScope());
            this.RegisterName(_TransName, _TransTF);
        }

        static ScrollableTextBlock()
        {
            // Overriding the metadata of the inherited Text property makes every text change,
            // including bound ones, run TextChangedCallback.
            TextProperty.OverrideMetadata(typeof(ScrollableTextBlock), new FrameworkPropertyMetadata(new PropertyChangedCallback(TextChangedCallback)));
            IsNeedScrollProperty = DependencyProperty.Register("IsNeedScroll", typeof(bool), typeof(ScrollableTextBlock), new FrameworkPropertyMetadata(false));
            AllowTextWidthProperty = DependencyProperty.Register("AllowTextWidth", typeof(double), typeof(ScrollableTextBlock), new FrameworkPropertyMetadata(60.0));
        }

        public bool IsNeedScroll
        {
            get
            {
                return (bool)GetValue(IsNeedScrollProperty);
            }
            set
            {
                SetValue(IsNeedScrollProperty, value);
            }
        }

        public double AllowTextWidth
        {
            get
            {
                return (double)GetValue(AllowTextWidthProperty);
            }
            set
            {
                SetValue(AllowTextWidthProperty, value);
            }
        }

        public static void TextChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string strText = e.NewValue as string;
            ScrollableTextBlock tbx = (ScrollableTextBlock)d;

            // A detached TextBlock with the same font settings is measured with unlimited space.
            // The control itself cannot be used, because its own Width would cap its measured
            // size.
            TextBlock tb = new TextBlock();
            tb.Text = strText;
            tb.FontSize = tbx.FontSize;
            tb.FontFamily = tbx.FontFamily;
            tb.FontStyle = tbx.FontStyle;
            tb.FontWeight = tbx.FontWeight;
            tb.FontStretch = tbx.FontStretch;

            tb.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            Size actualSize = tb.DesiredSize;
            if (actualSize.Width > tbx.AllowTextWidth)
            {
                // The extra 5 units leave room beyond the text, and the distance to scroll is the
                // overflow past AllowTextWidth.
                tbx.Width = actualSize.Width + 5;
                tbx.StartScroll(actualSize.Width - tbx.AllowTextWidth);
            }
            else
            {
                tbx.Width = 100;
                // Stop only works on a storyboard started as controllable, which StartScroll does
                // with Begin(this, true).
                tbx._SB.Stop(tbx);
                tbx.RenderTransform = null;
            }
        }

        private void StartScroll(double fDist)
        {
            RenderTransform = _TransTF;

            // The text moves from 5 to minus (fDist + 10) at 15 units per second, taking at least
            // one second, then reverses. Example: text 150 wide with AllowTextWidth 60 gives fDist
            // 90, a target of -100 and 6 seconds each way.
            DoubleAnimation _DA = new DoubleAnimation();
            _DA.From = 5.0;
            _DA.To = -fDist - 10;
            double dSeconds = fDist / 15;
            _DA.Duration = new Duration(TimeSpan.FromSeconds(dSeconds > 1 ? dSeconds : 1));
            _DA.RepeatBehavior = RepeatBehavior.Forever;
            _DA.AutoReverse = true;
            Storyboard.SetTargetName(_DA, _TransName);
            Storyboard.SetTargetProperty(_DA, new PropertyPath(TranslateTransform.XProperty));

            _SB.Children.Add(_DA);
            _SB.Begin(this, true);
        }
    }
}
