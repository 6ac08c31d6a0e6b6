/*
 * A settings pane that reports the Settings category as its type and titles itself with two
 * localized strings joined as a path.
 */
using System.Xml;

using CommonUIManaged.PlugIn;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;

namespace DMX.Panes
{
	/// <summary>
	/// Settings pane for applications; its title shows the settings path.
	/// </summary>
	public class ApplicationSettingPane : Pane
	{

		//
		// Constructors
		//
		public ApplicationSettingPane(UIObject parent,XmlNode node,int iAssembly):base(parent,node,iAssembly)
		{
		}
		public override int GetTypeIndex()
		{
			return (int) Category.CategoryID.Settings;
		}
		public override void Loaded()
		{
			base.Loaded ();
			// Both strings come from resource assembly 0, and the title reads as the first, then "
			// > ", then the second.
			Text title = m_children["text"] as Text;
			string s1 = ResourceManager.theResourceManager.GetString(0,"Settings");
			string s2 = ResourceManager.theResourceManager.GetString(0,"settings.Applications");
			title.Name = s1+" > "+s2;
		}


	}
}
