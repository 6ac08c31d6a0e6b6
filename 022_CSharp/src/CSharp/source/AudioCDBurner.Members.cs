/*
 * Builds an audio CD burner over a new engine burner object and feeds it tracks. Each managed
 * track description is copied into the engine's own track type, and engine errors come back as the
 * managed SonicException.
 */
namespace SimpleBurnEngineManaged
{
    public partial class AudioCDBurner
    {
        public AudioCDBurner() : base(new SimpleBurnEngine.AudioCDBurner())
        {
        }

        public void AddTrack(TrackInfo track)
        {
            // Only Path and PreGap cross over, into an engine record built fresh for each call.
            SimpleBurnEngine.AudioCDBurner.TrackInfo info = new SimpleBurnEngine.AudioCDBurner.TrackInfo();
            info.Path = track.Path;
            info.PreGap = track.PreGap;
            try
            {
                GetAudioCDBurner().AddTrack(info);
            }
            catch (global::SonicException e)
            {
                throw new SonicException(e);
            }
        }

        public void RemoveTrack(string path)
        {
            GetAudioCDBurner().RemoveTrack(path);
        }

        public double EstimatedTimeSize
        {
            get { return GetAudioCDBurner().GetTotalTime(); }
        }
    };
}
