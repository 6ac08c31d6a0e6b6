/*
 * An exception that resolves its localized text from the given assembly and resource id, shows
 * that text in a message box as soon as it is constructed, and reports the same text as its
 * Message.
 */
namespace MyPictures
{
    using CommonUIManaged.Engine;
    using CommonUIManaged.Utility;
    using CommonUIManaged;

    public class MyPicturesException : CommonUIManagedException
    {
        string szMsg;
        public MyPicturesException(int iAssembly, string szXMLID)
            : base(iAssembly, szXMLID)
        {
            szMsg = ResourceManager.theResourceManager.GetString(iAssembly, szXMLID);
            System.Windows.Forms.MessageBox.Show(szMsg);
        }
        public override string Message
        {
            get
            {
                return szMsg;
            }
        }
    }
}
