/*
 * Adds a file record that pairs a path with a source path, and a write-only Append option whose
 * setter stores the value directly on the typed engine data burner.
 */
using System.Runtime.InteropServices;

namespace SimpleBurnEngineManaged
{
    unsafe public partial class DataBurner : DiscBurner
    {
        public class FileInfo
        {
            public string Path
            {
                get { return m_Path; }
                set { m_Path = value; }
            }

            public string SourcePath
            {
                get { return m_SourcePath; }
                set { m_SourcePath = value; }
            }

            private string m_Path;
            private string m_SourcePath;
        };

        public bool Append
        {
            // When marshalled, the setter's value is passed as a one-byte unsigned integer
            // (UnmanagedType.U1) rather than the default four-byte Win32 BOOL.
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                GetDataBurner().m_Append = value;
            }
        }

        private SimpleBurnEngine.DataBurner GetDataBurner()
        {
            return (SimpleBurnEngine.DataBurner)GetDiscBurner();
        }
    };
}
