using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.PlugIn;

namespace DMX
{
	/// <summary> 
	/// DMXSkin Supports Managed Style Sheet. This class is to create a new skin document engine
	/// with initialized constructor. After Ctor is called, the property MainSNode is holding
	/// an XMLNode for further creation in UI Pane.
	/// </summary>
	public class DMXSkin : SkinEngine
	{
		/// <summary>
		/// szAssembly is not forwarded; the base receives null in its place.
		/// </summary>
		public DMXSkin(string szSkinPath, SkinEngine parent, int iAssembly, string szAssembly, string szLangID) : base(szSkinPath, parent, iAssembly, null, szLangID)
		{
		}
	}
}
