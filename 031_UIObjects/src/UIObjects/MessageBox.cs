/*
 * A modal message box whose settings (text, caption, buttons, icon, timeout) live in static fields
 * written by the Show overloads or the constructor. ShowInternalEx then shows a MessageBoxEx and
 * keeps pumping events with D3DApp.GoEvents until the dialog has a result or CancelMessage raises
 * the cancel flag. Because the state is static, only one box is shown at a time: while one is
 * open, the view flags make a nested call return Abort. Button captions are reset to their
 * localized defaults around each show.
 */
using System;
using System.Windows.Forms;
using CommonUIManaged.Engine;

namespace CommonUIManaged.UIObjects
{
    public partial class MessageBox
    {
        /// <summary>
        /// Single-button values are distinct bits, so adding them equals a bitwise OR: OKCancel is
        /// 1 + 2 = 3 and YesNoCheck is 4 + 8 + 16 = 28.
        /// </summary>
        public enum DMXMessageBoxButtons
        {
            OK = 0x01,
            Cancel = 0x02,
            OKCancel = OK + Cancel,
            Yes = 0x04,
            OKYes = OK + Yes,
            YesCancel = Yes + Cancel,
            OKCancelYes = OK + Cancel + Yes,
            No = 0x08,
            OKNo = OK + No,
            NoCancel = No + Cancel,
            OKNoCancel = OK + No + Cancel,
            YesNo = Yes + No,
            OKYesNo = OK + Yes + No,
            YesNoCancel = Yes + No + Cancel,
            OKYesNoCancel = OK + Yes + No + Cancel,
            Check = 0x0010,
            YesNoCheck = Yes + No + Check,
            /// <summary>
            /// These aliases share values with the names above, so converting one of those values
            /// to a string may yield any of its alias names.
            /// </summary>
            Ok = OK, Okay = OK, mbOK = OK, BUTTONS_OK = OK, ButtonOK = OK, DMX_MB_OK = OK, RegisterButton = OK,
            ButtonCancel = Cancel, CancelButton = Cancel,
            ButtonOKCancel = OKCancel, RegisterCancelButton = OKCancel, ReturnCancel = OKCancel, ButtonRetryCancel = OKCancel,
            ButtonYES = Yes, DMX_MB_YES = Yes, Next = Yes,
            YESNO = YesNo, ButtonYESNO = YesNo, DMX_MB_YESNO = YesNo, PrevNext = YesNo,
            ButtonCheck = Check, CheckBox = Check, DMX_MB_CHECK = Check, RememberCheck = Check,
            ButtonOKCheckCancel = OK + Check + Cancel,
            YES = Yes, NO = No, CANCEL = Cancel, CHECK = Check, OK_CANCEL = OKCancel, YN_WITHOUTCANCEL = YesNo, YN_WITH_CHECK = YesNoCheck,
            DMX_MB_CUSTOMBUTTON = 0x0100, DMX_MB_CUSTOMBUTTON1 = DMX_MB_CUSTOMBUTTON
        };

        /// <summary>
        /// A re-entry guard read and set only by ShowInternal.
        /// </summary>
        protected static bool m_bActive = false;
        protected static string m_text;
        protected static string m_caption;
        protected static MessageBox.DMXMessageBoxButtons m_buttons;
        protected static DirectUITexture m_icon;
        /// <summary>
        /// ShowInternal restores this to true once its box closes.
        /// </summary>
        protected static bool m_backgroundAlpha = true;
        /// <summary>
        /// Passed to MessageBoxExParam; ShowInternal starts a timer only when it is non-zero.
        /// </summary>
        protected static long m_timeout;
        /// <summary>
        /// Set by CancelMessage and polled by the show loops; every Show clears it first so an
        /// earlier cancel cannot close the next box.
        /// </summary>
        protected static bool m_bCancel = false;
        public static EventHandler CancelMessageEvent = null;
        /// <summary>
        /// Passed by ref into MessageBoxEx.Show and overwritten with its Checked value afterwards;
        /// it keeps the last result between shows, and CheckEnable reads it.
        /// </summary>
        private static bool checkEnabled = false;
        /// <summary>
        ///     自定义需要设置的按钮
        /// </summary>
        protected static string[] _customButtons;

        /// <summary>
        /// Runs once, on the first use of MessageBox, and needs D3DApp.theApp.View to exist
        /// already.
        /// </summary>
        static MessageBox()
        {
            D3DApp.theApp.View.MessageBoxPane.SetButtonText(DMXMessageBoxButtons.OK, ResourceManager.theResourceManager.GetString(0, "OK"));
            D3DApp.theApp.View.MessageBoxPane.SetButtonText(DMXMessageBoxButtons.Cancel, ResourceManager.theResourceManager.GetString(0, "Cancel"));
            D3DApp.theApp.View.MessageBoxPane.SetButtonText(DMXMessageBoxButtons.Yes, ResourceManager.theResourceManager.GetString(0, "Yes"));
            D3DApp.theApp.View.MessageBoxPane.SetButtonText(DMXMessageBoxButtons.No, ResourceManager.theResourceManager.GetString(0, "No"));
        }

        /// <summary>
        /// Only sets the flag; the open box closes when its loop next checks the flag, after the
        /// current GoEvents call returns.
        /// </summary>
        public static void CancelMessage()
        {
            m_bCancel = true;
        }

        public static DialogResult Show(string text, string caption, MessageBox.DMXMessageBoxButtons buttons, long timeout, bool bAlphaBackground)
        {
            m_backgroundAlpha = bAlphaBackground;
            return Show(text, caption, buttons, timeout);

        }

        public static DialogResult Show(string text, string caption, MessageBox.DMXMessageBoxButtons buttons, long timeout)
        {
            // The six-argument overload returns an int, which is cast back to DialogResult.
            return (DialogResult)MessageBox.Show(text, caption, buttons, timeout, null, "");

        }

        public static int Show(string text, string caption, MessageBox.DMXMessageBoxButtons buttons, long timeout, string[] customButtons, string strImageUrl)
        {
            MessageBox.m_bCancel = false;
            // Captions set earlier through SetButtonText do not carry over into a static Show.
            MessageBox.ResetButtonText();
            m_text = text;
            m_buttons = buttons;
            // No icon is used by this overload.
            m_icon = null;
            m_timeout = timeout;
            if (caption != null)
            {
                m_caption = caption;
            }
            else
            {
                // A null caption falls back to the localized default dialog title.
                m_caption = ResourceManager.theResourceManager.GetString(0, "title.dmx.dialog");
            }
            _customButtons = customButtons;
            if (D3DApp.theApp.player == null)
            {
                if (DMXFollowMeManager.theManager[DMXFollowMeManager.FollowMeType.MusicVisualization] == null || DMXFollowMeManager.theManager[DMXFollowMeManager.FollowMeType.MusicVisualization].IsFollowMeMode())
                {
                    return (int)MessageBox.ShowInternalEx();
                }
            }
            else
            {
                return (int)MessageBox.ShowInternalEx();
            }
            return (int)MessageBox.ShowInternalEx();

        }

        public static DialogResult Show(string text, string caption, MessageBox.DMXMessageBoxButtons buttons, DirectUITexture icon, long timeout)
        {
            MessageBox.m_bCancel = false;
            MessageBox.ResetButtonText();
            m_text = text;
            m_buttons = buttons;
            m_icon = icon;
            m_timeout = timeout;
            if (caption != null)
            {
                m_caption = caption;
            }
            else
            {
                m_caption = ResourceManager.theResourceManager.GetString(0, "title.dmx.dialog");
            }
            return MessageBox.ShowInternalEx();

        }

        /// <summary>
        /// Shows the MessageBoxEx and blocks by pumping events, not through a nested modal loop.
        /// </summary>
        protected static DialogResult ShowInternalEx()
        {
            // If a box is already showing, either as a form or as the pane, this returns Abort at
            // once instead of stacking a second box.
            if (D3DApp.theApp.View.ShowMessageBoxFrm || D3DApp.theApp.View.ShowMessageBoxPane)
            {
                return DialogResult.Abort;

            }
            DialogResult dialogResult = DialogResult.None;
            MessageBoxEx messageBoxEx = new MessageBoxEx();
            messageBoxEx.Result = DialogResult.None;
            MessageBoxExParam.m_timeout = MessageBox.m_timeout;
            MessageBoxExParam.GetBackGround();
            string strOK = D3DApp.theApp.View.MessageBoxPane.GetButtonText(MessageBox.DMXMessageBoxButtons.OK);
            string strCancel = D3DApp.theApp.View.MessageBoxPane.GetButtonText(MessageBox.DMXMessageBoxButtons.Cancel);
            string strYes = D3DApp.theApp.View.MessageBoxPane.GetButtonText(MessageBox.DMXMessageBoxButtons.Yes);
            string strNo = D3DApp.theApp.View.MessageBoxPane.GetButtonText(MessageBox.DMXMessageBoxButtons.No);
            // The Check caption is the label passed for the "do not show again" option.
            string strDoNotShowThisAgain = D3DApp.theApp.View.MessageBoxPane.GetButtonText(MessageBox.DMXMessageBoxButtons.Check);
            MessageBoxExParam.SetBtnTexts(strOK, strYes, strNo, strCancel, strDoNotShowThisAgain);
            // Set before Show so that any Show reached during the event pumping below sees it and
            // returns Abort.
            D3DApp.theApp.View.ShowMessageBoxFrm = true;
            messageBoxEx.Show(MessageBox.m_text, MessageBox.m_caption, MessageBox.m_buttons, MessageBox._customButtons, ref MessageBox.checkEnabled);
            while (messageBoxEx.Result == DialogResult.None)
            {
                // On cancel, the dialog thread is released only if a handler is attached, but the
                // loop exits either way; Result may then still be None, and that is what gets
                // returned.
                if (MessageBox.m_bCancel)
                {
                    MessageBox.m_bCancel = false;
                    if (MessageBox.CancelMessageEvent != null)
                    {
                        MessageBox.CancelMessageEvent.Invoke(null, new EventArgs());
                        messageBoxEx.ReleaseThread(true);
                    }
                    break;
                }
                messageBoxEx.BringDialogForeGround();
                D3DApp.GoEvents();
            }
            // The checkbox state is read before EndDialog.
            MessageBox.checkEnabled = messageBoxEx.Checked;
            messageBoxEx.EndDialog();
            // Cleared so that later calls are not rejected by the check at the top.
            D3DApp.theApp.View.ShowMessageBoxFrm = false;
            messageBoxEx.BringAppForeGround();
            dialogResult = messageBoxEx.Result;
            return dialogResult;
        }

        /// <summary>
        /// A pane-based variant: it returns None at once if re-entered, saves and restores the
        /// cursor, and polls the pane's IntResult while pumping events.
        /// </summary>
        protected static DialogResult ShowInternal()
        {
            DialogResult dialogResult = DialogResult.None;
            if (MessageBox.m_bActive)
            {
                return dialogResult;
            }
            MessageBox.m_bActive = true;
            Cursor cursor = D3DApp.theApp.Cursor;
            D3DApp.theApp.Cursor = Cursors.Default;
            D3DApp.theApp.View.MessageBoxPane.Title = MessageBox.m_caption;
            D3DApp.theApp.View.MessageBoxPane.Body = MessageBox.m_text;
            D3DApp.theApp.View.MessageBoxPane.SetAvailableButtons(MessageBox.m_buttons, MessageBox._customButtons);
            D3DApp.theApp.View.MessageBoxPane.SetIcon(MessageBox.m_icon);
            D3DApp.theApp.View.MessageBoxPane.BackgroundAlpha = MessageBox.m_backgroundAlpha;
            if (MessageBox.m_timeout != 0L)
            {
                D3DApp.theApp.View.MessageBoxPane.SetTimer(MessageBox.m_timeout);
            }
            D3DApp.theApp.View.ShowMessageBoxPane = true;
            D3DApp.theApp.View.ResizeRelative(ResourceManager.theResourceManager.ResizeEngine);
            while (dialogResult == DialogResult.None)
            {
                if (MessageBox.m_bCancel)
                {
                    MessageBox.m_bCancel = false;
                    if (MessageBox.CancelMessageEvent != null)
                    {
                        MessageBox.CancelMessageEvent.Invoke(null, new EventArgs());
                    }
                    break;
                }
                // IntResult 0 casts to DialogResult.None, so the loop keeps running until the pane
                // reports a button.
                dialogResult = (DialogResult)D3DApp.theApp.View.MessageBoxPane.IntResult;
                D3DApp.GoEvents();
            }
            D3DApp.theApp.View.ShowMessageBoxPane = false;
            D3DApp.theApp.View.ResizeRelative(ResourceManager.theResourceManager.ResizeEngine);
            D3DApp.theApp.Cursor = cursor;
            // Transparency chosen for one call is reset to the default here, so it does not carry
            // into the next box.
            MessageBox.m_backgroundAlpha = true;
            D3DApp.theApp.View.MessageBoxPane.BackgroundAlpha = MessageBox.m_backgroundAlpha;
            MessageBox.m_bActive = false;
            return dialogResult;

        }

        /// <summary>
        /// Restores the same localized captions that the static constructor sets.
        /// </summary>
        private static void ResetButtonText()
        {
            D3DApp.theApp.View.MessageBoxPane.SetButtonText(DMXMessageBoxButtons.OK, ResourceManager.theResourceManager.GetString(0, "OK"));
            D3DApp.theApp.View.MessageBoxPane.SetButtonText(DMXMessageBoxButtons.Cancel, ResourceManager.theResourceManager.GetString(0, "Cancel"));
            D3DApp.theApp.View.MessageBoxPane.SetButtonText(DMXMessageBoxButtons.Yes, ResourceManager.theResourceManager.GetString(0, "Yes"));
            D3DApp.theApp.View.MessageBoxPane.SetButtonText(DMXMessageBoxButtons.No, ResourceManager.theResourceManager.GetString(0, "No"));
        }

        /// <summary>
        /// Writes the shared static fields, so the box shown is always the one configured by the
        /// most recent constructor or static Show, whichever instance calls Show.
        /// </summary>
        public MessageBox(string text, string caption, MessageBox.DMXMessageBoxButtons buttons, DirectUITexture icon, long timeout)
        {
            m_text = text;
            if (caption != null)
            {
                m_caption = caption;
            }
            else
            {
                m_caption = ResourceManager.theResourceManager.GetString(0, "title.dmx.dialog");
            }
            m_buttons = buttons;
            m_icon = icon;
            m_timeout = timeout;
        }

        /// <summary>
        /// Button captions are not reset before showing, so captions set on this instance through
        /// SetButtonText apply; they are reset afterwards.
        /// </summary>
        public DialogResult Show()
        {
            MessageBox.m_bCancel = false;
            DialogResult result = MessageBox.ShowInternalEx();
            MessageBox.ResetButtonText();
            return result;
        }

        public DialogResult Show(bool bAlphaBackground)
        {
            MessageBox.m_bCancel = false;
            MessageBox.m_backgroundAlpha = bAlphaBackground;
            DialogResult result = MessageBox.ShowInternalEx();
            MessageBox.ResetButtonText();
            return result;
        }

        public DialogResult ShowEx()
        {
            MessageBox.m_bCancel = false;
            DialogResult result = MessageBox.ShowInternalEx();
            MessageBox.ResetButtonText();
            return result;

        }

        public void SetDefaultButton(MessageBox.DMXMessageBoxButtons buttonID)
        {
            D3DApp.theApp.View.MessageBoxPane.SetDefaultButton(buttonID);

        }

        public void SetButtonText(MessageBox.DMXMessageBoxButtons buttonID, string strText)
        {

            D3DApp.theApp.View.MessageBoxPane.SetButtonText(buttonID, strText);

        }

        /// <summary>
        /// Returns the checkbox state from the most recently closed box, not from this instance.
        /// </summary>
        public bool CheckEnable()
        {

            return MessageBox.checkEnabled;
        }
    }
}
