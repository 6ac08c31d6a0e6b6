/*
 * Runs the music search on a background thread and reports its result. Receive builds the search
 * object around the pane's progress bar. OnFindMusic starts the search and flags the application
 * as busy, and OnFindMusicComplete switches the buttons to a finished state. Cancel and OK share
 * one handler. It stops and joins the thread if one was started, refreshes the home pane after a
 * successful run, and steps back until the home pane is current.
 */
using System;
using System.Threading;
using System.Xml;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;


namespace MyMusic.Plugin
{
	public class UpdateLibraryPane : Pane
	{
		Text mInstruction = null;
		Button mBack = null;
		Button mOk = null;
		Button mCancel = null;
		ProgressBar mProgress = null;

		FindMusicThread mExecObj = null;
		Thread mThread = null;

		MusicPane mHomePane = null;

		bool mSuccess = false;

		
		public UpdateLibraryPane(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		public override void Loaded()
		{
			base.Loaded();

			mInstruction = this["instruction.text"] as Text;
			mInstruction.Name = ResourceManager.theResourceManager.GetString(Assembly, "update.welcome.instruction");

			mBack = this["back.button"] as Button;
			mBack.Click += new EventHandler(OnBack);
			mCancel = this["cancel.button"] as Button;
			mCancel.Click += new EventHandler(OnCancel);
			mOk = this["ok.button"] as Button;
			// OK reuses the cancel handler. After a finished search, its stop request reaches the
			// scan after its stop check has passed, so the added tracks stay.
			mOk.Click += new EventHandler(OnCancel);
			mOk.Visible = false;
	
			this["find.music"].Click += new EventHandler(OnFindMusic);

			mProgress = this["progress"] as ProgressBar;
			string strStatus = ResourceManager.theResourceManager.GetString(Assembly, "update.searching");
			mProgress.SetStatus(strStatus);
			mProgress.Visible = false;
		}

		public void Receive(MusicPane homePane, MediaHandler handler, string root, string excludeDir, long size)
		{
			mHomePane = homePane;
			// Must run before the find button is pressed, since OnFindMusic uses mExecObj.
			mExecObj = new FindMusicThread(mProgress, handler, root, excludeDir, size);
		}


		void OnBack(object sender, EventArgs e)
		{
			BackManager.theBackManager.Back();
		}

		void OnCancel(object sender, EventArgs e)
		{
			if (mThread != null)
			{
				mExecObj.Stop();
				// Join waits until the scan has returned, including its rollback of added tracks
				// when it was stopped early.
				mThread.Join();
				mThread = null;
			}

			D3DApp.theApp.InProgress = false;
			if (mSuccess)
			{
				mHomePane.Refresh();
			}
			// Backs out one pane at a time until the home pane is current again.
			while (D3DApp.theApp.CurrentPane != mHomePane) 
			{
				BackManager.theBackManager.Back();
			};
		}

		void OnFindMusic(object sender, EventArgs e)
		{
			this["find.music"].Enabled = false;
			mProgress.Visible = true;
			mBack.Enabled = false;
			D3DApp.theApp.InProgress = true;
			mExecObj.SearchCompleted +=new FindMusicThread.SearchCompleteHandler(OnFindMusicComplete);
			mThread = new Thread(new ThreadStart(mExecObj.SearchMusic));
			mThread.Priority = ThreadPriority.AboveNormal;
			mThread.Start();
			mInstruction.Name = ResourceManager.theResourceManager.GetString(Assembly, "update.finding.instruction");
		}

		/// <summary>
		/// Called from SearchMusic on the worker thread, not on the UI thread.
		/// </summary>
		void OnFindMusicComplete(int count)
		{
			D3DApp.theApp.InProgress = false;
			string strInfo = ResourceManager.theResourceManager.GetString(Assembly, "update.finished.instruction");
			// The localized text carries a [count] placeholder, which is replaced with the number
			// of tracks added.
			mInstruction.Name = strInfo.Replace("[count]", count.ToString()); 
			
			string strStatus = ResourceManager.theResourceManager.GetString(Assembly, "update.search.complete");
			mProgress.SetStatus(strStatus);
			mBack.Visible = false;
			mOk.Visible = true;
			mCancel.Enabled = false;
			mSuccess = true;
		}
	}
}
