/*
 * Reports whether Windows is 64-bit by asking kernel32 for the WOW64 system directory.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace CommonUIManaged.Utility
{
    public sealed class SystemInfoWrapper
    {
        [DllImport( "kernel32.dll" )]
        static extern UInt32 GetSystemWow64Directory([Out] System.Text.StringBuilder lpBuffer, UInt32 uSize);

        public static bool Is64BitSystem()
        {
            StringBuilder builder = new StringBuilder(1024);
            UInt32 size = 1024;
            bool is64BitSystem = false;

            // Returns zero on 32 bit systems and throws where
            // the function is not available.
            try
            {
                UInt32 ret = GetSystemWow64Directory(builder, size);
                // The call returns the length of the directory path it wrote, so any nonzero
                // length counts as 64-bit; the buffer and its declared size are both 1024
                // characters.
                is64BitSystem = (ret > 0);
            }
            catch (Exception)
            {
                is64BitSystem = false;
            }

            return is64BitSystem;
        }
    }
}
