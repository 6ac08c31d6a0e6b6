using System;

namespace CommonUIManaged.UIObjects
{
    /// <summary>
    /// Carries a current time and a total time, both stored as given with no range check.
    /// </summary>
    public class FireTimeArgs:EventArgs
    {
        /// <summary>
        /// The current time
        /// </summary>
        public long m_time;
        /// <summary>
        /// the total time 
        /// </summary>
        public long m_totalTime;

        public FireTimeArgs(long time, long totalTime)
        {
            m_time = time;
            m_totalTime = totalTime;
        }
    }
}
