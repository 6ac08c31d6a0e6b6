/*
 * Receives WM_COPYDATA messages in an invisible window, reads each payload as one serialized
 * string and passes it, with wParam as a type code, to the _OnMsg handlers, whose return value
 * becomes the message result.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AVC.SharedObject
{
    /// <summary>
    /// nType comes from the message wParam, strData from the payload (null when empty or not a
    /// string record); the return value is sent back as the message result.
    /// </summary>
    public delegate int DelegateMsg(int nType, string strData);

    public class CommuForm : Form
    {
        /// <summary>
        /// Mirrors the native COPYDATASTRUCT layout so Marshal.PtrToStructure can read it from
        /// lParam.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        public const int WM_COPYDATA = 0x004A;
        public const string StrWindow = "{314EA621-A8A4-40aa-A856-8F329091E149}";

        private DelegateMsg msgHandler;

        /// <summary>
        /// 表示通过CAVCCoreProxy.SetMessageHandle函数注册的接收收消息的窗口类
        /// </summary>
        public CommuForm()
        {
            // Zero size, no border, zero opacity, minimized, no taskbar entry and a hide on Load
            // leave a window that only owns a handle for messages, titled with the fixed StrWindow
            // value.
            this.SuspendLayout();
            this.Size = new System.Drawing.Size(0, 0);

            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "UIMessageForm";
            this.ShowInTaskbar = false;
            this.ControlBox = false;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Opacity = 0;
            this.Text = StrWindow;
            this.WindowState = FormWindowState.Minimized;

            this.Load += new System.EventHandler(delegate(object sender, EventArgs e)
            {
                this.Hide();
            });

            this.ResumeLayout(false);
        }

        protected override void DefWndProc(ref Message m)
        {
            if (m.Msg == WM_COPYDATA)
            {
                COPYDATASTRUCT data = (COPYDATASTRUCT)
                    Marshal.PtrToStructure(m.LParam, typeof(COPYDATASTRUCT));

                string strData;
                // A null pointer with zero length gives a null string; otherwise cbData bytes are
                // copied out before the message returns.
                if (data.lpData == System.IntPtr.Zero && data.cbData == 0)
                {
                    strData = null;
                }
                else
                {
                    byte[] rawData = new byte[data.cbData];
                    Marshal.Copy(data.lpData, rawData, 0, data.cbData);

                    MemoryStream stream = new MemoryStream(rawData);
                    strData = ReadSerializedString(stream);
                }
                if (this.msgHandler != null)
                {
                    // With several handlers attached, only the last one's return value is kept;
                    // with none, m.Result is left unchanged.
                    m.Result = new System.IntPtr(this.msgHandler.Invoke((int)m.WParam, strData));
                }
            }
            else
            {
                base.DefWndProc(ref m);
            }
        }

        /// <summary>
        /// 读取以二进制序列化格式写入的单个字符串，不反序列化任何其他类型
        /// </summary>
        private static string ReadSerializedString(Stream stream)
        {
            using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
            {
                // header record: type byte + root id + header id + major + minor
                reader.ReadBytes(17);
                // After the 17 skipped header bytes, any record type other than 6 yields null;
                // fewer than 18 bytes make ReadByte throw EndOfStreamException.
                byte recordType = reader.ReadByte();
                if (recordType != 6)
                {
                    return null;
                }
                // Skips a 32-bit id; ReadString then reads a 7-bit encoded length and that many
                // UTF-8 bytes.
                reader.ReadInt32();
                return reader.ReadString();
            }
        }

        public event DelegateMsg _OnMsg
        {
            // Synchronized accessors lock on this instance so concurrent add and remove don't lose
            // a handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.msgHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.msgHandler -= value;
            }
        }

        private void OnLoad(object sender, System.EventArgs e)
        {
            this.Hide();
        }
    }
}
