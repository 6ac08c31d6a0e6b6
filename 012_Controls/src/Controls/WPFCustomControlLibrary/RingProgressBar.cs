/*
 * A templated progress control that shows progress as a row of image tiles, plus an optional count
 * text drawn twice, as text and shadow. The template must contain a Grid named "Progress" with
 * Image elements named ProgressTile0 to ProgressTile(N-1) and two TextBoxes. Value changes go
 * through a callback that recalculates how many tiles are visible and raises a bubbling
 * ValueChanged event. CountString changes update both text boxes and raise CountStringChanged. The
 * template parts exist only after OnApplyTemplate, so that method caches them and then re-applies
 * the current property values.
 */
using System;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows;

namespace WPFCustomControlLibrary
{
    /// <summary>
    /// 自定义progressbar控件
    /// </summary>
    public class RingProgressBar : Control
    {
        #region 成员变量

        public static readonly DependencyProperty TileSourceProperty;
        public static readonly DependencyProperty IsShowCountProperty;
        public static readonly DependencyProperty CountStringProperty;
        public static readonly RoutedEvent CountStringChangedEvent;

        // 总块数依赖属性
        public static readonly DependencyProperty TileCountProperty;

        // 最小值依赖属性
        private readonly static decimal DefaultMinValue = 0;
        public static readonly DependencyProperty MinimumProperty;

        // 当前值依赖属性
        private static readonly decimal DefaultValue = 0;
        public static readonly RoutedEvent ValueChangedEvent;
        public static readonly DependencyProperty ValueProperty;

        // 最大值依赖属性
        private readonly static decimal DefaultMaxValue = 100;
        public static readonly DependencyProperty MaximumProperty;

        // 默认最大块数
        private const int DefaultTileCount = 24;
        private const int DefaultTotalCount = 0;
        private const int DefaultFinishCount = 0;
        private const bool DefaultIsShowCount = false;
        private const string DefaultCountString = "";

        /// <summary>
        /// Stays false until OnApplyTemplate runs, so UpdateUI does nothing for Value changes made
        /// before the template exists.
        /// </summary>
        private bool HasApplyTemplate = false;
        /// <summary>
        /// tb is the visible count text and tbs its shadow copy; every update writes the same text
        /// and visibility to both.
        /// </summary>
        private TextBox tb;
        private TextBox tbs;

        /// <summary>
        /// Cached template Grid. Tile images are looked up by name inside it on every repaint.
        /// </summary>
        private Grid maingrid = null;

        /// <summary>
        /// Prefix for the tile names. The index is appended, giving "ProgressTile0",
        /// "ProgressTile1" and so on up to TileCount minus one.
        /// </summary>
        private String ProgressTileName = "ProgressTile";
        private String MainGridName = "Progress";
        private String DetailsTextBlockName = "progressDetails";
        private String DetailsTextBlockShadowName = "progressDetails_shadow";

        private String CountLinkString = " / ";

        #endregion 成员变量

        #region 属性

        public ImageSource TileSource
        {
            get { return (ImageSource)GetValue(TileSourceProperty); }
            // The loop pushes the image into every tile that exists. Bindings and styles call
            // SetValue directly and skip this wrapper, which is why OnApplyTemplate assigns the
            // property to itself.
            set
            {
                SetValue(TileSourceProperty, value);

                for (int i = 0; i < this.TileCount; i++)
                {
                    Image img = this.GetTemplateChild(ProgressTileName + Convert.ToString(i)) as Image;
                    if (null != img)
                    {
                        img.Source = this.TileSource;
                    }
                }
            }
        }

        public bool IsShowCount
        {
            get { return (bool)GetValue(IsShowCountProperty); }
            set
            {
                SetValue(IsShowCountProperty, value);

                // Hidden rather than Collapsed, so showing or hiding the count does not change the
                // layout.
                Visibility visible = value == true ? Visibility.Visible : Visibility.Hidden;
                if (null != tb)
                {
                    tb.Visibility = visible;
                }
                if (null != tbs)
                {
                    tbs.Visibility = visible;
                }
            }
        }

        public string CountString
        {
            get { return (string)GetValue(CountStringProperty); }
            set
            {
                SetValue(CountStringProperty, value);

                if (null != tb)
                {
                    tb.Text = this.CountString;
                }
                if (null != tbs)
                {
                    tbs.Text = this.CountString;
                }
            }
        }

        /// <summary>
        /// Unlike the wrapper setter, this callback runs for every change, including changes from
        /// bindings. It refreshes the text boxes and then raises the routed event with the old and
        /// new strings.
        /// </summary>
        private static void OnCountStringChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            RingProgressBar rpb = (RingProgressBar)obj;
            RoutedPropertyChangedEventArgs<string> arg = new RoutedPropertyChangedEventArgs<string>((string)args.OldValue, (string)args.NewValue, CountStringChangedEvent);
            rpb.UpdateCount();
            rpb.OnCountStringChanged(arg);

        }

        public event RoutedPropertyChangedEventHandler<string> CountStringChanged
        {
            add { AddHandler(CountStringChangedEvent, value); }
            remove { RemoveHandler(CountStringChangedEvent, value); }
        }

        protected virtual void OnCountStringChanged(RoutedPropertyChangedEventArgs<string> args)
        {
            RaiseEvent(args);
        }

        /// <summary>
        /// 获取或设置总颗粒数量
        /// </summary>
        public int TileCount
        {
            get { return (int)GetValue(TileCountProperty); }
            set { SetValue(TileCountProperty, value); }
        }

        /// <summary>
        /// 获取或设置最小值
        /// </summary>
        public decimal Minimum
        {
            get { return (decimal)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        /// <summary>
        /// 获取或设置最大值
        /// </summary>
        public decimal Maximum
        {
            get { return (decimal)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// 获取或设置当前值
        /// </summary>
        public decimal Value
        {
            get { return (decimal)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Runs for every change of Value. It repaints the tiles before raising ValueChanged, so
        /// handlers see the updated display.
        /// </summary>
        private static void OnValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            RingProgressBar rpb = (RingProgressBar)obj;
            // 获取参数
            RoutedPropertyChangedEventArgs<decimal> arg = new RoutedPropertyChangedEventArgs<decimal>((decimal)args.OldValue, (decimal)args.NewValue, ValueChangedEvent);
            rpb.UpdateUI();
            rpb.OnValueChanged(arg);
           
        }

        /// <summary>
        /// 当Value发生变化时,会触发该事件
        /// </summary>
        public event RoutedPropertyChangedEventHandler<decimal> ValueChanged
        {
            // 增加事件监听
            add { AddHandler(ValueChangedEvent, value); }
            // 移除事件监听
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        /// <summary>
        /// 触发ValueChanged事件,如果子类需要处理值变化事件,则可以重载该方法
        /// </summary>
        /// <param name="args"></param>
        protected virtual void OnValueChanged(RoutedPropertyChangedEventArgs<decimal> args)
        {
            RaiseEvent(args);
        }

        #endregion 属性

        #region 方法

        /// <summary>
        /// Defaults are 24 tiles, a 0 to 100 range and a Value of 0. Only Value and CountString
        /// have change callbacks, so changing TileCount, Minimum or Maximum repaints nothing until
        /// the next Value change or template application. The DefaultStyleKey override lets the
        /// theme style supply the template.
        /// </summary>
        static RingProgressBar()
        {
            //注册依赖属性
            TileSourceProperty = DependencyProperty.Register("TileSource", typeof(ImageSource), typeof(RingProgressBar), new FrameworkPropertyMetadata(default(PropertyChangedCallback)));
            IsShowCountProperty = DependencyProperty.Register("IsShowCount", typeof(bool), typeof(RingProgressBar), new FrameworkPropertyMetadata(DefaultIsShowCount));
            CountStringProperty = DependencyProperty.Register("CountString", typeof(string), typeof(RingProgressBar), new FrameworkPropertyMetadata(DefaultCountString, new PropertyChangedCallback(OnCountStringChanged)));
            CountStringChangedEvent = EventManager.RegisterRoutedEvent("CountStringChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<string>), typeof(RingProgressBar));
            TileCountProperty = DependencyProperty.Register("TileCount", typeof(int), typeof(RingProgressBar), new FrameworkPropertyMetadata(DefaultTileCount));
            MinimumProperty = DependencyProperty.Register("Minimum", typeof(decimal), typeof(RingProgressBar), new FrameworkPropertyMetadata(DefaultMinValue));
            MaximumProperty = DependencyProperty.Register("Maximum", typeof(decimal), typeof(RingProgressBar), new FrameworkPropertyMetadata(DefaultMaxValue));
            ValueProperty = DependencyProperty.Register("Value", typeof(decimal), typeof(RingProgressBar), new FrameworkPropertyMetadata(DefaultValue, new PropertyChangedCallback(OnValueChanged)));
            ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<decimal>), typeof(RingProgressBar));
            //重写父类依赖属性

            DefaultStyleKeyProperty.OverrideMetadata(typeof(RingProgressBar), new FrameworkPropertyMetadata(typeof(RingProgressBar)));
        }

        /*
         * 继承ColtrolTemplate,生成自定义progressbar
         **/
        public override void OnApplyTemplate()
        {
            // The order matters: parts are fetched first, the flag is set so UpdateUI does not
            // return early, and the self-assignments run the wrapper setters so values set before
            // the template are pushed into the new parts.
            base.OnApplyTemplate();

            GetNameControl();
            HasApplyTemplate = true;

            this.UpdateUI();

            this.IsShowCount = this.IsShowCount;

            this.UpdateCount();

            this.TileSource = this.TileSource;
        }

        private void GetNameControl()
        {
            // Template.FindName is given this control as the templated parent. The text boxes are
            // then looked up inside the grid's name scope.
            maingrid = this.Template.FindName(MainGridName, this) as Grid;
            if (null != maingrid)
            {
                tb = maingrid.FindName(DetailsTextBlockName) as TextBox;
                tbs = maingrid.FindName(DetailsTextBlockShadowName) as TextBox;
            }
        }

        //更新颗粒显示
        private void UpdateUI()
        {
            //判断模板是否已经解析完成,避免首次运行报错
            if (!HasApplyTemplate)
            {
                return;
            }

            // Each tile stands for an equal share of the range, and the tile count is truncated.
            // Example: the range 0 to 100 over 24 tiles gives about 4.1667 per tile, and Value 30
            // gives 7.2, truncated to 7, so tiles 0 to 6 are shown. TileCount must not be zero and
            // Maximum must differ from Minimum, because both act as divisors.
            decimal tileLength = (Maximum - Minimum) / TileCount;//每个颗粒允许的长度
            int i = (int)((Value - Minimum) / tileLength);//计算lamp长度
            if (null == maingrid)
            {
                return;
            }
            bool bVisible = true;
            // Once the first index at or past i is reached, every later tile is hidden. A Value
            // below Minimum gives a negative i and hides all tiles; a Value above Maximum shows
            // them all.
            for (int index = 0; index < TileCount; ++index)
            {
                if (bVisible && index >= i)
                {
                    bVisible = false;
                }
                string strName = ProgressTileName + Convert.ToString(index);
                Image tilImage = maingrid.FindName(strName) as Image;
                if (null != tilImage)
                {
                    if (bVisible)
                    {
                        tilImage.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        tilImage.Visibility = Visibility.Hidden;
                    }
                }
            }

        }

        //更新计数
        private void UpdateCount()
        {
            if (null != tb)
            {
                tb.Text = this.CountString;
            }
            if (null != tbs)
            {
                tbs.Text = this.CountString;
            }
        }

        #endregion 方法
    }
}
