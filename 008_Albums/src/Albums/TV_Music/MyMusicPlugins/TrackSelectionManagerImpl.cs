using System;

using CommonUIManaged.Engine;

namespace MyMusic.Engine
{
    /// <summary>
    /// Null object: it reports no tracks and ignores every change. It is the default until a real
    /// manager is supplied.
    /// </summary>
    public class NullTrackSelectionManager : TrackSelectionManager
    {
        /// <summary>
        /// Retrieve the track count
        /// Always 0 for null
        /// </summary>
        /// <returns></returns>
        public int GetTrackCount()
        {
            return 0;
        }

        /// <summary>
        /// Retrieve selected tracks
        /// Empty for null
        /// </summary>
        /// <returns></returns>
        public CDCollection GetTracks()
        {
            return new CDCollection();
        }

        /// <summary>
        /// Add tracks
        /// Nothing for null
        /// </summary>
        /// <param name="tracks"></param>
        public void AddTracks(CDCollection tracks)
        {

        }

        /// <summary>
        /// Remove tracks
        /// Nothing for null
        /// </summary>
        /// <param name="tracks"></param>
        public void RemoveTracks(CDCollection tracks)
        {

        }
    }
    public class TrackSelectionManagerImpl : TrackSelectionManager
    {
        /// <summary>
        /// Retrieve the track count
        /// </summary>
        /// <returns></returns>
        public int GetTrackCount()
        {
            return this.mTracks.Count;
        }


        /// <summary>
        /// Find the matched track in the known store
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        private int Find(MediaTrack target)
        {
            for (int i = 0; i < mTracks.Count; i++)
            {
                MediaTrack      track = mTracks[i] as MediaTrack;

                // Two track objects with the same file name count as the same track.
                if (track.FileName == target.FileName)
                {
                    return i;
                }
            }

            return -1;
        }


        /// <summary>
        /// Select the specified track
        /// </summary>
        /// <param name="track"></param>
        public void AddTracks(CDCollection tracks)
        {
            int     result;

            foreach (MediaTrack track in tracks)
            {
                result = Find(track);
                // Adding a stored track moves it to the end. With a store of [A, B, C],
                // AddTracks([A]) gives [B, C, A].
                if (result >= 0)
                {
                    // If the track is stored, remove it.
                    // Then insert the AddedTracks at the end of the store.
                    this.mTracks.RemoveAt(result);
                }

                this.mTracks.Add(track);
            }
        }
        /// <summary>
        /// Retrieve selected tracks
        /// </summary>
        /// <returns></returns>
        public CDCollection GetTracks()
        {
            // A new collection on every call, so callers cannot change the store through it.
            CDCollection       outputTracks = new CDCollection( mTracks.Count );

            for (int i = 0; i < mTracks.Count; i++)
            {
                outputTracks.AddTrack(mTracks[i] as MediaTrack);
            }

            return outputTracks;
        }
        /// <summary>
        /// Remove the specifed track from the selected store
        /// </summary>
        /// <param name="track"></param>
        public void RemoveTracks(CDCollection tracks)
        {
            int     result;

            foreach (MediaTrack track in tracks)
            {
                result = Find(track);

                // Tracks not in the store are ignored. AddTracks never keeps two entries with one
                // file name, so a single RemoveAt per track is enough.
                if (result >= 0)
                {
                    this.mTracks.RemoveAt(result);
                }
            }
        }

        /// <summary>
        /// Track selection manager
        /// </summary>
        private System.Collections.ArrayList        mTracks = new System.Collections.ArrayList();

    }
}
