/*
 * Passes the enhanced-content drive, with one trailing backslash removed, to the application's IA
 * manager, and fetches the enhanced URL from it, returning height and width through ref arguments.
 */
using System;
using CommonUIManaged.HTML_SDK;
using CommonUIManaged.Engine;
using CommonUIManaged;


namespace DVDPlayback.Utility
{
	public class Content_Detect
	{
        public Content_Detect()
		{
		}

		public void SetEnchancedDrive(string szLocalDrive)
		{
			if (szLocalDrive.EndsWith("\\"))
				szLocalDrive = szLocalDrive.Substring(0, szLocalDrive.Length - 1);
			D3DApp.theApp.View.IAManagerHandler.SetEnhancedDrive(szLocalDrive);
		}

		public string EnhancedURL(ref int nHeight, ref int nWidth)
		{
			string url = D3DApp.theApp.View.IAManagerHandler.EnhancedURL(ref nHeight, ref nWidth);
			return(url);
		}
	}
}
