/*
 * Wraps an engine audio CD burner. TrackInfo carries a track's path and pre-gap, and
 * GetAudioCDBurner casts the engine handle stored by the DiscBurner base class back to its audio
 * CD type.
 */
namespace SimpleBurnEngineManaged
{
    unsafe public partial class AudioCDBurner : DiscBurner
    {
        public class TrackInfo
        {
            public string Path
            {
                get { return m_Path; }
                set { m_Path = value; }
            }

            public double PreGap
            {
                get { return m_PreGap; }
                set { m_PreGap = value; }
            }

            private string m_Path;
            private double m_PreGap;
        };

        private SimpleBurnEngine.AudioCDBurner GetAudioCDBurner()
        {
            return (SimpleBurnEngine.AudioCDBurner) GetDiscBurner();
        }
    };
}
