/*
 * Last wizard page; it copies the chosen files to the device and reports progress. ReceiveSession
 * checks the device, registers a nested ProgressHandler and starts BeginWrite with the session's
 * UploadFileList, leaving only Cancel enabled. The handler forwards progress and messages to the
 * progress bar. An error shows the message and cancels, and a successful completion calls
 * Complete, which moves to the finish step and enables only Next.
 */
using System.Xml;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.PlugIn;
using SimpleBurnEngineManaged;

namespace UploadMp3Device
{
	/// <summary>
	/// Summary description for UploadingPage.
	/// </summary>
	public class UploadingPage : WizardPage
	{
		public UploadingPage(UIObject parent, XmlNode node, int iAssembly): base(parent,node, iAssembly)
		{
		}

		/// <summary>
		/// Its callbacks read the page's progress bar and cached strings, so it must be created
		/// only after Loaded has set them.
		/// </summary>
		class ProgressHandler : PortableAudioPlayerManager.ProgressHandler
		{
			public ProgressHandler(UploadingPage parent)
			{
				mParent = parent;
			}

			public override void OnComplete(
				PortableAudioPlayerManager.ProgressHandler.CompletionCode code)
			{
				// Only Success finishes the page; any other completion code leaves the controls as
				// they are.
				if (code == PortableAudioPlayerManager.ProgressHandler.CompletionCode.Success)
					mParent.Complete();
			}

			public override  void OnError(SonicText sonicText)
			{
				mParent.mProgress.SetStatus(mParent.mErrorStr + sonicText.Text);
				// Cancel clears the busy flag and stops the write, and the error text stays on the
				// bar.
				mParent.Cancel();
			}

			public override void OnMessage(SonicText sonicText)
			{
				mParent.mProgress.SetStatus(mParent.mCopyStr + sonicText.Text);
			}

			public override void OnProgress(double progress)
			{
				mParent.mProgress.SetPos(progress);
			}

			UploadingPage mParent;
		};

		public override void Loaded()
		{
			base.Loaded();
			m_strInstruction = ResourceManager.theResourceManager.GetString(Assembly, "uploading.instruction");
			m_strSubTitle = ResourceManager.theResourceManager.GetString(Assembly, "uploading.title");
			mProgress = this["progress"] as ProgressBar;
			mCopyStr = ResourceManager.theResourceManager.GetString(Assembly, "copying.track");
			mErrorStr = ResourceManager.theResourceManager.GetString(Assembly, "copy.error");
		}


		public override void ReceiveSession(WizardSession s)
		{
			UploadSession session = s as UploadSession;
			mHandler = session.GetTaltaRoMediaHandler();			

			// Check mounted here, put up a dialog box if not connected
			bool ready = false;

			try
			{
				ready = mHandler.IsReady();
			}
			catch
			{
				ready = false;
			}

			if (!ready)
			{
				// Display dialog box
				string text = ResourceManager.theResourceManager.GetString(Assembly, "device.not.ready");
				string title = ResourceManager.theResourceManager.GetString(Assembly, "copy.error");
              
                 
				MessageBox.Show(text, title, MessageBox.DMXMessageBoxButtons.BUTTONS_OK,0);
				BackEnabled = false;
				NextEnabled = false;
				return;
			}

			// The handler is set before the write starts, so no callback from BeginWrite is
			// missed.
			mHandler.SetProgressHandler(new ProgressHandler(this));
			CancelEnabled = true;
			NextEnabled = false;
			BackEnabled = false;
			mHandler.BeginWrite(session.UploadFileList);
			// InProgress stays true until Complete or Cancel clears it.
			D3DApp.theApp.InProgress = true;
		}

		private void Complete()
		{
			D3DApp.theApp.InProgress = false;
			// Step is advanced here rather than through navigation, and Next then becomes the only
			// enabled button.
			Step++;
			m_strInstruction = ResourceManager.theResourceManager.GetString(Assembly, "finish.instruction");
			mProgress.SetStatus(ResourceManager.theResourceManager.GetString(Assembly, "finish.status"));
			CancelEnabled = false;
			NextEnabled = true;
			BackEnabled = false;
		}

		public override bool Cancel()
		{
			D3DApp.theApp.InProgress = false;
			mHandler.CancelWrite();
			return true;
		}

		
		private ProgressBar mProgress;
		private TaltaRoMediaHandler mHandler;
		private string mCopyStr;
		private string mErrorStr;
	}
}
