/*
 * Base UI object for a video player that takes decoded frames from a renderer thread, wraps each
 * one as a Direct3D texture and draws it on a screen quad. Event_PresentImage swaps the shared
 * texture under the renderBlock mutex and then asks the app to draw. RenderClient takes the same
 * mutex and draws that texture as a four-vertex triangle strip. The strip's texture coordinates
 * come from Event_Initialize and its positions from SetVideoWindow, and both are copied to the GPU
 * by InitVertexBuffer. A one-shot three-second timer, stopped on each frame and restarted after
 * drawing, feeds AllowRendering, and on device loss the current frame can be saved to a temporary
 * bitmap and reloaded later.
 */
using System;
using System.Drawing;
using System.IO;
using System.Timers;
using System.Xml;
using System.Threading;
using System.Runtime.InteropServices;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using CommonUIManaged.Utility;
using System.Security.Permissions;
using CommonUIManaged.UIObjects;

namespace CommonUIManaged.Engine
{
	/// <summary>
	/// Revo's base player class.  Revo uses the DirectShow SDK to manage video.
	/// </summary>
	public class PlayerBase : UIObject
	{
		/// <summary>
		/// The most recently constructed player: the constructor sets it, Destroy clears it, and
		/// NotifyDeviceReady reaches the live player through it.
		/// </summary>
		public static PlayerBase thePlayer = null;
		
		// IF TRUE PLAYERMAIN.CS WILL STOP SENDING KEYS TO PLAYER!!!
		public static bool c_bIsSlidePlayer = false;

		//YUV Mixing
		[DllImport("User32")]
			protected static extern bool PostMessage(IntPtr hWnd, uint msg, uint wParam, uint lParam);
	
		// Windows multimedia Time Function
		[DllImport("WinMM")]
			protected static extern ulong timeGetTime();
		/// <summary>
		/// Thread that last ran Event_PresentImage; RenderClient compares against it so only draws
		/// on that thread count as rendered frames.
		/// </summary>
		protected Thread m_presentThread = null;
		public event EventHandler OnCleanup;

		/// <summary>
		/// Visible part of the frame buffer in pixels, set by Event_Initialize and used as the
		/// aspect ratio in SetVideoWindow; a 1024-wide buffer with fTU 0.703125 gives 720.
		/// </summary>
		protected int m_mediaWidth;
		protected int m_mediaHeight;

		// Turn on to display the number of frames that are dropped
		protected bool m_bCountDroppedFrames = false;

		// Display instance for dropped frame count
		protected Microsoft.DirectX.Direct3D.Font m_fontDroppedFrames = null;
		/// <summary>
		/// Static counters shared by all instances: presented grows per incoming frame and rendered
		/// per draw, and their difference is the dropped-frame count.
		/// </summary>
		private static int nFramesPresented = 0;
		private static int nFramesRendered = 0;
		private static int nFramesDropped = 0;
		private static ulong nTimeElapsedLastDrop = 0;
		/// <summary>
		/// The 20 most recent diagnostic messages, index 0 newest, drawn as an on-screen list by
		/// RenderClient.
		/// </summary>
		private static string [] sDropFrameMsg = new string [20];

		protected int m_videoStallWaitPeriod = 0;

		//YUV Mixing
		public bool m_bVMR9 = false;
		protected bool m_useYUVMixing = false;

		/// <summary>
		/// While set, Event_PresentImage discards each frame, and AllowRendering refuses to render
		/// unless playing; NotifyDeviceReady clears it.
		/// </summary>
		protected static bool c_bPlaySuspendedByApp = false;
		/// <summary>
		/// When set, the next presented frame recreates the device and clears the flag.
		/// </summary>
		protected static bool c_bForceFSE = false;
		
		/// <summary>
		/// Set by Event_Initialize on the renderer thread and consumed by MainThreadUpdate, so the
		/// resize itself runs on the main thread.
		/// </summary>
		bool m_bForceResize = false;

		Microsoft.DirectX.Direct3D.Texture m_textureVal = null;
		VertexBuffer m_vb = null;
		/// <summary>
		/// CPU copy of the quad in strip order: 0 bottom-left, 1 top-left, 2 bottom-right, 3
		/// top-right. Keeping it here lets InitVertexBuffer refill a recreated buffer.
		/// </summary>
		custom_vertex[] m_vertexValues = null;

		public static bool IsSlidePlayer
		{
			get { return c_bIsSlidePlayer; }
		}
		

		/// <summary>
		/// With no player registered this returns early and leaves the suspended flag set.
		/// </summary>
		public static void NotifyDeviceReady()
		{
			if(thePlayer == null)
				return;

			thePlayer.SetDevice();
			c_bPlaySuspendedByApp = false;
		}

	    public virtual bool IsMoviePlayer()
        {
            return false;
        }

		/// <summary>
		/// Registers this instance as thePlayer, resets the app's play state to STOPPED and
		/// subscribes to size-change end, which Destroy undoes.
		/// </summary>
		public PlayerBase(UIObject parent, XmlNode node, int iAssembly) : 
			base(parent, node, iAssembly)
		{
			thePlayer = this;

			c_bIsSlidePlayer = false;
			
			D3DApp.theApp.CurrentState.DMXExperience.PlayState = StateMachine.States.STOPPED;
			D3DApp.theApp.OnSizeChangeEnd += new EventHandler(OnAppSizeChangEnd);
			m_bCountDroppedFrames = GetSettingValue.ShowDroppedFrames == 1;
			m_videoStallWaitPeriod = GetSettingValue.VideoStallWaitPeriod;
			
			// Change size
			m_vertexValues = new custom_vertex[4];
			for(int i = 0; i < 4; i++)
				m_vertexValues[i] = new custom_vertex();
			m_vb = null;
			InitVertexBuffer();

			m_mediaWidth = 0;
			m_mediaHeight = 0;
			m_timeLastPresentImage = 0;
			m_presentThread = null;

			// One-shot 3000 ms timer; each elapse marks the last presented frame as valid for
			// AllowRendering.
			time = new System.Timers.Timer();
			time.Interval = 3000;
			time.AutoReset = false;
			time.Elapsed += new ElapsedEventHandler(time_Elapsed);
		}

		protected override void Destroy()
		{
			// Removal works with a new delegate instance because delegates compare equal by target
			// and method.
			D3DApp.theApp.OnSizeChangeEnd -= new EventHandler(OnAppSizeChangEnd);

			thePlayer = null;
		}

		public bool HoldAutoRender
		{
			set
			{
				m_bHoldAutoRender = value;
			}
		}

		public bool HoldOffRender
		{
			get
			{
				return m_bHoldOffRender;
			}
			set
			{
				m_bHoldOffRender = value;
			}
		}

		public bool VMR9
		{
			get{ return m_bVMR9; }
		}

		/// <summary>
		/// True only when the parent is a Pane whose mode is not Normal.
		/// </summary>
		public bool IsFollowing
		{
			get
			{
				Pane pane = UIParent as Pane;
				if(pane == null)
					return false;

				return (pane.CurrentMode != Pane.Mode.Normal);
			}
		}

		public virtual void SetSurface(Microsoft.DirectX.Direct3D.Surface sf, Rectangle r)
		{
			
		}

		/// <summary>
		/// Recreates the buffer in the default pool when it is missing or disposed, then copies all
		/// four quad vertices into it. Rhw 1 marks them as pre-transformed screen coordinates. It
		/// must run after every change to m_vertexValues.
		/// </summary>
		public void InitVertexBuffer()
		{
			if(m_vb == null || m_vb.Disposed)
				m_vb = new VertexBuffer(typeof(CustomVertex.TransformedColoredTextured), 4, D3DApp.theApp.theDevice, Usage.None, CustomVertex.TransformedColoredTextured.Format, Pool.Default);
			if(m_vb == null)
				return; // Fail...
			// Zero lock flags request a plain read-write lock of the four vertices.
			int nFlags = 0;
			Array vArr = m_vb.Lock(0, typeof(CustomVertex.TransformedColoredTextured), (LockFlags)nFlags, 
				4 /* Vertex to draw */);
			CustomVertex.TransformedColoredTextured[] vT = (CustomVertex.TransformedColoredTextured[])vArr;

			for(int i = 0; i < 4; i++)
			{
				vT[i].Tu = m_vertexValues[i].Tu; vT[i].Tv = m_vertexValues[i].Tv;
				vT[i].X = m_vertexValues[i].X; vT[i].Y = m_vertexValues[i].Y; vT[i].Z = m_vertexValues[i].Z; vT[i].Rhw = 1.0f;
				vT[i].Color = m_vertexValues[i].Color;
			}

			m_vb.Unlock(); // Fire Off the Vertex buffer
		}

		protected void EventRequestFrameBufferSize(ref int nWidth, ref int nHeight)
		{
		}
		
		/// <summary>
		/// fTU and fTV are the fractions of the buffer holding video, so the corners map to that
		/// sub-rectangle; vertex 0, bottom-left, gets (0, fTV). Vertex-buffer exceptions are
		/// written to the console and setup continues.
		/// </summary>
		protected void Event_Initialize(int nWidth, int nHeight, float fTU, float fTV)
		{
			m_presentThread = null;
			m_timeLastPresentImage = 0;

			m_mediaWidth =  (int)((float)nWidth * fTU);
			m_mediaHeight = (int)((float)nHeight * fTV);
			
			try
			{
				m_vertexValues[0].Tu = 0.0f;
				m_vertexValues[0].Tv = fTV;
				m_vertexValues[1].Tu = 0.0f;
				m_vertexValues[1].Tv = 0.0f;
				m_vertexValues[2].Tu = fTU;
				m_vertexValues[2].Tv = fTV;
				m_vertexValues[3].Tu = fTU;
				m_vertexValues[3].Tv = 0.0f;
				InitVertexBuffer();
			}
			catch(Exception e)
			{
				string s = e.Message;
				System.Console.WriteLine(s);
			}
			
			// An optional sibling bitmap named FrameBack is picked up to draw behind the video.
			if(m_parent.Children.Contains("FrameBack"))
				frameBack = m_parent.Children["FrameBack"] as UIObjects.Bitmap;

			// One full-screen resizing for the window rect out of OnTimer event for thread safe
			m_bForceResize = true;
		}

		/// <summary>
		/// Runs the resize requested by Event_Initialize, then clears the request.
		/// </summary>
		public virtual void MainThreadUpdate()
		{
			// Replenish the window rect into the stream output surface
			if(m_bForceResize)
				ResizeRelative(ResourceManager.theResourceManager.ResizeEngine as ResizeEngine);
			
			m_bForceResize = false;
		}

		public virtual void UpdateVideoOutputRect(ResizeEngine scaler)
		{
		}

		/// <summary>
		/// Only the VMR9 path positions the quad. The rect is fitted to the media aspect ratio and
		/// centred. For 720x480 media (ratio 1.5) in 1000x500, the width becomes 750 and X shifts
		/// by 125. In 600x600, the height becomes 400 and Y shifts by 100.
		/// </summary>
		public virtual void SetVideoWindow(Rectangle lpRect)
		{
			if(!VMR9)
				return;

			ResizeEngine scaler = ResourceManager.theResourceManager.ResizeEngine as ResizeEngine;
			if(frameBack != null)
			{
				// The backdrop takes the unscaled rect and stays hidden; RenderClient shows it
				// only for its own draw.
				frameBack.OriginalRect = scaler.WindowReverseScaleRect(lpRect);
				frameBack.Visible = false;
			}

			if(m_vertexValues != null)
			{
				Rectangle	rect = lpRect;
				
				float	fMediaRatio = ((float)m_mediaWidth)/((float)m_mediaHeight);
				float	fWidth = (int)(rect.Height * fMediaRatio);
				float	fHeight = (int)(rect.Width / fMediaRatio);
				if(fWidth < rect.Width)
				{
					rect.X += (int)((rect.Width - fWidth)*0.5f);
					rect.Width = (int)fWidth;
				}
				else if(fHeight < rect.Height)
				{
					rect.Y += (int)((rect.Height - fHeight)*0.5f);
					rect.Height = (int)fHeight;
				}

				// Quad corners use the reverse-scaled rect, the same coordinate space given to
				// frameBack.
				Rectangle	rectTarget = scaler.WindowReverseScaleRect(rect);
				float		fLeft = rectTarget.Left;
				float		fRight = rectTarget.Right;
				float		fTop = rectTarget.Top;
				float		fBottom = rectTarget.Bottom;
				// Opaque white diffuse colour shared by all four vertices.
				int			dwWhite = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();

				m_vertexValues[0].X = fLeft;
				m_vertexValues[0].Y = fBottom;
				m_vertexValues[0].Z = 0.0f;
				m_vertexValues[0].Color = dwWhite;
				m_vertexValues[1].X = fLeft;
				m_vertexValues[1].Y = fTop;
				m_vertexValues[1].Z = 0.0f;
				m_vertexValues[1].Color = dwWhite;
				m_vertexValues[2].X = fRight;
				m_vertexValues[2].Y = fBottom;
				m_vertexValues[2].Z = 0.0f;
				m_vertexValues[2].Color = dwWhite;
				m_vertexValues[3].X = fRight;
				m_vertexValues[3].Y = fTop;
				m_vertexValues[3].Z = 0.0f;
				m_vertexValues[3].Color = dwWhite;
				InitVertexBuffer();
			}
		}

		/// <summary>
		/// Writes the current video texture to a bitmap whose name includes iMod.
		/// </summary>
		protected void DumpDbgTex(int iMod)
		{
			string debugFile = "C:\\FrameDebug" + iMod + ".bmp";
			TextureLoader.Save(debugFile, ImageFileFormat.Bmp, m_textureVal);
		}

		/// <summary>
		/// Creates the font lazily and again after it is disposed, so ChangeDevice only has to drop
		/// it.
		/// </summary>
		protected void VerifyFont(Device device)
		{
			if(m_fontDroppedFrames == null || m_fontDroppedFrames.Disposed)
			{
				// Initialize a font
				FontDescription	fontDesc = new FontDescription();
				fontDesc.FaceName = "Courier";
				fontDesc.Height = 18;
				m_fontDroppedFrames = new Microsoft.DirectX.Direct3D.Font(device, fontDesc);
			}
		}
		UIObjects.Bitmap frameBack = null;
		bool m_bHoldOffRender = false;
		bool m_bHoldAutoRender = false;
		/// <summary>
		/// timeGetTime value of the last frame, used to report milliseconds elapsed when the
		/// dropped count changes.
		/// </summary>
		ulong m_timeLastPresentImage = 0;	// Move to here for pre rendering reference...

		/// <summary>
		/// The backdrop is drawn first so the video quad lies over it. In VMR9 mode the texture is
		/// read under renderBlock, so the presenting thread cannot swap it mid-draw.
		/// </summary>
		public override void RenderClient(Device device)
		{
			if(frameBack != null)
			{
				frameBack.Visible = true;
				frameBack.AcquireUIResource();
				frameBack.RenderClient(device);
				frameBack.Visible = false;
			}
			if (VMR9)
			{
				// A video doesn't need extra framebuffer thread, but YUV mixing needed the thread showing what renderbuffer we are using
				renderBlock.WaitOne();	// To prevent multi-thread violation
				try
				{
				
				// When not playing, a backed-up frame from a lost device is reloaded, if one
				// exists, so a frame is still shown.
				if(State != StateMachine.States.PLAYING)
				{
					RestoreTempTexture(device);
				}
				if (m_textureVal!=null)
				{
					// Draw video.
					device.SetTexture(0, m_textureVal);

					// Stage 0 blends argument 1 and argument 2 by diffuse alpha and modulates
					// alpha.
					device.SetTextureStageState(0, TextureStageStates.ColorArg1, (int) TextureArgument.TFactor); 
					device.SetTextureStageState(0, TextureStageStates.ColorOperation, (int) TextureOperation.BlendDiffuseAlpha); 
					device.SetTextureStageState(0, TextureStageStates.ColorArg2, (int) TextureArgument.Diffuse); 

					device.SetTextureStageState(0, TextureStageStates.AlphaOperation, (int) TextureOperation.Modulate);

					// preserve sampler setting, as setting of this sampler setting affects 2D image quality
					TextureFilter	magFilter = device.SamplerState[0].MagFilter;
					TextureFilter	minFilter = device.SamplerState[0].MinFilter;
					TextureFilter	mipFilter = device.SamplerState[0].MipFilter;
					device.SamplerState[0].MagFilter = TextureFilter.Linear;
					device.SamplerState[0].MinFilter = TextureFilter.Linear;
					device.SamplerState[0].MipFilter = TextureFilter.Linear;
					
					device.SetStreamSource(0, m_vb, 0);
					device.VertexFormat = CustomVertex.TransformedColoredTextured.Format;
					// Four strip vertices make two triangles covering the video rectangle.
					device.DrawPrimitives(PrimitiveType.TriangleStrip, 0, 2);
					device.SetTexture(0, null);

					// restore sampler setting
					device.SamplerState[0].MagFilter = magFilter;
					device.SamplerState[0].MinFilter = minFilter;
					device.SamplerState[0].MipFilter = mipFilter;

					// Now draw how many frames have been dropped
					if(m_bCountDroppedFrames)
					{
						VerifyFont(device);

						// A draw counts as rendered only on the presenting thread and never beyond
						// the presented count, so the difference stays non-negative.
						if(m_presentThread == Thread.CurrentThread)
						{
							if(nFramesRendered < nFramesPresented) 	
								nFramesRendered++;
						}
						else
						{
							string s = "RenderClient not called from PresentImage thread";
							AddDebugMsg(s);
						}

						// Draws all 20 message slots as a column at (800, 100), 20 pixels apart.
						int i;
						int x = 800;
						int y = 100;
						for(i = 0; i < 20; i++)
						{
							Rectangle r = new Rectangle(x,y,250,20);
							DrawTextFormat fmt = DrawTextFormat.NoClip;
							m_fontDroppedFrames.DrawText(null, sDropFrameMsg[i], r, fmt, System.Drawing.Color.White);
							y += 20;
						}
					}
				}
				}
				finally
				{
					renderBlock.ReleaseMutex();
				}

			}

			// Refresh for another texture - video resolution change.
			base.RenderClient(device);
		}

		/// <summary>
		/// Only when counting is on, shifts the history down one slot, dropping the oldest, and
		/// puts the new message at index 0.
		/// </summary>
		protected void AddDebugMsg(string s)
		{
			if(m_bCountDroppedFrames)
			{
				// Save last 20 dropped frame messages to display...
				for(int i = 19; i > 0; i--)
					sDropFrameMsg[i] = sDropFrameMsg[i-1];

				sDropFrameMsg[0] = s;
			}
		}

		/// <summary>
		/// Guards m_textureVal between the presenting thread, RenderClient, DisposeTexture and
		/// RestoreTempTexture.
		/// </summary>
		Mutex renderBlock = new Mutex();
		/// <summary>
		/// Delegate funciton for renderer.  Renderer calls this whenever a new
		/// frame is decoded and we need to copy it to a texture to be rendered
		/// later.
		/// </summary>
		/// <param name="lpSurface">Texture surface to copy.</param>
		protected void Event_PresentImage(ref IntPtr lpSurface)
		{
			// Stops the validity timer and clears the valid flag, so the new frame starts as not
			// yet valid.
			D3DApp.player_Presenting = true;

			StopTimer();
			bPresentImageValid = false;

			if(m_bCountDroppedFrames)
			{
				// A message is logged only when the dropped count changes, with the time since the
				// previous frame.
				int nFramesDroppedDiff = nFramesPresented - nFramesRendered;
				if(nFramesDropped != nFramesDroppedDiff)
				{
					nTimeElapsedLastDrop = timeGetTime() - m_timeLastPresentImage;
					nFramesDropped = nFramesDroppedDiff;
					string s = "%%% Frames dropped = "+nFramesDropped+" time elapsed = "+nTimeElapsedLastDrop;
					System.Console.WriteLine(s);
					AddDebugMsg(s);
				}
				nFramesPresented++;
			}

			m_presentThread = Thread.CurrentThread;
			m_timeLastPresentImage = timeGetTime();
			
			// The old texture is released before the new one wraps the renderer's surface;
			// RenderClient tolerates the brief null between.
			DisposeTexture();

			renderBlock.WaitOne();
			try
			{
			// Set texture pointer to free sample.
			m_textureVal = new Microsoft.DirectX.Direct3D.Texture(lpSurface);
			}
			finally
			{
				renderBlock.ReleaseMutex();
			}

			// On device loss, app suspension or forced recreation, the frame is not drawn. It is
			// backed up only when the device is lost, then released, and the timer is not
			// restarted.
			if(D3DApp.theApp.IsDeviceLost() || c_bPlaySuspendedByApp || c_bForceFSE)
			{
				if(c_bForceFSE)
				{
					D3DApp.theApp.RecreateDevice(true);
					c_bForceFSE = false;
				}

				if(D3DApp.theApp.IsDeviceLost())
					BackupCurTextrue();
				
				DisposeTexture();
				
				D3DApp.player_Presenting = false;

				return;
			}

			// Drawing is driven from this thread, which is why RenderClient expects to run on the
			// presenting thread.
			if(!m_bHoldOffRender && !D3DApp.theApp.IsDeviceLost())
			{
				//Let Render function in App file call the player's RenderClient functionr.
				D3DApp.theApp.ForceDraw();
				D3DApp.theApp.Draw();
			}
			// Restarted after drawing; if no further frame arrives within three seconds, the frame
			// becomes valid.
			StartTimer();
		
			D3DApp.player_Presenting = false;
		}
		
		
		bool bPresentImageValid = false;
		System.Timers.Timer time = null;
		void StartTimer()
		{
			time.Enabled = true;
		}

		void StopTimer()
		{
			time.Enabled = false;
		}

		/// <summary>
		/// With YUV mixing, the texture's finalizer is suppressed instead of calling Dispose, since
		/// the unmanaged surface is freed elsewhere; either way the field ends up null.
		/// </summary>
		protected void DisposeTexture()
		{
			renderBlock.WaitOne();
			try
			{
			if(m_textureVal != null)
			{
				if(m_useYUVMixing)
				{
					// YUV Mixing: Do not dispose of unmanaged resource because D3DApp class is already freeing the unmanaged resource in it.
					// If you don't call SuppressFinalize() here, member m_bIsDisposed become True already and error on looping exceptions.
					GC.SuppressFinalize(m_textureVal);
				}
				else
				{
					m_textureVal.Dispose();
				}
				m_textureVal = null;
			}
			}
			finally
			{
				renderBlock.ReleaseMutex();
			}
		}

		/// <summary>
		/// Stopping the timer first keeps a pending elapse from marking a released frame valid.
		/// </summary>
		protected void StopRender()
		{
			StopTimer();
			DisposeTexture();
		}

		/// <summary>
		/// Posts message 1026 with zero parameters to the app window.
		/// </summary>
		public virtual void Notify()
		{
			PostMessage(D3DApp.theApp.Handle, 1026, 0, 0);
		}
		

		/// <summary>
		/// Resizes only when the rect actually changes, so setting the same value costs nothing.
		/// </summary>
		public override System.Drawing.Rectangle OriginalRect
		{
			get
			{
				return base.OriginalRect;
			}
			set
			{
				if (OriginalRect != value)
				{
					base.OriginalRect = value;
					Resize();
				}
			}
				
		}

		public override void ResizeRelative(ResizeEngine scaler)
		{
			base.ResizeRelative(scaler);
		}

		public void FireEvent()
		{
			if(OnCleanup != null)
				OnCleanup(this, new EventArgs());
		}
		


		private void OnAppSizeChangEnd(object sender, EventArgs e)
		{
			Resize();
		}

		/// <summary>
		/// Gives subclasses their output-rect hook first, then refits the quad to the item rect.
		/// </summary>
		protected void Resize()
		{
			ResizeEngine scaler = ResourceManager.theResourceManager.ResizeEngine as ResizeEngine;
			UpdateVideoOutputRect(scaler);
			SetVideoWindow(m_itemRect);
		}

		public virtual void OverlaySurface(Microsoft.DirectX.Direct3D.Surface sf, System.Drawing.Color transparencyColor, System.Drawing.Rectangle r, float fDiffuse)
		{
			
		}

		public virtual void RemoveOverlay()
		{
			
		}

		//YUV Mixing
		public virtual void Stop(){}
		public virtual void Menu(){}
		public virtual void PreviousChapter(){}
		public virtual void NextChapter(){}
		public virtual void CustomSkipNext(){}
		public virtual void CustomSkipPrev(){}
		public virtual void Pause(){}
		public virtual void Eject(string szDrive){}
		public virtual void Rewind(){}
		public virtual void FF(){}
		public virtual void Play(){}
		public virtual void Left(){}
		public virtual void Right(){}
		public virtual void Up(){}
		public virtual void Down(){}
		public virtual void Selection(){}
		public virtual void VolumeUp(){}
		public virtual void VolumeDown(){}
		public virtual string Ratings()
		{
			string sz = "";
			return sz;
		}
		public virtual string Title()
		{
			string sz = "";
			return sz;
		}

		public virtual long Duration()
		{
			long val = 0;
			return val;
		}
		
		protected int DeviceReference
		{
			get
			{
				uint dev3DRef = 0xD2B543AF;
				return (int) D3DApp.theApp.theDevice.GetObjectByValue((int) dev3DRef);
			}
		}

		public override void AttemptRecovery()
		{
		}

		public virtual void ReleaseDevice()
		{

		}
		
		public virtual void SetDevice()
		{

		}

		/// <summary>
		/// Reads the app-wide play state, so all players share one state.
		/// </summary>
		public virtual long State
		{
			get
			{
				return D3DApp.theApp.CurrentState.DMXExperience.PlayState;
			}
		}

		/// <summary>
		/// Non-VMR9 players always render, and a playing state always renders. An exception while
		/// reading state counts as not playing. Otherwise suspension and either hold flag block
		/// rendering, and what remains depends on the timer-driven valid flag.
		/// </summary>
		public virtual bool AllowRendering()
		{
			if(!m_bVMR9)
				return true;

			bool bPlay = false;
			try
			{
				// Check Play State while the player is slowing down its transition from Play to Done.
				bPlay = State == StateMachine.States.PLAYING;
			}
			catch
			{
			}

			if(bPlay)
				return true;
			
			if(c_bPlaySuspendedByApp)
				return false;

			if(m_bHoldOffRender)
				return false;

			if(m_bHoldAutoRender)
				return false;

			// Do not render stale frame
			return bPresentImageValid;
		}

		public virtual int MediaPosition
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public virtual void ReConnectVideo()
		{

		}
		
		public virtual void ChangeDirect3DProp()
		{

		}

		/// <summary>
		/// Dropping the buffer reference makes InitVertexBuffer build one on the current device;
		/// the font is disposed so VerifyFont recreates it, then subclass hooks run.
		/// </summary>
		public void ChangeDevice()
		{
			m_vb = null;
			InitVertexBuffer();

			if(m_fontDroppedFrames != null)
			{
				m_fontDroppedFrames.Dispose();
				m_fontDroppedFrames = null;
			}

			ChangeDirect3DProp();
			ReConnectVideo();
		}

		#region DMFS-241, Back-up texture for resuming video while the graphic device is lost

		string m_strTempTextrueFile = null;
		/// <summary>
		/// Replaces any earlier backup with the current texture, saved as a bitmap under a fixed
		/// name in the temp folder; with no texture, no backup is kept.
		/// </summary>
		public void BackupCurTextrue()
		{
			DeleteTempTexture();
			if(null != m_textureVal)
			{
				m_strTempTextrueFile = Path.GetTempPath();
				if (!m_strTempTextrueFile.EndsWith("\\"))
					m_strTempTextrueFile += "\\";
				m_strTempTextrueFile += "DMXTempTexture.bmp";
				TextureLoader.Save(m_strTempTextrueFile, ImageFileFormat.Bmp, m_textureVal);
			}
		}

		/// <summary>
		/// Returns false when there is no backup; the file is kept, so each non-playing render
		/// reloads it until DeleteTempTexture runs.
		/// </summary>
		public bool RestoreTempTexture(Device device)
		{
			if(m_strTempTextrueFile == null || !File.Exists(m_strTempTextrueFile))
				return false;

			DisposeTexture();

			renderBlock.WaitOne();
			try
			{
			m_textureVal = TextureLoader.FromFile(device, m_strTempTextrueFile);
			}
			finally
			{
				renderBlock.ReleaseMutex();
			}

			return null != m_textureVal;
		}

		/// <summary>
		/// Deletes the file if present and always forgets the path.
		/// </summary>
		public void DeleteTempTexture()
		{
			if(m_strTempTextrueFile != null && File.Exists(m_strTempTextrueFile))
			{
				File.Delete(m_strTempTextrueFile);
			}
			m_strTempTextrueFile = null;
		}
		#endregion
		
		/// <summary>
		/// Runs on a timer thread three seconds after the last draw with no newer frame, marking
		/// that frame valid for AllowRendering.
		/// </summary>
		void time_Elapsed(object sender, ElapsedEventArgs e)
		{
			StopTimer();
			bPresentImageValid = true;
		}
	}
}
