/*
 * Sink object that the COM source calls back through IMyDVDEvents. It forwards each Status_Update
 * to the delegate the event provider stored, and it also holds the cookie the provider needs to
 * unadvise it.
 */
namespace AldeNex
{
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None)]
    public sealed class IMyDVDEvents_SinkHelper : IMyDVDEvents
    {
        public IMyDVDEvents_Status_UpdateEventHandler m_Status_UpdateDelegate;
        public int m_dwCookie;

        public void Status_Update(int nStatus)
        {
            // Reads the field once, so the null check and the call use the same delegate.
            IMyDVDEvents_Status_UpdateEventHandler status_UpdateDelegate = this.m_Status_UpdateDelegate;
            if (status_UpdateDelegate != null)
            {
                status_UpdateDelegate(nStatus);
            }
        }

        internal IMyDVDEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_Status_UpdateDelegate = null;
        }
    }
}
