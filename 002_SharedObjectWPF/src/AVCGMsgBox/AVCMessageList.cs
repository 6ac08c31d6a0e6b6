/*
 * Keeps an observable queue of message-box wrappers, each pairing a CAVCGadgetMsg with a message
 * type, so bound views see every change. Messages are pushed at the end, popped from the front,
 * and found by type.
 */
using System.Collections.ObjectModel;

namespace AVCMessages
{
    public class AVCMessage 
    {
        eAVCMessage _MsgType;
        AVCGMsgBox.CAVCGadgetMsg _MsgBox;

        public AVCMessage(AVCGMsgBox.CAVCGadgetMsg msg, eAVCMessage msgtype)
        {
            _MsgBox = msg;
            _MsgType = msgtype;
        }

        public eAVCMessage MsgType
        {
            get
            {
                return _MsgType;
            }

        }
        public AVCGMsgBox.CAVCGadgetMsg MsgBox
        {
            get 
            {
                return _MsgBox;           
            }
        }

    }

    public class AVCMessageList : ObservableCollection<AVCMessage>
    {

        /// <summary>
        /// Returns the earliest entry with that type, or null when there is none.
        /// </summary>
        public AVCMessage FindMsgByType(eAVCMessage msgtype)
        {
            for (int i = 0; i < Count; i++)
            {
                AVCMessage msg = this[i];
                if (msg.MsgType == msgtype)
                {
                    return msg;
                }
            }
            return null;
        }

        public bool PushMessage(AVCMessage msg)
        { 
            // AVCMessage does not override Equals, so only the same instance counts as a
            // duplicate; two entries of one type can coexist.
            if(IndexOf(msg) >= 0)
            {
                return false;
            }
            Add(msg);
            return true;
        
        }

        public AVCMessage PopMessage()
        {
            if (Count <= 0) return null;
            AVCMessage msg = this[0];
            Remove(msg);
            return msg;
        }

        public void ClearMessage()
        {

            Clear();
        }

    }

}
