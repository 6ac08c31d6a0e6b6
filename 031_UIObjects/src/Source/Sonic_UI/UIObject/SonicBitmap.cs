/*
 * Builds an image element from an XML node and draws it through a TextureSibling, which holds the
 * texture, its name and its vertexes. The constructor reads the preload flag, image name, shade
 * group, effect, timing, alpha and color attributes into public fields, loading the texture at
 * once unless preloading is off. On each visible render, once an effect is set, OnAnimate is
 * hooked to the application timer; it advances m_currentFrame and lets DoEffectAnimation recompute
 * the fade alpha and rebuild the vertexes. The global GeneralSetting_DisplayAnimate value decides
 * both the alpha state used when drawing and whether the timer ever advances frames. Device loss
 * goes through ReleaseUIResource and AcquireUIResource, and Destroy frees the texture and vertexes
 * and unhooks the timer.
 */
using System;
using System.Xml;
using System.Drawing;
using Microsoft.DirectX.Direct3D;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

namespace CommonUIManaged.UIObjects
{
	public class Bitmap : UIObject
	{
		#region Constructor
		public Bitmap(UIObject parent, XmlNode node, int iAssembly) : base( parent, node, iAssembly )
		{
			m_shadeGroup = "";

			m_textureSibling = new TextureSibling( this );

			XmlAttributeCollection attribs = node.Attributes;

			// Preload texture at start up or load during render.
			XmlNode preload = attribs.GetNamedItem( "preload" );
			// Only the exact value "false" turns preloading off; a missing attribute or any other
			// value keeps the default of true.
			if( preload != null && preload.Value == "false" )
			{
				m_preload = false;
			}

			XmlNode attrib = attribs.GetNamedItem("image");

			ExcludeFromAccessibility = true;

			// With no device, the constructor stops here, so the image name, shade group, effect,
			// alpha and color attributes are never read and every field keeps its default.
			if(D3DApp.theApp.theDevice == null)
				return;

			if(attrib != null)
			{
				string image = attrib.Value;

				// Copy image name into texture sibling.
				m_textureSibling.ImageName = string.Copy( image );

				// When preloading is off, only the name is stored, and LoadImage fetches the
				// texture later.
				if( m_preload )
				{
					m_textureSibling.Texture = ResourceManager.theResourceManager.GetTexture( Assembly, image );
				}
			}

			attrib = attribs.GetNamedItem("shadeGroup");

			m_shadeGroup = "";
			if(attrib != null)
			{
				m_shadeGroup = attrib.Value;
			}

			attrib = attribs.GetNamedItem("effect");
			if(attrib != null && attrib.Value == "fade")
			{
				this.m_effect = Effect.Fade;
			}

			attrib = attribs.GetNamedItem("loop");
			if(attrib != null)
			{
				this.m_loop = XmlConvert.ToBoolean(attrib.Value);
			}

			attrib = attribs.GetNamedItem("speed");
			if(attrib != null)
			{
				this.m_speed = XmlConvert.ToInt32(attrib.Value);
			}

			// The frame timing attributes are read only when an effect was set; otherwise a fixed
			// alpha is read instead.
			if(m_effect != Effect.Unknown)
			{
				attrib = attribs.GetNamedItem("time");
				if(attrib != null)
				{
					this.m_frameTimeOut = XmlConvert.ToInt32(attrib.Value);
				}

				attrib = attribs.GetNamedItem("frames");
				if(attrib != null)
				{
					this.m_frameCount = XmlConvert.ToInt32(attrib.Value);
				}
			}
			else
			{
				attrib = attribs.GetNamedItem("alpha");
				if(attrib != null)
				{
					this.m_alpha = XmlConvert.ToInt32(attrib.Value);
				}
			}

			if(m_effect == Effect.Fade)
			{
				attrib = attribs.GetNamedItem("start");
				if(attrib != null)
				{
					this.m_startingAlpha = XmlConvert.ToInt32(attrib.Value);
				}

				attrib = attribs.GetNamedItem("end");
				if(attrib != null)
				{
					this.m_endingAlpha = XmlConvert.ToInt32(attrib.Value);
				}

				// A fade always starts at its start alpha, and an end below the start makes
				// DoEffectAnimation subtract; for example, start 255 and end 0 sets m_bReverse.
				this.m_alpha = this.m_startingAlpha;

				if(this.m_endingAlpha < this.m_startingAlpha)
				{
					this.m_bReverse = true;
				}
			}

			// If we have more than one sub-image in this TextureSibling, switch to animation mode.
			int iAnimateFrames = m_textureSibling.AnimCount;
			// This runs after the effect attributes, so a sibling with several sub-images replaces
			// any frames value and any fade effect with Animate.
			if( iAnimateFrames > 1 )
			{
				m_frameCount = iAnimateFrames;
				m_effect = Effect.Animate;
			}

            // A value that XmlConvert rejects throws, and the catch skips the remaining channels;
            // for example, colorR="abc" leaves red, green and blue all at 0xFF.
            try
            {
                attrib = attribs.GetNamedItem("colorR");
                String strAttrib = "";
                if (attrib != null)
                {
                    strAttrib = attrib.Value;
                    if (!strAttrib.Equals(""))
                    {
                        m_red = (int)XmlConvert.ToInt32(strAttrib);
                    }
                }

                attrib = attribs.GetNamedItem("colorG");
                if (attrib != null)
                {
                    strAttrib = attrib.Value;
                    if (!strAttrib.Equals(""))
                    {
                        m_green = (int)XmlConvert.ToInt32(strAttrib);
                    }
                }

                attrib = attribs.GetNamedItem("colorB");
                if (attrib != null)
                {
                    strAttrib = attrib.Value;
                    if (!strAttrib.Equals(""))
                    {
                        m_blue = (int)XmlConvert.ToInt32(strAttrib);
                    }
                }
            }
            catch
            {
                //do nothing
            }
        }
		#endregion

		#region Rendering stuff
		public override void RenderClient(Device device)
		{
			if(!this.m_visible)
				return;

            // With no texture, nothing else in this method runs, so neither the timer hook nor
            // base.RenderClient is reached.
            if (Texture == null)
            {
                // We can't render a picture with no color data
                return;
            }

			Viewport viewPort = device.Viewport;
			System.Drawing.Rectangle rectDevice = new System.Drawing.Rectangle(viewPort.X, viewPort.Y, 
				viewPort.Width, viewPort.Height);

			if(!m_itemRect.IntersectsWith( rectDevice ))
			{
				// Not on screen.
				return;
			}
			
			// Setting 0 takes alpha from the texture factor alone, and AnimationSupprt 0 marks
			// that the next render with animation on must reset m_alpha to 255 and rebuild the
			// vertexes.
			if( SettingArgu.GeneralSetting_DisplayAnimate == 0 )
			{
                // Turn transparency off.
                device.TextureState[0].AlphaOperation = TextureOperation.SelectArg1;
                device.TextureState[0].AlphaArgument1 = TextureArgument.TFactor;
				
				// Place a flag to erase the screen the next render.
				AnimationSupprt = 0;
			}
			else
			{
                // Turn transparency on the blackground of a logo texture when drawing it.
				if (AnimationSupprt == 0) { m_alpha = 255; m_textureSibling.CreateVertexes(); }
				AnimationSupprt = 1;

			}
			
			if(m_effect != Effect.Unknown)
			{
				// The flag keeps the handler from being added on every frame; Destroy removes it
				// and clears the flag.
				if(!m_bOnAnimateHook)
				{
					D3DApp.theApp.Timer.Tick += new System.EventHandler(OnAnimate);
					m_bOnAnimateHook = true;
				}
			}
			
            if (c_firstTime)
            {
                c_firstTime = false;
            }

			m_textureSibling.RenderClient( device, m_currentFrame );
			
			// Call base method.
			base.RenderClient( device );
		}
		#endregion
        
		/// <summary>
		/// The row 0 width left after its fixed-width pieces is split evenly among its stretchable
		/// pieces by integer division; for example, width 200, fixed sum 120 and 2 stretchable
		/// pieces give 40. A stretch count of zero throws DivideByZeroException.
		/// </summary>
		public int StretchSiblingWidth()
		{
			return (m_itemRect.Width - m_textureSibling.SumOfWidths( 0 ))/
				m_textureSibling.StretchWidthCount(0);
		}

        public int StretchSiblingHeight()
        {
            return (m_itemRect.Height - m_textureSibling.SumOfHeights( 0 ))/
                m_textureSibling.StretchHeightCount(0);
        }

       	public override void ResizeRelative( ResizeEngine scaler )
		{
			base.ResizeRelative( scaler );

			if( m_textureSibling != null )
			{
				// Keeps the sibling's quads matching the rect after scaling.
				m_textureSibling.SizeToItemRect( m_itemRect );
			}
		}

		protected override void Destroy()
		{
            // Free texture(s).
            if (m_textureSibling != null)
            {
                m_textureSibling.ReleaseTexture();
                m_textureSibling.ReleaseVertexes();
            }
			

			// Unregister with timer.
			if(this.m_bOnAnimateHook)
			{
				// Removal works with a new delegate because delegates with the same target and
				// method compare equal.
				D3DApp.theApp.Timer.Tick -= new System.EventHandler(this.OnAnimate);
				m_bOnAnimateHook = false;
			}

			base.Destroy();
		}

        #region Accessible
        public string ImageName
        {
            get { return m_textureSibling.ImageName; }
            set { m_textureSibling.ImageName = value; }
        }

        public bool TextureHasBeenChanged
        {
            set 
            { 
                if( m_textureSibling != null )
                {
                    m_textureSibling.TextureOverride = value;
                }
            }
        }

        public bool AlphaBlendEnable
        {
            set { m_textureSibling.AlphaBlendEnable = value; }
        }

        public DirectUITexture Texture
        {
            get { return m_textureSibling.Texture; }
            set 
            { 
                m_textureSibling.Texture = value;
                if (value != null)
                {
                    // a picture given after the layout and resource pass: its quad at the bitmap's place
                    m_textureSibling.SizeToItemRect(m_itemRect);
                    m_textureSibling.CreateVertexes();
                }
                // This is set on every assignment, including null.
                D3DApp.theApp.MouseActivity = true;
            }
        }

        public override bool Enabled
        {
            // Assignments are ignored, so this element keeps whatever enabled state the base class
            // holds.
            set {}
        }

        public override bool Visible
        {
            get { return base.Visible; }
            set 
            {
                // Each assignment resets the alpha to the start or end value, whichever visibility
                // is set.
                if( SettingArgu.GeneralSetting_DisplayAnimate == 0 )
                {
                    m_alpha = m_startingAlpha;
                }
                else
                {
                    m_alpha = m_endingAlpha;
                }
                
                base.Visible = value; 
            }
        }
        #endregion

        #region Device resources
        // Re-acquire textures after the device was lost.
        public override void AcquireUIResource()
        {
            // A true result tells the parent to recover this child, and the resize always follows
            // so the quads match the current scale.
            if( m_textureSibling.AcquireUIResource() )
            {
                UIParent.RecoverChildRes( this );
            }

            ResizeRelative( ResourceManager.theResourceManager.ResizeEngine );
        }

        protected override void ReleaseUIResource()
        {
            m_textureSibling.ReleaseUIResource();
        }
        #endregion

        #region Animation stuff

		protected virtual void OnAnimate( object sender, EventArgs arg )
		{            
			if( SettingArgu.GeneralSetting_DisplayAnimate == 1 )
			{
				return;
			} 

			if( !Visible )
			{
				return;
			}
			
			if( !m_textureSibling.Ready() )
			{
				// Don't draw yet.
				return;
			}

			DateTime now = DateTime.Now;
			// A frame advances at most once per timer tick, and only when m_speed milliseconds
			// have passed; with a speed of 0, it advances on every tick.
			if( now.Subtract( this.lastFrame ).TotalMilliseconds >= this.m_speed )
			{
				++m_currentFrame;
				DoEffectAnimation();
				this.lastFrame = now;
			}
			
		}

		// Restart the animation from the first frame.
		public void ResetAnimations()
		{
			m_currentFrame = 0;
			lastFrame = DateTime.Now;

			if( m_effect == Effect.Fade )
			{
				if( SettingArgu.GeneralSetting_DisplayAnimate == 0 )
				{
					m_alpha = m_startingAlpha;
				}
				else
				{
					m_alpha = m_endingAlpha;
				}
			}
		}

		public enum Effect
		{
			Unknown = -1,
			NONE = Unknown,
			Fade = 0,
			Animate = 1
		}

		public int	m_red = 0xFF;
		public int	m_green = 0xFF;
		public int	m_blue = 0xFF;

		private static bool c_firstTime = true;

		public string	m_shadeGroup = "";
		public int		m_currentFrame = 0;
		public int		m_frameCount = 0;
		public int		m_alpha = 0xFF;
		public int		m_frameTimeOut = 0;
		public int		m_startingAlpha = 0;
		public int		m_endingAlpha = 0xFF;
		public bool		m_bReverse = false;

		public int		m_speed = 0;
		public bool		m_loop = false;

		public Effect	m_effect = Effect.Unknown;

		private DateTime lastFrame = DateTime.Now;

		public bool Preload
		{
			get { return m_preload; }
		}

		public void LoadImage()
		{
			// Already loaded.
			if( m_preload )
			{
				return;
			}
			
			m_textureSibling.LoadImage();

			m_preload = true;
		}

		protected virtual void DoEffectAnimation()
		{
			if( !Visible )
			{
				return;
			}

			// After the last frame, a non-looping element stops, and one with the ID "killedfocus"
			// returns its parent to "normal"; a looping one wraps to frame 0.
			if(this.m_currentFrame >= this.m_frameCount)
			{
				if(!this.m_loop)
				{
					if( m_szID == "killedfocus" )
					{
						m_parent.SetState("normal");
					}
                    return;
				}
				else
				{
					this.m_currentFrame = 0;
				}
			}

			if(this.m_effect == Effect.Fade)
			{
				int difference = Math.Abs(this.m_endingAlpha - this.m_startingAlpha);
				// The alpha moves by a fixed step per frame; for example, start 0, end 255 and 5
				// frames give a step of 51, so frame 3 gives 153, and reversed with start 255 and
				// end 0, frame 2 gives 153.
				int increments = this.m_frameCount > 0 ? difference / this.m_frameCount : difference;

				if(this.m_currentFrame == this.m_frameCount)
				{
					this.m_alpha = this.m_endingAlpha;
				}
				else
				{
					this.m_alpha = increments * this.m_currentFrame;

					if(this.m_bReverse)
					{
						this.m_alpha = this.m_startingAlpha - this.m_alpha;
					}
					else
					{
						this.m_alpha = this.m_startingAlpha + this.m_alpha;
					}
				}
				m_textureSibling.CreateVertexes();
			}

		}
		#endregion

		#region Focus Stuff
		public override bool CanReceiveFocus()
		{
			// Images never take focus.
			return false;
		}
		#endregion

		#region Private Members
		protected TextureSibling	m_textureSibling = null;
		private bool				m_bOnAnimateHook = false;

		protected bool m_preload = true;
		/// <summary>
		/// This captures the global setting once, at construction, and RenderClient compares it
		/// with the live setting to detect a switch.
		/// </summary>
		protected int  AnimationSupprt = SettingArgu.GeneralSetting_DisplayAnimate;
        #endregion
    }
}
