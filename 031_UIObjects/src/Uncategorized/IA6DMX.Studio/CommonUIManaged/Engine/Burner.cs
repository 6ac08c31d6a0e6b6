/*
 * Wraps a disc-burning engine for a wizard UI. The constructor picks an engine subtype from
 * BurnOptions (video/slideshow, audio CD, MP3/WMA CD or audio DVD), enumerates recorders, selects
 * the preferred one and checks its media, then loads stylesets and a thumbnail cache. Add and
 * Remove methods feed files to the engine, mirror them in a selected-files list and an
 * excluded-files list, and refresh a cached byte or time estimate from the engine. A style flows
 * from Styles, which builds a flat list and per-set counts, through StyleIndex, which resolves the
 * styleset, into SetStyle at burn time. Burn starts the engine with a nested progress handler that
 * reports to a ProgressBar and calls back Complete, Error or CancelEnable, and CancelBurn blocks
 * until Complete signals the cancel event.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Threading;
using System.Runtime.InteropServices;
using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using SimpleBurnEngineManaged;

namespace CommonUIManaged.Engine

{
    public class Burner
    {
        /// <summary>
        /// Signature of OnCancelEnable; the progress handler forwards the engine's cancel-enable
        /// notice through CancelEnable to it.
        /// </summary>
        public delegate void CancelEnableHandle(bool bEnable);
        /// <summary>
        /// Slide settings read by AddSlides, SetSlidesOptions and the FitSlidesToAudio setter;
        /// AddSlides and SetSlidesOptions skip their option steps when it is null, while
        /// FitSlidesToAudio reads it without a check.
        /// </summary>
        public SlideOptions SlideShowOptions;
        /// <summary>
        /// Set by Dispose so that repeated calls, including the one from the finalizer, return at
        /// once.
        /// </summary>
        private bool m_bDisposed = false;

        /// <summary>
        /// Created by CancelBurn just before it asks the engine to cancel, and set by
        /// CancelComplete; it stays null until the first cancel.
        /// </summary>
        private ManualResetEvent m_eventCancel;
        /// <summary>
        /// Raised by Complete with null sender and null arguments after a burn that was not
        /// cancelled.
        /// </summary>
        public EventHandler OnBurnComplete;
        public CancelEnableHandle OnCancelEnable;
        /// <summary>
        /// The single engine chosen in the constructor; most members cast it to a concrete engine
        /// type and then skip, return a default, or throw when the cast fails.
        /// </summary>
        private DiscBurner m_burnEngine;
        /// <summary>
        /// Handed to the progress handler at each BeginBurn; when it is null, status and progress
        /// callbacks are dropped.
        /// </summary>
        public ProgressBar BurnProgressBar;
        /// <summary>
        /// Flat list of style names across all stylesets, built lazily by Styles; StyleIndex is a
        /// position in it.
        /// </summary>
        private StringCollection m_szStyleList;
        /// <summary>
        /// Root folder set through InstalledStylePath; the thumbnail cache lives in its NTSC or PAL
        /// subfolder.
        /// </summary>
        private string m_szStylesPath;
        /// <summary>
        /// Media type text plus drive state, built by CheckIfMediaReady.
        /// </summary>
        private string m_mediaTypeLabel;
        /// <summary>
        /// Only an MP3/WMA CD engine has a playlist option; for any other engine the getter reports
        /// false and the setter ignores the value.
        /// </summary>
        public bool IncludePlaylist
        {
            get
            {
                MP3CDBurner mp3Burner = m_burnEngine as MP3CDBurner;
                if (mp3Burner == null)
                    return false;
                return mp3Burner.IncludePlaylist;
            }
            set
            {
                MP3CDBurner mp3Burner = m_burnEngine as MP3CDBurner;
                if (mp3Burner == null)
                    return;
                mp3Burner.IncludePlaylist = value;
            }
        }

        /// <summary>
        /// Remembered sort order; it only changes when the engine is an audio DVD engine.
        /// </summary>
        private SortMethodForAudioDVD m_sort = SortMethodForAudioDVD.kSortByArtist;
        /// <summary>
        /// Every Add method checks this list to skip duplicates; the getter hands out the live list
        /// itself.
        /// </summary>
        public StringCollection FilesInProject
        {
            get { return m_listSelectedFiles; }
        }

        /// <summary>
        /// Paths whose add failed; AddTrack(MediaTrack) refuses any path already in it.
        /// </summary>
        public StringCollection FilesExcluded
        {
            get { return m_listExcludedFiles; }
        }

        /// <summary>
        /// Write-only; after passing the flag to a video/slideshow engine it re-reads the size
        /// estimate so EstimatedByteSize reflects the change.
        /// </summary>
        public bool ArchiveSlideOriginals
        {
            set
            {
                VideoAndSlideshowBurner burner = m_burnEngine as VideoAndSlideshowBurner;
                if (burner == null)
                    return;
                burner.ArchiveSlideOriginals = value;
                m_uEstimatedByteSize = burner.EstimatedByteSize;
            }
        }

        /// <summary>
        /// Null is ignored. An engine error is shown to the user instead of thrown, and the size
        /// estimate is refreshed either way.
        /// </summary>
        public string SlideBackgroundAudioFile
        {
            set
            {
                if (value == null)
                    return;
                VideoAndSlideshowBurner burner = m_burnEngine as VideoAndSlideshowBurner;
                if (burner == null)
                    return;
                try
                {
                    burner.SlideBackgroundAudio = value;
                }
                catch (Exception ex)
                {
                    ErrorMessageBox.ShowError(ex);
                }
                m_uEstimatedByteSize = burner.EstimatedByteSize;
            }
        }

        /// <summary>
        /// The setter casts m_sort straight to the engine's sort enum, so the two enums must keep
        /// matching numeric values.
        /// </summary>
        public SortMethodForAudioDVD AudioDVDSortMethod
        {
            get { return m_sort; }
            set
            {
                AudioDVDBurner burner = m_burnEngine as AudioDVDBurner;
                if (burner == null)
                    return;
                m_sort = value;
                burner.Sort = (AudioDVDBurner.SortMethod)m_sort;
            }
        }

        /// <summary>
        /// Stylesets returned by the engine; filled by Styles.
        /// </summary>
        private Styleset[] m_stylesets = null;
        /// <summary>
        /// Styleset containing the style at StyleIndex, resolved by the StyleIndex setter and used
        /// by SetStyle and GetStyleThumb.
        /// </summary>
        private Styleset m_Styleset = null;
        /// <summary>
        /// -1 means no style chosen; otherwise a position in the flat m_szStyleList, not within one
        /// styleset.
        /// </summary>
        private int m_nStyleIdx = -1;
        /// <summary>
        /// Number of styles in each styleset, in the same order as m_stylesets, so StyleIndex can
        /// find which set a flat index falls in.
        /// </summary>
        private ArrayList m_listStyles = new ArrayList();

        /// <summary>
        /// On a change, walks the per-set counts with a running sum and picks the first set whose
        /// sum exceeds the index. Example: counts 3 and 4 give sums 3 and 7, so index 5 fails 5
        /// &lt; 3, passes 5 &lt; 7 and selects the second set. Before Styles has been read the
        /// counts list is empty, so only the index is stored and m_Styleset keeps its old value; an
        /// index past the last sum also leaves it unchanged.
        /// </summary>
        public int StyleIndex
        {
            get { return m_nStyleIdx; }
            set
            {
                if (m_nStyleIdx == value)
                    return;

                m_nStyleIdx = value;
                if (m_listStyles.Count <= 0)
                    return;
                int nSum = 0;
                bool bFind = false;
                for (int i = 0; i < m_listStyles.Count && !bFind; i++)
                {
                    nSum += (int)m_listStyles[i];
                    if (value < nSum)
                    {
                        m_Styleset = m_stylesets[i];
                        bFind = true;
                    }
                }
            }
        }


        /// <summary>
        /// Passes the style folder to whichever engine supports styles, trying video/slideshow
        /// first and audio DVD second; any other engine type raises a CommonUIManagedException.
        /// </summary>
        public void LoadStylesets(string path)
        {
            VideoAndSlideshowBurner burner = m_burnEngine as VideoAndSlideshowBurner;
            if (burner == null)
            {
                AudioDVDBurner bur3 = m_burnEngine as AudioDVDBurner;
                if (bur3 == null)
                {
                    throw (new CommonUIManagedException(
                        0,
                        "error.intialize.burning.engine",
                        D3DApp.theApp.AppName));
                }
                bur3.LoadStylesets(path);
                return;
            }
            burner.LoadStylesets(path);

        }

        /// <summary>
        /// Adapter between the engine's progress callbacks and this UI: messages and progress go to
        /// the ProgressBar, while completion, error and cancel-enable are forwarded through
        /// delegates that Burner wires up in BeginBurn.
        /// </summary>
        public class BurnProgressHandler : SimpleBurnEngineManaged.DiscBurner.BurnProgressHandler
        {
            public delegate void CompleteEventHandler();

            public delegate void ErrorEventHandler();

            public delegate void NotifyCancelEnabled(bool bEnable);

            public CompleteEventHandler DoComplete;
            public ErrorEventHandler DoError;
            public NotifyCancelEnabled DoCancelEnabled;

            public BurnProgressHandler(ProgressBar status)
            {
                m_status = status;
            }
            /// <summary>
            /// Dropped when no progress bar is attached.
            /// </summary>
            public override void OnMessage(SonicText sonicText)
            {
                if (m_status == null)
                    return;

                m_status.SetStatus(sonicText.Text);
            }

            public override void OnProgress(double progress)
            {
                if (m_status == null)
                    return;

                m_status.SetPos(progress);
            }

            /// <summary>
            /// The completion code is not examined; every completion goes to DoComplete.
            /// </summary>
            public override void OnComplete(SimpleBurnEngineManaged.DiscBurner.BurnProgressHandler.CompletionCode code)
            {
                if (DoComplete != null)
                {
                    DoComplete.Invoke();
                }
            }

            /// <summary>
            /// Prefixes the engine text with the localized "error.burning" string, or nothing when
            /// that resource is missing, and shows it. Because of the early return, DoError is not
            /// invoked when no progress bar is attached.
            /// </summary>
            public override void OnError(SonicText sonicText)
            {
                if (m_status == null)
                    return;

                string szText = ResourceManager.theResourceManager.GetString(0, "error.burning");
                if (szText == null) szText = "";
                szText += sonicText.Text;
                m_status.SetStatus(szText);
                if (DoError != null)
                {
                    DoError.Invoke();
                }
            }

            public override void OnInsertMedia()
            {
                // Not currently implemented
            }

            /// <summary>
            /// Forwarded to Burner.CancelEnable and from there to OnCancelEnable.
            /// </summary>
            public override void OnCancelEnabled(bool bEnable)
            {
                if (DoCancelEnabled != null)
                {
                    DoCancelEnabled.Invoke(bEnable);
                }
            }
            private ProgressBar m_status;
            /// <summary>
            /// Lets BeginBurn reuse one handler across burns while pointing it at the current
            /// progress bar.
            /// </summary>
            public void SetFields(ProgressBar status)
            {
                m_status = status;
            }
        } //end of BurnProgressHandler

        /// <summary>
        /// Device status handler whose overrides all do nothing, so media and device changes are
        /// not acted on here.
        /// </summary>
        public class BurnEngineDeviceStatusHandler : DeviceManager.DeviceStatusHandler
        {
            public BurnEngineDeviceStatusHandler()
            {

            }

            public override void OnNewMedia(BurnDevice device)
            {
            }

            public override void OnNoMedia(BurnDevice device)
            {
            }

            public override void OnDeviceChanged(BurnDevice device)
            {
            }

            public override void OnDriveNotAvailable(BurnDevice device)
            {
            }
        } //end of BEngDeviceStatusHandler

        /// <summary>
        /// Thumbnail cache for style previews; SaveCache sets it to null, after which the cache
        /// helpers return without acting.
        /// </summary>
        private ThumbCache m_cache = new ThumbCache();

        /// <summary>
        /// Wizard type from the options; it decides which engine is built and which members apply.
        /// </summary>
        private BurnOptions.WIZARD_TYPE m_type;
        //Constructor doing the initialization work
        public Burner(BurnOptions options)
        {

            // True only when the project asks for DVD and at least one DVD recorder exists; the
            // AUDIODVD case below forces it to true.
            m_bDVD = options.IsDVDProject && CanDVD;
            m_type = options.WizardType;

            if (m_burnEngine != null)
                m_burnEngine = null;
            VideoAndSlideshowBurner.VideoStandard videoStandard = VideoAndSlideshowBurner.VideoStandard.NTSC;
            if (!options.IsNTSC)
                videoStandard = VideoAndSlideshowBurner.VideoStandard.PAL;

            // Stored before InstalledStylePath runs at the end of the constructor, because
            // CreateCache picks the NTSC or PAL folder from it.
            m_bIsNTSC = options.IsNTSC;
            switch (m_type)
            {
                // Without a DVD recorder the video wizard falls back to VCD and writes that back
                // into options, so callers see the changed disc type.
                case BurnOptions.WIZARD_TYPE.VIDEO:
                    {
                        VideoAndSlideshowBurner.DiscType discType = VideoAndSlideshowBurner.DiscType.DVD;
                        if (!m_bDVD)
                        {
                            discType = VideoAndSlideshowBurner.DiscType.VCD;
                            options.DiscType = BurnOptions.DISC_TYPE.VCD;
                        }
                        m_burnEngine =
                            new VideoAndSlideshowBurner(
                            discType,
                            videoStandard);
                    }
                    break;

                case BurnOptions.WIZARD_TYPE.SLIDESHOW:
                    {
                        VideoAndSlideshowBurner.DiscType discType = VideoAndSlideshowBurner.DiscType.DVD;
                        // Same fallback for slideshows, mapping each DVD disc type to the VCD type
                        // with the same archive choice; a disc type that is already VCD is left as
                        // is.
                        if (!m_bDVD)
                        {
                            discType = VideoAndSlideshowBurner.DiscType.VCD;
                            if (options.DiscType == BurnOptions.DISC_TYPE.DVD ||
                                options.DiscType == BurnOptions.DISC_TYPE.DVDWITHARCHIVE)
                                options.DiscType = BurnOptions.DISC_TYPE.VCDWITHARCHIVE;
                            else if (options.DiscType == BurnOptions.DISC_TYPE.DVDWITHOUTARCHIVE)
                                options.DiscType = BurnOptions.DISC_TYPE.VCDWITHOUTARCHIVE;
                        }
                        m_burnEngine =
                            new VideoAndSlideshowBurner(
                            discType,
                            videoStandard);
                        // Slideshows start with looping audio; the FitSlidesToAudio setter may
                        // switch this off later.
                        VideoAndSlideshowBurner burner = (m_burnEngine as VideoAndSlideshowBurner);
                        burner.LoopSlideAudio = true;
                    }
                    break;

                // The disc type picks the music engine: AUDIOCD gives an audio CD engine, MP3CD
                // and WMACD give an MP3 CD engine with that format, and any other type gives an
                // MP3 CD engine with format kNone.
                case BurnOptions.WIZARD_TYPE.MUSIC:
                    MP3CDBurner.FormatType fmtType = MP3CDBurner.FormatType.kNone;
                    switch (options.DiscType)
                    {
                        case BurnOptions.DISC_TYPE.AUDIOCD:
                            m_burnEngine = new AudioCDBurner();
                            break;

                        case BurnOptions.DISC_TYPE.MP3CD:
                            m_burnEngine = new MP3CDBurner();
                            fmtType = MP3CDBurner.FormatType.kMP3;
                            ((MP3CDBurner)m_burnEngine).Format = fmtType;
                            break;

                        case BurnOptions.DISC_TYPE.WMACD:
                            m_burnEngine = new MP3CDBurner();
                            fmtType = MP3CDBurner.FormatType.kWMA;
                            ((MP3CDBurner)m_burnEngine).Format = fmtType;
                            break;

                        default:
                            m_burnEngine = new MP3CDBurner();
                            ((MP3CDBurner)m_burnEngine).Format = fmtType;
                            break;
                    }
                    break;

                // Audio DVD always counts as a DVD project whatever recorders exist, and its video
                // standard follows m_bIsNTSC.
                case BurnOptions.WIZARD_TYPE.AUDIODVD:
                    {
                        m_bDVD = true;
                        AudioDVDBurner.DiscType discType = AudioDVDBurner.DiscType.DVDAudio;
                        AudioDVDBurner.VideoStandard vidstd = AudioDVDBurner.VideoStandard.NTSC;
                        if (!m_bIsNTSC)
                            vidstd = AudioDVDBurner.VideoStandard.PAL;
                        m_burnEngine = new AudioDVDBurner(
                            discType,
                            vidstd);
                    }
                    break;
            }

            // The capacity is only a starting size; LoadDevices fills the list with the engine's
            // CD- or DVD-capable drives and sets the default device index.
            m_listDrives = new ArrayList(3);
            LoadDevices();

            StringCollection szArrayDevices = null;
            // Both an empty drive list and an empty name list end in "error.no.recorder", so
            // construction fails whenever there is no recorder to select.
            if (DeviceCount > 0)
            {
                szArrayDevices = GetRecordingDevices();
                if (szArrayDevices.Count > 0)
                {
                    int nFind = 0;
                    // Searches for the preferred device name; if several names match, the last one
                    // wins, and with no match index 0 is used. PreferedDevice must not be null
                    // here.
                    for (int i = 0; i < szArrayDevices.Count; i++)
                    {
                        if (options.PreferedDevice.Equals(szArrayDevices[i]))
                            nFind = i;
                    }
                    // The setter only calls SelectDevice when the index differs from the one
                    // LoadDevices chose, but CheckIfMediaReady selects the device itself, so
                    // m_device is set either way.
                    SelectedDeviceIndex = nFind;
                    CheckIfMediaReady();
                }
                else
                    throw (new CommonUIManagedException(
                        0,
                        "error.no.recorder"));

            }
            else
                throw (new CommonUIManagedException(
                    0,
                    "error.no.recorder"));

            // Needs m_burnEngine and m_bIsNTSC already set, since it creates the cache folder and
            // loads stylesets; SetLanguage then points engine text at its resource folder.
            InstalledStylePath = options.InstalledStylePath;
            SetLanguage();
        }
        /// <summary>
        /// Releases in this order: detaches the device from the engine, drops the progress handler,
        /// saves or closes the thumbnail cache, clears drive and style lists, then disposes the
        /// engine and marks the object disposed.
        /// </summary>
        public void Dispose()
        {
            if (m_bDisposed)
                return;
            m_burnEngine.BurnDevice = null;
            m_progressHandler = null;
            SaveCache(m_szStylesPath);
            m_listDrives.Clear();
            m_Styleset = null;
            m_stylesets = null;
            if (m_listDriveNames != null)
                m_listDriveNames.Clear();
            if (m_szStyleList != null)
                m_szStyleList.Clear();
            m_device = null;
            m_burnEngine.Dispose();
            m_burnEngine = null;
            m_bDisposed = true;

        }
        /// <summary>
        /// Finalizer path for an owner that never called Dispose.
        /// </summary>
        ~Burner()
        {
            Dispose();
        }
        /// <summary>
        /// Process-wide cache of the DVD recorder count; -1 means it has not been counted yet.
        /// </summary>
        static int m_nDVDRecorders = -1;
        /// <summary>
        /// Counts DVD-capable devices on the first call and returns the cached count afterwards, so
        /// recorders attached later are not counted. Without a device manager the count is cached
        /// as 0.
        /// </summary>
        public static int GetDVDRecorders()
        {
            if (m_nDVDRecorders >= 0)
                return m_nDVDRecorders;

            m_nDVDRecorders = 0;
            DeviceManager deviceManager = DeviceManager.GetDeviceManager();
            if (deviceManager == null)
                return m_nDVDRecorders;

            int nDevicesCount = (int)deviceManager.DeviceCount;
            for (uint i = 0; i < nDevicesCount; ++i)
            {
                BurnDevice device = deviceManager.GetDevice(i);

                if (device.CanBurnDVD)
                    m_nDVDRecorders++;
            }
            return m_nDVDRecorders;
        }

        /// <summary>
        /// Maps the application's three-letter language code to the engine text language; a null
        /// code is treated as "ENU" and a code not listed keeps DEFAULT. Text resources are read
        /// from the SonicText folder under the install directory.
        /// </summary>
        private void SetLanguage()
        {
            SonicText.Language snLanguage = SonicText.Language.DEFAULT;

            string szLanguage = CommonUIManaged.D3DApp.theApp.Language;
            if (szLanguage == null) szLanguage = "ENU";

            if (szLanguage.Equals("CHS"))
                snLanguage = SonicText.Language.CHINESE_SIMPLIFIED;
            else if (szLanguage.Equals("CHT"))
                snLanguage = SonicText.Language.CHINESE_TRADITIONAL;
            else if (szLanguage.Equals("DAN"))
                snLanguage = SonicText.Language.DANISH;
            else if (szLanguage.Equals("NLD"))
                snLanguage = SonicText.Language.DUTCH;
            else if (szLanguage.Equals("ENU"))
                snLanguage = SonicText.Language.ENGLISH_US;
            else if (szLanguage.Equals("FIN"))
                snLanguage = SonicText.Language.FINNISH;
            else if (szLanguage.Equals("FRA"))
                snLanguage = SonicText.Language.FRENCH;
            else if (szLanguage.Equals("DEU"))
                snLanguage = SonicText.Language.GERMAN;
            else if (szLanguage.Equals("ITA"))
                snLanguage = SonicText.Language.ITALIAN;
            else if (szLanguage.Equals("JPN"))
                snLanguage = SonicText.Language.JAPANESE;
            else if (szLanguage.Equals("KOR"))
                snLanguage = SonicText.Language.KOREAN;
            else if (szLanguage.Equals("NOR"))
                snLanguage = SonicText.Language.NORWEGIAN;
            else if (szLanguage.Equals("PTG"))
                snLanguage = SonicText.Language.PORTUGUESE;
            else if (szLanguage.Equals("PTB"))
                snLanguage = SonicText.Language.BRAZILIAN_PORTUGUESE;
            else if (szLanguage.Equals("ESP"))
                snLanguage = SonicText.Language.SPANISH;
            else if (szLanguage.Equals("SVE"))
                snLanguage = SonicText.Language.SWEDISH;
            else if (szLanguage.Equals("THA"))
                snLanguage = SonicText.Language.THAI;

            SonicText.SetLanguage(snLanguage, SettingArgu.BuildSetting_InstallDir + "\\SonicText");
        }
        /// <summary>
        /// Adds each video not already selected, pairing it with the audio path at the same
        /// position only when both arrays have the same length. The return value is the result of
        /// the last video actually attempted, or true when every path was already selected.
        /// </summary>
        public bool AddVideos(string[] videoPaths, string[] audioPaths)
        {
            if (videoPaths == null || videoPaths.Length == 0)
                return false;
            VideoAndSlideshowBurner sonicEngine = m_burnEngine as VideoAndSlideshowBurner;
            if (sonicEngine == null)
                throw new CommonUIManagedException(
                    0,
                    "error.intialize.burning.engine",
                    D3DApp.theApp.Name);
            bool bResult = true;
            for (int i = 0; i < videoPaths.Length; ++i)
            {
                string audiopath = "";
                // Example: 3 videos with 2 audio files means no pairing at all, and every video
                // gets an empty audio path.
                if (audioPaths != null && audioPaths.Length == videoPaths.Length)
                {
                    audiopath = audioPaths[i];
                }

                // Only videos that AddVideo accepts enter the selected list; rejected ones are put
                // on the excluded list inside AddVideo.
                if (!m_listSelectedFiles.Contains(videoPaths[i]))
                {
                    bResult = AddVideo(videoPaths[i], audiopath);
                    if (bResult == true)
                        m_listSelectedFiles.Add(videoPaths[i]);
                }
            }
            m_uEstimatedByteSize = sonicEngine.EstimatedByteSize;

            return bResult;
        }

        /// <summary>
        /// Rejects null or empty paths, checks the extension against the unsupported list, requires
        /// a decoder for .tivo files, then adds the video with a title taken from its file name.
        /// Any failure is shown, the path goes on the excluded list and false is returned; the
        /// selected list is not touched here.
        /// </summary>
        public bool AddVideo(string videopath, string audiopath)
        {
            if (videopath == null || videopath.Length == 0)
                return false;
            VideoAndSlideshowBurner sonicEngine = m_burnEngine as VideoAndSlideshowBurner;
            if (sonicEngine == null)
                throw new CommonUIManagedException(
                    0,
                    "error.intialize.burning.engine",
                    D3DApp.theApp.Name);
            try
            {
                System.IO.FileInfo info = new System.IO.FileInfo(videopath);
                if (info == null)
                    return false;

                // When the resource message is missing no exception is thrown here and the file
                // goes on to be added.
                if (!IsFileSupported(info))
                {
                    string szMessage = ResourceManager.theResourceManager.GetString(0, "error.not.supported");
                    if (szMessage != null)
                    {
                        szMessage = string.Format(szMessage, videopath);
                        throw (new Exception(szMessage));
                    }
                }
                else if (info.Extension.ToLower().Equals(".tivo"))
                { // if a .tivo file
                    // For .tivo files the COM class with this CLSID must be registered and
                    // creatable; if lookup or creation fails, a localized message naming the file
                    // is thrown and caught below.
                    Guid CLSID_DMXDecoderActiveX
                        = new Guid("{A65FA79B-2D2C-42BD-BAB2-D474B8F01248}");
                    bool hasDecoder = true;
                    Type tp = Type.GetTypeFromCLSID(CLSID_DMXDecoderActiveX);
                    if (tp == null)
                        hasDecoder = false;
                    else
                    {
                        object obj = null;
                        try
                        {
                            obj = Activator.CreateInstance(tp);
                        }
                        catch (Exception e)
                        {
                            System.Diagnostics.Trace.WriteLine(e.Message);
                        }
                        if (obj == null)
                            hasDecoder = false;
                    }
                    if (!hasDecoder)
                    {
                        string szMessage = ResourceManager.theResourceManager.GetString(
                            0, "transcode.decode.require.text");
                        if (szMessage != null)
                        {
                            szMessage = string.Format(szMessage, videopath);
                            throw (new Exception(szMessage));
                        }
                    }
                }

                VideoAndSlideshowBurner.VideoInfo sceneInfo = new VideoAndSlideshowBurner.VideoInfo();
                sceneInfo.AudioPath = audiopath;

                sceneInfo.VideoPath = videopath;

                // The title is the file name without its last extension, cut by TruncateTitle; a
                // path ending in "holiday.mpg" gives "holiday".
                sceneInfo.MovieTitle = TruncateTitle(GetNameFromFilename(videopath));

                sonicEngine.AddVideo(sceneInfo);
            }
            catch (Exception ex)
            {
                m_listExcludedFiles.Add(videopath);
                ErrorMessageBox.ShowError(ex);
                return false;
            }
            m_uEstimatedByteSize = sonicEngine.EstimatedByteSize;
            return true;
        }
        /// <summary>
        /// Removes each path from the engine, skipping empty strings, and from the selected list.
        /// An engine exception stops the loop and is shown, but the estimate is still refreshed.
        /// </summary>
        public void RemoveVideos(string[] videoPaths)
        {
            if (videoPaths == null || videoPaths.Length == 0)
                return;
            VideoAndSlideshowBurner sonicEngine = m_burnEngine as VideoAndSlideshowBurner;
            if (sonicEngine == null)
                throw new CommonUIManagedException(
                    0,
                    "error.intialize.burning.engine",
                    D3DApp.theApp.Name);
            try
            {
                for (int i = 0; i < videoPaths.Length; ++i)
                {
                    if (videoPaths[i].Length > 0)
                        sonicEngine.RemoveVideo(videoPaths[i]);

                    m_listSelectedFiles.Remove(videoPaths[i]);
                }
            }
            catch (Exception ex)
            {
                ErrorMessageBox.ShowError(ex);
            }
            m_uEstimatedByteSize = sonicEngine.EstimatedByteSize;

        }
        /// <summary>
        /// Applies the soundtrack settings, prepares a random transition pool when needed, then
        /// adds each new slide. Paths enter the selected list before the engine call, so a slide
        /// that fails ends up both selected and excluded. Returns true whenever the array is
        /// non-empty.
        /// </summary>
        public bool AddSlides(string[] paths)
        {
            if (paths == null || paths.Length == 0)
                return false;
            VideoAndSlideshowBurner sonicEngine = m_burnEngine as VideoAndSlideshowBurner;
            if (sonicEngine == null)
                throw new CommonUIManagedException(
                    0,
                    "error.intialize.burning.engine",
                    D3DApp.theApp.Name);

            // A missing or empty soundtrack clears background audio; with a soundtrack,
            // fit-to-audio is reapplied through the FitSlidesToAudio setter, which also refreshes
            // the estimate.
            if (SlideShowOptions != null)
            {
                if (SlideShowOptions.SoundTrackFile != null && SlideShowOptions.SoundTrackFile.Length > 0)
                {
                    sonicEngine.SlideBackgroundAudio = SlideShowOptions.SoundTrackFile;
                    this.FitSlidesToAudio = SlideShowOptions.FitDurationToMusic;
                }
                else
                    sonicEngine.SlideBackgroundAudio = "";
            }
            System.Random random = null;
            ArrayList al = null;
            if (SlideShowOptions != null && SlideShowOptions.IsRandomEffect)
            {
                // Pool of the 20 transition IDs 1 through 20, used only when random effects are
                // on.
                al = new ArrayList(20);
                // for 6..20 and 1..5 //randomize
                al.Add((long)6);//crossfade -low motion
                al.Add((long)12);//crossup-low motion
                al.Add((long)7);//slide left
                al.Add((long)8);//slide right
                al.Add((long)9);//slide up
                al.Add((long)10);//silde down
                al.Add((long)11);//slide cornertopleft
                /*
                            13:CrossDown
                            14:CrossRight
                            15:CrossLeft
                            16:CrossUp
                            1:Flipper
                            2:TwoWindsUp
                            3:TwoWindsDown
                            4:TwoWindsLeft
                            17:BounceToCenter
                            18:TileOnTop
                            19:TwilightZone
                            20:ZoomRandom
                            5:Checkers
                            */
                al.Add((long)13);
                al.Add((long)14);
                al.Add((long)15);
                al.Add((long)16);
                al.Add((long)1);
                al.Add((long)2);
                al.Add((long)3);
                al.Add((long)4);
                al.Add((long)17);
                al.Add((long)18);
                al.Add((long)19);
                al.Add((long)20);
                al.Add((long)5);
            }

            for (int i = 0; i < paths.Length; ++i)
            {
                if (!m_listSelectedFiles.Contains(paths[i]))
                {
                    m_listSelectedFiles.Add(paths[i]);

                    try
                    {
                        VideoAndSlideshowBurner.SlideInfo sceneInfo = new VideoAndSlideshowBurner.SlideInfo();
                        sceneInfo.Path = paths[i];
                        if (SlideShowOptions != null)
                        {
                            // Each slide gets the configured duration and a fixed transition
                            // duration of 2, the same value SetSlidesOptions applies.
                            sceneInfo.SlideDuration = SlideShowOptions.Duration;
                            sceneInfo.TransDuration = 2;
                            if (!SlideShowOptions.IsRandomEffect)
                                sceneInfo.TransID = SlideShowOptions.TransitionID;
                            else
                            {// random effect
                                int nRandom = 0;
                                if (random == null)
                                    random = new Random();
                                // Random.Next(1, 20) yields 1 to 19, each a valid position in the
                                // 20-entry pool; for example position 3 gives transition ID 8.
                                nRandom = random.Next(1, 20);
                                if (al != null)
                                    sceneInfo.TransID = (long)al[nRandom];
                            }
                            sceneInfo.BgColor = new VideoAndSlideshowBurner.PiRGBColor(
                                SlideShowOptions.BackgroundColor.R,
                                SlideShowOptions.BackgroundColor.G,
                                SlideShowOptions.BackgroundColor.B);

                            // The caption is the text between the last backslash and the last dot,
                            // so "C:\pics\beach.jpg" gives "beach"; without a dot the rest of the
                            // name is used.
                            if (SlideShowOptions.NeedDisplayCaptions)
                            {
                                int n = paths[i].LastIndexOf("\\") + 1;
                                if (n == -1)
                                    n = 0;
                                int k = paths[i].LastIndexOf(".");
                                if (k == -1)
                                    k = paths[i].Length;
                                sceneInfo.Caption = paths[i].Substring(n, k - n);
                            }
                        }
                        sonicEngine.AddSlide(sceneInfo);
                    }
                    catch (Exception ex)
                    {
                        // The loop goes on with the next path after showing the error.
                        m_listExcludedFiles.Add(paths[i]);
                        ErrorMessageBox.ShowError(ex);
                    }
                }
            }
            m_uEstimatedByteSize = sonicEngine.EstimatedByteSize;

            return true;
        }
        /// <summary>
        /// Same pattern as RemoveVideos, for slides: empty paths skip the engine call but are still
        /// removed from the selected list.
        /// </summary>
        public void RemoveSlides(string[] paths)
        {
            if (paths == null || paths.Length == 0)
                return;
            VideoAndSlideshowBurner sonicEngine = m_burnEngine as VideoAndSlideshowBurner;
            if (sonicEngine == null)
                throw new CommonUIManagedException(
                    0,
                    "error.intialize.burning.engine",
                    D3DApp.theApp.Name);
            try
            {
                for (int i = 0; i < paths.Length; ++i)
                {
                    if (paths[i].Length > 0)
                        sonicEngine.RemoveSlide(paths[i]);

                    m_listSelectedFiles.Remove(paths[i]);
                }
            }
            catch (Exception ex)
            {
                ErrorMessageBox.ShowError(ex);
            }
            m_uEstimatedByteSize = sonicEngine.EstimatedByteSize;
        }

        /// <summary>
        /// Adds audio CD tracks, skipping ones already selected. Only the array's first element
        /// gets a 2-second pregap, and only when it is new. An engine failure aborts the rest of
        /// the batch and returns false, leaving earlier tracks added and putting nothing on the
        /// excluded list.
        /// </summary>
        public bool AddTracks(string[] paths)
        {
            if (paths == null || paths.Length == 0)
                return false;
            AudioCDBurner cdEngine = m_burnEngine as AudioCDBurner;
            if (cdEngine == null)
                throw new CommonUIManagedException(
                    0,
                    "error.intialize.burning.engine",
                    D3DApp.theApp.Name);
            try
            {
                AudioCDBurner.TrackInfo info;
                for (int i = 0; i < paths.Length; ++i)
                {
                    if (!m_listSelectedFiles.Contains(paths[i]))
                    {
                        m_listSelectedFiles.Add(paths[i]);

                        info = new AudioCDBurner.TrackInfo();
                        info.Path = paths[i];
                        if (i == 0)
                            info.PreGap = 2.0f;

                        cdEngine.AddTrack(info);
                    }
                }
                // Audio CD engines also report a time estimate, exposed through EstimatedTimeSize.
                m_uEstimatedByteSize = cdEngine.EstimatedByteSize;
                m_dEstimatedTimeSize = cdEngine.EstimatedTimeSize;
            }
            catch (Exception ex)
            {
                ErrorMessageBox.ShowError(ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// A path already selected returns true without touching the engine. On failure the path is
        /// excluded while staying selected, and a localized "error.cannot.add" message naming it is
        /// shown; with that resource missing the exception carries its default message.
        /// </summary>
        public bool AddTrack(string path)
        {
            if (path == null || path.Length == 0)
                return false;
            AudioCDBurner cdEngine = m_burnEngine as AudioCDBurner;
            if (cdEngine == null)
                throw new CommonUIManagedException(
                    0,
                    "error.intialize.burning.engine",
                    D3DApp.theApp.Name);
            try
            {
                if (!m_listSelectedFiles.Contains(path))
                    m_listSelectedFiles.Add(path);
                else
                    return true;

                AudioCDBurner.TrackInfo info = new AudioCDBurner.TrackInfo();
                info.Path = path;

                cdEngine.AddTrack(info);
                m_uEstimatedByteSize = cdEngine.EstimatedByteSize;
                m_dEstimatedTimeSize = cdEngine.EstimatedTimeSize;
            }
            catch
            {
                m_listExcludedFiles.Add(path);
                string szMessage = ResourceManager.theResourceManager.GetString(0, "error.cannot.add");
                if (szMessage != null)
                {
                    szMessage = string.Format(szMessage, path);
                }
                Exception ex = new Exception(szMessage);
                ErrorMessageBox.ShowError(ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Audio DVD form: any other engine returns false instead of throwing. Null entries are
        /// skipped, text fields are truncated, and every track gets the same jacket image.
        /// </summary>
        public bool AddTracks(CDCollection tracklist)
        {
            if (tracklist == null || tracklist.Count == 0)
                return false;
            AudioDVDBurner audioburner = m_burnEngine as AudioDVDBurner;
            if (audioburner == null)
                return false;
            try
            {
                for (int i = 0; i < tracklist.Count; i++)
                {
                    MediaTrack info = tracklist[i];
                    if (info == null)
                        continue;
                    if (!m_listSelectedFiles.Contains(info.FileName))
                    {
                        m_listSelectedFiles.Add(info.FileName);
                        AudioDVDBurner.TrackInfo burnTrackInfo = new AudioDVDBurner.TrackInfo();
                        burnTrackInfo.Path = info.FileName;
                        burnTrackInfo.Album = TruncateTitle(info.Album);
                        burnTrackInfo.Artist = TruncateTitle(info.Artist);
                        burnTrackInfo.Title = TruncateTitle(info.Title);
                        burnTrackInfo.Genre = TruncateTitle(info.Genre);

                        // Album art is Jacket_NTSC.png or Jacket_PAL.png in the process's current
                        // directory, so that directory must hold these files when tracks are
                        // added.
                        string szJacket = "\\Jacket_";
                        if (m_bIsNTSC)
                            szJacket = szJacket + "NTSC.png";
                        else
                            szJacket = szJacket + "PAL.png";
                        burnTrackInfo.AlbumArt = System.Environment.CurrentDirectory + szJacket;

                        audioburner.AddTrack(burnTrackInfo);
                    }
                }

                m_uEstimatedByteSize = audioburner.EstimatedByteSize;
                m_dEstimatedTimeSize = audioburner.EstimatedTimeSize;
            }
            catch (Exception ex)
            {
                ErrorMessageBox.ShowError(ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Unlike the collection form, info must not be null, a path that failed before is refused
        /// with false, and a path already selected returns true.
        /// </summary>
        public bool AddTrack(MediaTrack info)
        {
            AudioDVDBurner audioburner = m_burnEngine as AudioDVDBurner;
            if (audioburner == null)
                return false;
            if (m_listExcludedFiles.Contains(info.FileName))
                return false;

            AudioDVDBurner.TrackInfo burnTrackInfo = new AudioDVDBurner.TrackInfo();
            burnTrackInfo.Path = info.FileName;
            burnTrackInfo.Album = TruncateTitle(info.Album);
            burnTrackInfo.Artist = TruncateTitle(info.Artist);
            burnTrackInfo.Title = TruncateTitle(info.Title);
            burnTrackInfo.Genre = TruncateTitle(info.Genre);

            if (!m_listSelectedFiles.Contains(info.FileName))
                m_listSelectedFiles.Add(info.FileName);
            else
                return true;

            string szJacket = "\\Jacket_";
            if (m_bIsNTSC)
                szJacket = szJacket + "NTSC.png";
            else
                szJacket = szJacket + "PAL.png";
            burnTrackInfo.AlbumArt = System.Environment.CurrentDirectory + szJacket;
            try
            {
                audioburner.AddTrack(burnTrackInfo);
                m_uEstimatedByteSize = audioburner.EstimatedByteSize;
                m_dEstimatedTimeSize = audioburner.EstimatedTimeSize;
            }
            catch
            {
                m_listExcludedFiles.Add(info.FileName);
                string szMessage = ResourceManager.theResourceManager.GetString(0, "error.cannot.add");
                if (szMessage != null)
                {
                    szMessage = string.Format(szMessage, info.FileName);
                }
                Exception ex = new Exception(szMessage);
                ErrorMessageBox.ShowError(ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Removes every listed track from the engine and the selected list; an exception stops the
        /// loop, but both estimates are still refreshed.
        /// </summary>
        public void RemoveTracks(CDCollection tracklist)
        {
            if (tracklist == null || tracklist.Count == 0)
                return;
            AudioDVDBurner audioburner = m_burnEngine as AudioDVDBurner;
            if (audioburner == null)
                return;
            try
            {
                for (int i = 0; i < tracklist.Count; i++)
                {
                    audioburner.RemoveTrack(tracklist[i].FileName);
                    m_listSelectedFiles.Remove(tracklist[i].FileName);
                }
            }
            catch (Exception ex)
            {
                ErrorMessageBox.ShowError(ex);
            }

            m_dEstimatedTimeSize = audioburner.EstimatedTimeSize;
            m_uEstimatedByteSize = audioburner.EstimatedByteSize;
        }
        /// <summary>
        /// Audio CD counterpart; empty paths skip the engine call but are still removed from the
        /// selected list.
        /// </summary>
        public void RemoveTracks(string[] paths)
        {
            if (paths == null || paths.Length == 0)
                return;
            AudioCDBurner cdEngine = m_burnEngine as AudioCDBurner;
            if (cdEngine == null)
                throw new CommonUIManagedException(
                    0,
                    "error.intialize.burning.engine",
                    D3DApp.theApp.Name);
            try
            {
                for (int i = 0; i < paths.Length; ++i)
                {
                    if (paths[i].Length > 0)
                        cdEngine.RemoveTrack(paths[i]);

                    m_listSelectedFiles.Remove(paths[i]);
                }
            }
            catch (Exception ex)
            {
                ErrorMessageBox.ShowError(ex);
            }
            m_dEstimatedTimeSize = cdEngine.EstimatedTimeSize;
            m_uEstimatedByteSize = cdEngine.EstimatedByteSize;
        }
        /// <summary>
        /// Accepts TrackString entries only and uses their FileInfo as the path; other entries are
        /// skipped. A non-MP3 engine returns false, and an engine failure aborts the rest and
        /// returns false without refreshing the estimate.
        /// </summary>
        public bool AddMP3s(ArrayList musicList)
        {
            if (musicList == null || musicList.Count == 0)
                return false;
            MP3CDBurner mp3Engine = m_burnEngine as MP3CDBurner;

            if (mp3Engine != null)
            {
                try
                {
                    for (int i = 0; i < musicList.Count; i++)
                    {
                        // FileInfo is null when the source string had fewer than three "||"
                        // separators.
                        TrackString ts = musicList[i] as TrackString;
                        if (ts == null)
                            continue;
                        string path = ts.FileInfo;
                        if (!m_listSelectedFiles.Contains(path))
                        {
                            m_listSelectedFiles.Add(path);
                            MP3CDBurner.MP3Info info = new MP3CDBurner.MP3Info();
                            info.Path = ts.FileInfo;
                            info.Album = ts.Album;
                            info.Artist = ts.Artist;
                            info.Title = ts.Title;

                            mp3Engine.AddMP3(info);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorMessageBox.ShowError(ex);
                    return false;
                }
                m_uEstimatedByteSize = mp3Engine.EstimatedByteSize;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Single-item form: a null item or non-MP3 engine returns false, a duplicate returns true,
        /// and a failed add puts the path on the excluded list and shows "error.cannot.add".
        /// </summary>
        public bool AddMP3(TrackString trackInfo)
        {
            if (trackInfo == null)
                return false;
            MP3CDBurner mp3Engine = m_burnEngine as MP3CDBurner;
            if (mp3Engine == null)
                return false;

            if (!m_listSelectedFiles.Contains(trackInfo.FileInfo))
                m_listSelectedFiles.Add(trackInfo.FileInfo);
            else
                return true;

            MP3CDBurner.MP3Info info = new MP3CDBurner.MP3Info();
            info.Path = trackInfo.FileInfo;
            info.Album = trackInfo.Album;
            info.Artist = trackInfo.Artist;
            info.Title = trackInfo.Title;
            try
            {
                mp3Engine.AddMP3(info);
            }
            catch
            {
                m_listExcludedFiles.Add(trackInfo.FileInfo);
                string szMessage = ResourceManager.theResourceManager.GetString(0, "error.cannot.add");
                if (szMessage != null)
                {
                    szMessage = string.Format(szMessage, trackInfo.FileInfo);
                }
                Exception ex = new Exception(szMessage);
                ErrorMessageBox.ShowError(ex);
                return false;
            }
            m_uEstimatedByteSize = mp3Engine.EstimatedByteSize;
            return true;
        }
        /// <summary>
        /// Same removal pattern for MP3/WMA CDs.
        /// </summary>
        public void RemoveMP3s(string[] paths)
        {
            if (paths == null || paths.Length == 0)
                return;
            MP3CDBurner mp3Engine = m_burnEngine as MP3CDBurner;
            if (mp3Engine == null)
                throw new CommonUIManagedException(
                    0,
                    "error.intialize.burning.engine",
                    D3DApp.theApp.Name);
            try
            {
                for (int i = 0; i < paths.Length; ++i)
                {
                    if (paths[i].Length > 0)
                        mp3Engine.RemoveMP3(paths[i]);

                    m_listSelectedFiles.Remove(paths[i]);
                }
            }
            catch (Exception ex)
            {
                ErrorMessageBox.ShowError(ex);
            }
            m_uEstimatedByteSize = mp3Engine.EstimatedByteSize;
        }
        /// <summary>
        /// Clears both the engine and the selected list but keeps the excluded list; the time
        /// estimate is refreshed only for audio CD engines.
        /// </summary>
        public void RemoveAllAssets()
        {
            m_burnEngine.RemoveAllAssets();
            m_listSelectedFiles.Clear();
            m_uEstimatedByteSize = m_burnEngine.EstimatedByteSize;
            AudioCDBurner audioBurner = m_burnEngine as AudioCDBurner;
            if (audioBurner != null)
                m_dEstimatedTimeSize = audioBurner.EstimatedTimeSize;
        }

        /// <summary>
        /// Pushes the current SlideShowOptions onto every slide already added. Transition IDs are
        /// left alone for random effects, so each slide keeps the one it was given.
        /// </summary>
        public void SetSlidesOptions()
        {
            VideoAndSlideshowBurner sonicEngine = m_burnEngine as VideoAndSlideshowBurner;
            if (sonicEngine == null)
            {
                throw new CommonUIManagedException(
                    0,
                    "error.intialize.burning.engine",
                    D3DApp.theApp.Name);
            }

            if (SlideShowOptions != null)
            {
                VideoAndSlideshowBurner.PiRGBColor backgroundColor =
                    new VideoAndSlideshowBurner.PiRGBColor(
                    SlideShowOptions.BackgroundColor.R,
                    SlideShowOptions.BackgroundColor.G,
                    SlideShowOptions.BackgroundColor.B);
                // Goes through the property setters so the fit/loop choice and the soundtrack each
                // refresh the size estimate.
                FitSlidesToAudio = SlideShowOptions.FitDurationToMusic;
                SlideBackgroundAudioFile = SlideShowOptions.SoundTrackFile;

                sonicEngine.SetAllBackgroundColors(backgroundColor);
                sonicEngine.SetAllSlideDurations((double)SlideShowOptions.Duration);
                sonicEngine.SetAllTransitionDurations(2.0f);
                if (!SlideShowOptions.IsRandomEffect)
                    sonicEngine.SetAllTransitionIDs(SlideShowOptions.TransitionID);
            }
        }
        /// <summary>
        /// Private write-only setter used by the constructor; null is ignored, otherwise the cache
        /// folder is opened first and stylesets are then loaded from the same root.
        /// </summary>
        string InstalledStylePath
        {
            set
            {
                if (value == null)
                    return;
                m_szStylesPath = value == null ? "" : value;
                CreateCache(m_szStylesPath);
                LoadStylesets(m_szStylesPath);
            }
        }

        /// <summary>
        /// Fills in a default disc name from resources when none is set, applies the chosen style
        /// for every non-music wizard, then starts the burn. Exceptions, such as a style that was
        /// never resolved, are shown instead of thrown.
        /// </summary>
        public void Burn()
        {
            try
            {
                if (DiscName == null || DiscName.Length == 0)
                {
                    string szTmp = ResourceManager.theResourceManager.GetString(0, "disc.name.default");
                    // Falls back to a built-in name when the resource is missing.
                    DiscName = szTmp != null ? szTmp : "DMX Test Disc";
                }
                if (m_type != BurnOptions.WIZARD_TYPE.MUSIC)
                {
                    SetStyle();
                }

                BeginBurn();
            }
            catch (Exception ex)
            {
                ErrorMessageBox.ShowError(ex);
            }
        }
        /// <summary>
        /// Device chosen by SelectDevice; null until a selection succeeds and after Dispose.
        /// </summary>
        private BurnDevice m_device;
        public BurnDevice theCurrentDevice
        {
            get { return m_device; }
        }
        /// <summary>
        /// Resolves SelectedDeviceIndex through GetDevice. m_device is cleared first, so a failed
        /// lookup leaves no device and throws "error.no.recordable.devices".
        /// </summary>
        public void SelectDevice()
        {
            BurnDevice device = null;
            m_device = null;
            device = GetDevice((UInt32)SelectedDeviceIndex);
            if (device != null)
            {
                m_device = device;
            }
            else
            {
                if (m_device == null)
                    throw new CommonUIManagedException(0, "error.no.recordable.devices", D3DApp.theApp.AppName);
            }
        }
        /// <summary>
        /// Selects the device, refreshes its status, then decides whether the disc can be burned:
        /// the drive must be ready, the media must match the project (DVD media for a DVD project,
        /// CD-R or CD-RW for a CD project) and it must be blank, erasable or writable. Example: a
        /// ready CD-R in a DVD project gives false with label "CD-R Disc is Ready.". A selection
        /// failure is shown and returns false.
        /// </summary>
        public bool CheckIfMediaReady()
        {
            try
            {
                SelectDevice();
            }
            catch (Exception ex)
            {
                ErrorMessageBox.ShowError(ex);
                return false;
            }

            bool result = true;
            // DeviceState and the media properties below are read after this refresh.
            m_device.CheckDeviceStatus();

            // check drive for disc
            string szDriveState = "";
            // Only kStateReady lets the media checks run; busy, in use, no disc and any other
            // state give false.
            switch (m_device.DeviceState)
            {
                case BurnDevice.State.kStateReady:
                    szDriveState = "Disc is Ready.";
                    result = true;
                    break;

                case BurnDevice.State.kStateBusy:
                    szDriveState = "is Busy.";
                    result = false;
                    break;

                case BurnDevice.State.kStateInUseByOthers:
                    szDriveState = "is in use.";
                    result = false;
                    break;

                case BurnDevice.State.kStateNoReady:
                    // The drive could not find a disc
                    szDriveState = "No Media.";
                    result = false;
                    break;

                default:
                    result = false;
                    break;
            }
            if (result == true) // CREcordaable media present, determine type
            {
                switch (m_device.MediaType)
                {
                    case BurnDevice.Type.kTypeDVDRW:
                        m_mediaTypeLabel = "DVD-RW";
                        if (!m_bDVD)
                            result = false;
                        break;
                    case BurnDevice.Type.kTypeDVDPlusRW:
                        m_mediaTypeLabel = "DVD+RW";
                        if (!m_bDVD)
                            result = false;
                        break;
                    case BurnDevice.Type.kTypeDVDPlusR:
                        m_mediaTypeLabel = "DVD+R";
                        if (!m_bDVD)
                            result = false;
                        break;
                    case BurnDevice.Type.kTypeDVDR:
                        m_mediaTypeLabel = "DVD-R";
                        if (!m_bDVD)
                            result = false;
                        break;
                    case BurnDevice.Type.kTypeCDR:
                        m_mediaTypeLabel = "CD-R";
                        // m_bMediaIsDVD is cleared only by the CD media types here; MediaSize
                        // reads it.
                        m_bMediaIsDVD = false;
                        if (!m_bDVD)
                            result = true;
                        else
                            result = false;

                        break;
                    case BurnDevice.Type.kTypeCDRW:
                        m_mediaTypeLabel = "CD-RW";
                        m_bMediaIsDVD = false;
                        if (!m_bDVD)
                            result = true;
                        else
                            result = false;
                        break;
                    case BurnDevice.Type.kTypeCDROM:
                        m_mediaTypeLabel = "CDROM";
                        m_bMediaIsDVD = false;
                        result = false;
                        break;
                    case BurnDevice.Type.kTypeDVDRAM:
                        m_mediaTypeLabel = "DVD RAM";
                        if (!m_bDVD)
                            result = false;
                        break;

                    case BurnDevice.Type.kTypeDVDROM:
                        m_mediaTypeLabel = "DVD ROM";
                        result = false;
                        break;
                    case BurnDevice.Type.kTypeUnknown:
                        m_mediaTypeLabel = "Unknown";
                        result = false;
                        break;
                    default:
                        {
                            m_mediaTypeLabel = "";
                            result = false;
                        }
                        break;

                } // switch type

                // Media that matches the project but is neither blank, erasable nor writable is
                // still rejected.
                if (result == true && m_device.MediaIsBlank == false && m_device.MediaIsErasable == false
                    && m_device.MediaIsWritable == false)
                    result = false;

            } // if result is true
            // Appends the drive state text, giving labels such as "DVD+R Disc is Ready.".
            m_mediaTypeLabel = m_mediaTypeLabel + " " + szDriveState;
            return result;
        }


        /// <summary>
        /// Looks up the name at idx in m_listDriveNames and returns the first loaded drive whose
        /// Vendor equals it, so drives with the same vendor string resolve to the first. An
        /// out-of-range index shows a message box and returns null.
        /// </summary>
        protected BurnDevice GetDevice(UInt32 idx)
        {
            if (m_listDriveNames == null)
                return null;
            BurnDevice sreturn = null;

            if (idx < 0 || idx >= m_listDriveNames.Count)
            {
                string szStr = ResourceManager.theResourceManager.GetString(0, "error.device.does.not.exist");
                MessageBox.Show(szStr, null, MessageBox.DMXMessageBoxButtons.OK, 0L);
                return null;
            }
            string szValue = m_listDriveNames[(int)idx];
            foreach (BurnDevice devTempObj in m_listDrives)
            {
                if (devTempObj.Vendor.Equals(szValue))
                {
                    sreturn = devTempObj;
                    break;
                }
            }
            return sreturn;

        }
        /// <summary>
        /// Keeps only drives that can burn CD or DVD. The default index becomes the first
        /// DVD-capable drive in this list, or 0 when there is none; an index already chosen is
        /// kept.
        /// </summary>
        private void LoadDevices()
        {
            int nDevicesCount = (int)m_burnEngine.DeviceCount;
            m_listDrives.Clear();
            for (int i = 0; i < nDevicesCount; ++i)
            {
                BurnDevice device = m_burnEngine.GetDevice((uint)i);
                if (device.CanBurnCD || device.CanBurnDVD)
                {
                    m_listDrives.Add(device);
                    // SelectedDeviceIndex is -1 until the first DVD drive sets it, so later DVD
                    // drives do not change it.
                    if (device.CanBurnDVD && SelectedDeviceIndex < 0)
                        m_nDevice = m_listDrives.Count - 1;
                }
            }
            if (SelectedDeviceIndex < 0)
                m_nDevice = 0;
        }



        /// <summary>
        /// Asks the style-capable engine for a native bitmap handle and converts it; music wizards
        /// and a zero handle give null.
        /// </summary>
        System.Drawing.Bitmap GetStyleThumb(string szStyleset, string szStyle, ushort uWidth, ushort uHeight)
        {
            IntPtr hBitmap = (IntPtr)0;
            if (BurnOptions.WIZARD_TYPE.SLIDESHOW == m_type ||
                BurnOptions.WIZARD_TYPE.VIDEO == m_type)
            {
                VideoAndSlideshowBurner bur1 = m_burnEngine as VideoAndSlideshowBurner;
                if (bur1 == null)
                    return null;
                hBitmap = bur1.GetStyleThumb(szStyleset, szStyle, (uint)uWidth, (uint)uHeight);
            }
            else if (BurnOptions.WIZARD_TYPE.AUDIODVD == m_type)
            {
                AudioDVDBurner bur3 = m_burnEngine as AudioDVDBurner;
                if (bur3 == null)
                    return null;
                hBitmap = bur3.GetStyleThumb(szStyleset, szStyle, (uint)uWidth, (uint)uHeight);
            }
            else
            {
                return null; // no style support for other modes
            }
            if (hBitmap.ToInt32() == 0)
                return null;

            // Image.FromHbitmap builds a managed Bitmap from the GDI handle.
            System.Drawing.Bitmap bmpReturn = System.Drawing.Image.FromHbitmap(hBitmap);
            return bmpReturn;
        }
        /// <summary>
        /// Works on the flat style index: setting StyleIndex resolves m_Styleset, then the style
        /// and its set are rendered and wrapped in a texture named after the style. Reading Styles
        /// first makes sure the list and the per-set counts exist.
        /// </summary>
        public DirectUITexture GetStyleThumb(int styleIndex, ushort uWidth, ushort uHeight)
        {
            if (Styles == null)
                return null;
            StyleIndex = styleIndex;

            string styleset = m_Styleset.Name;
            string style = m_szStyleList[StyleIndex];

            System.Drawing.Bitmap bmp = GetStyleThumb(styleset, style, uWidth, uHeight);
            if (bmp == null)
                return null;

            DirectUITexture texture = new DirectUITexture(style, bmp);
            return texture;
        }

        /// <summary>
        /// Builds the name list once from the loaded drives; a DVD project lists only DVD-capable
        /// drives, a CD project lists all. Later calls return the same list even if drives change.
        /// </summary>
        public StringCollection GetRecordingDevices()
        {
            if (m_listDriveNames == null)
            {
                m_listDriveNames = new StringCollection();
                for (int i = 0; i < m_listDrives.Count; ++i)
                {
                    BurnDevice device = m_listDrives[i] as BurnDevice;
                    if (device != null)
                    {
                        if ((m_bDVD && device.CanBurnDVD) || !m_bDVD)
                            m_listDriveNames.Add((string)(device.Vendor));
                    }
                }
            }
            return m_listDriveNames;
        }

        /// <summary>
        /// Passed straight through to the engine.
        /// </summary>
        public string DiscName
        {
            get
            {
                return (string)m_burnEngine.DiscName;
            }
            set
            {
                m_burnEngine.DiscName = value;
            }
        }

        /// <summary>
        /// Reads the current device, so a successful SelectDevice must come first.
        /// </summary>
        public bool IsMediaBlank
        {
            get
            {
                return (bool)theCurrentDevice.MediaIsBlank;
            }
        }

        /// <summary>
        /// Also reads the current device and needs it selected.
        /// </summary>
        public bool IsMediaDoubleLayer
        {
            get
            {
                return (bool)theCurrentDevice.MediaIsDualLayer;
            }
        }

        /// <summary>
        /// True when at least one DVD recorder was counted, using the cached count from
        /// GetDVDRecorders.
        /// </summary>
        public static bool CanDVD
        {
            get
            {
                return GetDVDRecorders() > 0;
            }
        }

        /// <summary>
        /// Assumed true until CheckIfMediaReady sees CD media.
        /// </summary>
        bool m_bMediaIsDVD = true;
        /// <summary>
        /// Reset to false after each burn that completes without cancel; this class does not read
        /// it.
        /// </summary>
        public bool HasCheckedForErase = false;
        /// <summary>
        /// Requires a selected device; true only for kStateReady as last refreshed by
        /// CheckDeviceStatus.
        /// </summary>
        public bool HasMedia
        {
            get
            {
                //BURN ENGINE SAYS MEDIA IN DRIVE!
                return m_device.DeviceState == BurnDevice.State.kStateReady;
            }
        }

        /// <summary>
        /// Builds the flat style list the first time it is read, or while it is empty, recording
        /// each set's style count for StyleIndex. If the thumbnail cache was empty it renders a 240
        /// by 150 thumbnail for every style and saves the cache. Example: sets with 3 and 4 styles
        /// give 7 names and counts 3 and 4. Music wizards have no stylesets and get an empty list.
        /// </summary>
        public StringCollection Styles
        {
            get
            {
                if (m_szStyleList == null)
                    m_szStyleList = new StringCollection();
                else if (m_szStyleList.Count > 0)
                    return m_szStyleList;

                m_listStyles.Clear();

                if (BurnOptions.WIZARD_TYPE.SLIDESHOW == m_type ||
                    BurnOptions.WIZARD_TYPE.VIDEO == m_type)
                {
                    VideoAndSlideshowBurner vidburner = m_burnEngine as VideoAndSlideshowBurner;
                    if (vidburner == null)
                        return null;
                    m_stylesets = vidburner.GetStylesetList();
                }
                else if (BurnOptions.WIZARD_TYPE.AUDIODVD == m_type)
                {
                    AudioDVDBurner audburner = m_burnEngine as AudioDVDBurner;
                    if (audburner == null)
                        return null;
                    m_stylesets = audburner.GetStylesetList();
                }

                // Tested once before the loop, so either every style gets a thumbnail rendered or
                // none does.
                bool bCacheEmpty = m_cache.IsEmpty();

                if (m_stylesets != null && m_stylesets.Length > 0)
                {
                    for (int i = 0; i < m_stylesets.Length; ++i)
                    {
                        string[] list = m_stylesets[i].GetStyleList();
                        m_listStyles.Add(list.Length);
                        for (int j = 0; j < list.Length; ++j)
                        {
                            m_szStyleList.Add(list[j]);
                            if (bCacheEmpty)
                            {
                                System.Drawing.Bitmap bmp = GetStyleThumb(m_stylesets[i].Name, list[j], 240, 150);
                                AddCacheThumb(m_stylesets[i].Name, list[j], bmp);
                            }
                        }
                    } // for set each
                }
                if (bCacheEmpty)
                    SaveCache(m_szStylesPath);
                return m_szStyleList;
            }
        }
        /// <summary>
        /// Set when a thumbnail is added, so SaveCache knows whether to write the cache or only
        /// close it.
        /// </summary>
        bool m_bNeedSaveCache = false;
        private void AddCacheThumb(string szStyleset, string szStyle, System.Drawing.Bitmap bmp)
        {
            if (m_cache == null)
                return;
            // The key is the styleset name and style name joined by a backslash.
            string szKey = szStyleset + "\\" + szStyle;
            m_cache.AddCacheThumb(szKey, bmp);
            if (!m_bNeedSaveCache)
                m_bNeedSaveCache = true;
        }

        private System.Drawing.Bitmap GetCacheThumb(string szStyleset, string szStyle)
        {
            return null;
        }
        bool m_bIsNTSC;
        /// <summary>
        /// Writes the cache to the NTSC or PAL subfolder if thumbnails were added, otherwise just
        /// closes it. Either way m_cache becomes null, so later cache calls do nothing.
        /// </summary>
        private void SaveCache(string path)
        {
            if (m_cache == null)
                return;
            if (m_bNeedSaveCache)
            {
                string szTemp = "\\NTSC";
                if (!m_bIsNTSC)
                    szTemp = "\\PAL";
                m_cache.SaveCache(path + szTemp);
                m_bNeedSaveCache = false;
            }
            else
                m_cache.CloseCache();
            m_cache = null;
        }
        /// <summary>
        /// Opens the cache in the NTSC or PAL subfolder of path; it must run before SaveCache,
        /// which nulls m_cache.
        /// </summary>
        private void CreateCache(string path)
        {
            if (m_cache == null)
                return;

            string szTemp = "\\NTSC";
            if (!m_bIsNTSC)
                szTemp = "\\PAL";

            m_cache.CreateCache(path + szTemp);
        }
        /// <summary>
        /// Returns the file name without its last extension; if FileInfo rejects the input, the
        /// original string is returned unchanged.
        /// </summary>
        private string GetNameFromFilename(string filename)
        {
            string path = filename;
            try
            {
                System.IO.FileInfo info = new System.IO.FileInfo(filename);
                path = info.Name;
                int nPos = path.LastIndexOf(".");
                if (nPos >= 0)
                    path = path.Substring(0, nPos);
            }
            catch
            {
                // Do nothing. Use path
            }
            return path;
        }
        /// <summary>
        /// The limit is 35 characters, 25 when the current style name contains "Thumbnail", and 3
        /// less for non-DVD projects. Longer text keeps limit minus 3 characters plus "...".
        /// Example: a 40-character title on a DVD with an ordinary style keeps 32 characters and
        /// ends up 35 long.
        /// </summary>
        private string TruncateTitle(string strName)
        {
            if (strName == null)
                return null;
            string strTemp = strName;
            int nMaxTitleSize = 35;
            if (m_szStyleList != null && StyleIndex >= 0 && StyleIndex < m_szStyleList.Count && m_szStyleList[StyleIndex].IndexOf("Thumbnail") >= 0)
                nMaxTitleSize = 25;
            if (m_bDVD == false)
                nMaxTitleSize = nMaxTitleSize - 3;
            if (strTemp.Length > nMaxTitleSize)
            {
                strTemp = strTemp.Substring(0, nMaxTitleSize - 3);
                strTemp = strTemp + "...";
            }
            return strTemp;
        }
        /// <summary>
        /// Position in the drive-name list; -1 until LoadDevices picks a default.
        /// </summary>
        int m_nDevice = -1;
        /// <summary>
        /// Negative values are ignored; a new value selects the device at once, and SelectDevice
        /// throws when it cannot be resolved.
        /// </summary>
        public int SelectedDeviceIndex
        {
            get
            {
                return m_nDevice;
            }
            set
            {
                if (value < 0)
                    return;
                if (m_nDevice != value)
                {
                    m_nDevice = value;
                    SelectDevice();
                }
            }
        }
        /// <summary>
        /// Number of loaded burning-capable drives, not of the filtered name list.
        /// </summary>
        int DeviceCount
        {
            get
            {
                return m_listDrives.Count;
            }
        }

        private ArrayList m_listDrives = null;
        private StringCollection m_listDriveNames = null;
        /// <summary>
        /// Last value computed by MediaSize.
        /// </summary>
        ulong m_mediaSize = 0;
        /// <summary>
        /// Decided in the constructor; it drives device filtering, media checks and title length.
        /// </summary>
        bool m_bDVD = true;// video cd or dvd
        StringCollection m_listSelectedFiles = new StringCollection();

        StringCollection m_listExcludedFiles = new StringCollection();
        public ulong EstimatedByteSize
        {
            get
            {
                return m_uEstimatedByteSize;
            }
        }

        /// <summary>
        /// False for every engine except video/slideshow.
        /// </summary>
        public bool CanFitSlidesToAudio
        {
            get
            {
                VideoAndSlideshowBurner slideBurner = m_burnEngine as VideoAndSlideshowBurner;
                if (slideBurner == null)
                    return false;
                return slideBurner.CanFitSlidesToAudio;
            }
        }

        /// <summary>
        /// Null or empty titles are ignored, as is any non-slideshow engine.
        /// </summary>
        public string SlideshowTitle
        {
            set
            {
                if (value == null || value.Length == 0)
                    return;
                VideoAndSlideshowBurner slideBurner = m_burnEngine as VideoAndSlideshowBurner;
                if (slideBurner == null)
                    return;
                slideBurner.SlideshowTitle = value;
            }
        }
        //TRANSITION_TYPE_NONE = 0
        //TRANSITION_TYPE_FLIPPER = 1
        //TRANSITION_TYPE_TWOWINDS_UP = 2
        //TRANSITION_TYPE_TWOWINDS_DOWN = 3
        //TRANSITION_TYPE_TWOWINDS_LEFT = 4
        //TRANSITION_TYPE_CHECKERS = 5
        //TRANSITION_TYPE_CROSSFADE_LOWMOTION = 6
        //TRANSITION_TYPE_SLIDE_LEFT = 7
        //TRANSITION_TYPE_SLIDE_RIGHT = 8
        //TRANSITION_TYPE_SLIDE_UP = 9
        //TRANSITION_TYPE_SLIDE_DOWN = 10
        //TRANSITION_TYPE_SLIDE_CORNER_TOP_LEFT = 11
        //TRANSITION_TYPE_CROSSFADE_UP_LOWMOTION = 12
        //TRANSITION_TYPE_CROSSFADE_DOWN = 13
        //TRANSITION_TYPE_CROSSFADE_RIGHT = 14
        //TRANSITION_TYPE_CROSSFADE_LEFT = 15
        //TRANSITION_TYPE_CROSSFADE_UP = 16
        //TRANSITION_TYPE_BOUNCE_TO_CENTER = 17
        //TRANSITION_TYPE_TILES_ON_TOP = 18
        //TRANSITION_TYPE_TWILIGHT_ZONE = 19
        //TRANSITION_TYPE_ZOOM_RANDOM = 20
        public void SetTransitionIDForAll(long transID)
        {

            // Applies one transition ID to every slide and refreshes the estimate; a non-slideshow
            // engine throws.
            VideoAndSlideshowBurner slideBurner = m_burnEngine as VideoAndSlideshowBurner;
            if (slideBurner == null)
            {
                throw new CommonUIManagedException(
                    0,
                    "error.intialize.burning.engine",
                    D3DApp.theApp.Name);
            }

            slideBurner.SetAllTransitionIDs(transID);
            m_uEstimatedByteSize = slideBurner.EstimatedByteSize;
        }

        public void SetSlideDurationForAll(int duration)
        {

            // Same pattern as SetTransitionIDForAll, for the slide duration in the engine's double
            // form.
            VideoAndSlideshowBurner slideBurner = m_burnEngine as VideoAndSlideshowBurner;
            if (slideBurner == null)
            {
                throw new CommonUIManagedException(
                    0,
                    "error.intialize.burning.engine",
                    D3DApp.theApp.Name);
            }
            slideBurner.SetAllSlideDurations((double)duration);
            m_uEstimatedByteSize = slideBurner.EstimatedByteSize;
        }

        public void SetBKColorForAll(System.Drawing.Color color)
        {
            // Copies only the R, G and B channels; alpha is not passed on.
            VideoAndSlideshowBurner slideBurner = m_burnEngine as VideoAndSlideshowBurner;
            if (slideBurner == null)
            {
                throw new CommonUIManagedException(
                    0,
                    "error.intialize.burning.engine",
                    D3DApp.theApp.Name);
            }
            VideoAndSlideshowBurner.PiRGBColor bkColor = new VideoAndSlideshowBurner.PiRGBColor(
                color.R,
                color.G,
                color.B);
            slideBurner.SetAllBackgroundColors(bkColor);
            m_uEstimatedByteSize = slideBurner.EstimatedByteSize;
        }

        /// <summary>
        /// Maps a UI list position to an engine transition ID: 0 and 1 both give 0, 2 to 7 give 6
        /// to 11, 8 to 11 give 13 to 16, 12 to 15 give 1 to 4, 16 to 19 give 17 to 20, and 20 gives
        /// 5. Any other index returns 0, and ID 12 has no index.
        /// </summary>
        public long TransitionIndexToID(int index)
        {
            long transID = 0;
            //TRANSITION_TYPE_NONE = 0
            //TRANSITION_TYPE_FLIPPER = 1
            //TRANSITION_TYPE_TWOWINDS_UP = 2
            //TRANSITION_TYPE_TWOWINDS_DOWN = 3
            //TRANSITION_TYPE_TWOWINDS_LEFT = 4
            //TRANSITION_TYPE_CHECKERS = 5
            //TRANSITION_TYPE_CROSSFADE_LOWMOTION = 6
            //TRANSITION_TYPE_SLIDE_LEFT = 7
            //TRANSITION_TYPE_SLIDE_RIGHT = 8
            //TRANSITION_TYPE_SLIDE_UP = 9
            //TRANSITION_TYPE_SLIDE_DOWN = 10
            //TRANSITION_TYPE_SLIDE_CORNER_TOP_LEFT = 11
            //TRANSITION_TYPE_CROSSFADE_UP_LOWMOTION = 12
            //TRANSITION_TYPE_CROSSFADE_DOWN = 13
            //TRANSITION_TYPE_CROSSFADE_RIGHT = 14
            //TRANSITION_TYPE_CROSSFADE_LEFT = 15
            //TRANSITION_TYPE_CROSSFADE_UP = 16
            //TRANSITION_TYPE_BOUNCE_TO_CENTER = 17
            //TRANSITION_TYPE_TILES_ON_TOP = 18
            //TRANSITION_TYPE_TWILIGHT_ZONE = 19
            //TRANSITION_TYPE_ZOOM_RANDOM = 20
            switch (index)
            {
                case 0:
                case 1:
                    transID = 0;
                    break;
                case 2:
                    transID = 6;
                    break;
                case 3:
                    transID = 7;
                    break;
                case 4:
                    transID = 8;
                    break;
                case 5:
                    transID = 9;
                    break;
                case 6:
                    transID = 10;
                    break;
                case 7:
                    transID = 11;
                    break;
                case 8:
                    transID = 13;
                    break;
                case 9:
                    transID = 14;
                    break;
                case 10:
                    transID = 15;
                    break;
                case 11:
                    transID = 16;
                    break;
                case 12:
                    transID = 1;
                    break;
                case 13:
                    transID = 2;
                    break;
                case 14:
                    transID = 3;
                    break;
                case 15:
                    transID = 4;
                    break;
                case 16:
                    transID = 17;
                    break;
                case 17:
                    transID = 18;
                    break;
                case 18:
                    transID = 19;
                    break;
                case 19:
                    transID = 20;
                    break;
                case 20:
                    transID = 5;
                    break;

            } // switch end
            return transID;
        }

        /// <summary>
        /// The assigned value is ignored; the choice comes from
        /// SlideShowOptions.FitDurationToMusic, so SlideShowOptions must be set. Fitting is used
        /// only when asked for and the engine reports it possible; otherwise audio loops, and when
        /// fitting was asked for but impossible the option's duration is reset to 5.
        /// </summary>
        public bool FitSlidesToAudio
        {
            set
            {
                // Fit duration to Audio after setting SlideDuration
                VideoAndSlideshowBurner slideBurner = m_burnEngine as VideoAndSlideshowBurner;
                if (slideBurner == null)
                    return;
                if (!SlideShowOptions.FitDurationToMusic)
                {
                    slideBurner.FitSlidesToAudio = false;
                    slideBurner.LoopSlideAudio = true;
                }
                else if (slideBurner.CanFitSlidesToAudio)
                {
                    slideBurner.FitSlidesToAudio = true;
                    slideBurner.LoopSlideAudio = false;
                }
                else
                {
                    slideBurner.FitSlidesToAudio = false;
                    slideBurner.LoopSlideAudio = true;
                    SlideShowOptions.Duration = 5;
                }
                m_uEstimatedByteSize = slideBurner.EstimatedByteSize;

            }
        }

        /// <summary>
        /// Releases the thread blocked in CancelBurn.
        /// </summary>
        private void CancelComplete()
        {
            m_burnEngine.BurnDevice = null;
            m_eventCancel.Set();
        }
        /// <summary>
        /// Called by the progress handler on completion. A cancelled burn only signals the cancel
        /// event and does not raise OnBurnComplete.
        /// </summary>
        private void Complete()
        {
            m_bIsBurning = false;
            m_burnEngine.BurnDevice = null;
            if (m_bCancel)
            {
                m_bCancel = false;
                CancelComplete();
                return;
            }
            HasCheckedForErase = false;
            if (OnBurnComplete != null)
                OnBurnComplete.Invoke(null, null);

        }

        /// <summary>
        /// Clears burning state and detaches the device; no event is raised.
        /// </summary>
        private void Error()
        {
            m_bIsBurning = false;
            m_burnEngine.BurnDevice = null;
        }
        private void CancelEnable(bool bEnable)
        {
            if (OnCancelEnable != null)
            {
                OnCancelEnable.Invoke(bEnable);
            }

        }
        /// <summary>
        /// Created on the first burn and reused afterwards, keeping its delegate subscriptions.
        /// </summary>
        private BurnProgressHandler m_progressHandler = null;
        /// <summary>
        /// Attaches the selected device, registers the progress handler and starts the engine;
        /// failures are shown and not rethrown.
        /// </summary>
        private void BeginBurn()
        {
            m_burnEngine.BurnDevice = m_device;
            try
            {
                m_bIsBurning = true;

                if (m_progressHandler == null)
                {
                    m_progressHandler = new BurnProgressHandler(BurnProgressBar);
                    m_progressHandler.DoComplete += new BurnProgressHandler.CompleteEventHandler(Complete);
                    m_progressHandler.DoError += new BurnProgressHandler.ErrorEventHandler(Error);
                    m_progressHandler.DoCancelEnabled += new BurnProgressHandler.NotifyCancelEnabled(CancelEnable);
                }
                else
                {
                    m_progressHandler.SetFields(BurnProgressBar);
                }

                m_burnEngine.SetBurnProgressHandler(m_progressHandler);

                m_burnEngine.BeginBurn();
            }
            catch (Exception ex)
            {
                ErrorMessageBox.ShowError(ex);

            }

        }
        /// <summary>
        /// Applies the styleset and flat-indexed style chosen through StyleIndex. Any wizard other
        /// than video or slideshow takes the audio DVD path, which is why Burn skips this for
        /// music. Throws when m_Styleset has not been resolved.
        /// </summary>
        private void SetStyle()
        {
            if (BurnOptions.WIZARD_TYPE.SLIDESHOW == m_type ||
                BurnOptions.WIZARD_TYPE.VIDEO == m_type)
            {
                VideoAndSlideshowBurner bur1 = m_burnEngine as VideoAndSlideshowBurner;
                if (bur1 == null || m_Styleset == null)
                {
                    throw new CommonUIManagedException(
                        0,
                        "error.intialize.burning.engine");
                }
                bur1.SetStyle(m_Styleset.Name, m_szStyleList[(int)StyleIndex]);
            }
            else
            {
                AudioDVDBurner bur3 = m_burnEngine as AudioDVDBurner;
                if (bur3 == null || m_Styleset == null)
                {
                    throw new CommonUIManagedException(
                        0,
                        "error.intialize.burning.engine");
                }
                bur3.SetStyle(m_Styleset.Name, m_szStyleList[(int)StyleIndex]);

            }

        }
        /// <summary>
        /// Loads the unsupported-extension list from resources on first use, splitting it on the
        /// "extension.delimiter" characters, a backslash by default. The file's extension is
        /// lowercased with its dot, so entries must be lowercase and start with a dot. If the
        /// resource is missing every file is supported and the lookup is repeated on each call.
        /// </summary>
        private bool IsFileSupported(System.IO.FileInfo fi)
        {
            bool bSupported = true;
            if (m_slExtNotSupported == null)
            {
                string szExtNotSupported = ResourceManager.theResourceManager.GetString(
                    0, "burn.extensions.not.supported");

                if (szExtNotSupported != null)
                {
                    string separator = ResourceManager.theResourceManager.GetString(
                        0, "extension.delimiter");
                    if (separator == null)
                        separator = "\\";
                    char[] delimit = separator.ToCharArray();
                    // The count argument equals the string length, so it never cuts the number of
                    // pieces.
                    m_slExtNotSupported = szExtNotSupported.Split(delimit, szExtNotSupported.Length);
                }
            }
            if (m_slExtNotSupported != null)
            {
                for (int i = 0; i < m_slExtNotSupported.Length; ++i)
                {
                    if (fi.Extension.ToLower().Equals(m_slExtNotSupported[i]))
                    {
                        bSupported = false;
                    }
                }
            }
            return bSupported;
        }

        private string[] m_slExtNotSupported = null;
        /// <summary>
        /// Refreshed from the engine after each change, so reads do not call into the engine.
        /// </summary>
        ulong m_uEstimatedByteSize = 0;
        public double EstimatedTimeSize
        {
            get
            {
                return m_dEstimatedTimeSize;
            }
        }
        double m_dEstimatedTimeSize;

        /// <summary>
        /// Only audio CD engines report a time capacity; others report 0. Needs a selected device.
        /// </summary>
        public double MediaTimeCapacity
        {
            get
            {
                AudioCDBurner cdEngine = m_burnEngine as AudioCDBurner;
                if (cdEngine == null)
                    return 0;
                return m_device.MediaTimeCapacity;
            }
        }
        /// <summary>
        /// With usable media it returns the disc capacity, except that a DVD project on CD media
        /// whose estimate meets or exceeds that capacity returns 0. Otherwise it uses the engine's
        /// default size.
        /// </summary>
        public ulong MediaSize
        {
            get
            {
                if (HasMedia && (m_device.MediaIsBlank || m_device.MediaIsErasable || m_device.MediaIsWritable))
                {
                    if (m_bDVD && !m_bMediaIsDVD && EstimatedByteSize >= m_device.MediaCapacity)
                        // we want to make a NTSC DVD but only have CDR
                        return 0;
                    m_mediaSize = m_device.MediaCapacity;
                }
                else
                    m_mediaSize = m_burnEngine.DefaultMediaSize;
                // not blank, etc...assume a blank 4.7G DVD wiht same video standard
                return m_mediaSize;
            }
        }
        /// <summary>
        /// Set in BeginBurn, cleared by Complete and Error.
        /// </summary>
        bool m_bIsBurning = false; // for progressChange
        public bool IsBurning { get { return m_bIsBurning; } }
        bool m_bCancel = false;
        /// <summary>
        /// Blocks the caller until the engine reports completion: the flag and event are prepared
        /// before asking the engine to cancel, then Complete sees the flag and releases the wait
        /// through CancelComplete.
        /// </summary>
        public void CancelBurn()
        {
            m_bCancel = true;
            m_eventCancel = new ManualResetEvent(false);
            m_burnEngine.CancelBurn();
            m_eventCancel.WaitOne();
        }

        /// <summary>
        /// Slide settings fixed at construction, except Duration and FitDurationToMusic, which can
        /// be changed later; FitSlidesToAudio may reset Duration.
        /// </summary>
        public class SlideOptions
        {
            private bool m_bFitDurationToMusic;
            private long m_transID;
            private int m_duration;
            private bool m_bDisplayCaptions;
            private string m_strSoundPath;
            /// <summary>
            /// When true, AddSlides picks a random transition per slide and SetSlidesOptions leaves
            /// transitions alone.
            /// </summary>
            public bool IsRandomEffect = false;
            private System.Drawing.Color m_color = System.Drawing.Color.Black;

            public SlideOptions(long transID, int duration, bool bDisplayCaptions, bool bFitDurationToMusic, System.Drawing.Color backgroundColor, string soundtrackPath)
            {
                m_transID = transID;
                m_duration = duration;
                m_bDisplayCaptions = bDisplayCaptions;
                m_bFitDurationToMusic = bFitDurationToMusic;
                m_color = backgroundColor;
                m_strSoundPath = soundtrackPath;
            }

            public long TransitionID
            {
                get { return m_transID; }
            }

            public int Duration
            {
                get { return m_duration; }
                set { m_duration = value; }
            }

            public bool NeedDisplayCaptions
            {
                get { return m_bDisplayCaptions; }
            }

            public bool FitDurationToMusic
            {
                get { return m_bFitDurationToMusic; }
                set { m_bFitDurationToMusic = value; }
            }

            public System.Drawing.Color BackgroundColor
            {
                get { return m_color; }
            }

            public string SoundTrackFile
            {
                get { return m_strSoundPath; }
            }
        }

        /// <summary>
        /// Track metadata parsed from a "||"-separated string, with placeholder text kept for any
        /// field that is not found.
        /// </summary>
        public class TrackString
        {
            /// <summary>
            /// TITLE, TrackName and Project are aliases of TITLE_FIRST (0), and ARTIST is an alias
            /// of ARTIST_FIRST (1).
            /// </summary>
            public enum StringType
            {
                TITLE_FIRST = 0,
                ARTIST_FIRST = 1,
                TITLE = TITLE_FIRST,
                ARTIST = ARTIST_FIRST,
                TrackName = TITLE_FIRST,
                Project = TITLE_FIRST,
            }

            private string m_fileInfo;
            private string m_data;
            private string m_artist = "Unknown Artist";
            private string m_album = "UnKnown Album";
            private string m_title = "Unknow Title";

            public TrackString(string data, StringType type)
            {
                m_data = data;
                ParseString(type);
            }

            public string Album
            {
                get { return m_album; }
            }

            public string Title
            {
                get { return m_title; }
            }

            public string Artist
            {
                get { return m_artist; }
            }

            public string FileInfo
            {
                get { return m_fileInfo; }
            }

            /// <summary>
            /// Expects "first||second||album||path", where first and second are title and artist in
            /// the order given by type. Example with ARTIST_FIRST: "A||B||C||D" gives artist A,
            /// title B, album C and file D. With fewer than two separators nothing changes; with
            /// exactly two, only the first two fields are set and FileInfo stays null.
            /// </summary>
            private void ParseString(StringType type)
            {
                int nFirst = m_data.IndexOf("||");
                if (nFirst < 0)
                    return;
                int nSecond = m_data.IndexOf("||", nFirst + 2);
                if (nSecond < 0)
                    return;

                if (type == StringType.ARTIST_FIRST)
                {
                    m_artist = m_data.Substring(0, nFirst);
                    m_title = m_data.Substring(nFirst + 2, nSecond - nFirst - 2);
                }
                else if (type == StringType.TITLE_FIRST)
                {
                    m_title = m_data.Substring(0, nFirst);
                    m_artist = m_data.Substring(nFirst + 2, nSecond - nFirst - 2);
                }

                int nThird = m_data.IndexOf("||", nSecond + 2);
                if (nThird < 0)
                    return;
                m_album = m_data.Substring(nSecond + 2, nThird - nSecond - 2);
                m_fileInfo = m_data.Substring(nThird + 2);
            }

            /// <summary>
            /// Equal when all four parsed fields match; the raw source string is not compared.
            /// </summary>
            public override bool Equals(object obj)
            {
                bool bEqual = false;
                TrackString other = obj as TrackString;
                if (other != null)
                {
                    bEqual = this.Album == other.Album && Artist == other.Artist && FileInfo == other.FileInfo && Title == other.Title;
                }
                return bEqual;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }
    }
}
