using System.Xml;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for ListUpBtn.
	/// </summary>
	public class ListUpBtn : Button
	{
		/// <summary>
		/// Adds nothing to Button; only the type differs.
		/// </summary>
		public ListUpBtn(UIObject parent, XmlNode node,int iAssembly) : base(parent,node, iAssembly)
		{
		}
	}
}
