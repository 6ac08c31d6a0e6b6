/*
 * Session that rips through a DiscReader: SetDevice, SetFormat and SetRate configure the reader,
 * and StartRip reads the chosen track indices. Before reading, StartRip attaches a ProgressHandler
 * that forwards the reader's callbacks to the session's progress, completion, error and
 * begin-track delegates. On successful completion the reader's file list is appended to the
 * copied-file list. Cancel and Destroy pass straight through to the reader, and EjectMedia acts on
 * the device that SetDevice picked.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using SimpleBurnEngineManaged;

namespace CDRip
{
    public class DMXCopyFromCDSession : CopyFromCDSession
    {
        MediaHandler mHandler = new MediaHandlerImpl();

        DiscReader mReader = new DiscReader();
        

        public DMXCopyFromCDSession(CopyFromCDConfiguration configuration)
        : base(configuration)
        {
        }

        public void EjectMedia()
        {
            // Nothing is ejected until SetDevice has matched a device.
            if (mReadingDevice != null)
                mReadingDevice.Eject();
        }

        #region Protected Method
        protected override void SetDevice(String deviceName)
        {
            // An empty name leaves the previously chosen device in place.
            if (String.IsNullOrEmpty(deviceName))
                return;
            int count  = mReader.DeviceList.Length;
			for (int i = 0; i < count; ++i)
			{
				BurnDevice device = mReader.DeviceList[i];
                // Devices are matched on their first character only, so E: matches a device named
                // E:\; the first match wins, and an unknown name changes nothing.
                if (device.Name[0] == deviceName[0])
                {
                    device.CheckDeviceStatus();
                    mReader.BurnDevice = device;
                    mReadingDevice = device;
                    return;
                }
			}
        }

        protected override void SetFormat(DiscReader.Format format)
		{
			this.mReader.FileFormat = format;
        }

        protected override void SetRate(uint rate)
		{
            this.mReader.BitRate = rate;
			// Choosing any rate forces a fixed bit rate.
			this.mReader.UseVariableBitRate = false;
        }

        protected override void StartRip(String destDir)
        {
            ProgressHandler handler = new ProgressHandler();
            // Each delegate's current value is combined into the handler, so OnBeginTrack
            // subscribers added after StartRip are not reached; the copying pane subscribes before
            // Start.
            handler.OnCopyProgress += OnCopyProgress;
            handler.OnCopyComplete += OnCopyComplete;
            handler.OnCopyError    += OnCopyError;
            handler.OnCopyBeginTrack += OnBeginTrack;
            // A second completion subscriber records the output files.
            handler.OnCopyComplete += new CopySession.CopyCompleteHandler(StoreCopiedFiles);
        
            this.mReader.SetReadProgressHandler(handler);

            this.mReader.DestinationDirectory = destDir;
            this.mReader.BeginRead(this.GetCopyTrackIndex());
        }

        #endregion

        #region Public Method
        public override void Cancel()
        {
            this.mReader.CancelRead();
        }

        public override void Destroy()
        {
            this.mReader.Dispose();
        }

        private void StoreCopiedFiles(bool isSuccessful)
        {
            // Unsuccessful rips add nothing; successful rips keep appending to the same
            // collection.
            if (isSuccessful)
                mCopiedFiles.AddRange(this.mReader.FileList);
        }

        public override StringCollection GetCopiedFiles()
        {
            return mCopiedFiles;
        }
        #endregion

        public override MediaHandler GetMediaHandler()
        {
			return this.mHandler;
        }

        class ProgressHandler : SimpleBurnEngineManaged.DiscReader.ReadProgressHandler
        {
            override public void OnMessage(SimpleBurnEngineManaged.SonicText sonicText)
            {
            }

            override public void OnInsertMedia() 
			{
			}
            override public void OnBeginTrack(int index)
            {
                OnCopyBeginTrack(index);
            }

            override public void OnProgress(double progress)
            {
                OnCopyProgress(progress);
            }

            override public void OnComplete(CompletionCode code)
            {
                // Any code other than Success is reported as a failure.
                OnCopyComplete(code == CompletionCode.Success);
            }

            override public void OnError(SonicText sonicText)
            {
                OnCopyError(sonicText.Text);
            }

            public CopySession.CopyProgressHandler OnCopyProgress;
            public CopySession.CopyCompleteHandler OnCopyComplete;
            public CopySession.CopyErrorHandler    OnCopyError;
            public CopyFromCDSession.BeginTrackHandler OnCopyBeginTrack;
        }

        StringCollection mCopiedFiles = new StringCollection();

        BurnDevice mReadingDevice = null;
    }
}
