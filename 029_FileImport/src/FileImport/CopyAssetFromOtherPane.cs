/*
 * Implements the wizard's file-selection step and the threaded copy job it feeds. The pane lets
 * the user browse and pick files. On Next it writes the picks into the session's SourceFileList,
 * after checking that the destination disk has room. The session's Start later reads that list on
 * a background thread and calls the abstract Copy once per file. It records each returned path so
 * that Cancel can join the thread and delete those files. A small factory returns
 * DMXCopyFromOtherSession as the default implementation.
 */
using System;
using System.Collections.Specialized;
using System.Xml;

using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

namespace FileImport
{
    /// <summary>
    /// Wizard step that fills a CopyFromOtherSession's source list. Loaded must run before
    /// ReceiveSession, because ReceiveSession uses the browser field that Loaded assigns.
    /// </summary>
    public class CopyAssetFromOtherPane : WizardPage
    {
        public CopyAssetFromOtherPane(UIObject parent, XmlNode node, int iAssembly)
           : base(parent, node, iAssembly)
		{
        }
        
        override public void Loaded()
        {
            base.Loaded();
            this["select.all.button"].Click += this.OnSelectAll;
            this["deselect.all.button"].Click += this.OnDeSelectAll;
            // Select-all, deselect-all and Next all start off. OnPathChanged shows the buttons
            // once the current folder has files, and OnItemSelectChanged enables Next once
            // something is selected.
            this["select.all.button"].Visible = false;
            this["deselect.all.button"].Visible = false;
            NextEnabled = false;
            mFileList = this["file.browser"] as FileBrowser;
            mFileList.CurrentPathChanged += this.OnPathChanged;
            mFileList.ItemSelectChanged += this.OnItemSelectChanged;
        }
        override public void ReceiveSession(WizardSession session)
        {
             mFileList.RemoveSupportExt();  
            
            // The cast yields null for any session not derived from CopyFromOtherSession, and the
            // next line would then throw.
            mSession = session as CopyFromOtherSession;
            mFileList.Type = mSession.SupportedType;
            mFileList.SpecialFolders = mSession.SpecialPaths;
            mFileList.SpecialFolderDescs = mSession.SpecialPathDescs;
            mFileList.CurrentPath = "My Computer";
            
            // Step is one-based here, so step 1 reads the first instruction ID and the first
            // subtitle ID.
            SetInstruction(mSession.InstructionStringIDList[Step-1]);            
            SetSubTitle(mSession.SubTitleStringIDList[Step-1]);
        }

        private void OnSelectAll(object sender, EventArgs e)
        {
            mFileList.SelecteAllFilesinFolder();
        }
		
        private void OnDeSelectAll(object sender, EventArgs e)
        {
            mFileList.DeselectAllFilesinFolder();
        }

        /// <summary>
        /// Refuses to advance with nothing selected. Otherwise the selection replaces the session's
        /// source list before the space check, so Work later copies exactly these paths.
        /// </summary>
        override public bool Next()
        {
            if (mFileList.GetSelectedCount() == 0)
            {
                return false;
            }

            mSession.SourceFileList = mFileList.GetSelectedStrings();
            return IsDestDiskSpaceAvailable();
        }

        /// <summary>
        /// Sums the byte lengths of the selected files that exist, skipping missing ones. It passes
        /// only if the total is strictly below the free space DriverInfo reports for the
        /// destination directory; for example, three 100-byte files need more than 300 bytes free.
        /// Otherwise it shows the not-enough-space note and returns false.
        /// </summary>
        private bool IsDestDiskSpaceAvailable()
        {
            ulong SizeOfFiles = 0;

            foreach (string szFilePath in mSession.SourceFileList)
            {
                System.IO.FileInfo fileInfo = (new System.IO.FileInfo(szFilePath));
                if (fileInfo.Exists)
                {
                    SizeOfFiles += (ulong)fileInfo.Length;
                }
            }

            if (SizeOfFiles < DriverInfo.GetDiscAvailableSpace(mSession.DestinationDirectory))
            {
                return true;
            }
            else
            {
                string szWarning = ResourceManager.theResourceManager.GetString( Assembly, "note.not.enough.space");
                MessageBox.Show(szWarning, null, MessageBox.DMXMessageBoxButtons.Ok, 0);
                return false;
            }
        }

        /// <summary>
        /// At the "My Computer" root the label gets the location prefix, and elsewhere the content
        /// prefix, followed by one directory level of the current path. The select buttons are
        /// shown only when the folder holds at least one file.
        /// </summary>
        private void OnPathChanged(object sender, EventArgs e)
        {
            if (mFileList.CurrentPath == "My Computer")
            {
                mPrefix = ResourceManager.theResourceManager.GetString(Assembly, "location");
            }
            else
            {
                mPrefix = ResourceManager.theResourceManager.GetString(Assembly, "content");
            }           

            (this["file.browser.location"] as Text).Name = mPrefix + FilePathUtil.ExtractOneLevelDirectory( mFileList.CurrentPath);
            this["select.all.button"].Visible = mFileList.FileCount > 0;
            this["deselect.all.button"].Visible = mFileList.FileCount > 0;
        }

        /// <summary>
        /// Keeps Next enabled exactly while at least one item is selected, which matches the check
        /// Next itself makes.
        /// </summary>
        private void OnItemSelectChanged(object sender, EventArgs e)
        {
            NextEnabled = (mFileList.GetSelectedCount() > 0);
        }

        /// <summary>
        /// Stops thumbnail drawing before the pane is hidden.
        /// </summary>
        override public void HidePane()
        {
            mFileList.StopDrawThumb();
            base.HidePane();
        }

		private string mPrefix;		
        private CopyFromOtherSession mSession;
		private FileBrowser mFileList = null;
    }

    /// <summary>
    /// Base for a copy job that runs on a worker thread. The pane sets SourceFileList and the
    /// plugin sets the other public fields before Start is called.
    /// </summary>
    public abstract class CopyFromOtherSession : CopySession
    {
        /// <summary>
        /// Replaced as a whole by the pane's Next; Work reads it by index.
        /// </summary>
        public  StringCollection SourceFileList = new StringCollection();

        public FILE_TYPE_SUPPORTED SupportedType;
        public StringCollection  SpecialPaths = new StringCollection();
        public StringCollection  SpecialPathDescs = new StringCollection();       
        public string CopyAssetFromOtherPaneXML ;
        public int AssemblyID ;

        /// <summary>
        /// Loads the progress text and the two copy-name templates that Copy uses for duplicate
        /// names. It then starts Work on a background STA thread, so the caller returns at once.
        /// </summary>
        public override void Start()
        {
            mCopyString = ResourceManager.theResourceManager.GetString(AssemblyID, "copying.file");
            mCopyOf = ResourceManager.theResourceManager.GetString(AssemblyID,"copyof");
            mCopyNumOf = ResourceManager.theResourceManager.GetString(AssemblyID,"copynumberof");
            mThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.Work));
            mThread.IsBackground = true;
            mThread.ApartmentState = System.Threading.ApartmentState.STA;
            mThread.Start();
        }

        /// <summary>
        /// Clears the previous run's results, then copies the files in order, checking the cancel
        /// flag before each one. Copy may also set mCanceled to stop the loop. OnCopyComplete
        /// receives true only when no cancellation happened, and all events fire on this worker
        /// thread.
        /// </summary>
        private void Work()
        {
            mCanceled = false;
            mDestFileList.Clear();
            for (int i = 0; i < SourceFileList.Count; i++)
            {
                if (mCanceled)
                {
                    break;
                }

                if (OnCopyMessage != null)
                {
                    OnCopyMessage(this.mCopyString + ": " + SourceFileList[i]);
                }
                mDestFileList.Add(this.Copy(SourceFileList[i], i));
            }
            if (OnCopyComplete != null)
            {
                OnCopyComplete(!mCanceled);
            }
        }

        /// <summary>
        /// Sets the flag that Work and Copy's chunk loop poll, then waits for the thread to end. It
        /// then deletes every path Work recorded, so files finished before the cancel are removed
        /// as well.
        /// </summary>
        public override void Cancel()
        {
            mCanceled = true;
            if (mThread != null)
            {
                mThread.Join();
                mThread = null;
            }

            if (mCanceled)
            {
                foreach (string szCopiedFile in mDestFileList)
                {
                    Delete(szCopiedFile);
                }
            }
            
        }


        /// <summary>
        /// Cancels, with the file deletion that implies, only while the worker thread is still
        /// running; a finished job's files are kept.
        /// </summary>
        public override void Destroy()
        {
            if (mThread != null && mThread.IsAlive)
            {
                Cancel();
            }
        }

        /// <summary>
        /// Returns the session's own list, the same one Work clears at the start of each run.
        /// </summary>
        public override StringCollection GetCopiedFiles()
        {            
            return mDestFileList;
        }

        /// <summary>
        /// Implementations copy one file and return its destination path, which Work records for
        /// Cancel. The index is the file's position in SourceFileList.
        /// </summary>
        protected abstract string Copy(string file, int index);

        protected abstract void Delete(string file);

        private StringCollection mDestFileList = new StringCollection();
        private System.Threading.Thread mThread = null;
        protected bool mCanceled;
        private string mCopyString;
        protected string mCopyOf;
        protected string mCopyNumOf;
    }

    /// <summary>
    /// Default factory; FileImportPlugin uses it unless ReplaceCopyFromOtherSessionFactory swaps it
    /// out.
    /// </summary>
    class CopyFromOtherSessionFactoryImpl : CopyFromOtherSessionFactory
    {
        public CopyFromOtherSession CreateCopyFromOtherSession()
        {
            return new DMXCopyFromOtherSession();
        }
    }
}
