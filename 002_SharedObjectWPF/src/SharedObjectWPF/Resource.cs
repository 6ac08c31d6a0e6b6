/*
 * Lazily creates one shared Settings instance on the first read of Value, checking for null both
 * before and after taking the lock on m_SyncObject so concurrent first readers build it once.
 */
namespace AVCGadgetWPF.Properties
{
    public class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings m_Value;
        private static object m_SyncObject = new object(); 
        public static Settings Value
        {
            get
            {
                if (m_Value == null)
                {
                    global::System.Threading.Monitor.Enter(m_SyncObject);
                    // Rechecked under the lock because another thread may have created the
                    // instance while this one waited.
                    if (m_Value == null)
                    {
                        try
                        {
                            m_Value = new Settings();
                        }
                        finally
                        {
                            global::System.Threading.Monitor.Exit(m_SyncObject);
                        }
                    }
                }
                return m_Value;
            }
        }
    }
}
