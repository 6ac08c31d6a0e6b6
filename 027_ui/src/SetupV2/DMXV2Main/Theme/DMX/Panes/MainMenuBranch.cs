/*
 * Pane that sets its title to the current category name followed by a localized options word.
 */
using System.Xml;
using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;

namespace DMX.Panes
{
	/// <summary>
	/// MainMenuBranch(inherit from PaneWithTips)
	/// </summary>
	public class MainMenuBranch : PaneWithTips
	{
		public MainMenuBranch(UIObject parent, XmlNode node, int iAssembly)
			: base(parent, node, iAssembly)
		{
		}
		public override void Loaded()
		{
			Text titleText = m_children["title"] as Text;
			string szName = D3DApp.theApp.CurrentCat.Name;
			// For a category named Music this yields "Music " followed by the localized text for
			// string.options.
			szName = szName+" "+ResourceManager.theResourceManager.GetString(0,"string.options");
			titleText.Name = szName;
		}
	}
}
