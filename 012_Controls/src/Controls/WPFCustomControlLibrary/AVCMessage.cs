/*
 * AVCMessage pairs a message box object with a message type; both are fixed at construction.
 * AVCMessageList keeps these pairs as an observable first-in-first-out queue, so bound views see
 * each change. PushMessage refuses an entry already in the list, PopMessage takes the oldest
 * entry, and FindMsgByType returns the first entry of a given type without removing it.
 */
using System.Collections.ObjectModel;

namespace AVCMessages
{
    public class AVCMessage
    {
        private eAVCMessage _MsgType;
        private AVCGMsgBox.CAVCGadgetMsg _MsgBox;

        public AVCMessage(AVCGMsgBox.CAVCGadgetMsg msg, eAVCMessage msgtype)
        {
            _MsgBox = msg; _MsgType = msgtype;
        }
        public eAVCMessage MsgType
        {
            get { return _MsgType; }
        }
        public AVCGMsgBox.CAVCGadgetMsg MsgBox
        {
            get { return _MsgBox; }
        }
    }

    public class AVCMessageList : ObservableCollection<AVCMessage>
    {
        public AVCMessage FindMsgByType(eAVCMessage msgtype)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].MsgType == msgtype)
                {
                    return this[i];
                }
            }
            return null;
        }

        public bool PushMessage(AVCMessage msg)
        {
            // AVCMessage does not override Equals, so IndexOf compares references: the same object
            // cannot be queued twice, but two distinct objects of the same type can.
            int i = this.IndexOf(msg);
            if (i >= 0)
            {
                return false;
            }
            this.Add(msg);
            return true;
        }

        public AVCMessage PopMessage()
        {
            if (this.Count <= 0)
            {
                return null;
            }
            // Index 0 holds the earliest pushed entry because PushMessage always appends with Add.
            AVCMessage msg = this[0];
            this.Remove(msg);
            return msg;
        }

        public void ClearMessage()
        {
            this.Clear();
        }
    }
}
