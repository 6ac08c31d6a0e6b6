/*
 * Defines a settings pane with no behaviour of its own; its constructor and Loaded only pass
 * through to SettingItemPane, so layout and handling come from the base class and the XML node.
 */
using VelmeNix.Panes;
using CommonUIManaged.UIObjects;
using System.Xml;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;

namespace DMX.Panes
{
	/// <summary>
	/// GeneralSettingRemote
	/// </summary>
	public class GeneralSettingRemote : SettingItemPane
	{
		#region Constructor/Desctructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent.</param>
		/// <param name="node">Node.</param>
		/// <param name="iAssembly">Assembly.</param>
		public GeneralSettingRemote(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}
		#endregion

		public override void Loaded()
		{
			base.Loaded();
		}
	}
}
