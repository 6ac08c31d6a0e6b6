/*
 * Text edit for file names that keeps the extension out of the editable range and refuses
 * characters that Windows does not allow in file names.
 */
using System.Xml;
using System.Windows.Forms;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for FileNameEdit.
	/// </summary>
	public class FileNameEdit : Edit
	{
		public FileNameEdit(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{			
		}

		private int GetExtLength (string name)
		{
			System.Diagnostics.Debug.Assert( name != null );
			if ( name == null ) return 0;

			string ext = FilePathUtil.ExtractExtension (name);
			if ( ext == "" ) return 0;

			return ext.Length;
		}

		/// <summary>
		/// The editable length is the name length minus the length of the extracted extension. A
		/// 9-character name whose extension comes back 4 characters long leaves 5 editable; a null
		/// Name gives 0.
		/// </summary>
		public override int EditableLength()
		{
			System.Diagnostics.Debug.Assert( Name != null );
			if ( Name != null ) 
			{
				int extLength = GetExtLength( Name );
				return Name.Length - extLength;
			}
			return 0;
		}

		/// <summary>
		/// Returning without calling the base handler drops the key, so none of these characters
		/// reach the text.
		/// </summary>
		public override void OnKeyPress(object sender, KeyPressEventArgs e)
		{
			if ( e.KeyChar == '\\' || e.KeyChar == '/' || e.KeyChar == ':' || e.KeyChar == '*' ||
				 e.KeyChar == '?'  || e.KeyChar == '"' || e.KeyChar == '<' || e.KeyChar == '>' ||
				 e.KeyChar == '|'  ) 
			{
				return;
			}
			base.OnKeyPress (sender, e);
		}
	}
}
