/*
 * Adds disc-specific controls to video playback: cycling DVD angles, subtitles and audio streams,
 * stepping VCD audio channels, and opening the DVD menu. Each change shows a short status text
 * through ShowVideoInfo. Language ids from the player are turned into display names with the Win32
 * GetLocaleInfo call. Loaded subscribes to the application's MediaRemoved event and Destroy
 * unsubscribes. When the removed drive equals Path, a message is posted to the application window.
 * Digit keys are collected into a number string, any other key clears it, and every key is still
 * passed to the base pane.
 */
namespace VelmeNix.Panes
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Xml;

    using CommonUIManaged;
    using CommonUIManaged.Engine;
    using CommonUIManaged.UIObjects;

    using BelleNex;

    public class VideoDiscPlaybackPane : VideoPlaybackPane
    {
        /// <summary>
        /// LCType value passed to GetLocaleInfo to ask for the language name of the given id.
        /// </summary>
        private int      LOCALE_SLANGUAGE = 0x0002;
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetLocaleInfo(int Locale, int LCType, [In, MarshalAs(UnmanagedType.LPWStr)] string lpLCData, int cchData);

        /// <summary>
        /// PostMessage queues the message and returns at once, without waiting for it to be
        /// handled.
        /// </summary>
        [DllImport("User32")]
        protected static extern bool PostMessage(IntPtr hWnd, uint msg, uint wParam, uint lParam);

        /// <summary>
        /// Digits typed in a row, in order; reset to null by any non-digit key.
        /// </summary>
        private string      m_nInputNumber = null;

        public VideoDiscPlaybackPane(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
        {
        }

        public override void Loaded()
        {
            base.Loaded();
            D3DApp.theApp.MediaRemoved += OnMediaRemoved;
        }

        /// <summary>
        /// Does nothing unless the disc has more than one angle; the text shows the angle number
        /// read after advancing.
        /// </summary>
        public override void OnDVDAngle(object sender, System.EventArgs e)
        {
            if (m_player != null && m_player.TotalNumAngle() > 1)
            {
                m_player.NextAngle();
                ShowVideoInfo(string.Format(ResourceManager.theResourceManager.GetString(Assembly, "angle.text"), m_player.CurrentAngle()));
            }
        }

        public override void OnDVDMenu(object sender, System.EventArgs e)
        {
            if (m_player != null) m_player.Menu();
        }

        /// <summary>
        /// Shows the "none" text when the player reports -1 for the current subpicture, otherwise
        /// its language name; if that name is null, nothing is shown.
        /// </summary>
        public override void OnDVDSubtitle(object sender, System.EventArgs e)
        {
            if (m_player != null && m_player.TotalNumSubpicture() > 0)
            {
                m_player.NextSubpicture();
                string infor = ResourceManager.theResourceManager.GetString(Assembly, "dvdauidosetting.output.none");
                int lan = m_player.CurrentSubPicture();
                if(lan != -1)
                {
                    infor = GetLanguageName(lan);
                }
                if(infor != null)
                    ShowVideoInfo(infor);
            }
        }

        /// <summary>
        /// Any exception from the player is swallowed, so an audio key press never fails the
        /// caller.
        /// </summary>
        public override void OnDVDAudio(object sender, System.EventArgs e)
        {
            try
            {
                if (m_player == null) return;

                string showString = null;
                // On a DVD, streams cycle only when there is more than one. The text is language
                // name, then channel suffix, then format; for example six-channel AC3 gives the
                // name + " [5.1]" + " - " + the "title.Dolby" resource.
                if (m_player.IsValidDVDDisc(Path))
                {
                    if (m_player.TotalNumAudio() > 1)
                    {
                        m_player.NextAudio();
                        DVDAudioAttributes info = m_player.CurrentAudioAttributes();
                        int lang = info.Language;
                        showString = GetLanguageName(lang);
                        // GetChannel returns null for counts other than 2, 6 and 8, and appending
                        // null adds nothing.
                        showString += GetChannel(info.bNumberOfChannels);
                        string fomatString = "";
                        switch (info.format)
                        {
                            case DVD_AUDIOFORMAT.DVD_AudioFormat_AC3:
                                fomatString = " - " + ResourceManager.theResourceManager.GetString(Assembly, "title.Dolby");
                                break;
                            case DVD_AUDIOFORMAT.DVD_AudioFormat_DTS:
                                fomatString = " - " + ResourceManager.theResourceManager.GetString(Assembly, "title.DTS");
                                break;
                            case DVD_AUDIOFORMAT.DVD_AudioFormat_MPEG1:
                                fomatString = " - " + ResourceManager.theResourceManager.GetString(Assembly, "title.Mpeg1Audio");
                                break;
                            case DVD_AUDIOFORMAT.DVD_AudioFormat_MPEG2:
                                fomatString = " - " + ResourceManager.theResourceManager.GetString(Assembly, "title.Mpeg2Audio");
                                break;
                            case DVD_AUDIOFORMAT.DVD_AudioFormat_LPCM:
                                fomatString = " - " + ResourceManager.theResourceManager.GetString(Assembly, "title.LPCM");
                                break;

                        }
                        showString += fomatString;
                    }
                }
                else if (m_player.DiskType(Path) == DISC_TYPE.VIDEO_CD)
                {
                    m_player.NextAudio();
                    int chanel = m_player.CurrentVCDAudioChannel;
                    switch (chanel)
                    {
                        case 0:
                            showString = ResourceManager.theResourceManager.GetString(Assembly, "vcd.left.channel.text");
                            break;
                        case 1:
                            showString = ResourceManager.theResourceManager.GetString(Assembly, "vcd.right.channel.text");
                            break;
                        case 2:
                            showString = ResourceManager.theResourceManager.GetString(Assembly, "vcd.left.right.channel.text");
                            break;
                    }

                }

                if (showString != null)
                    ShowVideoInfo(showString);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Maps a channel count to its display suffix, for example 6 to " [5.1]"; other counts give
        /// null.
        /// </summary>
        private string GetChannel(int channel)
        {
            string result = null;
            switch (channel)
            {
                case 2:
                    result = " [2]";
                    break;
                case 6:
                    result = " [5.1]";
                    break;
                case 8:
                    result = " [7.1]";
                    break;
            }
            return result;
        }

        /// <summary>
        /// The id is passed to GetLocaleInfo as a locale. -1 gives null and 0 gives the "Unknown"
        /// resource. Otherwise the first call, with no buffer and size 0, returns the needed length
        /// in characters. The second call fills a string of that length, and everything from the
        /// first NUL on is cut off. A 0 result from the second call gives null.
        /// </summary>
        public string GetLanguageName(int LangID)
        {
            if (LangID == -1)
            {
                return null;
            }
            if (LangID == 0)
            {
                return ResourceManager.theResourceManager.GetString(Assembly, "string.Unknown");
            }
            int lenght = GetLocaleInfo(LangID, this.LOCALE_SLANGUAGE, null, 0);
            string buffer = new string(' ', lenght);
            int result = VideoDiscPlaybackPane.GetLocaleInfo(LangID, this.LOCALE_SLANGUAGE, buffer, lenght);
            if (result != 0)
            {
                int index = buffer.IndexOf('\0');
                if (index != -1)
                {
                    buffer = buffer.Substring(0, index);
                }
                return buffer;
            }
            return null;
        }

        /// <summary>
        /// Only the track-back and track-forward buttons get DVD-specific texts; other buttons keep
        /// what the base pane set.
        /// </summary>
        protected override void PreSetTooltipToText(string buttonID, ref string title, ref string tip)
        {
            base.PreSetTooltipToText(buttonID, ref title, ref tip);
            switch(buttonID)
            {
                case "transport.trackback":
                    title = ResourceManager.theResourceManager.GetString(Assembly, "tips.controlpane.previous.dvd.title");
                    tip = ResourceManager.theResourceManager.GetString(Assembly, "tips.controlpane.previous.dvd.text");
                    break;
                case "transport.trackfwd":
                    title = ResourceManager.theResourceManager.GetString(Assembly, "tips.controlpane.next.dvd.title");
                    tip = ResourceManager.theResourceManager.GetString(Assembly, "tips.controlpane.next.dvd.text");
                    break;
            }
    
        }
 
        public void Eject(string  szDrive)
        {
            if (m_player != null) m_player.Eject(szDrive);
        }

        /// <summary>
        /// The drive string must equal Path exactly; the posted message is handled later on the
        /// window's message loop.
        /// </summary>
        private void OnMediaRemoved(object sender, string szDrive)
        {
            if (szDrive == Path)
            {
                PostMessage(D3DApp.theApp.Handle, 0x0402, 0, 0);
            }
        }

        /// <summary>
        /// Parent notification comes before the pane is shown. If it throws, playback is stopped
        /// and the exception is thrown again, so base.ShowPane is never reached.
        /// </summary>
        public override void ShowPane()
        {
            try
            {
                if (UIParent != null) UIParent.OnNotify(this, NotifyEvent.npBegin);
            }
            catch (System.Exception e)
            {
                OnStop(this, null);
                throw e;
            }
            base.ShowPane();
        }

        public override void OnStop(object sender, System.EventArgs e)
        {
            base.OnStop (sender, e);
        }

        /// <summary>
        /// Top-row digit key codes equal the character codes of their digits (Keys.D0 is 48).
        /// Number-pad keys are shifted from NumPad0, so NumPad7 gives '0' + 7 = '7'.
        /// </summary>
        public override void OnKeyDown(object sender, KeyEventArgs e)
        {
            bool input = false;
            char key = (char)e.KeyValue;
            switch (e.KeyCode)
            {
                case Keys.D0:
                case Keys.D1:
                case Keys.D2:
                case Keys.D3:
                case Keys.D4:
                case Keys.D5:
                case Keys.D6:
                case Keys.D7:
                case Keys.D8:
                case Keys.D9:
                    key = (char)(int)e.KeyCode;
                    input = true;
                    break;
                case Keys.NumPad0:
                case Keys.NumPad1:
                case Keys.NumPad2:
                case Keys.NumPad3:
                case Keys.NumPad4:
                case Keys.NumPad5:
                case Keys.NumPad6:
                case Keys.NumPad7:
                case Keys.NumPad8:
                case Keys.NumPad9:
                    key = (char)('0' + (e.KeyCode - Keys.NumPad0));
                    input = true;
                    break;
                default:
                    break;
            }

            if (input)
            {
                // Adding a character to a null string yields just that character, so the first
                // digit starts a new number.
                m_nInputNumber = m_nInputNumber + key;
            }
            else
            {
                m_nInputNumber = null;
            }

            base.OnKeyDown (sender, e);
        }

        /// <summary>
        /// Unsubscribing keeps the application event from calling into this destroyed pane.
        /// </summary>
        protected override void Destroy()
        {
            D3DApp.theApp.MediaRemoved -= OnMediaRemoved;
            base.Destroy ();
        }
    }
}
