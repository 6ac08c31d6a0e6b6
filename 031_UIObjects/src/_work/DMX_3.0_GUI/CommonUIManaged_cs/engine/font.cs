using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Xml;

using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.DirectX.Direct3DX;
		
using CommonUIManaged.Utility;
namespace CommonUIManaged.Engine
{
	/// <summary>
	/// Built from the "font", "size" and "bold" attributes. A missing attribute throws from the
	/// constructor.
	/// </summary>
	public class Font : Resource
	{
		private System.Drawing.Font m_font = null;	//built-in system font

		public Font(string szID, XmlNode node)
			:base(szID)
		{
			XmlAttributeCollection attributes = node.Attributes;
			XmlNode nodeAttrib = attributes.GetNamedItem("font");
			string szSysFont = nodeAttrib.Value;
			int nSysFontSize = 0;
			bool bSysFontBold = false;
			//get font attributes from current XML node
			nodeAttrib = attributes.GetNamedItem("size");
			// The size is scaled by FontFactor and truncated, in pixels. For example, 12 × 1.1 =
			// 13.2 gives 13.
			nSysFontSize = (int) (XmlConvert.ToInt32(nodeAttrib.Value) * SettingArgu.FontFactor);

			nodeAttrib = attributes.GetNamedItem("bold");
			bSysFontBold = XmlConvert.ToBoolean(nodeAttrib.Value);

			FontStyle fntStyle = FontStyle.Regular;
			if( bSysFontBold )
				fntStyle = FontStyle.Bold;

			//create system font
			m_font = new System.Drawing.Font(szSysFont, nSysFontSize, fntStyle, GraphicsUnit.Pixel);
		}

		/// <summary>
		/// The m_bDisposed guard makes repeated Destroy calls do nothing.
		/// </summary>
		protected override void Destroy()
		{
			if(!m_bDisposed)
			{
				//delete our system font
				if(m_font != null)
					m_font.Dispose();
				//ALWAYS set these down here after you're done
				m_font = null;
				m_bDisposed = true;
			}
		}

		public System.Drawing.Font DrawingFont
		{
			get{ return m_font; }
		}
	}

	public class FontReader : ResourceReader
	{
		public FontReader(XmlDocument doc)
			:base(doc, true)
		{
		}
		/// <summary>
		/// Index operator to return desired Xml element OVERRIDE
		/// </summary>
		public Font this[string szXMLElement]
		{
			get
			{
				Font font = null;
				// Both a cache hit and a fresh load raise the usage count, so each successful
				// lookup counts as one use.
				if( m_cache.Count > 0 && m_cache.Contains(szXMLElement) ) 
				{
					font = m_cache[szXMLElement] as Font;
					if( font != null )
						font.AddUsage();
				}

				if( font == null ) //font not in cache ==> load font from xml
				{
					string szIntelligentFont = String.Format("Fonts/{0}", szXMLElement); //intelligent lookup in Xml
					string szLanguageFont = String.Format("Fonts/Language.{0}/{1}", D3DApp.theApp.Language, szXMLElement) ; //lookup in Xml/Language.??/

					try
					{
						if( m_xmlFile != null )
						{
							// The language-specific node is tried before the generic one. The
							// cache key leaves out the language, so the first font loaded for a
							// name is returned for later lookups.
							XmlNode node2 = (XmlNode)m_xmlFile.SelectSingleNode(szLanguageFont);
							if( node2 == null )
								node2 = (XmlNode)m_xmlFile.SelectSingleNode(szIntelligentFont);
							if( node2 != null )
							{
								//return a new system font
								font = new Font( szXMLElement, node2 );
								if( font != null )
								{
									m_cache.Add(szXMLElement, font);
									font.AddUsage();
								}
							}
						}
					}
					catch
					{
					}
				}

				return font;
			}//public get
		}//public Font this[string szXMLElement]
	}//public class FontReader
}//namespace CommonUIManaged.Engine
