using System.Drawing;
using System.Windows.Forms;

namespace MenuControls
{
	public partial class FlatPopupMenu
	{
		/// <summary>Opens the menu on the parent window with its corner given by the alignments at (x, y) of the parent.</summary>
		public override void TrackPopupMenu(Control parent, FlatMenuAlignment xAlign, FlatMenuAlignment yAlign, int x, int y)
		{
			m_ptBase = new Point(x, y);
			m_xAlign = xAlign;
			m_yAlign = yAlign;
			base.TrackPopupMenu(parent, xAlign, yAlign, x, y);
		}
	}
}
