/*
 * Wizard page that runs the rip and then becomes the finish step. It builds a copy row per
 * selected track, locks Back and Next, and tells the application to ignore autorun and
 * device-change messages for the source drive while the page lives. It then subscribes to the
 * session's progress, completion, error and begin-track delegates and starts the session.
 * Begin-track and progress callbacks drive the current row's bar. On success the page advances
 * Step and offers a play-or-return choice that swaps the instruction.
 */
using System;
using System.Data;
using System.Xml;

using CDRip.Controls;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;

namespace CDRip
{
	public class CopyingFromCDPane : WizardPage
	{
		private CopyFromCDSession mSession;
		private CopyList mCopyList;
        private Text mStatus;
		private CDCollection mTracks;
		private string mCopyingString;
        private CopyButton mCurrentTrack = null;

		private ButtonGroup mReturnGroup;
		private string mStrInstructionOfReturn;
		private string mStrInstructionOfPlay;

		public CopyingFromCDPane(UIObject parent, XmlNode node, int iAssembly):base(parent, node, iAssembly)
		{
			((D3DApp)DMXApp.theDMXApp).IgnoreAutorun = true;
		}
		

		/// <summary>
		/// Undoes both suppressions set while the page was alive, clearing the device filter with
		/// an empty name.
		/// </summary>
		protected override void Destroy()
		{
			((D3DApp)DMXApp.theDMXApp).IgnoreAutorun = false;

			D3DApp.theApp.SetIgnoreDeviceChangeMsg("", false);
			base.Destroy ();
		}

		public override void Loaded()
		{
			base.Loaded();
			this.mStatus = this["status"] as Text;
			this.mCopyingString = ResourceManager.theResourceManager.GetString(this.Assembly, "copying.text");
			this.mReturnGroup = this["return"] as CommonUIManaged.UIObjects.ButtonGroup;
			this.mReturnGroup.Visible = false;
			this.mReturnGroup.SelectionChanged += new EventHandler(OnReturnChanged);
		}

		public override void ReceiveSession(WizardSession session)
		{
			this.mSession = session as CopyFromCDSession;
            this.mCopyList = this["copy.list"] as CopyList;

			this.mTracks = this.mSession.GetCopyTrack();
			this.mCopyList.Receive(this.mTracks);
			this.mCopyList.Create();

            this.SetInstruction(mSession.InstructionStringIDList[this.Step - 1]);
            this.SetSubTitle(mSession.SubTitleStringIDList[this.Step - 1]);
            this.BackEnabled = false;
            this.NextEnabled = false;

			D3DApp.theApp.SetIgnoreDeviceChangeMsg(mSession.Device, true);
			this.StartCopy();
		}

        public void StartCopy()
		{
			D3DApp.theApp.InProgress = true;
			// These subscriptions must precede Start, because the session copies its begin-track
			// delegate into the reader's handler when ripping starts.
			this.mSession.OnCopyProgress += new CopySession.CopyProgressHandler(OnProgress);
			this.mSession.OnCopyComplete += new CopySession.CopyCompleteHandler(OnCopyDone);
			this.mSession.OnCopyError    += new CopySession.CopyErrorHandler(OnCopyError);
            this.mSession.OnBeginTrack   += new CopyFromCDSession.BeginTrackHandler(OnBeginTrack);
            this.mSession.Start();
		}

        private void OnBeginTrack(int index)
        {
            mCurrentTrack = (this.mCopyList[index]) as CopyButton;
            // The label counts from 1: index 0 for a track titled Intro reads as the copying text
            // followed by 1: Intro.
            this.mStatus.Name = mCopyingString + " " + (index+1) + ": " + mTracks[index].Title;
            
            this.mCurrentTrack.HideTime();
            this.mCurrentTrack.ShowProgress();

            this.mCopyList.FitVisibleRow(index);
        }

		private void OnProgress(double progress)
		{
			// Progress that arrives before the first track begins is dropped.
			if (mCurrentTrack != null)
                this.mCurrentTrack.SetProgress(progress);
		}

		private void OnCopyDone(bool isSuccessful)
		{
			D3DApp.theApp.InProgress = false;
			// On failure the page stays as it is, with Next and Back still disabled.
			if (isSuccessful)
				this.ChangeToFinishUI();
        }

		private void OnCopyError(string error)
		{
            this.mStatus.Name = error;
        }

		public override bool Cancel()
		{
			this.mSession.Cancel();
			D3DApp.theApp.InProgress = false;
			return true;
		}

		private void ChangeToFinishUI()
		{
			// Advancing Step makes the Step-1 lookups use the fourth, finish-step strings.
			this.Step ++;
			this.mCopyList.Visible = false;
			this.mStatus.Visible = false;
			if (D3DApp.theApp.RunningInVISTA)
				(this.mSession as DMXCopyFromCDSession).EjectMedia();

			this.mStrInstructionOfReturn = ResourceManager.theResourceManager.GetString(this.Assembly, this.mSession.InstructionStringIDList[this.Step-1]);

            this.SetInstruction("copy.play.after.finish.instruction");
            this.SetSubTitle(this.mSession.SubTitleStringIDList[this.Step-1]);

			// Both texts are kept so OnReturnChanged can swap them without reloading.
			this.mStrInstructionOfPlay = this.Instruction;

			this.NextEnabled = true;
			this.BackEnabled = false;
			this.CancelEnabled   = false;
			this.mReturnGroup.Visible = true;
			// Play is preselected; Cancel and Back are turned off, leaving Next to finish.
			this.mReturnGroup.SetBtnCheck("return.play");
        }

		private void OnReturnChanged(object sender, EventArgs e)
		{
            // Picks the instruction that matches the choice, with mExtraAction true only for play,
            // and then tells any listener to refresh.
            if (mReturnGroup.CurrentSelectedID == "return.play")
            {
                this.m_strInstruction = this.mStrInstructionOfPlay;
                this.mExtraAction = true;
            }
            else
            {
                this.m_strInstruction = this.mStrInstructionOfReturn;
                this.mExtraAction = false;
            }
            if (this.RefreshNotify != null)
                this.RefreshNotify(null, null);
		}
    }
}
