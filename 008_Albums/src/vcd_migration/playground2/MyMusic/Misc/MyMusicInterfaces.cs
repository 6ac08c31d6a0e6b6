/*
 * Declares two engine contracts with no implementation here: PlayHandler drives playback of a
 * CDCollection, with repeat, shuffle, current-track, visualization-area and click-event hooks, and
 * TrackSelectionManager keeps a set of selected tracks that can be counted, read, added to or
 * removed from.
 */
using System;
using CommonUIManaged.Engine;

namespace MyMusic.Engine
{ 
	public interface PlayHandler
	{
		void PlayTracks(CDCollection tracks);
		void Play();
		void Stop();
		void SetRepeat(bool v);
		bool GetRepeat();
		void SetShuffle(bool v);
		bool GetShuffle();
		MediaTrack GetCurrentTrack();
		void SetCurrentTrack(MediaTrack track);
		void ShowVisualization(System.Drawing.Rectangle rect);
		void HideVisualization();
		
		void AttachClickEvent(EventHandler eventHandler);
		void DeattachClickEvent(EventHandler eventHandler);
	}
}

namespace MyMusic.Engine
{ 
	public interface TrackSelectionManager
	{
		int GetTrackCount();
		CDCollection GetTracks();
		void AddTracks(CDCollection tracks);
		void RemoveTracks(CDCollection tracks);
	}
}
