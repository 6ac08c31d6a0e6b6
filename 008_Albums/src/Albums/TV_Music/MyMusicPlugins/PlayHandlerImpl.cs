/*
 * Implements PlayHandler by forwarding each call to the application-wide
 * CommonUIManaged.D3DApp.AudioPlayer, so this object keeps no state of its own. Track, repeat and
 * shuffle values are read from and written to that shared player, so changes show up for every
 * other user of it.
 */
using System;
using System.Windows.Forms;

using CommonUIManaged.Engine;


namespace MyMusic.Engine
{
    class PlayHandlerImpl : PlayHandler
    {
        public void PlayTracks(CDCollection tracks)
        {
            CommonUIManaged.D3DApp.AudioPlayer.PlayCDCollection(tracks);
        }

        public void Play()
        {
            CommonUIManaged.D3DApp.AudioPlayer.Play();
        }

        public void Stop()
        {
            CommonUIManaged.D3DApp.AudioPlayer.Stop();
        }

        public MediaTrack GetCurrentTrack()
        {
            return CommonUIManaged.D3DApp.AudioPlayer.CurrentTrack;
        }

        public void SetCurrentTrack(MediaTrack track)
        {
            CommonUIManaged.D3DApp.AudioPlayer.CurrentTrack = track;
        }

        public Boolean GetRepeat()
        {
            return CommonUIManaged.D3DApp.AudioPlayer.Repeat;
        }

        public void SetRepeat(Boolean v)
        {
            CommonUIManaged.D3DApp.AudioPlayer.Repeat = v;
        }

        public Boolean GetShuffle()
        {
            return CommonUIManaged.D3DApp.AudioPlayer.Shuffle;
        }

        public void SetShuffle(Boolean v)
        {
            CommonUIManaged.D3DApp.AudioPlayer.Shuffle = v;
        }

        public void ShowVisualization(System.Drawing.Rectangle rect)
        {
            // Showing and hiding the visualization both go through Position; they differ only in
            // the rectangle and the boolean flag passed.
            CommonUIManaged.D3DApp.AudioPlayer.Position(rect, true);
        }

        public void HideVisualization()
        {
            CommonUIManaged.D3DApp.AudioPlayer.Position(System.Drawing.Rectangle.Empty, false);
        }

        public void AttachClickEvent(EventHandler eventHandler)
        {
            // A handler added here stays on the shared player's OnClick until DeattachClickEvent
            // is called with the same delegate instance.
            CommonUIManaged.D3DApp.AudioPlayer.OnClick += eventHandler;
        }

        public void DeattachClickEvent(EventHandler eventHandler)
        {
            CommonUIManaged.D3DApp.AudioPlayer.OnClick -= eventHandler;
        }

    }

}
