/*
 * Shows the current track's cover, or a default texture, while music plays, and leaves when
 * playback stops or the disc goes away. Loaded centres the cover and subscribes to player state
 * and new-media events; Destroy and Previous remove those subscriptions. While the pane exists
 * autorun is suppressed. A video disc inserted while the pane is current makes it ask the user
 * whether to switch to DVD playback. Receive supplies the play handler that Update and ShowPane
 * read.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.HTML_SDK;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using MessageBox = CommonUIManaged.UIObjects.MessageBox;
using Experience = CommonUIManaged.HTML_SDK.Experience;

namespace MyMusic.Plugin
{
	public class PlayAlbumArtPane : Pane
	{
		CommonUIManaged.UIObjects.Bitmap mCover = null;
		MyMusic.Engine.PlayHandler mPlayHandler = null;
		
		public PlayAlbumArtPane( UIObject parent, XmlNode node, int iAssembly ) : base(parent, node, iAssembly)
		{
		}

		public override void Loaded()
		{
			base.Loaded()
			;
			mCover = this["album.art"] as CommonUIManaged.UIObjects.Bitmap;
		
			// Centres the cover and keeps its size: a pane 400 wide and a cover 200 wide give x =
			// (400 - 200) / 2 = 100.
			mCover.OriginalRect = new System.Drawing.Rectangle((this.OriginalRect.Width - mCover.OriginalRect.Width) / 2, (this.OriginalRect.Height - mCover.OriginalRect.Height) / 2, mCover.OriginalRect.Width, mCover.OriginalRect.Height);

			D3DApp.theApp.CurrentState.DMXExperience.StateChanged += new Experience.StateChangedHandler(OnStateChanged);
			D3DApp.theApp.NewMediaArrived += new CommonUIManaged.D3DApp.NewMeidaArrivedHandler(OnMediaArrived);
			// Set back to false in Destroy.
			D3DApp.theApp.IgnoreAutorun = true;

			RegisterForRemoteButtons();
		}

		protected override void Destroy() 
		{
			base.Destroy();

			// Removing a newly created delegate works because delegates compare equal by target
			// and method.
			D3DApp.theApp.NewMediaArrived -= new CommonUIManaged.D3DApp.NewMeidaArrivedHandler(OnMediaArrived);
			D3DApp.theApp.IgnoreAutorun = false;
		}

		
		void OnMediaArrived(object sender, string driverLetter)
		{
			if (false == D3DApp.theApp.CurrentPane.Equals(this))
			{
				return;
			}

			// When this setting is 1, the arrival goes unanswered here.
			if (CommonUIManaged.Utility.SettingArgu.DVDSetting_Option_AutoPlay == 1)
			{
				return;
			}

			DriverInfo info = new DriverInfo();
			
			if(true == info.HasVideoDisc(driverLetter))
			{
				// The flag is held only while the modal prompt is open.
				D3DApp.theApp.DialogActived = true;
				string strText = ResourceManager.theResourceManager.GetString(Assembly, "new.meida.title");
				DialogResult result = MessageBox.Show(strText, null, MessageBox.DMXMessageBoxButtons.RememberCheck | MessageBox.DMXMessageBoxButtons.YesNo, 10);
				D3DApp.theApp.DialogActived = false;

				if(result == DialogResult.Yes)
				{
					// Leaves this pane before DVD playback starts.
					D3DApp.theApp.View.ShowPreviousPane();

					((IAutoPlaybackDVD)this).AutoPlaybackDVD(driverLetter);
				}
			}
		}

		/// <summary>
		/// With no current track the previous cover stays; a track without cover art gets the
		/// default texture.
		/// </summary>
		private void Update()
		{			
			CommonUIManaged.Engine.MediaTrack track = mPlayHandler.GetCurrentTrack();

			if (track == null)
			{
				return ;
			}

			mCover.Texture = track.Cover;
			if (mCover.Texture == null)
			{
				mCover.Texture = ResourceManager.theResourceManager.GetTexture(Assembly, "default.album.cover");
			}
		}

		public void Receive(MyMusic.Engine.PlayHandler handler)
		{
			mPlayHandler = handler;
			Update();
		}

		private void OnStateChanged(object sender, StateChangedEventArgs e)
		{
			Update();

			// Only the visible pane navigates back on eject or when no disc is present; Update
			// runs in either case.
			if( D3DApp.theApp.CurrentPane.Equals (this) )
			{
				if( e.State == Experience.State.Ejecting || 
					e.State == Experience.State.NoDisc )
				{
					D3DApp.theApp.ShowPreviousPane();
				}
			}
		}

		public override bool Previous()
		{
			// The state subscription made in Loaded is dropped here, not in Destroy.
			D3DApp.theApp.CurrentState.DMXExperience.StateChanged -= new Experience.StateChangedHandler(OnStateChanged);
			return true;
		}

		public override void OnKeyUp(object sender, KeyEventArgs e)
		{
			if (e.Handled)
				return;

			// Back keys are handled on key up and Escape on key down. Each handler marks the event
			// handled, so later checks of Handled skip it.
			if (e.KeyCode == Keys.Back || e.KeyCode == Keys.BrowserBack)
			{	
				e.Handled = true;
				BackManager.theBackManager.Back();
			}
		}

		public override void OnKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Handled)
				return;

			if (e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				D3DApp.theApp.View.FireTransPaneButtonEvents("toolbar.back");
			}
		}

		public override void ShowPane()
		{
			base.ShowPane ();

			// Before Receive there is no handler and the pane stays; afterwards it stays only
			// while the player is playing.
			if (mPlayHandler != null)
			{
				if(D3DApp.theApp.CurrentState.DMXExperience.PlayState != (int)Experience.State.Playing)
				{
					D3DApp.theApp.ShowPreviousPane();
				}
			}
		}
	}
}
