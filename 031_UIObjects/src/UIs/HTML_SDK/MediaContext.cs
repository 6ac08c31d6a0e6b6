/*
 * Wraps an optional Experience object and reads media properties from it, returning an empty
 * string or null when no Experience was supplied.
 */
using System;

namespace CommonUIManaged.HTML_SDK
{
	/// <summary>
	/// Summary description for MediaContext.
	/// </summary>
	public class MediaContext
	{
		private Experience m_expObj = null;


		public MediaContext()
		{
		}

		public MediaContext(Experience expObj)
		{
			m_expObj = expObj;
		}

		public string ContextName
		{
			get
			{
				return "";
			}
		}

		/// <summary>
		/// Any exception from MediaProperty is swallowed and returned as an empty string.
		/// </summary>
		public string GetProperty(string propertyName)
		{
			try
			{
				if(m_expObj != null)
					return m_expObj.MediaProperty(propertyName);
			}
			catch(Exception)
			{
				return "";
			}
			return "";
		}

		public HTMLArray Properties()
		{
			if(m_expObj != null)
				return m_expObj.MediaProperties;
			return null;
		}
	}
}
