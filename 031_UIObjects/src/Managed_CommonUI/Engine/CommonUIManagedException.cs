/*
 * Builds an exception whose Message is text fetched from the resource manager by assembly index
 * and XML ID, optionally used as a format string filled with the extra arguments.
 */
using System;

namespace CommonUIManaged.Engine
{
	/// <summary>
	/// 각 어세이블리에서 사용되는 예외 처리를 위한 클래스
	/// </summary>
	public class CommonUIManagedException : System.Exception
	{
		string szMsg;
		
		public CommonUIManagedException(int iAssembly, string szXMLID)
		{
			szMsg = ResourceManager.theResourceManager.GetString(iAssembly, szXMLID);
		}

		public CommonUIManagedException(int iAssembly, string szXMLID, params Object[] objects) 
		{	
			string szFormat = ResourceManager.theResourceManager.GetString(iAssembly, szXMLID);
			szMsg = String.Format(szFormat, objects);			
		}

		public override string Message
		{
			get
			{
				return szMsg;
			}
		}
	}
}
