/*
 * Wraps an engine MP3 CD burner. The format and playlist flag pass straight through. Each MP3
 * description is copied into a new engine record before AddFile, and engine errors are rethrown as
 * the managed SonicException.
 */
namespace SimpleBurnEngineManaged
{
    public partial class MP3CDBurner
    {
        public MP3CDBurner() : base(new SimpleBurnEngine.MP3CDBurner())
        {
        }

        public FormatType Format
        {
            // FormatType is cast to and from the engine's integer, so its numbers must match the
            // engine's.
            get { return (FormatType)GetMP3CDBurner().Format; }
            set { GetMP3CDBurner().Format = (int)value; }
        }

        public bool IncludePlaylist
        {
            get { return GetMP3CDBurner().Playlist; }
            set { GetMP3CDBurner().Playlist = value; }
        }

        public void AddMP3(MP3Info mp3)
        {
            SimpleBurnEngine.MP3CDBurner.MP3Info info = new SimpleBurnEngine.MP3CDBurner.MP3Info();
            info.Path = mp3.Path;
            info.Title = mp3.Title;
            info.Artist = mp3.Artist;
            info.Album = mp3.Album;
            try
            {
                GetMP3CDBurner().AddFile(info);
            }
            catch (global::SonicException e)
            {
                throw new SonicException(e);
            }
        }

        public void RemoveMP3(string path)
        {
            GetMP3CDBurner().RemoveFile(path);
        }
    };
}
