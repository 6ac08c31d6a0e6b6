using System;
using System.Threading;
using System.Windows.Forms;

namespace AVCHostService
{
	static class Program
	{
		// The host service holds the "AVCHostService" mutex while it runs (AVCHost64 starts it only when nobody holds it)
		// and runs Form1, the window AVCHost64 finds through the "AVC_Init" message.
		[STAThread]
		static void Main()
		{
			bool createdNew;
			using (Mutex mutex = new Mutex(true, "AVCHostService", out createdNew))
			{
				if (!createdNew)
					return;
				Application.Run(new Form1());
			}
		}
	}
}
