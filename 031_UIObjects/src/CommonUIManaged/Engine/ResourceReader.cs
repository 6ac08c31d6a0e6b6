using System;
using System.Collections;
using System.Xml;

namespace CommonUIManaged.Engine
{
	/// <summary>
	/// Base of the skin's readers (colors, control styles, images, fonts): each looks its items up under
	/// its own element of the skin's Skin.xml (m_xmlFile is that document's root) and may keep what it
	/// made in a cache shared by usage count.
	/// </summary>
	public class ResourceReader
	{
		protected XmlNode m_xmlFile;
		protected Hashtable m_cache = new Hashtable();
		protected bool m_bCache;

		public ResourceReader(XmlDocument doc, bool bCache)
		{
			m_xmlFile = doc != null ? doc.DocumentElement : null;
			m_bCache = bCache;
		}

		/// <summary>Drops one use of a cached item; the last use frees it.</summary>
		public void Release(string szID)
		{
			if (szID == null)
				return;
			lock (this)
			{
				Resource res = m_cache[szID] as Resource;
				if (res == null)
					return;
				if (res.Release() <= 0)
				{
					m_cache.Remove(szID);
					res.Dispose();
				}
			}
		}

		/// <summary>Frees every cached item whose name starts with the prefix.</summary>
		public void ReleaseRange(string szPrefix)
		{
			lock (this)
			{
				ArrayList keys = new ArrayList();
				foreach (string key in m_cache.Keys)
				{
					if (key.StartsWith(szPrefix))
						keys.Add(key);
				}
				foreach (string key in keys)
				{
					Resource res = m_cache[key] as Resource;
					m_cache.Remove(key);
					if (res != null)
						res.Dispose();
				}
			}
		}

		public bool Contains(string szID)
		{
			return m_cache.Contains(szID);
		}
	}
}
