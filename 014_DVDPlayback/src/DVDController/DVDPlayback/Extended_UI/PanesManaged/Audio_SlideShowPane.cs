/*
 * Serves either audio playback or a one-image slide show, depending on which initializer is
 * called. InitialAudio takes over audio from the view and subscribes to player state changes.
 * InitialSlideShow queues a single slide. Every override reads the shared isAudioFile flag: in
 * audio mode pause and play go to the global audio player, and otherwise to the base slide show.
 * When the audio stops while this pane is current, the previous pane is shown, and Destroy undoes
 * the audio setup.
 */
using System;
using System.Collections;
using System.Drawing;

using System.Xml;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;

using VelmeNix.App;
using BelleNex;
namespace DVDPlayback
{
    public class Audio_SlideShowPane : SlideShowPane
    {
        /// <summary>
        /// Starts in audio mode, so until InitialSlideShow runs, pause, play, Previous and Destroy
        /// all take the audio path.
        /// </summary>
        private bool isAudioFile = true;//true : mp3 , false : jpeg

        /************************************************/
        public Audio_SlideShowPane(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
            DisableFollow();
        }

        /************************************************/
        public void InitialAudio()
        {
            // The view's audio player registration is removed here and restored in Destroy, so the
            // two calls must stay paired.
            isAudioFile = true;
            (D3DApp.theApp.View as DMXView).UnRegisterAudioPlayer();
            // Subscribes to the shared player so that a Stopped state can close this pane.
            D3DApp.AudioPlayer.OnAudioPlayerStateChanged += new global::CommonUIManaged.UIObjects.AudioPlayer.AudioPlayerStateChanged(OnAudioPlayerStateChanged);
        }

        private void OnAudioPlayerStateChanged(AudioPlayer.AudioPlayerState state)
        {
            // The CurrentPane check keeps a stop that happens while another pane is on top from
            // navigating away from that other pane.
            if (state == AudioPlayer.AudioPlayerState.Stopped && D3DApp.theApp.View.CurrentPane.Equals(this))
            {
                D3DApp.theApp.ShowPreviousPane();
            }
        }

        public void InitialSlideShow(string filePath)
        {
            // Slide mode makes the overrides defer to the base slide show and makes Destroy leave
            // the audio player untouched.
            isAudioFile = false;
            SlideElement slide = new SlideElement();
            slide.SetDefault(filePath);
            // A single slide with no transition effect; the duration value is passed through as
            // given.
            slide.TransitionName = "NoTransition";
            slide.TransitionDuration = 10.0;
            AddSlides(slide);
        }

        public override void OnPause(object sender, EventArgs e)
        {
            if (isAudioFile == true)
            {
                D3DApp.AudioPlayer.Pause();
            }
            else
            {
                base.OnPause(sender, e);
            }
        }

        public override void OnPlay(object sender, EventArgs e)
        {
            if (isAudioFile == true)
            {
                D3DApp.AudioPlayer.Play();
            }
            else
            {
                base.OnPlay(sender, e);
            }
        }

        public override void OnStop(object sender, EventArgs e)
        {
            // In audio mode the base stop runs only when this pane is the current one; in slide
            // mode it always runs.
            if (isAudioFile == false || D3DApp.theApp.View.CurrentPane.Equals(this))
            {
                base.OnStop(sender, e);
            }
        }

        public override bool Previous()
        {
            // In audio mode Previous reports true without calling the base, so the base navigation
            // logic is not run.
            if (isAudioFile == true)
            {
                return true;
            }
            return base.Previous();
        }

        protected override void Destroy()
        {
            if (isAudioFile == true)
            {
                // Unsubscribes first, so the Stop call below cannot reach
                // OnAudioPlayerStateChanged and call ShowPreviousPane during teardown; a fresh
                // delegate removes the earlier one because delegates compare by target and method.
                D3DApp.AudioPlayer.OnAudioPlayerStateChanged -= new global::CommonUIManaged.UIObjects.AudioPlayer.AudioPlayerStateChanged(OnAudioPlayerStateChanged);
                D3DApp.AudioPlayer.Stop();//Audio Pane should be stop & clear audio player when exit
                // Drops the track that was playing, so it is not left in the shared player's
                // playlist after this pane closes.
                D3DApp.AudioPlayer.RemoveTrackFromPlayList("", D3DApp.AudioPlayer.CurrentTrack);
                (D3DApp.theApp.View as DMXView).RegisterAudioPlayer();
            }
            base.Destroy();
        }

        /************************************************/
        #region Override base OriginalRect 
        public override Rectangle OriginalRect
        {
            get
            {
                return base.OriginalRect;
            }
            set
            {
                // Stores the rect straight into the field instead of going through the base
                // setter, then resizes and lays out each child relative to the new origin.
                m_originalRect = value;
                ResizeRelative(ResourceManager.theResourceManager.ResizeEngine);

                foreach (DictionaryEntry pair in m_children)
                {
                    UIObject child = pair.Value as UIObject;

                    // Tooltip children keep their own rects and are not moved.
                    if (child.ID.Equals("tooltip.title")
                        || child.ID.Equals("tooltip.tip"))
                        continue;
                    Rectangle rcChild = child.OriginalRect;

                    // Example: a pane at X=100 with a child whose OffsetLeft is 20 puts the child
                    // at X=120, unless an X sibling overrides it below.
                    rcChild.X = m_originalRect.X + child.OffsetLeft;
                    rcChild.Y = m_originalRect.Y + child.OffsetTop;

                    // A named sibling places the child just past that sibling's right edge. The
                    // sibling's rect is read as it is at that moment, so a sibling already visited
                    // in this loop shows its new position. If the sibling is not found, the offset
                    // position stays.
                    if (!child.m_XSibling.Equals(""))
                    {
                        UIObject brother = child.UIParent.Children[child.m_XSibling] as UIObject;
                        if (brother != null)
                            rcChild.X = brother.OriginalRect.Left + brother.OriginalRect.Width;
                    }

                    if (!child.m_YSibling.Equals(""))
                    {
                        UIObject brother = child.UIParent.Children[child.m_YSibling] as UIObject;
                        if (brother != null)
                            rcChild.Y = brother.OriginalRect.Top + brother.OriginalRect.Height;
                    }

                    // Fill width stretches the child to the pane's right edge minus OffsetRight;
                    // for example Right=500, OffsetRight=10 and X=120 give a width of 370.
                    if (child.bFillWidth)
                        rcChild.Width = m_originalRect.Right - child.OffsetRight - rcChild.X;

                    if (child.bFillHeight)
                        rcChild.Height = m_originalRect.Bottom - child.OffsetBottom - rcChild.Y;

                    // Rectangle is a struct, so the edits to rcChild take effect only when it is
                    // assigned back here.
                    child.OriginalRect = rcChild;
                }
            }
        }
        #endregion
    }
}
