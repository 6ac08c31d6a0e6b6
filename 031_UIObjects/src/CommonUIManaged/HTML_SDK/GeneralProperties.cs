/*
 * Defines two holders whose fields are set only by their constructors: ExProperty pairs a name
 * with a string value, as Experience.MediaProperties uses to fill an HTMLArray, and FileItem keeps
 * one location string.
 */
namespace CommonUIManaged.HTML_SDK
{
	/// <summary>
	/// Summary description for ExProperty.
	/// </summary>
	public class ExProperty
	{
		private string m_name = "";
		private string m_value = "";

		public string Name
		{
			get
			{
				return m_name;
			}
		}

		public string Value
		{
			get
			{
				return m_value;
			}
		}

		public ExProperty(string name, string propertyValue) : base()
		{
			m_value = propertyValue;
			m_name = name;
		}
	}

	/// <summary>
	/// Summary description for FileItem.
	/// </summary>
	public class FileItem
	{
		private string m_location = "";

		public string Location
		{
			get
			{
				return m_location;
			}
		}

		public FileItem(string loc) : base()
		{
			m_location = loc;
		}
	}
}
