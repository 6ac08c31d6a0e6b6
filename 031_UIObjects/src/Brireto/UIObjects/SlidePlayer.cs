/*
 * Wraps a native slideshow player object as a playable UI item. The constructor creates the player
 * and subscribes to its state, error, render-mode, slide-change and monitor-query events, and the
 * public methods forward playback, navigation, overlay and window calls to it. Play gives the
 * player the application window handle and the item rectangle, then registers this instance as the
 * application's current player; Stop and the failure paths clear that registration. Player events
 * become values on the application's current DMXExperience state (SlidePlayState and
 * SlideShowProcess) and Notify calls. Destroy stops and releases the native object and resets
 * SlideShowProcess to -1.
 */
#region using directive
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.DirectX.Direct3D;
using BelleNex;
using CommonUIManaged.Engine;
#endregion

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for SlidePlayer.
	/// </summary>
	public class SlidePlayer : PlayerBase
	{
		/// <summary>
		/// Hands the current Direct3D device reference back to the native player, and does nothing
		/// once Destroy has released it.
		/// </summary>
		public override void AttemptRecovery()
		{
			if( axSlideShow != null )
				axSlideShow.ChangeDirect3DProp( DeviceReference );
		}

		SlideshowPlayerClass	axSlideShow = null;

		public SlidePlayer(UIObject parent, System.Xml.XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			c_bIsSlidePlayer = true;
			// Every event handler below is attached to this single native instance; Destroy nulls
			// it, which is why most members test it first.
			axSlideShow = new SlideshowPlayerClass();
			axSlideShow.event_state += new ISonicTexturePlayerEvents_event_stateEventHandler(StateHandler);
			axSlideShow.event_error += new ISonicTexturePlayerEvents_event_errorEventHandler(ErrorHandler);
			axSlideShow.event_render_mode_determined += new ISonicTexturePlayerEvents_event_render_mode_determinedEventHandler(OnRenderModeDetermined);
			axSlideShow.event_slide_changed += new ISonicTexturePlayerEvents_event_slide_changedEventHandler(OnSlide);
			axSlideShow.event_GetMonitorInfo += new ISonicTexturePlayerEvents_event_GetMonitorInfoEventHandler(Event_GetMonitorInfo);
		}

		public void AddSlide(SlideElement slide)
		{
			// Native must hold a native Slide object, since any other type makes the cast throw.
			axSlideShow.AddSlide((Slide)slide.Native);
		}

		private bool bSlideShowEnd = false;

		public bool	SlideShowEnd
		{
			get{return this.bSlideShowEnd;}
		}

		public bool	CanFitSlidesToAudio
		{
			get{return axSlideShow.CanFitSlidesToAudio;}
		}

		public bool	FitSlidesToAudio
		{
			get{return axSlideShow.FitSlidesToAudio;}
			set{axSlideShow.FitSlidesToAudio = value;}
		}

		public string	BackgroundAudio
		{
			get{return axSlideShow.BkgrnAudio;}
			set{axSlideShow.BkgrnAudio = value;}
		}

		public override void Stop()
		{
			try
			{
				if (axSlideShow != null)
				{
					axSlideShow.Stop();
				}
			}
			catch(Exception exp)
			{
				// Native failures are rethrown wrapped with this item's Assembly, but the finally
				// block still stops rendering and clears the application's player first.
				throw new CommonUIManagedException (Assembly, exp.Message);
			}
			finally
			{
				StopRender();
				CommonUIManaged.D3DApp.theApp.player = null;
			}
		}

		public override void Pause()
		{
			try
			{
				if(axSlideShow != null)
					axSlideShow.Pause();
			}
			catch
			{
			}
		}

		public override void Play()
		{
			try
			{
				// The native Window call takes a plain left/top/right/bottom struct, copied field
				// by field from the item rectangle.
				tagRECT	rect;

				rect.left			= m_itemRect.Left;
				rect.top			= m_itemRect.Top;
				rect.right			= m_itemRect.Right;
				rect.bottom			= m_itemRect.Bottom;

				if (axSlideShow != null)
					axSlideShow.Window( (uint)(int)D3DApp.theApp.Handle, rect);

				// fit for resolution.
				this.ResizeRelative(ResourceManager.theResourceManager.ResizeEngine);
				if( D3DApp.theApp.player != this ) 
					D3DApp.theApp.player = this;

				// Any failure in this sequence, including a missing player object, unregisters the
				// player and returns the UI to the parent's previous pane.
				axSlideShow.Play();
			}
			catch(Exception)
			{
				CommonUIManaged.D3DApp.theApp.player = null;
				CommonUIManaged.D3DApp.theApp.ShowPreviousPane(UIParent);
			}
		}

		// Set the playing progress.
		public double	SetProgress
		{
			set
			{
				try
				{
					int		nSlideCount = axSlideShow.GetCount();
					// value is a fraction of the whole show: with 10 slides, 0.5 gives (int)(5 -
					// 1) = 4, the zero-based index whose OnSlide progress is (4+1)/10 = 0.5 again;
					// values that would give a negative index seek to slide 0.
					int		nSlideNum = (int)(nSlideCount * value - 1);
					if( nSlideNum < 0 ) nSlideNum = 0;
					axSlideShow.SeekToSlide(nSlideNum);
				}
				catch
				{
				}
			}
		}

		//Destruction
		~SlidePlayer()
		{
			Dispose();
		}
		
		protected override void Destroy()
		{
			if(axSlideShow != null)
			{
				// Finalization is suppressed only once the native object is actually being
				// released here.
				GC.SuppressFinalize(this);
				axSlideShow.Stop();
				
				if (Marshal.IsComObject(axSlideShow)) Marshal.ReleaseComObject(axSlideShow);
				axSlideShow = null;
			}
			D3DApp.theApp.CurrentState.DMXExperience.SlideShowProcess = -1;

			base.Destroy();
		}

		//Action Interface for Remote Ctrl & Key Control
		//========================================Begin=================================
		public override void Left()
		{
			if( axSlideShow != null ) axSlideShow.left();
		}

		public override void Right()
		{
			if( axSlideShow != null ) axSlideShow.right();
		}

		public override void Up()
		{
			if( axSlideShow != null ) axSlideShow.Up();
		}

		public override void Down()
		{
			if( axSlideShow != null ) axSlideShow.Down();
		}

		public override void OverlaySurface( Surface sf, System.Drawing.Color transparencyColor, Rectangle r, float fDiffuse )
		{
			// In VMR9 render mode, set by OnRenderModeDetermined, this player neither draws nor
			// removes overlays.
			if( m_bVMR9 ) return;

			try
			{
				if( sf != null )
				{
					System.Drawing.Graphics			graphics = sf.GetGraphics();
					try
					{
					IntPtr							hdc = graphics.GetHdc();
					try
					{
					
					if( hdc != IntPtr.Zero )
					{
						RECTF	rectf;
						rectf = new RECTF();
						rectf.left = r.Left;
						rectf.top = r.Top;
						rectf.right = r.Right;
						rectf.bottom = r.Bottom;
						Console.WriteLine( "overlay rect " + rectf.left + " " + rectf.bottom + " " + rectf.right + " " + rectf.top );
						axSlideShow.OverlaySurface((uint)(int)hdc, (uint)transparencyColor.ToArgb(), rectf, fDiffuse);
					}
					}
					finally
					{
					// The device context is released before the Graphics object is disposed and
					// the surface graphics are released, in reverse order of acquisition, even
					// when the native call throws.
					graphics.ReleaseHdc(hdc);
					}
					}
					finally
					{
						graphics.Dispose();
						sf.ReleaseGraphics();
					}
				}
			}
			catch( Exception exp )
			{
				// Overlay failures are swallowed, so drawing goes on without the overlay.
				string	strMsg = exp.Message;
			}
		}

		public override void RemoveOverlay()
		{
			if( m_bVMR9 ) return;

			if( axSlideShow != null ) axSlideShow.RemoveOverlay();
		}

		void StateHandler(GRAPH_STATE new_state)
		{
			// The end flag is reset on every state event, so only a DEACTIVATED event leaves it
			// set; CLOSED also sets play state 0 but does not trigger Notify.
			bSlideShowEnd = false;
			bool	bNetworkError = false;

			System.Console.WriteLine( new_state.ToString() );

			switch( new_state )
			{
				case GRAPH_STATE.STATE_ACTIVATED:
					D3DApp.theApp.CurrentState.DMXExperience.SlidePlayState = 2;
					if( axSlideShow.GetCount() > 1 )
					{
						bNetworkError = true;
					}
					break;
				
				case GRAPH_STATE.STAET_PLAY_PAUSE:
					D3DApp.theApp.CurrentState.DMXExperience.SlidePlayState = 1;
					break;
				
				case GRAPH_STATE.STATE_DEACTIVATED:
					bSlideShowEnd = true;
					D3DApp.theApp.CurrentState.DMXExperience.SlidePlayState = 0;
					break;
				
				case GRAPH_STATE.STATE_CLOSED:
					D3DApp.theApp.CurrentState.DMXExperience.SlidePlayState = 0;
					bNetworkError = true;
					break;
				
				case GRAPH_STATE.STATE_STOP_PRESSED:
					D3DApp.theApp.CurrentState.DMXExperience.SlidePlayState = 6;
					break;
				
				case GRAPH_STATE.STATE_BACK_PRESSED:
					D3DApp.theApp.CurrentState.DMXExperience.SlidePlayState = 7;
					break;
			}
			// Both conditions hold only after a DEACTIVATED event, so Notify fires once per
			// deactivation.
			if( D3DApp.theApp.CurrentState.DMXExperience.SlidePlayState == 0 && bSlideShowEnd )
			{
				Notify();
			}
		}

		void	OnRenderModeDetermined( RENDER_MODE mode )
		{
			m_bVMR9 = (mode == RENDER_MODE.Direct3D_V9_VMR9);
		}

		void ErrorHandler(int error)
		{
			// Any player error code is reported through the same Notify path as the end of the
			// show.
			Notify();
		}

		void	OnSlide(string caption, int slideNum, int slideTotal)
		{
			// slideNum is zero-based, so slide 4 of 10 yields 0.5 and the last slide yields 1.0.
			D3DApp.theApp.CurrentState.DMXExperience.SlideShowProcess = (double)(slideNum+1)/(double)slideTotal;
		}

		public void NextSlide()
		{
			if (axSlideShow != null)
				axSlideShow.Next();
		}

		public void PreviousSlide()
		{
			if (axSlideShow != null)
				axSlideShow.Prev();
		}

		public int SlideCount()
		{
			int nCount = 0;
			if (axSlideShow != null)
				nCount = axSlideShow.GetCount();
			return nCount;
		}

		public override void SetVideoWindow(System.Drawing.Rectangle lpRect)
		{
			if (axSlideShow != null )
			{
				tagRECT r;
				r.left = lpRect.Left;
				r.top = lpRect.Top;
				r.right = lpRect.Right;
				r.bottom = lpRect.Bottom;
				axSlideShow.SetVideoRect( r );
			}
			// The native player gets the new rectangle before the base class records it.
			base.SetVideoWindow( lpRect );
		}

		private void Event_GetMonitorInfo(ref IntPtr hMonitor)
		{
			// Answers the player's monitor query with the monitor of the default Direct3D adapter.
			AdapterInformation	adapterInfo = Manager.Adapters.Default;
			hMonitor = Manager.GetAdapterMonitor(adapterInfo.Adapter);
		}
	}
}
