/*
 * Declares the disc, application and video-standard options and the slide, color and video records
 * for a video and slideshow burner. AddVideos walks two parallel path arrays and passes each
 * index's pair to AddVideo, with a null or shorter array supplying nulls.
 * GetVideoAndSlideshowBurner casts the engine handle kept by DiscBurner back to this type.
 */
using System;

namespace SimpleBurnEngineManaged
{
    unsafe public partial class VideoAndSlideshowBurner : DiscBurner
    {
        public enum DiscType
        {
            kDVDVideoAndSlideshow,
            kVCDVideoAndSlideshow,
            BurnOnTheFly,
            /// <summary>
            /// DVD equals kDVDVideoAndSlideshow (0), while VCD, CDMedia and DiscType_CD all equal
            /// kVCDVideoAndSlideshow (1); BurnOnTheFly is 2.
            /// </summary>
            DVD = kDVDVideoAndSlideshow,
            VCD = kVCDVideoAndSlideshow,
            CDMedia = kVCDVideoAndSlideshow,
            DiscType_CD = kVCDVideoAndSlideshow
        };

        public enum AuthorScriptAppType
        {
            /// <summary>
            /// kApplication_AdobeBase is 100, but kApplication_unknown resets the count to 0, so
            /// kApplication_mydvd through kApplication_primetime take 1 to 6, not 101 onward.
            /// </summary>
            kApplication_AdobeBase    = 100,
            kApplication_unknown      = 0,
            kApplication_mydvd,
            kApplication_dvdIt,
            kApplication_authorscript,
            kApplication_producer,
            kApplication_author,
            kApplication_primetime,
        };

        public enum VideoStandard
        {
            kNTSC,
            kPAL,
            NTSC = kNTSC,
            PAL = kPAL,
            /// <summary>
            /// VideoStandard_NTSC is a third name for kNTSC (0).
            /// </summary>
            VideoStandard_NTSC = kNTSC
        };

        public class PiRGBColor
        {
            /// <summary>
            /// Each channel is a byte in the range 0 to 255. Because PiRGBColor is a class, slides
            /// that share one instance see each other's changes.
            /// </summary>
            public PiRGBColor(byte red, byte green, byte blue)
            {
                m_Red = red;
                m_Green = green;
                m_Blue = blue;
            }

            public byte Red
            {
                get { return m_Red; }
                set { m_Red = value; }
            }

            public byte Green
            {
                get { return m_Green; }
                set { m_Green = value; }
            }

            public byte Blue
            {
                get { return m_Blue; }
                set { m_Blue = value; }
            }

            private byte m_Red;
            private byte m_Green;
            private byte m_Blue;
        };

        public class SlideInfo
        {
            public string Path
            {
                get { return m_Path; }
                set { m_Path = value; }
            }

            public double SlideDuration
            {
                get { return m_SlideDuration; }
                set { m_SlideDuration = value; }
            }

            public double TransDuration
            {
                get { return m_TransDuration; }
                set { m_TransDuration = value; }
            }

            public System.Int64 TransID
            {
                get { return m_TransID; }
                set { m_TransID = value; }
            }

            /// <summary>
            /// Starts null until a color is assigned.
            /// </summary>
            public PiRGBColor BgColor
            {
                get { return m_BgColor; }
                set { m_BgColor = value; }
            }

            public string Caption
            {
                get { return m_Caption; }
                set { m_Caption = value; }
            }

            public uint Rotation
            {
                get { return m_Rotation; }
                set { m_Rotation = value; }
            }

            private string m_Path;
            private double m_SlideDuration;
            private double m_TransDuration;
            private System.Int64 m_TransID;
            private PiRGBColor m_BgColor;
            private string m_Caption;
            private uint m_Rotation;
        };

        public class VideoInfo
        {
            public string VideoPath
            {
                get { return m_VideoPath; }
                set { m_VideoPath = value; }
            }

            public string AudioPath
            {
                get { return m_AudioPath; }
                set { m_AudioPath = value; }
            }

            public string MovieTitle
            {
                get { return m_MovieTitle; }
                set { m_MovieTitle = value; }
            }

            private string m_VideoPath;
            private string m_AudioPath;
            private string m_MovieTitle;
        };

        public void AddVideos(string[] videoPaths, string[] audioPath)
        {
            // Counts stay 0 for a null array, so that array adds nothing to the loop bound.
            int videoPathCount = 0;
            int audioPathCount = 0;
            int i = 0;

            if (videoPaths != null)
            {
                videoPathCount = videoPaths.Length;
            }
            
            if (audioPath != null)
            {
                audioPathCount = audioPath.Length;
            }

            // Runs to the longer array's length. With 3 videos and 1 audio path, AddVideo is
            // called three times, with audio at index 0 and null audio at indexes 1 and 2; two
            // null or empty arrays mean no calls.
            for (i = 0; i < videoPathCount || i < audioPathCount; i++)
            {
                string videoPath = null;
                string _audioPath = null;

                if (videoPaths != null && i < videoPathCount)
                {
                    videoPath = videoPaths[i];
                }

                if (audioPath != null && i < audioPathCount)
                {
                    _audioPath = audioPath[i];
                }

                // Called once per index in ascending order, and either argument may be null.
                AddVideo(videoPath, _audioPath);
            }
        }

        private SimpleBurnEngine.VideoAndSlideshowBurner GetVideoAndSlideshowBurner()
        {
            return (SimpleBurnEngine.VideoAndSlideshowBurner) GetDiscBurner();
        }
    };
}
