using System;
using System.Drawing;
using System.Xml;

namespace CommonUIManaged.Engine
{
	/// <summary>
	/// ColorReader is used to retrieve a <see cref="System.Drawing.Color"/> from the
	/// resource file. The resource file provided to the <b>ColorReader</b> must use
	/// the following schema in the resource file to define a <see cref="System.Drawing.Color"/>:
	/// <code>Colors\ColorName</code> where ColorName is the name of the <see cref="System.Drawing.Color"/> <br/>
	/// <b>Optional Tags:</b> <br/>
	/// <b><i>Color</i></b> default:None -- Used to define .NET predefined Color Resource <br/>
	/// <b><i>R</i></b> default:0 -- Define the red amount of the color
	/// <b><i>G</i></b> default:0 -- Define the green amount of the color
	/// <b><i>B</i></b> default:0 -- Define the blue amount of the color
	/// <b><i>A</i></b> default:255 -- Define the alpha amount of the color. Specifies transparency.
	/// A value of 255 means the completely opaque and 0 means completely transparent.
	/// <br/>
	/// </summary>
	public class ColorReader : ResourceReader
	{
		/// <summary>
		/// An overloaded constructor
		/// </summary>
		/// <param name="doc">An XmlDocument consisting of the resources</param>
		public ColorReader(XmlDocument doc)
			: base(doc, false)
		{
		}

		/// <summary>
		/// Gets the <see cref="System.Drawing.Color"/> resource for this <see cref="CommonUIManaged.Engine.ColorReader"/>.
		/// </summary>
		public Color this[ string color ]
		{
			get
			{
				// Color.Empty is returned when the lookup throws, for example on an attribute that
				// is not an integer.
				Color _Color = Color.Empty;

				try
				{
					String szColor = color;
					string colorPath = "Colors/" + szColor;
					XmlNode colorNode = null;

					if( m_xmlFile != null )
						colorNode = m_xmlFile.SelectSingleNode( colorPath );
					// With no Colors entry for the name, the name itself goes to Color.FromName,
					// so a name like "Red" works without a resource entry.
					if( colorNode != null )
					{
						// Alpha is read first because it applies to both the named form and the R,
						// G, B form.
						int A = 255;
						XmlNode cNode = colorNode.Attributes.GetNamedItem( "A" );
						if (cNode != null)
							A = XmlConvert.ToInt32(cNode.Value);
						XmlNode namedNode = null;
						namedNode = colorNode.Attributes.GetNamedItem( "Color" );
						if( namedNode != null )
						{
							_Color = Color.FromName( namedNode.Value );
							// A named color keeps its R, G, B values but takes the resource alpha,
							// e.g. A="128" with Color="Red" gives a half-transparent red.
							if (A != _Color.A)
							{
								return Color.FromArgb(A, _Color.R, _Color.G, _Color.B);
							}
						}
						// When there is no Color attribute the color stays empty, so R, G and B
						// are used, each defaulting to 0.
						if( _Color.IsEmpty )
						{
							int B = 0, G = 0, R = 0;
							namedNode = colorNode.Attributes.GetNamedItem( "R" );
							if( namedNode != null )
								R = XmlConvert.ToInt32(namedNode.Value);
							namedNode = colorNode.Attributes.GetNamedItem( "G" );
							if( namedNode != null )
								G = XmlConvert.ToInt32(namedNode.Value);
							namedNode = colorNode.Attributes.GetNamedItem( "B" );
							if( namedNode != null )
								B = XmlConvert.ToInt32(namedNode.Value );
                            // FromArgb throws for any value outside 0-255, and the catch then
                            // yields Color.Empty.
                            return Color.FromArgb(A, R, G, B);

						}
					}
					else
					{
						return Color.FromName(color);
					}
					
				}
				catch {}

				return _Color;
			}
		}
	}
}
