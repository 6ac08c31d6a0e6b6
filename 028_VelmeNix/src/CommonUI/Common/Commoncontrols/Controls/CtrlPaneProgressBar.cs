/*
 * Implements a seek bar for the control pane: a thumb child follows playback progress and can be
 * dragged or clicked to pick a new position, which is pushed to the active player on release.
 * Progress is a fraction from 0 to 1 held in the progress field. SetPos takes updates from outside
 * and ProgressButtonMove takes them from the pointer; both go through SetPosValue to place the
 * thumb. IsSeekEnable decides on each call which player is active and whether seeking is allowed,
 * Commit uses the type it records, and tooltips show only while seeking is allowed.
 */
namespace VelmeNix.Controls{
	#region using region

	using System;
	using System.Xml;
	using System.Drawing;
	using System.Windows.Forms;

	using Microsoft.DirectX.Direct3D;
	
	using CommonUIManaged.PlugIn;
	using CommonUIManaged.UIObjects;
	using CommonUIManaged.Engine;
	using CommonUIManaged;

	#endregion
	
	/// <summary>
	/// CtrlPaneProgressBar‚ÌŠT—v‚Ìà–¾‚Å‚·B
	/// </summary>
	public class CtrlPaneProgressBar : CommonUIManaged.UIObjects.ProgressBar
	{
		protected string Tips_Title=""; // ƒ{ƒ^ƒ“•K—v‚Ìî•ñ
		protected string Tips_Content="";

		public override bool Enabled
		{
			get
			{
				return base.Enabled;
			}
			set
			{
				base.Enabled = value ;

				// ‚±‚±‚ÉProgressbutton‚Ìó‘Ô”»’f‚ð’Ç‰Á
				ProgressButton progressbutton = m_children["progressbar.btn"] as ProgressButton;
				if(progressbutton != null)
				{
					// In the opening, playing, full-screen or -1 states, a false value disables
					// the thumb as well. In every other case, including when the bar itself is
					// disabled, the thumb is set enabled.
					if((UIParent as VelmeNix.Panes.ControlPane).ControlState == CommonUIManaged.HTML_SDK.Experience.State.OpeningView ||
						(UIParent as VelmeNix.Panes.ControlPane).ControlState == CommonUIManaged.HTML_SDK.Experience.State.PlayingView ||
						(UIParent as VelmeNix.Panes.ControlPane).ControlState == CommonUIManaged.HTML_SDK.Experience.State.PlayingFullScreen ||
						(int)(UIParent as VelmeNix.Panes.ControlPane).ControlState == -1)
					{
						if( value == false)
						{
							//Disable
							progressbutton.Enabled = value ;
							return;
						}
					}
					progressbutton.Enabled = true ;
				}
			}
		}

		public bool SeekEnable
		{
			set
			{
				// Enabled is set before the flag, so the thumb's state follows the same rules as a
				// plain Enabled change.
				Enabled = value;
				bSeekEnable = value;
			}
		}
		#region Member
		private double progress=0;			// ¶‰EˆÊ‚Ì‚·
		private bool bSeekEnable = false;
		private enum PlayerType
		{
			Audio	= 0,
			Video,
			Picture,
			Other,
		}
		private PlayerType m_nPlayerType = PlayerType.Other;
		private ProgressButton ProgressBarBtn;
		private Percentage ProgressBarPercentage;
		private CommonUIManaged.UIObjects.Bitmap veil;
		#endregion 
		#region ‰Šú‰»

		public CtrlPaneProgressBar( UIObject parent,XmlNode node,int iAssembly ) : base( parent,node,iAssembly )
		{
			// ‘®«’l‚Ì“Ç‚Ýž‚Ý
			XmlAttributeCollection attributes = node.Attributes;
			XmlNode attribute;
			
			// Both tooltip attributes are optional and keep their empty defaults when absent.
			// Tips_Content is a resource key that is looked up when the tip is shown.
			attribute = attributes.GetNamedItem("tipstitle");
			if(null != attribute)
			{
				this.Tips_Title = attribute.Value;
			}

			attribute = attributes.GetNamedItem("tipscontent");
			if(null != attribute)
			{
				this.Tips_Content = attribute.Value;
			}
		}

		public override void  Loaded()
		{
			// Children are cached before base.Loaded runs, and the bar starts disabled until
			// SeekEnable or Enabled turns it on.
			ProgressBarBtn = m_children["progressbar.btn"] as ProgressButton;
			ProgressBarPercentage	= m_children["progressbar.percentage"] as Percentage;
			veil = m_children["progressbar.veil"] as CommonUIManaged.UIObjects.Bitmap;
			base.Loaded();
			RegisterForMouseMessages();
			Enabled = false ;
			
		}

		#endregion 
		#region Override UIObject
		// the pane hits the bar: a press takes the thumb (a press beside it first moves it there), which drags and seeks on release
		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			bool onThumb = ProgressBarBtn.ItemRect.Contains(e.X, e.Y);
			// A press off the thumb is handed to the thumb as if it landed at the thumb's centre,
			// so the thumb records an offset of half its width. ProgressButtonMove then centres
			// the thumb on the press. For a 20-pixel thumb and a press at x 150, the offset is 10
			// and the thumb's left edge moves to 140.
			RaiseMouseDownEvent(ProgressBarBtn, onThumb ? e : new MouseEventArgs(e.Button, e.Clicks, ProgressBarBtn.OriginalRect.X + ProgressBarBtn.OriginalRect.Width / 2, e.Y, e.Delta));
			if (!onThumb && e.Button == MouseButtons.Left)
				ProgressButtonMove(e.X);
		}

		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			// Only a release that ends a thumb drag commits here; the thumb can also commit from
			// its own mouse-up.
			if (ProgressBarBtn.Capture && e.Button == MouseButtons.Left)
			{
				Commit();
			}
			base.OnMouseUp (sender, e);
		}

		protected override void OnMouseEnter(object sender, EventArgs e)
		{
			this.SetFocus();
		}

		protected override void OnMouseLeave(object sender,EventArgs e)
		{
			base.OnMouseLeave (sender,e);
			KillFocus();
		}

		protected override void OnSetFocus(object o , EventArgs e )
		{
			base.OnSetFocus(o,e);
			ShowTips();
		}

		protected override void OnKillFocus(object o , EventArgs e)
		{
			base.OnKillFocus(o,e);
		}

		public override void KillFocus()
		{
			ToolTipControl.theTipControl.SetToolTip( null );

			// When the thumb has focus, only the thumb loses it and the bar keeps its own.
			if(ProgressBarBtn.HasFocus)
			{
				ProgressBarBtn.KillFocus();
				return;
			}			
			base.KillFocus();
		}

		public override void OnChildNotifyGainFocus(CommonUIManaged.UIObjects.UIObject child, CommonUIManaged.UIObjects.UIObject initiator)
		{
			// Takes focus once and passes itself, not the child, up to the base. When the bar is
			// already focused, the notice goes no further.
			if( !HasFocus)
			{
				SetFocus();
			}
			else
			{
				return;
			}
			base.OnChildNotifyGainFocus(this, initiator);
		}
		public override void ShowTips ()
		{
			if(!IsSeekEnable())
				return ;

			string tips = ResourceManager.theResourceManager.GetString( Assembly, Tips_Content );
			ToolTipControl.theTipControl.SetToolTip( tips );
		}


		#endregion 

		#region UIObject Method

		public override void ProcessInitData()
		{
			 base.ProcessInitData();
		}

		public void RestoreProgress()
		{
			if(ProgressBarBtn == null)
				return ;

			SetPosValue(progress);
		}
		#endregion

		#region Player Relations

	
		public override void ObtainProgressRect(Percentage percentage)
		{
			base .ObtainProgressRect (percentage);			
		}

		private void SetPosValue( double newprogress)
		{
			progress = newprogress;
			base.SetPos(progress);

			if(newprogress == 0)
			{
				m_percentage.Visible = false ;
			}

			if(ProgressBarBtn != null && ProgressBarPercentage != null && veil != null)
			{
				Rectangle orgBtnRect = ProgressBarBtn.OriginalRect;
				// The thumb travels over the bar width minus its own width, rounded, plus the
				// thumb's OffsetLeft. For example, a 220-wide bar, a 20-wide thumb and progress
				// 0.5 give 100 pixels from ItemRect.X. The result is capped so the thumb never
				// passes the right edge.
				int x = ItemRect.Width - orgBtnRect.Width;
				x = (int)(x * progress +0.5)+ItemRect.X+ProgressBarBtn.OffsetLeft;
				if(x > ItemRect.Right - orgBtnRect.Width)
				{
					x = ItemRect.Right - orgBtnRect.Width;
				}
				ProgressBarBtn.OriginalRect = new Rectangle(x, orgBtnRect.Y,orgBtnRect.Width, orgBtnRect.Height);
				ProgressBarBtn.ResizeRelative(ResourceManager.theResourceManager.ResizeEngine);	// its state bitmaps are drawn where it now is
				ProgressBarBtn.AcquireUIResource();
			}
		}

		public override void SetPos(double progress)
		{
			if(ProgressBarBtn == null)
				return ;
			// While a left-button drag holds the thumb, outside updates are ignored so the thumb
			// stays under the pointer; a progress of 0 is still applied.
			if(ProgressBarBtn.Capture && progress != 0 && ProgressBarBtn.bLeftButton)
				return ;

			SetPosValue(progress);
			
			if(	m_percentage.OriginalRect.Width == 0 )
			{
				m_percentage.Visible = false ;
			}
		}
		#endregion
	


		private bool IsSeekEnable()
		{
			bool retflag = false;
			// The checks run in order and later ones win. A playing audio player allows seeking;
			// then any current app player replaces the answer with bSeekEnable and the type
			// Picture; a BasicPlayer then changes the type to Video.
			m_nPlayerType = PlayerType.Other;

			// Audio
			if(D3DApp.AudioPlayer != null && D3DApp.AudioPlayer.IsPlaying())
			{
				retflag = true;
				m_nPlayerType = PlayerType.Audio;
			}
			PlayerBase pb = D3DApp.theApp.player;
			if(pb != null)
			{
				retflag = bSeekEnable;
				m_nPlayerType = PlayerType.Picture;
			}
			//Video
			pb = D3DApp.theApp.player as BasicPlayer;
			if(pb != null)
			{
				retflag = bSeekEnable;
				m_nPlayerType = PlayerType.Video;
			}
			return retflag;
		}



		public void ProgressButtonMove(int xPoint)
		{
			if(!IsSeekEnable())
				return ;

			// The recorded grab offset is removed and the left edge is clamped to the track. For
			// example, a bar at x 100 and width 220 with a 20-wide thumb, a pointer at 210 and an
			// offset of 10 give x 200 and progress 100/200 = 0.5.
			int x = xPoint - ProgressBarBtn.OffsetFromLeft;

			if(x < ItemRect.X)
			{
				x = ItemRect.X;
			}
			else if(x > ItemRect.Right - ProgressBarBtn.ItemRect.Width)
			{
				x = ItemRect.Right - ProgressBarBtn.ItemRect.Width;
			}

			double temp = ItemRect.Width - ProgressBarBtn.ItemRect.Width ;
			double temp1 = x - ItemRect.X;
			progress = temp1 / temp;

			SetPosValue(progress);
		}

		public void Commit()
		{
			// Capture and the left-button flag are released first, even when seeking is not
			// allowed, so SetPos accepts outside updates again.
			ProgressBarBtn.Capture = false ;
			ProgressBarBtn.bLeftButton = false;

			if(!IsSeekEnable())
				return ;

			// The progress from the last drag goes to whichever player type IsSeekEnable just
			// recorded; the Other type sends nothing.
			switch(m_nPlayerType)
			{
				case PlayerType.Audio:
					D3DApp.AudioPlayer.SetProgress = progress;
					break;
				case PlayerType.Video:
					if(D3DApp.theApp.player is BasicPlayer)
					{	
						BasicPlayer player = D3DApp.theApp.player as BasicPlayer;
						player.SetProgress = progress;
					}
					break;

				case PlayerType.Picture:
					if(D3DApp.theApp.player is SlidePlayer)
					{	
						SlidePlayer player = D3DApp.theApp.player as SlidePlayer;
						player.SetProgress = progress;
					}
					break;
			}


		}
	}
}
