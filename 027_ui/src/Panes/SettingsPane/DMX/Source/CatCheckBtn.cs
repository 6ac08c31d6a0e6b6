using System.Xml;
using CommonUIManaged.UIObjects;


namespace DMX.Panes
{
	/// <summary>
	/// Check button that carries a description of the category or plugin it stands for.
	/// </summary>
	public class CatCheckBtn : CheckButton
	{
		/// <summary>
		/// Set by GeneralSettingCust as "&lt;category&gt;_Check", "&lt;category&gt;_&lt;plugin
		/// file&gt;" or "&lt;category&gt;_ask"; its click handlers parse it.
		/// </summary>
		public string description;

		public CatCheckBtn(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}
	}
}
