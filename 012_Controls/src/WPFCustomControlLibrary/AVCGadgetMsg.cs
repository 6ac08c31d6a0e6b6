/*
 * Builds and shows a modal WPF message window whose look comes from a lazily loaded XAML resource
 * dictionary. The constructor creates a topmost, screen-centered window and a 2x2 layout grid.
 * ShowMsgBox stores its arguments, then SetIcon, SetMsgBoxContent and SetButtons reshape and fill
 * that grid and a button panel, which are passed to the window as resources. It then blocks in
 * ShowDialog and returns the button recorded by MsgBtn_Click. Button captions come from a
 * StringLoader, and the clicked button is found again by matching its caption against those
 * strings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Interop;
using AVCStringLoader;

namespace AVCGMsgBox
{
    public class CAVCGadgetMsg
    {
        private Button _btnTransferNow;
        private ResourceDictionary m_Resource;
        private ListBox m_ListBox;
        private Window m_MsgBox;
        private AVCGButton m_ClickBtn;
        private Grid m_CanvasGrid;
        private FrameworkElement m_ResHost;
        private AVCGMsgDesc m_DescType;
        private WindowInteropHelper m_WndHelper;
        private string m_strContent;
        private string m_strDesc;
        private AVCGButton m_AVCGBtn;
        private AVCGMsgIcon m_AVCGIcon;
	    private IInputElement m_DefaultKeyboardFocus;  
        private StringLoader _Stringloader;

        /// <summary>
        /// The description kind is fixed for the instance; only DESC_LISTBOX creates the list box,
        /// so DescListbox is null for the other kinds.
        /// </summary>
        public CAVCGadgetMsg(AVCGMsgDesc DescType, StringLoader stringloader)
        {
            m_MsgBox = new Window();
            m_MsgBox.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            m_MsgBox.Topmost = true;
            m_MsgBox.Loaded += new RoutedEventHandler(m_MsgBox_Loaded);
            m_MsgBox.GotKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(m_MsgBox_GotKeyboardFocus);
            // The helper gives the handle used by the Loaded handler and lets OwnerParent set a
            // Win32 owner before the window is shown.
            m_WndHelper = new WindowInteropHelper(m_MsgBox);
            m_DescType = DescType;
            Stringloader = stringloader;
            if (DescType == AVCGMsgDesc.DESC_LISTBOX)
            {
                m_ListBox = new ListBox();
            }

            InitGridCanvas();
        }

        /// <summary>
        /// Maps one flag to its localized caption. Combined flags or unknown values hit the default
        /// case and return "". MsgBtn_Click relies on this same mapping in reverse.
        /// </summary>
        private string GetStringByAVCGButton(AVCGButton btn)
        {
            string btnString = "";
            switch (btn)
            {
                case AVCGButton.Ignore:
                    btnString = Stringloader.GetString("MessageBtn_Ignore");
                    break;
                case AVCGButton.OK:
                    btnString = Stringloader.GetString("MessageBtn_Ok");
                    break;
                case AVCGButton.Cancel:
                    btnString = Stringloader.GetString("MessageBtn_Cancel");
                    break;
                case AVCGButton.IgnoreAll:
                    btnString = Stringloader.GetString("MessageBtn_IgnoreAll");
                    break;
                case AVCGButton.Close:
                    btnString = Stringloader.GetString("MessageBtn_Close");
                    break;
                case AVCGButton.Retry:
                    btnString = Stringloader.GetString("MessageBtn_Retry");
                    break;
                case AVCGButton.Abort:
                    btnString = Stringloader.GetString("MessageBtn_Abort");
                    break;
                case AVCGButton.Transfer_Now:
                    btnString = Stringloader.GetString("MessageBtn_TransferNow");
                    break;
                case AVCGButton.Cancel_Transfer:
                    btnString = Stringloader.GetString("MessageBtn_CancelTransfer");
                    break;
                case AVCGButton.Skip:
                    btnString = Stringloader.GetString("MessageBtn_Skip");
                    break;
                default:
                    break;
            }

            return btnString;
        }

        void m_MsgBox_Loaded(object sender, RoutedEventArgs e)
        {
            User32Space.User32.SetForegroundWindow(m_WndHelper.Handle);
        }

        /// <summary>
        /// When focus lands on the window itself rather than a child, it is moved to the first
        /// button that GetButtons created, if any.
        /// </summary>
        void m_MsgBox_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            if (System.Windows.Input.Keyboard.FocusedElement == m_MsgBox && m_DefaultKeyboardFocus != null)
            {
                System.Windows.Input.Keyboard.Focus(m_DefaultKeyboardFocus);
            }
        }

        /// <summary>
        /// Column 0 (1 star) holds the icon and column 1 (3 stars) holds the text, so at 400 px
        /// they get 100 and 300. Row 0 (2 stars) holds the message and row 1 (3 stars) holds the
        /// description. SetIcon and SetMsgBoxContent may later replace column 0 or remove row 1.
        /// </summary>
        private void InitGridCanvas()
        {
            m_CanvasGrid = new Grid();

            ColumnDefinition col1 = new ColumnDefinition();
            ColumnDefinition col2 = new ColumnDefinition();
            col1.Width = new GridLength(1, GridUnitType.Star);
            col2.Width = new GridLength(3, GridUnitType.Star);
            m_CanvasGrid.ColumnDefinitions.Add(col1);
            m_CanvasGrid.ColumnDefinitions.Add(col2);

            RowDefinition row1 = new RowDefinition();
            RowDefinition row2 = new RowDefinition();
            row1.Height = new GridLength(2, GridUnitType.Star);
            row2.Height = new GridLength(3, GridUnitType.Star);
            m_CanvasGrid.RowDefinitions.Add(row1);
            m_CanvasGrid.RowDefinitions.Add(row2);
        }

        public ListBox DescListbox
        {
            get { return m_ListBox; }
        }

        public string MsgContent
        {
            get { return m_strContent; }
            set { m_strContent = value; }
        }

        public string MsgDesc
        {
            get { return m_strDesc; }
            set { m_strDesc = value; }
        }

        public AVCGMsgIcon AVCGMsgIcon
        {
            get { return m_AVCGIcon; }
            set { m_AVCGIcon = value; }
        }

        public AVCGButton AVCGMsgBtn
        {
            get { return m_AVCGBtn; }
            set { m_AVCGBtn = value; }
        }

        /// <summary>
        /// Shows the box using the values set earlier through the MsgContent, MsgDesc, AVCGMsgBtn
        /// and AVCGMsgIcon properties.
        /// </summary>
        public AVCGButton ShowMsgBox()
        {
            return ShowMsgBox(m_strContent, m_strDesc, m_AVCGBtn, m_AVCGIcon); 
        }

        public AVCGButton ShowMsgBox(string strContent, string strDesc, AVCGButton MsgBtn, AVCGMsgIcon MsgIcon)
        {
            m_AVCGBtn = MsgBtn;
            m_AVCGIcon = MsgIcon;
            m_strContent = strContent;
            m_strDesc = strDesc;

            // SetIcon runs first because it may replace column 0. SetMsgBoxContent may then remove
            // row 1, and SetButtons publishes the button panel as the "AlertButtons" resource.
            SetIcon();
            SetMsgBoxContent();
            SetButtons();

            Style style = GetResource("AleratWnd") as Style;
            // The layout grid is added as "MsgBoxCanvas" only when the style is found; without it
            // the window gets neither style nor grid.
            if (style != null)
            {
                m_MsgBox.Style = style;
                m_MsgBox.Resources.Add("MsgBoxCanvas", m_CanvasGrid);
            }
            
            // Blocks until a button sets DialogResult or the window closes. A close without a
            // button click returns whatever m_ClickBtn already held, which is 0 on a first show.
            m_MsgBox.ShowDialog();
            return m_ClickBtn;
        }

        public void CloseMsgBox()
        {
            m_MsgBox.Close();
        }

        /// <summary>
        /// Precondition: a Transfer_Now button must already have been built by GetButtons. Because
        /// ShowMsgBox blocks, this is reached from code running while the dialog is open. It undoes
        /// the disabled, gray state set in GetButtons.
        /// </summary>
        public void EnableTransferNow()
        {
            _btnTransferNow.IsEnabled = true;
            TextBlock tb = _btnTransferNow.Content as TextBlock;
            if (tb != null)
            {
                tb.Foreground = Brushes.White;
            }
        }

        public FrameworkElement ResourceHost
        {
            set { m_ResHost = value; }
        }

        /// <summary>
        /// Setting this before ShowMsgBox makes the dialog owned by the given native window.
        /// </summary>
        public IntPtr OwnerParent
        {
            set
            {
                m_WndHelper.Owner = value;
            }
        }

        /// <summary>
        /// The message goes in row 0, column 1, with text wrapped at 210 px. Row 1 gets either the
        /// description text (DESC_STRING with non-empty text) or the 150x70 list box
        /// (DESC_LISTBOX). Otherwise, for DESC_NULL or an empty description, row 1 is removed.
        /// </summary>
        private void SetMsgBoxContent()
        {
            TextBlock tb = new TextBlock();
            tb.TextAlignment = TextAlignment.Left;
            tb.TextWrapping = TextWrapping.Wrap;
            tb.Foreground = Brushes.White;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Text = m_strContent;
            tb.MaxWidth = 210;

            StackPanel sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;
            sp.HorizontalAlignment = HorizontalAlignment.Left;
            sp.Children.Add(tb);
            Grid.SetColumn(sp, 1);
            Grid.SetRow(sp, 0);
            m_CanvasGrid.Children.Add(sp);

            if (m_DescType == AVCGMsgDesc.DESC_STRING && !string.IsNullOrEmpty(m_strDesc))
            {
                tb = new TextBlock();
                tb.TextAlignment = TextAlignment.Left;
                tb.TextWrapping = TextWrapping.Wrap;
                tb.Foreground = Brushes.White;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.MaxWidth = 210;
                tb.Text = m_strDesc;

                sp = new StackPanel();
                sp.HorizontalAlignment = HorizontalAlignment.Left;
                sp.Children.Add(tb);
                Grid.SetColumn(sp, 1);
                Grid.SetRow(sp, 1);
                m_CanvasGrid.Children.Add(sp);
            }
            else if (m_DescType == AVCGMsgDesc.DESC_LISTBOX && m_ListBox != null)
            {
                m_ListBox.Width = 150;
                m_ListBox.Height = 70;

                sp = new StackPanel();
                sp.HorizontalAlignment = HorizontalAlignment.Left;
                sp.Children.Add(m_ListBox);
                Grid.SetColumn(sp, 1);
                Grid.SetRow(sp, 1);
                m_CanvasGrid.Children.Add(sp);
            }
            else
            {
                m_CanvasGrid.RowDefinitions.RemoveAt(1);
                // With a single row left, the window is capped smaller: 260x125 without an icon
                // and 290x155 with one.
                if (m_AVCGIcon == AVCGMsgBox.AVCGMsgIcon.ICON_NULL)
                {
                    m_MsgBox.MaxWidth = 260;
                    m_MsgBox.MaxHeight = 125;
                }
                else
                {
                    m_MsgBox.MaxWidth = 290;
                    m_MsgBox.MaxHeight = 155;
                }
            }
        }

        private void SetButtons()
        {
            Grid canvasButtons = new Grid();
            StackPanel buttons = GetButtons();
            canvasButtons.Children.Add(buttons);

            // Set alert buttons canvas
            m_MsgBox.Resources.Remove("AlertButtons");
            m_MsgBox.Resources.Add("AlertButtons", canvasButtons);
        }

        /// <summary>
        /// Builds one button per requested flag, in ascending flag order. For m_AVCGBtn = OK |
        /// Cancel (0x06), Ignore fails because 0x06 &amp; 0x01 is 0. OK and Cancel pass and get tab
        /// indices 0 and 1, and OK becomes the default focus.
        /// </summary>
        private StackPanel GetButtons()
        {
            StackPanel buttons = new StackPanel();
            buttons.HorizontalAlignment = HorizontalAlignment.Right;
            buttons.Orientation = Orientation.Horizontal;
            m_DefaultKeyboardFocus = null;

            bool bFirstBtn = true;
            int iBtnTabIndex = 0;

            // Get requested buttons
            foreach (string btn in Enum.GetNames(typeof(AVCGButton)))
            {
                // if contains 
                AVCGButton ebtn = (AVCGButton)Enum.Parse(typeof(AVCGButton), btn);
                // The name check keeps only the name that ToString reports for a value. This way
                // Cancel and its alias AVCGButton_Cancel yield one button, not two.
                if ((m_AVCGBtn & ebtn) == ebtn && ebtn.ToString() == btn)
                {
                    Button b = GetResource("AlertButton") as Button;
                    if (b != null)
                    {
                        TextBlock BtnContent = b.Content as TextBlock;
                        if (BtnContent != null)
                        {
                            BtnContent.Text = GetStringByAVCGButton(ebtn);
                        }

                        if (ebtn == AVCGButton.Transfer_Now)
                        {
                            _btnTransferNow = b;
                            // Transfer_Now starts disabled and grayed until EnableTransferNow is
                            // called.
                            _btnTransferNow.IsEnabled = false;
                            BtnContent.Foreground = Brushes.Gray;
                        }
                        b.Click += MsgBtn_Click;
                        buttons.Children.Add(b);

                        b.TabIndex = iBtnTabIndex++;
                        if (bFirstBtn == true)
                        {
                            m_DefaultKeyboardFocus = b;
                            bFirstBtn = false;
                        }
                    }
                }
            }

            return buttons;
        }

        /// <summary>
        /// Finds the clicked flag by comparing the button caption with each flag's caption, taking
        /// the first match in Enum.GetValues order. Setting DialogResult ends ShowDialog either
        /// way. With no match, m_ClickBtn keeps its earlier value.
        /// </summary>
        private void MsgBtn_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            TextBlock btnContent = btn.Content as TextBlock;

            if (btnContent == null)
            {
                return;
            }

            string strWord = btnContent.Text;
            foreach (AVCGButton ebtn in Enum.GetValues(typeof(AVCGButton)))
            {
                if (strWord == GetStringByAVCGButton(ebtn))
                {
                    m_ClickBtn = ebtn;
                    m_MsgBox.DialogResult = true;
                    return;
                }
            }

            m_MsgBox.DialogResult = true;
        }

        /// <summary>
        /// Only ICON_Exclamation produces an icon. It is saved to a memory stream and decoded into
        /// a WPF BitmapImage.
        /// </summary>
        private void SetIcon()
        {
            System.Drawing.Icon icon;
            switch (m_AVCGIcon)
            {
                default:
                    icon = null;
                    break;
                case AVCGMsgIcon.ICON_Exclamation:
                    icon = System.Drawing.SystemIcons.Exclamation;
                    break;
            }

            BitmapImage tempIconRes = null;
            if (icon != null)
            {
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                icon.Save(ms);
                // Save leaves the stream at its end, so it is rewound for the decoder to read the
                // image from the start.
                ms.Position = 0;

                tempIconRes = new BitmapImage();
                tempIconRes.BeginInit();
                tempIconRes.StreamSource = ms;
                tempIconRes.EndInit();
            }

            if (tempIconRes == null)
            {
                // With no icon, column 0 becomes a fixed 30 px margin and the text column takes
                // the remaining width.
                m_CanvasGrid.ColumnDefinitions.RemoveAt(0);
                ColumnDefinition col = new ColumnDefinition();
                col.Width = new GridLength(30);
                m_CanvasGrid.ColumnDefinitions.Insert(0, col);
            }
            else
            {
                Image imgIcon = new Image();
                imgIcon.Source = tempIconRes;
                imgIcon.Width = tempIconRes.Width;
                imgIcon.Height = tempIconRes.Height;
                Grid.SetRow(imgIcon, 0);
                Grid.SetColumn(imgIcon, 0);
                m_CanvasGrid.Children.Add(imgIcon);
            }
        }

        /// <summary>
        /// The dictionary is loaded from the pack URI on first use and cached in m_Resource. A key
        /// that is not in it yields null, which callers check with `as` and a null test.
        /// </summary>
        private object GetResource(string ResID)
        {
            if (m_Resource == null)
            {
                m_Resource = new ResourceDictionary();
                Uri uri = new Uri("/WPFCustomControlLibrary;component/themes/AVCGadgetMsg.xaml", UriKind.Relative);
                m_Resource = Application.LoadComponent(uri) as ResourceDictionary;
            }

            return m_Resource[ResID];
        }

        public bool IsVisible
        {
            get
            {
                return m_MsgBox.IsVisible;
            }
        }

        /// <summary>
        /// Falls back to a StringLoader built with null when none was supplied, so
        /// GetStringByAVCGButton always has a loader.
        /// </summary>
        private StringLoader Stringloader
        {
            get { 
                 if (_Stringloader == null)
                 {
                    _Stringloader = new StringLoader(null);
                 }
                 return _Stringloader;
                }
            set { _Stringloader = value; }
        }
    }

    /// <summary>
    /// Each button owns one bit, so a set of buttons is passed OR-ed together. AVCGButton_Cancel
    /// shares Cancel's bit.
    /// </summary>
    [Flags]
    public enum AVCGButton
    {
        Ignore          = 0x01,
        OK              = 0x02,
        Cancel          = 0x04,
        IgnoreAll       = 0x08,
        Close           = 0x10,
        Retry           = 0x20,
        Abort           = 0x40,
        Transfer_Now    = 0x80,
        Cancel_Transfer = 0x100,
        Skip            = 0x200,
        AVCGButton_Cancel = Cancel,
    }

    /// <summary>
    /// Chooses what row 1 of the layout shows: text, the list box, or nothing.
    /// </summary>
    public enum AVCGMsgDesc
    {
        DESC_STRING = 0,
        DESC_LISTBOX = 1,
        DESC_NULL = 2
    }

    /// <summary>
    /// Any value other than ICON_Exclamation gives no icon and a narrow fixed first column.
    /// </summary>
    public enum AVCGMsgIcon
    {
        ICON_Exclamation = 0,
        ICON_NULL = 1
    }
}
