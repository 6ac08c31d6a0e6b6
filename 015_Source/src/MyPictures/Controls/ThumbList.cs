/*
 * Makes Refresh run the base list refresh on a RefreshThread under a wait cursor. Refresh starts
 * the thread and sleeps in 100 ms steps until the worker sets m_bEnterWaitCursor, so it returns
 * once the cursor change is posted rather than when the refresh ends; WaiteForRefreshEnd waits for
 * that end. Destroy saves the selected strings to the plug-in's shared information.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Threading;

using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;

namespace MyPictures.Controls
{
	public class ThumbList : VelmeNix.Controls.DMXThumbList
	{
		private delegate void UpdateCursor(D3DApp theApp, Cursor aCursor);

		protected MyPictures.Controls.RefreshThread m_RefreshThread;

        protected bool m_bEnterWaitCursor;

        // Constructor
		public ThumbList(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			m_RefreshThread = new MyPictures.Controls.RefreshThread(this);
		}
        public override void Loaded()
        {
            base.Type = FILE_TYPE_SUPPORTED.FILES;
            base.Loaded();
        }

        protected override void Destroy()
        {
            MyPicturesPlugIn.MyPicturesInformation.SelectedList = this.GetSelectedStrings();

            base.Destroy();
        }

        private void MyUpdateCursor(D3DApp theApp, Cursor aCursor)
        {
            theApp.Cursor = aCursor;
        }
		public void RefreshAtThread()
		{
			object[] args = new object[2];

			args[0] = D3DApp.theApp;
			args[1] = Cursors.WaitCursor;

			// BeginInvoke posts the cursor change to the app's thread without blocking this
			// worker.
			D3DApp.theApp.BeginInvoke( new UpdateCursor(this.MyUpdateCursor), args);

			m_bEnterWaitCursor = true;
			// Calls the base refresh, because the override would start another thread.
			base.Refresh();

			args[1] = Cursors.Default;

			D3DApp.theApp.BeginInvoke( new UpdateCursor(this.MyUpdateCursor), args);
		}

		public void WaiteForRefreshEnd()
		{
			m_RefreshThread.WaiteForEnd();
		}
		public override void Refresh()
		{
			m_bEnterWaitCursor = false;
			m_RefreshThread.Start();

			m_bNeedSort = false;
			while(!m_bEnterWaitCursor)
				System.Threading.Thread.Sleep(100);
		}
	}
}
