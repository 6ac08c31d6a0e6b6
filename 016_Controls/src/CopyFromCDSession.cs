/*
 * Base wizard session for copying a CD. It finds drives holding audio CDs, offers format and
 * quality choices, and turns the chosen strings into reader settings through abstract hooks. It
 * also stores the device, the tracks, and the artist and album. Start builds
 * DestinationDirectory\Artist\Album from cleaned names, creates that folder and hands it to the
 * subclass's StartRip. Which quality options are allowed depends on the configuration's
 * all-bit-rates flag.
 */
using System;
using System.Collections.Specialized;

using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using SimpleBurnEngineManaged;

namespace CDRip
{
    public abstract class CopyFromCDSession : CopySession
	{		
		public string Artist;
        public string Album;
        public BeginTrackHandler OnBeginTrack;

        protected abstract void SetFormat(DiscReader.Format format);
        protected abstract void SetRate(uint rate);
        protected abstract void SetDevice(string device);

		public abstract MediaHandler GetMediaHandler();
		protected abstract void StartRip(string destDir);

        public StringCollection SelectedTrackString = null;         

        public CopyFromCDSession(CopyFromCDConfiguration configuration)
        {
            mConfiguration = configuration;
        }

        public StringCollection GetAudioCDDrivers()
        {
            MediaHandler handler = this.GetMediaHandler();
            
            StringCollection drivers = handler.GetAllAudioCDDrives();

    	    StringCollection result = new StringCollection();

			CDCollection cds;
			bool isAudioCD;
            foreach(string driver in drivers)
            {
				cds = handler.GetTracksForCD(driver);
				isAudioCD = true;
				// A drive qualifies only if every track reports FileType Audio; a drive whose
				// track list is empty also passes, since the loop never clears the flag.
				foreach (MediaTrack track in cds)
				{
					if (track.FileType != "Audio")
					{
						isAudioCD = false;
						break;
					}
				}
				if (isAudioCD)
					result.Add(driver);
            }

            return result;
        }

		public StringCollection GetFormatList()
		{
			StringCollection list = new StringCollection();
			list.AddRange(mFormatList);
			return list;
		}

		public StringCollection GetQualityList(string format)
		{
			StringCollection list = new StringCollection();
			// Only an exact MP3 picks the MP3 rates; any other string gets the WMA rates.
			if (format.Equals(mFormatList[0]))
				list.AddRange(mMP3Quality);
			else
				list.AddRange(mWMAQuality);
			return list;
		}

		public int GetHighestAvailableQuality()
		{
			// Without all-bit-rates mode only index 0 is allowed; with it, 5 is past every list's
			// last index, so the preference pane greys nothing.
			if (!mConfiguration.IsAllAudioBitRatesModeEnabled())
				return 0;
			else
				return 5;
		}

		public int GetDefaultQuality()
		{
			if (!mConfiguration.IsAllAudioBitRatesModeEnabled())
				return 0;
			else
				return 1;
		}

		public void SetFormat(string format)
		{
			if (format.Equals(mFormatList[0]))
				this.SetFormat(DiscReader.Format.MP3);
			else
				this.SetFormat(DiscReader.Format.WMA);
		}

		public void SetRate(string rateString)
		{
            char[] separator = new char[1] { ' ' };
            string[] parts = rateString.Split(separator, 2);
            // Takes the number before the first space and multiplies it by 1024, e.g. 128 Kbps
            // gives 128 * 1024 = 131072; a string without a leading number makes uint.Parse throw.
            uint rate = uint.Parse(parts[0]) * 1024;
			this.SetRate(rate);
		}

		public string Device
		{
			get
			{
				return this.mDevice;
			}
			set
			{
				this.mDevice = value;
				// Every assignment, even of the same name, reconfigures the reader's device.
				this.SetDevice(mDevice);
			}
		}

		public void SetCopyTrack(CDCollection tracks, int[] trackIndex)
		{
			mTracks = tracks;
            mTrackIndex = trackIndex;
        }

		public CDCollection GetCopyTrack()
		{
			return mTracks;
		}

        public int[] GetCopyTrackIndex()
        {
            return mTrackIndex;
        }

        private CopyFromCDConfiguration mConfiguration;

        private string[] mFormatList  = new string[] {"MP3", "WMA"};
        private string[] mMP3Quality  = new string[] {"96 Kbps", "128 Kbps", "192 Kbps", "320 Kbps"};
        private string[] mWMAQuality  = new string[] {"64 Kbps", "96 Kbps", "128 Kbps"};
	
		private string mDevice = "";
		private CDCollection mTracks;
        private int[] mTrackIndex;

        private string CalculateDirPath()
        {
            // Characters Windows forbids in names become '-', e.g. AC/DC becomes AC-DC; Artist and
            // Album are overwritten with the cleaned values.
            char[] pathSymbol = new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };
            foreach (char ch in pathSymbol)
            {
                this.Artist = this.Artist.Replace(ch, '-');
                this.Album  = this.Album.Replace(ch, '-');
            }

            string path = this.DestinationDirectory;
            path = path + System.IO.Path.DirectorySeparatorChar + this.Artist + System.IO.Path.DirectorySeparatorChar + this.Album;
            return path;
        }

        public override void Start()
        {
            string path = this.CalculateDirPath();
            
            // The folder is created on demand, and an existing folder is reused.
            if (System.IO.Directory.Exists(path) == false)
                System.IO.Directory.CreateDirectory(path);

            this.StartRip(path);
        }

        public delegate void BeginTrackHandler(int index);
	}
}
