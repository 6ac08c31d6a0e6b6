/*
 * Horizontal volume slider made of a well bitmap, a draggable thumb (VolumeButton) and up/down
 * buttons, which Loaded looks up among the children by ID. VolumeBar does its own hit testing and
 * raises each mouse event again on whichever child lies under the pointer. Position moves both
 * ways: a click or drag in the well maps x to 0–100 and writes it to the application's Volume
 * object, while GetVolumeLevel reads that object back into CurrentPos. The up/down buttons send
 * one remote-control volume step, then repeat it from a timer while the left button stays down.
 * Each change of CurrentPos sets bUpdate, which RenderVolumeOSD turns into a single posted
 * VolumeChange message.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using VelmeNix;
using VelmeNix.App;
using VelmeNix.Panes;

namespace VelmeNix.Controls
{
	public class VolumeBar : UIObject
	{
        private VolumeButton volumeButton = null;      
		/// <summary>
		/// These hold resource keys, not display text; ShowTips looks them up through
		/// ResourceManager.
		/// </summary>
		protected string Tips_Title = ""; 
		protected string Tips_Content = "";
		CommonUIManaged.UIObjects.Bitmap	volumeWell;
		CommonUIManaged.UIObjects.Button	volumeUpBtn;
		CommonUIManaged.UIObjects.Button	volumeDownBtn;
		/// <summary>
		/// Repeat timer for the up/down buttons; each press assigns a new one, and only
		/// StopVolumeTimer disposes it.
		/// </summary>
		System.Threading.Timer			mVolumeTimer;
		int	currentPos = 0;
		public int CurrentPos 
		{
			set 
			{	
				// bUpdate is compared before clamping: with currentPos at 100, setting 150 marks
				// an update even though the clamped value stays 100.
				if(currentPos != value)
				{
					bUpdate = true;
				}
				currentPos = value;
				if (currentPos > volumeMax)
				{
					currentPos = volumeMax;
				}
				if (currentPos < volumeMin)
				{
					currentPos = volumeMin;
				}
				// The thumb is repositioned on every set, whether or not the value changed.
				SetVolumePos(currentPos);	
			}
			get { return currentPos; }
		}
		/// <summary>
		/// The defaults give a 0–100 scale; SetVolumePos divides by VolumeMax - VolumeMin, so the
		/// two must differ.
		/// </summary>
		private int volumeMax = 100;
		public int VolumeMax
		{
			
			get { return volumeMax; }
			set { volumeMax = value;}
		}
		private int volumeMin = 0;
		public int VolumeMin  
		{
			get { return volumeMin; }
			set { volumeMin = value;}
		}
	
		int m_nFineStep = 1;
		public int FineStep
		{
			get { return m_nFineStep; }
			set { m_nFineStep = value; }
		}
		bool bSeekEnable = false;
		public bool SeekEnable
		{
			get { return bSeekEnable; }
			set { bSeekEnable = value; }
		}
		public override bool Enabled
		{
			get{ return base.Enabled; }
			set
			{
				// Also enables the up/down buttons, so they must be fetched first; Loaded sets
				// Enabled only after looking them up.
				base.Enabled =  value; volumeUpBtn.Enabled = value; volumeDownBtn.Enabled = value;
			}
		}

		public VolumeBar(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			// The tip attributes are optional; when absent the keys stay empty strings.
			m_szStyle = "Volumebar";
			XmlAttributeCollection attr = node.Attributes;
			XmlNode tmp = attr.GetNamedItem("tipstitle");
			if(tmp != null)
			{
				Tips_Title = tmp.Value;
			}
			tmp = attr.GetNamedItem("tipscontent");
			if(tmp != null)
			{
				Tips_Content = tmp.Value;
			}
		}

		override public void Loaded()
		{
			volumeWell = m_children["volumebar.volumewell"] as CommonUIManaged.UIObjects.Bitmap;
			volumeButton = m_children["volumebar.button"] as VolumeButton;
			volumeDownBtn = m_children["transport.volumedown"] as CommonUIManaged.UIObjects.Button;
			if(volumeDownBtn != null)
			{
				// Only MouseDown is hooked; every step after the first comes from the timer
				// started in the handler.
				volumeDownBtn.MouseDown += new MouseEventHandler(OnDecreaseVolume);
			}
			volumeUpBtn = m_children["transport.volumeup"] as CommonUIManaged.UIObjects.Button;
			if(volumeUpBtn != null)
			{
				volumeUpBtn.MouseDown += new MouseEventHandler(OnIncreaseVolume);
			}
			
			base.Loaded();
			RegisterForMouseMessages();
			RegisterForKeyboardMessages();
			RegisterForNavigationMessages();
			Enabled = true;
		}

        protected override void OnMouseEnter(object sender, EventArgs e)
        {
            // Enter notifications that carry no MouseEventArgs are ignored.
            MouseEventArgs arg = e as MouseEventArgs;
            if (arg == null)
                return;
            base.OnMouseEnter(sender, e);
        }

		public override UIObject FindObjectHit(Point p)
		{
			UIObject retVal = FindElementHit(p);
			return retVal;
		}
		public UIObject FindElementHit(Point p)
		{
			UIObject retVal = null;

			// The rectangles are tested in order up, down, thumb, and the last match wins, so the
			// thumb takes priority where they overlap; with no match the bar itself is returned,
			// never null.
			if(volumeUpBtn.ItemRect.Contains(p))
				retVal = volumeUpBtn;
			if(volumeDownBtn.ItemRect.Contains(p))
				retVal = volumeDownBtn;
			if(volumeButton.ItemRect.Contains(p))
				retVal = volumeButton;

			if(retVal == null)
				retVal = this;

			return retVal;
		}

        UIObject mPrevMouseHitItem = null;
		UIObject mSelectedItem = null;
		protected override void OnMouseMove(object sender, MouseEventArgs e)
		{
			UIObject hitObject = FindElementHit(new Point(e.X, e.Y));
			if (hitObject==null)
				return;
			// mPrevMouseHitItem lets the bar raise leave/enter pairs as the pointer crosses from
			// one child to another; enter is skipped for a target that holds capture or is
			// disabled.
			if(hitObject != mPrevMouseHitItem)
			{
				if(mPrevMouseHitItem != null)
				{
					RaiseMouseLeaveEvent(mPrevMouseHitItem, e);
				}
				mPrevMouseHitItem = hitObject;
				if(!hitObject.Capture && hitObject.Enabled)
					RaiseMouseEnterEvent(hitObject, e);

			}
			// Moves are forwarded only to children, not raised again on the bar.
			if(hitObject == this)
				return;
			RaiseMouseMoveEvent(hitObject, e);
		}

		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			UIObject hitObject = FindElementHit(new Point(e.X, e.Y));
			if (hitObject==null)
				return;

			if(hitObject != this)
			{
				RaiseMouseDownEvent(hitObject, e);
			}else
			{
                // A press on the bar itself jumps the thumb to the pointer and returns without
                // updating mSelectedItem or calling base.
                ProcessButtonMove(e.X, e.Y);
				if(volumeWell.ItemRect.Contains(new Point(e.X, e.Y)))
				{
					RaiseMouseEnterEvent(volumeButton, e);
				}
                return;
			}

			if(hitObject != mSelectedItem)
			{
				// Remembered so OnMouseUp can send the release to the pressed child.
				mSelectedItem = hitObject;
			}
			base.OnMouseDown(sender, e);
		}

		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			UIObject hitObject = null;
			// Nothing is sent before any child has been pressed.
			if(mSelectedItem == null)
				return;
			// A child holding capture, such as the thumb during a drag, receives the release even
			// if the pointer has left it.
			if (mSelectedItem.Capture)
				hitObject = mSelectedItem;
			else
				hitObject = FindElementHit(new Point(e.X, e.Y));

			if(hitObject != null && hitObject != this)
				RaiseMouseUpEvent(hitObject, e);
		}

		public void SetVolumePos(int pos)
		{
			// Maps pos linearly onto the well in integer arithmetic, multiplying before dividing.
			// Example: well X 10, width 110, thumb width 10 gives range 100; pos 50 on a 0–100
			// scale gives 50*100/100+10 = 60.
			int n = pos - VolumeMin;
			int denominator = VolumeMax - VolumeMin;


			int range = volumeWell.OriginalRect.Width - volumeButton.OriginalRect.Width;
			int newX = n * range/ denominator + volumeWell.OriginalRect.X;
			// Keeps the thumb's right edge inside the well.
			if(newX > volumeWell.OriginalRect.Right - volumeButton.OriginalRect.Width )
				newX = volumeWell.OriginalRect.Right - volumeButton.OriginalRect.Width;
			volumeButton.OriginalRect = new Rectangle(newX, volumeButton.OriginalRect.Y, volumeButton.OriginalRect.Width, volumeButton.OriginalRect.Height);
			volumeButton.ResizeRelative(ResourceManager.theResourceManager.ResizeEngine);	// its state bitmaps are drawn where it now is
			volumeButton.AcquireUIResource();
		}

		public void ProcessButtonMove(int xPoint, int yPoint)
		{

			// IsSeekEnable returns true, so this check always passes.
			if (IsSeekEnable() == false)
			{
				return;
			}

			if(volumeWell.ItemRect.Contains(new Point(xPoint, yPoint)))
			{
				// Centers the thumb on the pointer and clamps it inside the well. With the same
				// well, x 65 gives left 60, numerator 50, denominator 100 and pos 50; x 12 clamps
				// left to 10, giving pos 0.
				int leftPoint = xPoint - volumeButton.OriginalRect.Width/2;
				if(leftPoint < volumeWell.OriginalRect.X)
				{
					leftPoint = volumeWell.OriginalRect.X;
				}else if(leftPoint > volumeWell.OriginalRect.Right - volumeButton.OriginalRect.Width)
				{
					leftPoint = volumeWell.OriginalRect.Right - volumeButton.OriginalRect.Width;
				}
				double denominator = volumeWell.OriginalRect.Width - volumeButton.OriginalRect.Width;
				double numerator = (leftPoint - volumeWell.OriginalRect.X);
				// The result is on a fixed 0–100 scale whatever VolumeMin and VolumeMax are; the
				// CurrentPos setter then clamps it.
				int pos = (int)(numerator / denominator * 100);
				CurrentPos = pos;


                // Writes the clamped position, not the raw pos, to the system volume.
                D3DApp.theApp.Volume.SetVolumeValue(CurrentPos);
			}
		}

		public override void KillFocus()
		{
			base.KillFocus();
		}
		protected override void OnSetFocus(object o, EventArgs e)
		{
			base.OnSetFocus(o, e);
			ShowTips();
		}
		protected override void OnKillFocus(object o, EventArgs e)
		{
			base.OnKillFocus(o, e);
		}
		public override void OnChildNotifyGainFocus(UIObject child, UIObject initiator)
		{
			// When a child gains focus, the bar takes focus itself and reports itself as the child
			// to base; nothing happens if it already has focus.
			if(HasFocus)
				return;
			SetFocus();
			base.OnChildNotifyGainFocus(this, initiator);
		}

		public override void ShowTips()
		{
			if(IsSeekEnable() == false)
				return;
			// Shows nothing unless the current pane is a PaneWithTips.
			PaneWithTips pane = D3DApp.theApp.View.CurrentPane as PaneWithTips;
			if (pane != null)
			{
				string title = ResourceManager.theResourceManager.GetString(Assembly, Tips_Title);
				string content = ResourceManager.theResourceManager.GetString(Assembly, Tips_Content);
				pane.SetTooltip(ID, title, content);
			}
		}
		private bool IsSeekEnable()
		{
			bool retVal = true;
			return retVal;
		}

		bool bShowVolumeNumeric = false;
		bool mIsChanging = false;
		bool bUpdate = false;
		private void DecreaseVolume(Object stateInfo)
		{
			// Guards against overlapping steps: a tick that arrives while another step is running
			// returns at once, and finally clears the flag.
			if(mIsChanging) 
			{
				return;
			}
			mIsChanging = true;
			try
			{
				// Control.MouseButtons reads the live button state, so while the left button is up
				// every timer tick returns without a step.
				if(System.Windows.Forms.Control.MouseButtons != MouseButtons.Left)
				{
					return;
				}
				// Needs the grandparent to be a View; the step goes to the active player's parent
				// when a player exists, otherwise to the view's current pane.
				CommonUIManaged.UIObjects.View view = UIParent.UIParent as CommonUIManaged.UIObjects.View;
				if( view != null )
				{
					if(D3DApp.theApp.player != null)
					{
						D3DApp.theApp.View.RaiseRemoteControlEvent( D3DApp.theApp.player.UIParent, RemoteKeys.VolumeDown );
					}else
					{
						D3DApp.theApp.View.RaiseRemoteControlEvent( view.CurrentPane, RemoteKeys.VolumeDown ); 
					}
					ShowVolumeNumeric = true;
				}
			}
			catch(System.Exception ex)
			{
				throw ex;
				
			}
			finally
			{
				mIsChanging = false;
			}
		}

		private void OnDecreaseVolume(object sender, MouseEventArgs e)
		{
			CommonUIManaged.UIObjects.Button btn = sender as CommonUIManaged.UIObjects.Button;
			if(!btn.Enabled)
			{
				return;
			}
			if(e.Button != MouseButtons.Left)
			{
				return;
			}
			DecreaseVolume(null);
			System.Threading.AutoResetEvent auto = new System.Threading.AutoResetEvent(false);
			System.Threading.TimerCallback tcb = new System.Threading.TimerCallback( DecreaseVolume );
			// After the immediate step, the timer first fires at 1000 ms and then every 350 ms
			// when RunningInVISTA is set, or every 100 ms otherwise; System.Threading.Timer runs
			// the callback on a thread-pool thread.
			mVolumeTimer = new System.Threading.Timer(tcb, auto, 1000, DMXApp.theDMXApp.RunningInVISTA ? 350 : 100 );
		}
		
		/// <summary>
		/// Same as DecreaseVolume, but raises VolumeUp.
		/// </summary>
		private void IncreaseVolume(Object stateInfo)
		{
			if(mIsChanging) 
			{
				return;
			}
			mIsChanging = true;
			try
			{
				if(System.Windows.Forms.Control.MouseButtons != MouseButtons.Left)
				{
					return;
				}
				CommonUIManaged.UIObjects.View view = UIParent.UIParent as CommonUIManaged.UIObjects.View;
				if( view != null )
				{
					if(D3DApp.theApp.player != null)
					{
						D3DApp.theApp.View.RaiseRemoteControlEvent( D3DApp.theApp.player.UIParent, RemoteKeys.VolumeUp );
					}else
					{
						D3DApp.theApp.View.RaiseRemoteControlEvent( view.CurrentPane, RemoteKeys.VolumeUp ); 
					}
					ShowVolumeNumeric = true;
				}
			}
			catch(System.Exception ex)
			{
				throw ex;
				
			}
			finally
			{
				mIsChanging = false;
			}
		}

		private void OnIncreaseVolume(object sender, MouseEventArgs e)
		{
			CommonUIManaged.UIObjects.Button btn = sender as CommonUIManaged.UIObjects.Button;
			if(!btn.Enabled)
			{
				return;
			}
			if(e.Button != MouseButtons.Left)
			{
				return;
			}
			IncreaseVolume(null);
			System.Threading.AutoResetEvent auto = new System.Threading.AutoResetEvent(false);
			System.Threading.TimerCallback tcb = new System.Threading.TimerCallback( IncreaseVolume );
			mVolumeTimer = new System.Threading.Timer(tcb, auto, 1000, DMXApp.theDMXApp.RunningInVISTA ? 350 : 100 );
			
		}

		public void StopVolumeTimer()
		{
			if(mVolumeTimer != null)
			{
				// Disposing stops further ticks; the method does nothing when no timer exists.
				mVolumeTimer.Dispose();
				mVolumeTimer = null;
			}
		}

		public int GetVolumeLevel()
		{
			int maxVol;
			int minVol;
			int vol;
            maxVol = D3DApp.theApp.Volume.GetMaxVolume();
            minVol = D3DApp.theApp.Volume.GetMinVolume();
            vol = D3DApp.theApp.Volume.GetVolume();

            // With RunningInVISTA the raw volume is used directly as the position, then clamped by
            // the setter.
            if (DMXApp.theDMXApp.RunningInVISTA)
            {
                CurrentPos = vol;
            }
            else
            {
                // Max and min both zero is treated as no audio device: the control pane's
                // AudioDeviceEnable and both buttons are turned off and the position is set to 0.
                // UIParent must be a ControlPane here.
                if (maxVol == 0 && minVol == 0)
                {
                    (UIParent as ControlPane).AudioDeviceEnable = false;
                    volumeDownBtn.Enabled                       = false;
                    volumeUpBtn.Enabled                         = false;
                    CurrentPos                                  = 0;
                }
                else
                {
                    (UIParent as ControlPane).AudioDeviceEnable = true;
                    volumeDownBtn.Enabled                       = true;
                    volumeUpBtn.Enabled                         = true;

                    // Otherwise the volume is scaled into the bar's range: min 0, max 200 and vol
                    // 50 give 0.25, times 100, so position 25.
                    double percent = vol - minVol;
                    percent = percent / (maxVol - minVol);

                    CurrentPos = (int)(percent * (VolumeMax - VolumeMin));
                }
            }
          
			return CurrentPos;

		}
		public void UpdateVolumeLevel()
		{
			int pos = GetVolumeLevel();
			UpdateVolumeLevel(pos);
		}

		public void UpdateVolumeLevel(int pos)
		{
			SetVolumePos(pos);
		}

		public bool ShowVolumeNumeric
		{
			get{ return bShowVolumeNumeric;}
			set{ bShowVolumeNumeric = value; }
		}
		
		public void RenderVolumeOSD()
		{
			// Posts at most once per change: bUpdate is cleared here and set again only when
			// CurrentPos changes.
			if(bUpdate == true)
			{
				D3DApp.PostMessage(D3DApp.theApp.Handle, (uint)SystemMessage.VolumeChange, (uint)CurrentPos, 0); 
				bUpdate = false;
			}
		}
	}

    public class VolumeButton : ButtonWithTip
    {
        public VolumeButton(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
        {
        }

		protected override void OnMouseEnter(object sender, EventArgs e)
		{
			base.OnMouseEnter(sender, e);
		}

        protected override void OnMouseLeave(object sender, System.EventArgs e)
        {
			// Leave events without MouseEventArgs are ignored; otherwise focus is dropped unless
			// the thumb is being dragged.
			MouseEventArgs mea = e as MouseEventArgs;
			if(mea == null)
				return;

			base.OnMouseLeave(sender, mea);
			if (this.HasFocus && !Capture)
			{
				this.KillFocus();
			}
		}

		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			base.OnMouseDown(sender, e);
		}

        protected override void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp(sender, e);
            if (e.Button == MouseButtons.Left)
            {
                // Ends the drag and applies the release point as the final position.
                Capture = false;
                (UIParent as VolumeBar).ProcessButtonMove(e.X, e.Y);
            }
        }

        /// <summary>
        /// Drags go through the parent, so a VolumeButton must sit inside a VolumeBar.
        /// </summary>
        protected override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            // Only if the mouse button is held down.
            if (e.Button == MouseButtons.Left)
            {
                (UIParent as VolumeBar).ProcessButtonMove(e.X, e.Y);
            }
        }

        public override void ProcessInitData()
        {
            base.ProcessInitData();
            // Posted rather than sent, so the reload is handled later on the application window's
            // message loop.
            D3DApp.PostMessage(D3DApp.theApp.Handle, (uint)SystemMessage.VolumeReload, 0, 0);
        }

    }
}
