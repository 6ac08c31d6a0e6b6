using System.Windows.Forms;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Accessibility object of the program's window; the application's view says which panes are its children.
	/// </summary>
	public class ViewAccessibleObject : Control.ControlAccessibleObject
	{
		public ViewAccessibleObject(Control ctrl) : base(ctrl)
		{
		}
	}
}
