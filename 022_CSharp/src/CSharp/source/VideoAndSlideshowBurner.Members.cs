/*
 * Wraps an engine video and slideshow burner. Videos and slides are copied into engine records one
 * at a time, and slide-wide settings can then be applied in bulk. Background audio and display
 * options are set here, and a menu style is chosen through the shared Styleset helpers. Engine
 * errors from adding assets, setting music and setting styles surface as the managed
 * SonicException.
 */
using System;

namespace SimpleBurnEngineManaged
{
    public partial class VideoAndSlideshowBurner
    {
        /// <summary>
        /// Disc type and video standard cross as numbers, so both enums must match the engine's
        /// codes.
        /// </summary>
        public VideoAndSlideshowBurner(DiscType discType, VideoStandard videoStandard)
            : base(new SimpleBurnEngine.VideoAndSlideshowBurner((int)discType, (int)videoStandard))
        {
        }

        public void AddVideo(VideoInfo video)
        {
            SimpleBurnEngine.VideoAndSlideshowBurner.AssetInfo asset = new SimpleBurnEngine.VideoAndSlideshowBurner.AssetInfo();
            asset.VideoPath = video.VideoPath;
            asset.AudioPath = video.AudioPath;
            // The managed MovieTitle becomes the engine's Title.
            asset.Title = video.MovieTitle;
            try
            {
                GetVideoAndSlideshowBurner().AddVideo(asset);
            }
            catch (global::SonicException e)
            {
                throw new SonicException(e);
            }
        }

        public void AddVideo(string videoPath, string audioPath)
        {
            VideoInfo video = new VideoInfo();
            video.VideoPath = videoPath;
            video.AudioPath = audioPath;
            // Derives the title from the file name; for example, clips/holiday.mpg gives holiday,
            // and a null path gives a null title.
            video.MovieTitle = System.IO.Path.GetFileNameWithoutExtension(videoPath);
            AddVideo(video);
        }

        public void RemoveVideo(string path)
        {
            GetVideoAndSlideshowBurner().RemoveVideo(path);
        }

        public void AddSlide(SlideInfo slide)
        {
            SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo info = new SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo();
            info.Path = slide.Path;
            info.SlideDuration = slide.SlideDuration;
            info.TransDuration = slide.TransDuration;
            info.TransID = slide.TransID;
            // The color goes through ToEngine, so a null BgColor still yields an engine color
            // object.
            info.BgColor = ToEngine(slide.BgColor);
            info.Caption = slide.Caption;
            info.Rotation = slide.Rotation;
            try
            {
                GetVideoAndSlideshowBurner().AddSlide(info);
            }
            catch (global::SonicException e)
            {
                throw new SonicException(e);
            }
        }

        public void RemoveSlide(string path)
        {
            GetVideoAndSlideshowBurner().RemoveSlide(path);
        }

        public void SetAllBackgroundColors(PiRGBColor color)
        {
            // Calls ToEngine once per slide, so no two slides share a color object; only the
            // slides present now are changed.
            foreach (SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo slide in GetVideoAndSlideshowBurner().GetSlides())
            {
                slide.BgColor = ToEngine(color);
            }
        }

        public void SetAllSlideDurations(double seconds)
        {
            // Follows the same pattern as the color loop: only slides already added change, and
            // later ones keep the duration they were added with.
            foreach (SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo slide in GetVideoAndSlideshowBurner().GetSlides())
            {
                slide.SlideDuration = seconds;
            }
        }

        public void SetAllTransitionDurations(double seconds)
        {
            foreach (SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo slide in GetVideoAndSlideshowBurner().GetSlides())
            {
                slide.TransDuration = seconds;
            }
        }

        /// <summary>
        /// The 64-bit ID is written unchanged to every existing slide.
        /// </summary>
        public void SetAllTransitionIDs(Int64 transID)
        {
            foreach (SimpleBurnEngine.VideoAndSlideshowBurner.SlideInfo slide in GetVideoAndSlideshowBurner().GetSlides())
            {
                slide.TransID = transID;
            }
        }

        public string SlideBackgroundAudio
        {
            set
            {
                try
                {
                    GetVideoAndSlideshowBurner().SetMusic(value);
                }
                catch (global::SonicException e)
                {
                    throw new SonicException(e);
                }
            }
        }

        public bool ArchiveSlideOriginals
        {
            set { GetVideoAndSlideshowBurner().ArchiveSlides = value; }
        }

        public bool LoopSlideAudio
        {
            set { GetVideoAndSlideshowBurner().Loop = value; }
        }

        /// <summary>
        /// Write-only, like the other slideshow options here; the value goes straight to the
        /// engine.
        /// </summary>
        public bool FitSlidesToAudio
        {
            set { GetVideoAndSlideshowBurner().FitSlidesToMusic = value; }
        }

        public bool CanFitSlidesToAudio
        {
            // True only when there is at least one music item and at least one slide; for example,
            // slides with no music give false.
            get { return GetVideoAndSlideshowBurner().GetMusicCount() > 0 && GetVideoAndSlideshowBurner().GetSlideCount() > 0; }
        }

        public string SlideshowTitle
        {
            set { GetVideoAndSlideshowBurner().Title = value; }
        }

        public void LoadStylesets(string path)
        {
            GetVideoAndSlideshowBurner().LoadStylesets(path);
        }

        public Styleset[] GetStylesetList()
        {
            // Passed as the engine's ASDiscBurner so Styleset can list its stylesets.
            return Styleset.GetStylesets(GetVideoAndSlideshowBurner());
        }

        public IntPtr GetStyleThumb(string styleset, string style, uint width, uint height)
        {
            return GetVideoAndSlideshowBurner().CreatePreview(styleset, style, width, height);
        }

        public void SetStyle(string styleset, string style)
        {
            Styleset.SetStyle(GetVideoAndSlideshowBurner(), styleset, style);
        }

        /// <summary>
        /// Builds a new engine color on each call; a null color leaves its channels as the engine
        /// type's constructor sets them.
        /// </summary>
        static private SimpleBurnEngine.VideoAndSlideshowBurner.PiRGBColor ToEngine(PiRGBColor color)
        {
            SimpleBurnEngine.VideoAndSlideshowBurner.PiRGBColor result = new SimpleBurnEngine.VideoAndSlideshowBurner.PiRGBColor();
            if (color != null)
            {
                result.Red = color.Red;
                result.Green = color.Green;
                result.Blue = color.Blue;
            }
            return result;
        }
    };
}
