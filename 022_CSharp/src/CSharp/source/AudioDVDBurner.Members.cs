/*
 * Wraps an engine audio DVD burner built for a given disc type and video standard, and translates
 * tracks, sort order and menu styles between managed and engine types. Each track is copied field
 * by field into a new engine record. Style work goes through the shared Styleset helpers, which
 * take the engine burner as their argument.
 */
using System;

namespace SimpleBurnEngineManaged
{
    public partial class AudioDVDBurner
    {
        /// <summary>
        /// Both enums are passed as their numeric values, so their members must keep the numbers
        /// the engine expects.
        /// </summary>
        public AudioDVDBurner(DiscType discType, VideoStandard videoStandard)
            : base(new SimpleBurnEngine.AudioDVDBurner((int)discType, (int)videoStandard))
        {
        }

        public SortMethod Sort
        {
            get { return (SortMethod)GetAudioDVDBurner().SortMethod; }
            set { GetAudioDVDBurner().SortMethod = (int)value; }
        }

        public void AddTrack(TrackInfo track)
        {
            // Six fields are copied, AlbumArt included, into a fresh engine record for each call.
            SimpleBurnEngine.AudioDVDBurner.TrackInfo info = new SimpleBurnEngine.AudioDVDBurner.TrackInfo();
            info.Path = track.Path;
            info.AlbumArt = track.AlbumArt;
            info.Artist = track.Artist;
            info.Title = track.Title;
            info.Album = track.Album;
            info.Genre = track.Genre;
            try
            {
                GetAudioDVDBurner().AddTrack(info);
            }
            catch (global::SonicException e)
            {
                throw new SonicException(e);
            }
        }

        public void RemoveTrack(string path)
        {
            GetAudioDVDBurner().RemoveTrack(path);
        }

        public double EstimatedTimeSize
        {
            get { return GetAudioDVDBurner().GetTotalTime(); }
        }

        public void LoadStylesets(string path)
        {
            GetAudioDVDBurner().LoadStylesets(path);
        }

        public Styleset[] GetStylesetList()
        {
            return Styleset.GetStylesets(GetAudioDVDBurner());
        }

        public IntPtr GetStyleThumb(string styleset, string style, uint width, uint height)
        {
            return GetAudioDVDBurner().CreatePreview(styleset, style, width, height);
        }

        public void SetStyle(string styleset, string style)
        {
            Styleset.SetStyle(GetAudioDVDBurner(), styleset, style);
        }
    };
}
