using System.Xml;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for ListDnBtn.
	/// </summary>
	public class ListDnBtn : Button
	{
		/// <summary>
		/// Adds nothing to Button; only the type differs.
		/// </summary>
		public ListDnBtn(UIObject parent, XmlNode node,int iAssembly) : base(parent,node, iAssembly)
		{
		}
	}
}
