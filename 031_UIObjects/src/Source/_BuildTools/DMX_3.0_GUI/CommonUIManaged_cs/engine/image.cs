/*
 * Resolves skin image names to textures and bitmaps stored in a zip archive, using an XML
 * description of the skin. A name is either a bare image file name or a child of the Bitmaps
 * element whose file attribute names the archive entry. That element's other attributes set UV
 * bounds, stretching, fixed size and sibling names on the returned texture. Decoded textures are
 * cached by archive file name in the inherited cache, and high-contrast mode tries a colour-scheme
 * subfolder before the plain entry.
 */
using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.IO;
using System.Xml;

using ICSharpCode.SharpZipLib.Zip;

using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.DirectX.Direct3DX;
		
using CommonUIManaged.Utility;
namespace CommonUIManaged.Engine
{
	public class ImageReader :ResourceReader
	{
		/// <summary>
		/// Archive holding the image files; while it is null, the indexer returns null for every
		/// name.
		/// </summary>
		private ZipFile m_zipFile = null;
		 
		public ImageReader(XmlDocument doc, ZipFile zipFile)
			:base(doc, true)
		{
			m_zipFile = zipFile;
		}

		/// <summary>
		/// Avoid General Fault!!!!!!!!
		/// </summary>
		public XmlNode AttributesGetNamedItem(XmlAttributeCollection attributes, string s)
		{
			XmlNode retNode = null;
			try
			{
				// Any exception, including one from a null attributes collection, yields null. The
				// indexer relies on this when a bare file name leaves attributes null, so every
				// optional attribute then keeps its default.
				retNode = attributes.GetNamedItem(s);
			}
			catch{}
			return retNode;
		}

		public System.Drawing.Bitmap NativeImage(string szXMLElement)
		{
			System.Drawing.Bitmap bmp = null;
			//load bitmap
			if(bmp == null && m_xmlFile != null)
			{
				try
				{
					FileInfo fileInfo = new FileInfo(szXMLElement);
					if (fileInfo.Exists == true) //if it is a file name
						return null;
					
					string szXMLPath  = "Bitmaps/" + szXMLElement ; //plain lookup with absolute path within XML hierachy
					XmlNode node = (XmlNode) m_xmlFile.SelectSingleNode(szXMLPath);
					if( node != null )
					{
						XmlAttributeCollection xmlAttribColl = node.Attributes;
						if( xmlAttribColl != null )
						{
							XmlNode n = AttributesGetNamedItem(xmlAttribColl, "file");
							// A node without a file attribute leaves n null, and the dereference
							// throws into the empty catch, so the method returns null.
							string szBitmap = n.Value;

							string szColor="";
							if (! SettingArgu.General_HighContrast.Equals("normal"))
								szColor = SettingArgu.General_HighContrast + "/"; 
							// Example: with General_HighContrast set to X and a file attribute of
							// a.png, the entry X/a.png is tried first and a.png is the fallback.
							string szLookUpBmp = szColor + szBitmap;
							
							//load native file
							ZipEntry zEntry = m_zipFile.GetEntry(szLookUpBmp);
							if (zEntry == null)
							{
								zEntry = m_zipFile.GetEntry(szBitmap);
							}
							if (zEntry != null)
							{
								MemoryStream mStream = m_zipFile.GetDecompressedFile(zEntry);
								// The image is copied into a new Bitmap so the result no longer
								// depends on the memory stream, which is closed right after.
								using (Image img = Image.FromStream(mStream))
									bmp = new Bitmap(img);
								mStream.Close();
							}
						}
					}
				}
				catch
				{
				}
			}
			return bmp; 
		}

		#region Access to Image self defined file
		/// <summary>
		/// access to image self defined file
		/// </summary>
		private bool IsFileName(string s)
		{
			// This is a case-sensitive suffix match on four extensions, so a.PNG is treated as an
			// element name, not a file name.
			if (s.EndsWith(".png"))
				return true;
			if (s.EndsWith(".jpg"))
				return true;
			if (s.EndsWith(".tga"))
				return true;
			if (s.EndsWith(".bmp"))
				return true;
			return false;
		}
		#endregion

		/// <summary>
		/// Index operator to return desired Xml element OVERRIDE
		/// </summary>
		public DirectUITexture this[string szXMLElement]
		{
			get
			{
				if (szXMLElement == null || szXMLElement.Equals(""))
				{
					return null;
				}

				FileInfo fileInfo = new FileInfo(szXMLElement);
				if (fileInfo.Exists == true) //if it is a file name
					return null;

				if(m_zipFile == null )
					return null;

				string szBitmap;
				XmlAttributeCollection attributes = null;
				// A bare file name skips the XML lookup, so attributes stays null and every
				// attribute read below keeps its default.
				if( IsFileName(szXMLElement) ) {
					szBitmap = szXMLElement;
				}else{
					if( m_xmlFile == null )
					{
						return null;
					}

					string szXMLPath  = "Bitmaps/" + szXMLElement  ; //plain lookup with absolute path within XML hierachy
					XmlNode node = (XmlNode)m_xmlFile.SelectSingleNode(szXMLPath);
					if(node == null)
						return null;

					attributes = node.Attributes;

					XmlNode n = AttributesGetNamedItem(attributes, "file");
					szBitmap = n.Value;
				}
				if (szBitmap.Equals(""))
					return null;

				DirectUITexture image = null;
				// The cache key is the archive file name, not the element name, so elements
				// sharing one file share one texture object.
				if( m_cache.Count > 0 && m_cache.Contains(szBitmap) )
				{
					image = m_cache[szBitmap] as DirectUITexture;
				}
	
				if( image == null ) //not in cache so load new resource
				{
					string szColor="";
					if (! SettingArgu.General_HighContrast.Equals("normal"))
						szColor = SettingArgu.General_HighContrast + "/"; 
					string szLookUpBmp = szColor + szBitmap;
							
					//load native file
					ZipEntry zEntry  = m_zipFile.GetEntry(szLookUpBmp);
					if (zEntry == null)
					{
						zEntry = m_zipFile.GetEntry(szBitmap);
					}
					if (zEntry == null)
					{
						return null;
					}
					MemoryStream mStream = m_zipFile.GetDecompressedFile(zEntry);

					image = new DirectUITexture(szXMLElement, mStream);

					if( image != null ) {
						image.FileName = szBitmap;
						lock( this ) {
							if( m_cache[szBitmap] != null)
								m_cache.Remove( szBitmap );
							m_cache.Add(szBitmap, image);
						}
						zEntry = null;
					}

					mStream.Close();
				}
				
				if( image == null )
					return null;


				XmlNode nodeAttrib = null;
				// imgR and imgB get one added while imgL and imgT do not; for example imgL 0 and
				// imgR 31 give UVLeft 0 and UVRight 32, a span of 32 pixels.
				nodeAttrib = AttributesGetNamedItem(attributes, "imgR");
				if( nodeAttrib != null )
					image.UVRight = XmlConvert.ToInt32(nodeAttrib.Value) + 1;

				nodeAttrib = AttributesGetNamedItem(attributes, "imgB");
				if( nodeAttrib != null )
					image.UVBottom = XmlConvert.ToInt32(nodeAttrib.Value) + 1;

				nodeAttrib = AttributesGetNamedItem(attributes, "imgL");
				if( nodeAttrib != null )
					image.UVLeft = XmlConvert.ToInt32(nodeAttrib.Value);

				nodeAttrib = AttributesGetNamedItem(attributes, "imgT");
				if( nodeAttrib != null )
					image.UVTop = XmlConvert.ToInt32(nodeAttrib.Value);

				// Each flag and size is reset before its attribute is read because a cached
				// texture may still carry values written by an earlier lookup of another element
				// using the same file.
				image.StretchWidth = false;
				image.StretchHeight = false;
				nodeAttrib = AttributesGetNamedItem(attributes, "stretchX");
				// XmlConvert parsing sits outside any try, so a malformed attribute value throws
				// out of the getter.
				if( nodeAttrib != null )
					image.StretchWidth = XmlConvert.ToBoolean(nodeAttrib.Value);

				nodeAttrib = AttributesGetNamedItem(attributes, "stretchY");
				if( nodeAttrib != null )
					image.StretchHeight = XmlConvert.ToBoolean(nodeAttrib.Value);

				image.FixedWidth = 0;
				image.FixedHeight = 0;
				nodeAttrib = AttributesGetNamedItem(attributes, "width");
				if (nodeAttrib != null)
					image.FixedWidth = XmlConvert.ToInt32(nodeAttrib.Value);

				nodeAttrib = AttributesGetNamedItem(attributes, "height");
				if (nodeAttrib != null)
					image.FixedHeight = XmlConvert.ToInt32(nodeAttrib.Value);

				image.SizeWithUV = false;
				nodeAttrib = AttributesGetNamedItem(attributes, "sizeFixed");
				if (nodeAttrib != null)
					image.SizeWithUV = XmlConvert.ToBoolean(nodeAttrib.Value);

				image.SiblingH = "";
				nodeAttrib = AttributesGetNamedItem(attributes, "siblingH");
				if (nodeAttrib != null)
					image.SiblingH = nodeAttrib.Value;

				image.SiblingV = "";
				nodeAttrib = AttributesGetNamedItem(attributes, "siblingV");
				if (nodeAttrib != null)
					image.SiblingV = nodeAttrib.Value;

				image.SiblingAnim = "";
				nodeAttrib = AttributesGetNamedItem(attributes, "siblingAnim");
				if (nodeAttrib != null)
					image.SiblingAnim = nodeAttrib.Value;

				return image;
			}//get
			// The setter keys the cache by the given name as is. When that name is already cached,
			// it counts one more usage on the passed texture and keeps the existing entry.
			set //add image texture manually
			{
				DirectUITexture image = value;
				if( m_cache.Count > 0 && m_cache.Contains(szXMLElement) ) 
				{
					image.AddUsage();
					return;
				}
				
				m_cache.Add(szXMLElement, image);
			}//set
		}//public image this[string szXMLElement]
	}//public class ImageReader
}//namespace CommonUIManaged.Engine
