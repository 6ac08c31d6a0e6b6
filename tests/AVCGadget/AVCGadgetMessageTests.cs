/*
 * Tests the gadget's message queue and its WM_COPYDATA receiving window without any WPF window.
 * The queue test pushes two error messages, is refused a second push of one already queued, finds
 * messages by type and pops them oldest first until null. The window tests build a COPYDATASTRUCT
 * in unmanaged memory, pass it to the form's own message handling and check what the _OnMsg
 * handler receives and that its return value becomes the message result.
 */
extern alias avcwpf;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using avcwpf::AVC.SharedObject;
using avcwpf::AVCMessages;
using Xunit;

namespace Program.Tests
{
	// What of the AVC gadget runs without WPF: its message queue (002 AVCMessageList, behind ModeList.ShowMessage) and the
	// window that receives the core's WM_COPYDATA messages (002 CommuForm).
	public class AVCGadgetMessageTests
	{
		[Fact]
		public void ErrorMessagesQueueOnceEachAndComeBackOldestFirst()
		{
			AVCMessageList list = new AVCMessageList();
			AVCMessage convert = new AVCMessage(null, eAVCMessage.AVCM_ConvertError);
			AVCMessage transfer = new AVCMessage(null, eAVCMessage.AVCM_TransferError);

			Assert.True(list.PushMessage(convert));
			Assert.True(list.PushMessage(transfer));
			Assert.False(list.PushMessage(convert));
			Assert.Equal(2, list.Count);
			Assert.Same(transfer, list.FindMsgByType(eAVCMessage.AVCM_TransferError));
			Assert.Null(list.FindMsgByType(eAVCMessage.AVCM_OutOfSpace));

			Assert.Same(convert, list.PopMessage());
			Assert.Same(transfer, list.PopMessage());
			Assert.Null(list.PopMessage());
		}

		class Receiver : CommuForm
		{
			public IntPtr Deliver(int msg, int type, byte[] data)
			{
				// Both blocks are freed in finally, so they only have to live while the message is
				// handled on this thread; with no data, lpData stays zero and cbData is 0.
				IntPtr cds = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(COPYDATASTRUCT)));
				IntPtr buf = data == null ? IntPtr.Zero : Marshal.AllocHGlobal(data.Length);
				try
				{
					if (data != null) Marshal.Copy(data, 0, buf, data.Length);
					Marshal.StructureToPtr(new COPYDATASTRUCT { dwData = IntPtr.Zero, cbData = data == null ? 0 : data.Length, lpData = buf }, cds, false);
					Message m = Message.Create(IntPtr.Zero, msg, (IntPtr)type, cds);
					// The message goes in through DefWndProc on this thread, and afterwards
					// m.Result holds whatever that handling set.
					DefWndProc(ref m);
					return m.Result;
				}
				finally
				{
					Marshal.FreeHGlobal(cds);
					if (buf != IntPtr.Zero) Marshal.FreeHGlobal(buf);
				}
			}
		}

		static byte[] Serialized(object o)
		{
			MemoryStream s = new MemoryStream();
			// The payload is serialized with BinaryFormatter; the second test expects a serialized
			// int, not a string, to reach the handler as null.
			new BinaryFormatter().Serialize(s, o);
			return s.ToArray();
		}

		[Fact]
		public void CopyDataMessageReachesTheHandlerWithItsTypeAndString()
		{
			using (Receiver form = new Receiver())
			{
				int gotType = -1;
				string gotData = "unset";
				form._OnMsg += delegate(int nType, string strData) { gotType = nType; gotData = strData; return 7; };

				IntPtr result = form.Deliver(CommuForm.WM_COPYDATA, 3, Serialized(@"C:\Videos\clip.avi"));

				Assert.Equal(3, gotType);
				Assert.Equal(@"C:\Videos\clip.avi", gotData);
				Assert.Equal((IntPtr)7, result);
			}
		}

		[Fact]
		public void CopyDataWithoutDataOrWithoutAStringGivesTheHandlerNull()
		{
			using (Receiver form = new Receiver())
			{
				int calls = 0;
				string gotData = "unset";
				form._OnMsg += delegate(int nType, string strData) { calls++; gotData = strData; return 0; };

				form.Deliver(CommuForm.WM_COPYDATA, 1, null);
				Assert.Equal(1, calls);
				Assert.Null(gotData);

				gotData = "unset";
				form.Deliver(CommuForm.WM_COPYDATA, 1, Serialized(42));
				Assert.Equal(2, calls);
				Assert.Null(gotData);
			}
		}
	}
}
