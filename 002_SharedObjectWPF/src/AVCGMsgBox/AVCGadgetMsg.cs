/*
 * Builds and shows a modal WPF message box. The constructor creates a topmost, screen-centred
 * window and a two-by-two layout grid. ShowMsgBox then fills the grid with an optional icon, the
 * message text, and either a description string or a list box, adds one button per flag set in the
 * button mask, and blocks in ShowDialog. Styles and the button template come from a host element's
 * resources when ResourceHost is set, otherwise from a XAML dictionary loaded once. A click is
 * mapped back to its flag by comparing button captions with the captions supplied by the
 * StringLoader.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Resources;
using User32Space;
using AVCGadgetWPF;

namespace AVCGMsgBox
{
    public class CAVCGadgetMsg
    {
        ResourceDictionary m_Resource;
        ListBox m_ListBox;
        Window m_MsgBox;
        /// <summary>
        /// Flag of the last button clicked and the value ShowMsgBox returns; it keeps its previous
        /// value, initially default(AVCGButton), when the dialog closes without a matching click.
        /// </summary>
        AVCGButton m_ClickBtn;
        /// <summary>
        /// Column 0 holds the icon and column 1 the text; row 0 holds the message and row 1 the
        /// description or list box. The grid reaches the window only as the MsgBoxCanvas resource.
        /// </summary>
        Grid m_CanvasGrid;
        /// <summary>
        /// When set, every resource lookup goes to this element instead of the packaged dictionary.
        /// </summary>
        System.Windows.FrameworkElement m_ResHost;
        AVCGMsgDesc m_DescType;
        WindowInteropHelper m_WndHelper;
        string m_strContent;
        string m_strDesc;
        AVCGButton m_AVCGBtn;
        AVCGadgetWPF.StringLoader _Stringloader;
        AVCGMsgIcon m_AVCGIcon;
        /// <summary>
        /// First button created by GetButtons; the focus handler forwards focus to it.
        /// </summary>
        IInputElement m_DefaultKeyboardFocus;

        public CAVCGadgetMsg(AVCGMsgDesc DescType, StringLoader stringloader)
        {
            m_MsgBox = new Window();
            m_MsgBox.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            m_MsgBox.Topmost = true;
            m_MsgBox.Loaded += new System.Windows.RoutedEventHandler(m_MsgBox_Loaded);
            m_MsgBox.GotKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(m_MsgBox_GotKeyboardFocus);

            // The helper exists before the window has a handle, so OwnerParent can set a native
            // owner before ShowDialog runs.
            m_WndHelper = new WindowInteropHelper(m_MsgBox);

            m_DescType = DescType;

            this.Stringloader = stringloader;

            // Only DESC_LISTBOX creates the list box, so DescListbox returns null for any other
            // description type; items added through it before ShowMsgBox appear in row 1.
            if (DescType == AVCGMsgDesc.DESC_LISTBOX)
            {
                m_ListBox = new ListBox();
            }

            InitGridCanvas();
        }

        /// <summary>
        /// Maps one button flag to its localized caption. Unlisted values give an empty string, and
        /// a missing string ID gives null from GetString. MsgBtn_Click uses this same mapping in
        /// reverse, so captions must differ for the click to resolve to the right flag.
        /// </summary>
        private string GetStringByAVCGButton(AVCGButton btn)
        {
            string str = "";

            switch (btn)
            {
                case AVCGButton.Ignore:
                    str = Stringloader.GetString("MessageBtn_Ignore");
                    break;
                case AVCGButton.OK:
                    str = Stringloader.GetString("MessageBtn_Ok");
                    break;
                case AVCGButton.Cancel:
                    str = Stringloader.GetString("MessageBtn_Cancel");
                    break;
                case AVCGButton.IgnoreAll:
                    str = Stringloader.GetString("MessageBtn_IgnoreAll");
                    break;
                case AVCGButton.Close:
                    str = Stringloader.GetString("MessageBtn_Close");
                    break;
                case AVCGButton.Retry:
                    str = Stringloader.GetString("MessageBtn_Retry");
                    break;
                case AVCGButton.Abort:
                    str = Stringloader.GetString("MessageBtn_Abort");
                    break;
                case AVCGButton.Transfer_Now:
                    str = Stringloader.GetString("MessageBtn_TransferNow");
                    break;
                case AVCGButton.Cancel_Transfer:
                    str = Stringloader.GetString("MessageBtn_CancelTransfer");
                    break;
                default:
                    break;
            }
            return str;

        }
        /// <summary>
        /// Activates the dialog's native window in front of other windows once WPF has created and
        /// laid it out.
        /// </summary>
        void m_MsgBox_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            User32.SetForegroundWindow(m_WndHelper.Handle);
        }
        /// <summary>
        /// When focus lands on the window itself rather than on a child, it moves to the first
        /// button, so keyboard input acts on that button.
        /// </summary>
        void m_MsgBox_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            if (System.Windows.Input.Keyboard.FocusedElement == m_MsgBox && m_DefaultKeyboardFocus != null)
            {
                Keyboard.Focus(m_DefaultKeyboardFocus);
            }
        }

        /// <summary>
        /// Star sizing splits the width 1:3 and the height 2:3. For example, at 400 px wide, column
        /// 0 gets 100 px and column 1 gets 300 px. SetIcon and SetMsgBoxContent later replace
        /// column 0 or drop row 1, depending on what is shown.
        /// </summary>
        private void InitGridCanvas()
        {
            //Gird
            m_CanvasGrid = new Grid();

            //column
            ColumnDefinition col1 = new ColumnDefinition();
            ColumnDefinition col2 = new ColumnDefinition();
            col1.Width = new GridLength(1, GridUnitType.Star);
            col2.Width = new GridLength(3, GridUnitType.Star);
            m_CanvasGrid.ColumnDefinitions.Add(col1);
            m_CanvasGrid.ColumnDefinitions.Add(col2);

            //row
            RowDefinition row1 = new RowDefinition();
            RowDefinition row2 = new RowDefinition();
            row1.Height = new GridLength(2, GridUnitType.Star);
            row2.Height = new GridLength(3, GridUnitType.Star);
            m_CanvasGrid.RowDefinitions.Add(row1);
            m_CanvasGrid.RowDefinitions.Add(row2);

        }

        public ListBox DescListbox
        {
            get
            {
                return m_ListBox;
            }
        }

        public string MsgContent
        {
            get
            {
                return m_strContent;
            }
            set
            {
                m_strContent = value;
            }

        }

        public string MsgDesc
        {
            get
            {
                return m_strDesc;
            }
            set
            {
                m_strDesc = value;
            }
        }
        public AVCGMsgIcon AVCGMsgIcon
        {
            get
            {
                return m_AVCGIcon;
            }
            set 
            {
                m_AVCGIcon = value;
            }
        }

        public AVCGButton AVCGMsgBtn
        {
            get
            {
                return m_AVCGBtn;
            }
            set 
            {
                m_AVCGBtn = value;
            }
        }

        /// <summary>
        /// Shows the box using the values set earlier through the properties.
        /// </summary>
        public AVCGButton ShowMsgBox()
        {
            return ShowMsgBox(m_strContent, m_strDesc, m_AVCGBtn, m_AVCGIcon);
        }

        /// <summary>
        /// Order matters here. SetMsgBoxContent reads m_AVCGIcon to pick the size caps, and
        /// SetButtons sets the default-focus button used by the focus handler. The call blocks
        /// until a button sets DialogResult or the window is closed.
        /// </summary>
        public AVCGButton ShowMsgBox(string strContent, string strDesc, AVCGButton MsgBtn, AVCGMsgIcon MsgIcon)
        {
            m_AVCGBtn = MsgBtn;
            m_AVCGIcon = MsgIcon;
            m_strContent = strContent;
            m_strDesc = strDesc;

            SetIcon();
            SetMsgBoxContent();
            SetButtons();

            // Window content is never assigned here, so the grid can appear only through the
            // MsgBoxCanvas resource. That resource is added only when the AleratWnd style is
            // found.
            Style sty = GetResource(@"AleratWnd") as Style;

            if (sty != null)
            {
                m_MsgBox.Style = sty;
                m_MsgBox.Resources.Add(@"MsgBoxCanvas", m_CanvasGrid);
            }
            m_MsgBox.ShowDialog();

            // Returns the flag recorded by MsgBtn_Click, or the previous value if the window was
            // closed some other way.
            return m_ClickBtn;
        }

        public System.Windows.FrameworkElement ResourceHost
        {
            set
            {
                m_ResHost = value;
            }
        }

        /// <summary>
        /// Sets the native owner by window handle, so a non-WPF window can own this dialog.
        /// </summary>
        public IntPtr OwnerParent
        {
            set 
            {
                m_WndHelper.Owner = value;
            }
        }

        /// <summary>
        /// Row 0, column 1 always holds the message, wrapped at 210 px. Row 1 holds a description
        /// TextBlock for DESC_STRING with non-empty text, or the fixed 150 by 70 list box for
        /// DESC_LISTBOX. Otherwise row 1 is removed and the window size is capped.
        /// </summary>
        private void SetMsgBoxContent()
        {
            //Content
            TextBlock txt1 = new TextBlock();
            txt1.TextAlignment = TextAlignment.Left;
            txt1.TextWrapping = TextWrapping.Wrap;
            txt1.Foreground = Brushes.White;
            txt1.VerticalAlignment = VerticalAlignment.Center;
            txt1.Text = m_strContent;
            txt1.MaxWidth = 210;

            StackPanel spone = new StackPanel();
            spone.Orientation = Orientation.Horizontal;
            spone.HorizontalAlignment = HorizontalAlignment.Left;
            spone.Children.Add(txt1);

            Grid.SetColumn(spone, 1);
            Grid.SetRow(spone, 0);

            m_CanvasGrid.Children.Add(spone);

            if (m_DescType == AVCGMsgDesc.DESC_STRING && !string.IsNullOrEmpty(m_strDesc))
            {
                //Description
                txt1 = new TextBlock();
                txt1.TextAlignment = TextAlignment.Left;
                txt1.TextWrapping = TextWrapping.Wrap;
                txt1.Foreground = Brushes.White;
                txt1.VerticalAlignment = VerticalAlignment.Center;
                txt1.MaxWidth = 210;
                txt1.Text = m_strDesc;

                StackPanel sptwo = new StackPanel();
                sptwo.HorizontalAlignment = HorizontalAlignment.Left;
                sptwo.Children.Add(txt1);

                Grid.SetColumn(sptwo, 1);
                Grid.SetRow(sptwo, 1);

                m_CanvasGrid.Children.Add(sptwo);
            }
            else if (m_DescType == AVCGMsgDesc.DESC_LISTBOX && m_ListBox != null)
            {
                m_ListBox.Width = 150;
                m_ListBox.Height = 70;
                StackPanel sp = new StackPanel();
                sp.HorizontalAlignment = HorizontalAlignment.Left;
                sp.Children.Add(m_ListBox);

                Grid.SetColumn(sp, 1);
                Grid.SetRow(sp, 1);

                m_CanvasGrid.Children.Add(sp);
            }
            else
            {
                // With a single row left, the box shrinks to the message line. The caps are 30 px
                // wider and taller when an icon occupies column 0, for example 290 by 155 instead
                // of 260 by 125.
                m_CanvasGrid.RowDefinitions.RemoveAt(1);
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

        /// <summary>
        /// Publishes the buttons as the AlertButtons window resource. Removing the key first stops
        /// Add from throwing on a duplicate key when buttons were already set.
        /// </summary>
        private void SetButtons()
        {

            Grid g = new Grid();
            StackPanel sp = GetButtons();
            g.Children.Add(sp);

            m_MsgBox.Resources.Remove(@"AlertButtons");
            m_MsgBox.Resources.Add(@"AlertButtons", g);
            
        }

        /// <summary>
        /// Walks every AVCGButton name in order of value and adds a button for each member whose
        /// bits are all set in m_AVCGBtn; a mask of OK and Cancel yields both. Tab indexes follow
        /// that order from 0, and the first button added becomes the default focus. A resource that
        /// is missing or not a Button adds nothing.
        /// </summary>
        private StackPanel GetButtons()
        {
            StackPanel s = new StackPanel();
            s.HorizontalAlignment = HorizontalAlignment.Right;
            s.Orientation = Orientation.Horizontal;
            m_DefaultKeyboardFocus = null;
            bool CanSetDefault = true;
            int iTab = 0;

            foreach (string str in Enum.GetNames(typeof(AVCGButton)))
            {
                AVCGButton btn = (AVCGButton)(Enum.Parse(typeof(AVCGButton), str));
                if ((m_AVCGBtn & btn) == btn)
                {
                    Button b = GetResource(@"AlertButton") as Button;
                    if (b != null)
                    {
                        TextBlock tbox = b.Content as TextBlock;
                        if (tbox != null)
                        {
                            tbox.Text = GetStringByAVCGButton(btn);
                        }
                        b.Click += new System.Windows.RoutedEventHandler(MsgBtn_Click);
                        s.Children.Add(b);
                        b.TabIndex = iTab;
                        iTab++;
                        if (CanSetDefault)
                        {
                            m_DefaultKeyboardFocus = b;
                            CanSetDefault = false;
                        }
                    }
                }
            }
            return s;
        }
        /// <summary>
        /// Recovers the clicked flag by comparing the button's caption with each flag's caption,
        /// and the first match wins. A caption that matches none still closes the dialog but leaves
        /// m_ClickBtn unchanged.
        /// </summary>
        private void MsgBtn_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            TextBlock tbx = btn.Content as TextBlock;
            if (tbx == null) return;
            string BtnName = tbx.Text;
            foreach (AVCGButton b in Enum.GetValues(typeof(AVCGButton)))
            {
                if (BtnName == GetStringByAVCGButton(b))
                {
                    m_ClickBtn = b;
                    m_MsgBox.DialogResult = true;
                    return;
                }
            }
            m_MsgBox.DialogResult = true;
        }

        /// <summary>
        /// Only ICON_Exclamation produces an image: the system icon is saved to a MemoryStream and
        /// decoded into a BitmapImage. With no image, column 0 is replaced by a fixed 30 px column,
        /// so the text keeps a margin instead of a star share.
        /// </summary>
        private void SetIcon()
        {
            System.Drawing.Icon icon;
            switch (m_AVCGIcon)
            {
                case AVCGMsgBox.AVCGMsgIcon.ICON_Exclamation:
                    icon = System.Drawing.SystemIcons.Exclamation;
                    break;
                default:
                    icon = null;
                    break;
            }
            
            BitmapImage bmpImage = null;
            if (icon != null)
            {
                //create a new Memorystream
                MemoryStream iconStream = new MemoryStream();

                //save the icon in this stream
                icon.Save(iconStream);
                // Rewinds the stream so the decoder reads the icon from its first byte rather than
                // from the end written by Save.
                iconStream.Position = 0;

                bmpImage = new BitmapImage();
                bmpImage.BeginInit();
                bmpImage.StreamSource = iconStream;
                bmpImage.EndInit();
            }

            if (bmpImage == null)
            {
                m_CanvasGrid.ColumnDefinitions.RemoveAt(0);
                ColumnDefinition col0 = new ColumnDefinition();
                col0.Width = new GridLength(30);
                m_CanvasGrid.ColumnDefinitions.Insert(0, col0);
            }
            else
            {
                Image img = new Image();
                img.Source = bmpImage;
                img.Width = bmpImage.Width;
                img.Height = bmpImage.Height;
                Grid.SetRow(img, 0);
                Grid.SetColumn(img, 0);

                m_CanvasGrid.Children.Add(img);
            }
        }

        /// <summary>
        /// Prefers the host element's resources. Otherwise it loads the packaged XAML dictionary on
        /// first use and caches it in m_Resource for later lookups.
        /// </summary>
        private object GetResource(string ResID)
        {
            if (m_ResHost == null)
            {
                if (m_Resource == null)
                {
                    m_Resource = new ResourceDictionary();
                    Uri u = new Uri(@"/AVCGadgetWPF;component/AVCGadgetMsg.xaml", UriKind.Relative);
                    m_Resource = Application.LoadComponent(u) as ResourceDictionary;
                }
                return m_Resource[ResID];
            }
            else
            {
                return m_ResHost.Resources[ResID];
            }
        }


        /// <summary>
        /// Falls back to a StringLoader built without a data provider when none was supplied or it
        /// was set to null.
        /// </summary>
        private StringLoader Stringloader
        {
            get
            {
                if (_Stringloader == null)
                {
                    _Stringloader = new StringLoader(null);
                }
                return _Stringloader;
            }
            set
            {
                _Stringloader = value;
            }
        }

    }

}
