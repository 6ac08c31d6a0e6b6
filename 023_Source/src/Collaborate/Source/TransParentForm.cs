/*
 * Provides the borderless window that holds the gadget: its extended styles keep it off the
 * taskbar and task switcher and let windows beneath it paint first, and it skips background
 * filling to reduce flicker.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AVCHostService
{
	/// <summary>
	/// Summary description for TransParentForm.
	/// </summary>
	public class TransParentForm : System.Windows.Forms.Form
	{
		#region Functions

		public TransParentForm()
		{
		}

		#endregion Functions
		#region Properties

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;

                createParams.ExStyle |= 0x00000020; /* WS_EX_TRANSPARENT */
                createParams.ExStyle |= 0x00000080; /* WS_EX_TOOLWINDOW */
                createParams.ExStyle &= ~0x00040000;  /* WS_EX_APPWINDOW */

                return createParams;
            }
        }
		
		/// <summary>
		/// Invalidates the parent's area under this form, children included, so the backdrop is
		/// redrawn; does nothing without a parent.
		/// </summary>
		protected void InvalidateEx()
		{
			if(Parent == null)
				return;
			Rectangle rc = new Rectangle(this.Location, this.Size);
			Parent.Invalidate(rc, true);
		}

		#endregion Properties
		#region Events

		protected override void OnPaintBackground(PaintEventArgs e) 
		{
            // mitigate flickering by not filling the background
		}

		#endregion Events
	}
}
