/*
 * Wraps the Win32 shell folder-picker dialog. The constructor fixes the owner window, the default
 * flags and empty results. ShowDialog then builds a BROWSEINFO, runs SHBrowseForFolder and turns
 * the returned item ID list into a file-system path and a display name. The root item list and the
 * selected item list both come from the shell, and both are freed here with FreeCoTaskMem before
 * ShowDialog returns. Callers read the results afterwards through FullPath, DirectoryPath and
 * DisplayName, which hold empty strings after a cancel.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection.Emit;
using System.Security.Permissions;
using System.Security;
using Microsoft.Win32;


namespace CommonUIManaged.Utility
{
    /// <summary>
    /// Encapsulate Win32 browser folder component. 
    /// </summary>
    public sealed class DMXBrowserFolder
    {
        /// <summary>
        /// Sequential ANSI layout matching the native structure that SHBrowseForFolder reads, so
        /// the field order must not change; the two string fields are marshalled as ANSI pointers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        struct BROWSEINFO
        {
            public IntPtr hwndOwner;
            public IntPtr pidlRoot;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pszDisplayName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpszTitle;
            public uint ulFlags;
            public IntPtr lpfn;
            public int lParam;
            public int iImage;
        }

        #region WIN32 API (user32.dll,shell32.dll)
        [DllImport( "user32.dll")]
        static extern IntPtr GetActiveWindow();       
        
        [DllImport("shell32.dll")]
        static extern IntPtr SHBrowseForFolder(ref BROWSEINFO lbpi);

		[DllImport( "shell32.dll")]
        static extern int SHGetSpecialFolderLocation(IntPtr hwndOwner, int nFolder, out IntPtr ppidl);

		[DllImport( "shell32.dll" )]
        static extern int SHParseDisplayName([MarshalAs(UnmanagedType.LPWStr)] string pszName, 
                                                IntPtr pbc, 
                                                out IntPtr ppidl,
                                                uint sfgaoIn, 
                                                out uint psfgaoOut);

		[DllImport( "shell32.dll" )]
        static extern int SHGetPathFromIDList(IntPtr pidl,  System.Text.StringBuilder pszPath);

        #endregion // WIN32 API (user32.dll,shell32.dll)

        enum BrowseInfoFlag
        {
                BIF_RETURNONLYFSDIRS = 0x0001,
                BIF_DONTGOBELOWDOMAIN = 0x0002,
                BIF_STATUSTEXT = 0x0004,
                BIF_RETURNFSANCESTORS = 0x0008,
                BIF_EDITBOX = 0x0010,
                BIF_VALIDATE = 0x0020,
                BIF_NEWDIALOGSTYLE = 0x0040,
                BIF_USENEWUI = (BIF_NEWDIALOGSTYLE + BIF_EDITBOX),
                BIF_BROWSEINCLUDEURLS = 0x0080,
                BIF_UAHINT = 0x0100,
                BIF_NONEWFOLDERBUTTON = 0x0200,
                BIF_NOTRANSLATETARGETS = 0x0400,
                BIF_BROWSEFORCOMPUTER = 0x1000,
                BIF_BROWSEFORPRINTER = 0x2000,
                BIF_BROWSEINCLUDEFILES = 0x4000,
                BIF_SHAREABLE = 0x8000
        }

        IntPtr _hwndParent;
        string _strTitle;
        string _strDisplay;
        string _strFullname;
        BrowseInfoFlag _flags;

        public DMXBrowserFolder(IWin32Window hwndParent)
        {
            // With no parent supplied, the dialog is owned by whichever window of the calling
            // thread is active when the object is constructed.
            if (hwndParent == null)
                _hwndParent = GetActiveWindow();
            else
                _hwndParent = hwndParent.Handle;

            this.Title = "";

            _strFullname = "";
            _strDisplay = "";

            // Defaults: only file-system folders can be confirmed, browsing stops at the domain
            // level, typed names are validated, and no new-folder button is shown.
            _flags = BrowseInfoFlag.BIF_RETURNONLYFSDIRS | BrowseInfoFlag.BIF_DONTGOBELOWDOMAIN
                                            | BrowseInfoFlag.BIF_VALIDATE | BrowseInfoFlag.BIF_NONEWFOLDERBUTTON;
        }

        /// <summary>
        /// Runs the same dialog as ShowDialog, owned by the window chosen in the constructor.
        /// </summary>
        public DialogResult ShowFolderBrowser(IWin32Window hwndParent)
        {
            return this.ShowDialog();
        }

        private bool IsWinXP
        {
            get
            {
                Version ver = Environment.OSVersion.Version;

                // True for version 5.1 and later: 5.0 gives false, while 5.1 and 6.0 give true.
                if ((ver.Major > 5) || ((ver.Major == 5) && (ver.Minor >= 1)))
                    return true;

                return false;
            }
        }   

        public DialogResult ShowDialog()
        {
            // Results are cleared first, so a cancel leaves FullPath and DisplayName empty instead
            // of holding an earlier selection.
            _strDisplay = "";
            _strFullname = "";

            IntPtr ppidl;

            // Obtains the item ID list that becomes the dialog's root; which call is used depends
            // on the OS version check.
            if (IsWinXP)
            {
                string pszName = "";
                uint pdwAttributes;
                SHParseDisplayName(pszName, IntPtr.Zero, out ppidl, 0, out pdwAttributes);
            }
            else
            {
                SHGetSpecialFolderLocation(_hwndParent, 0, out ppidl);
            }

            BROWSEINFO bi = new BROWSEINFO();
            bi.hwndOwner = _hwndParent;

            bi.pidlRoot = ppidl;
            bi.lpszTitle = _strTitle;
            // A 255-character buffer for the shell to write the chosen item's display name into.
            bi.pszDisplayName = new string(' ', 255);
            bi.ulFlags = (uint)_flags;
            bi.lParam = 0;
            bi.iImage = 0;
            bi.lpfn = IntPtr.Zero;

            IntPtr pidlNewFolder = SHBrowseForFolder(ref bi);

            // A zero result means the dialog closed without a choice; the root list is still freed
            // before Cancel is returned.
            if (pidlNewFolder == IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(ppidl);
                return DialogResult.Cancel;
            }

            _strDisplay = bi.pszDisplayName.ToString();

            // Room for 256 characters to receive the path of the selected item.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(256);
            SHGetPathFromIDList(pidlNewFolder, sb);
            _strFullname = sb.ToString();

            // Both lists came from the shell, and they are released only after the path has been
            // read from the selected one.
            Marshal.FreeCoTaskMem(ppidl);

            Marshal.FreeCoTaskMem(pidlNewFolder);

            return DialogResult.OK;
        }

        public string Title
        {
            set
            {
                  _strTitle = value;
            }
        }

        public string FullPath
        {
            get
            {
                return _strFullname;
            }
        }

        public string DisplayName
        {
            get
            {
                return _strDisplay;
            }
        }

        public string DirectoryPath
        {
            get
            {
                return FullPath;
            }
        }
    }
}
