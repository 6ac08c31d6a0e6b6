/*
 * One sink per subscription: the COM source calls OnComplete, which passes its string and pointer
 * to the delegate if one is set, while m_dwCookie keeps the Advise cookie.
 */
using BelleNex;
using System;
using System.Runtime.InteropServices;
namespace BelleNex
{
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class IVideoThumbEvents_SinkHelper : IVideoThumbEvents
	{
		public IVideoThumbEvents_OnCompleteEventHandler m_OnCompleteDelegate;

		public int m_dwCookie;

		public void OnComplete(string a, IntPtr b)
		{
			if (m_OnCompleteDelegate != null)
			{
				m_OnCompleteDelegate(a, b);
			}
		}

		internal IVideoThumbEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnCompleteDelegate = null;
		}
	}
}
