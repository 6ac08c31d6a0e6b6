/*
 * Fades a bitmap in and out on a repeating cycle by setting m_alpha for the current frame. The
 * constructor fixes the cycle at 450 frames and the alpha range at 0 to 255 with no effect.
 * OnAnimate loads the image lazily when it is not preloaded, then defers to the base animation.
 */
using System;
using System.Drawing;

using System.Xml;
using CommonUIManaged.UIObjects;

using CommonUIManaged.Utility;
using CommonUIManaged.Engine;

namespace VelmeNix.Controls
{
    public class BackgroundAnimation : CommonUIManaged.UIObjects.Bitmap
    {
        public BackgroundAnimation(UIObject parent, XmlNode node, int  iAssembly)
            : base(parent, node, iAssembly)
        {
            m_frameCount = 450;
            m_startingAlpha = 0;
            m_endingAlpha = 255;
            m_effect = Effect.NONE;
        }

        public override void Loaded()
        {
            base.Loaded();
        }

        protected override void OnAnimate(object sender, EventArgs arg)
        {
            if (!Preload)
            {
                this.LoadImage();
            }
            base.OnAnimate(sender, arg);
        }

        protected override void DoEffectAnimation()
        {
            if (!Visible)
            {
                Visible = true;
            }

            // When the frame reaches m_frameCount, the base animations are reset before alpha is
            // computed for this call.
            if (m_currentFrame >= m_frameCount)
            {
                base.ResetAnimations();
            }
            // intensify the background picture
            if (m_currentFrame < 120)
            {
                // Fade in over frames 0 to 119: alpha = 255 * frame / 120, so frame 60 gives 127.
                m_alpha = Math.Abs((int)((float)Math.Abs(m_endingAlpha - m_startingAlpha) * (float)m_currentFrame / 120));
            }
            //keep brightness on stable state
            else if (m_currentFrame < 150)
            {
                m_alpha = m_endingAlpha;
            }
            //weaken the picture from clearness to blur
            else if (m_currentFrame < 390)
            {
                // Fade out over frames 150 to 389: alpha = 255 - 255 * (frame - 150) / 240, so
                // frame 270 gives 255 - 127 = 128.
                int pauseFrames = m_currentFrame - 150;
                m_alpha = (int)(m_endingAlpha - (int)((float)Math.Abs(m_endingAlpha - m_startingAlpha) * (float)pauseFrames / 240));
            }
            //pause
            else
            {
                // Frames 390 to 449 stay at the starting alpha of 0.
                m_alpha = m_startingAlpha;
            }

            // The frame advances only once a texture exists, so the cycle does not start before
            // the image is loaded.
            if (m_textureSibling.m_texture != null)
            {
                m_currentFrame++;
            }
        }
    }
}
