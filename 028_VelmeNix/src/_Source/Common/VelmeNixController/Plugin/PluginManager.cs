using System.Windows.Forms;

namespace VelmeNix.Plugin
{
	/// <summary>
	/// Summary description for PluginManager.
	/// </summary>
	public class PluginManager
	{
		/// <summary>
		/// Holds no state, and construction does nothing.
		/// </summary>
		public PluginManager()
		{
		}
	}
}
