using System.Xml;

namespace CommonUIManaged.Engine
{
	/// <summary>
	/// Summary description for ControlStyleReader.
	/// </summary>
	public class ControlStyleReader : ResourceReader
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ControlStyleReader(XmlDocument doc) : base(doc, false )
		{
		}

		/// <summary>
		/// The XML style node for this <see cref="CommonUIManaged.Engine.ControlStyleReader"/>.
		/// </summary>
		public XmlNode this[ string szStyle ]
		{
			get
			{
				// Stays null when no Controls/<name> node matches or when SelectSingleNode throws,
				// e.g. on a name that is not valid XPath.
				XmlNode style = null;
				string szControl = string.Format( "Controls/{0}", szStyle );
				try
				{
					style = m_xmlFile.SelectSingleNode( szControl );
				}
				catch
				{
				}

				return style;
			}
		}
	}
}
