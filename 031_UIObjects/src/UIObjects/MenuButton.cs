using System.Xml;
using CommonUIManaged.Engine;
using System.Windows.Forms;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for MenuButton.
	/// </summary>
	public class MenuButton : Button
	{
		private bool bSelected = false;

		//constrcutor similar to button	
		public MenuButton(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		/// <summary>
		/// The selection string is simply the button's Name.
		/// </summary>
		public override string GetItemSelectString()
		{
			return this.Name;
		}

		//loss focus method
		public override void KillFocus()
		{
			//if control is disabled, don't change anything
			if (false == this.Enabled)
			{
				return;
			}
			//just change the state to normal, but don't call childern
			if (false == bSelected)
			{
				this.SetState("normal");
				// set object state
				this.m_accessibleObject.SetState(AccessibleStates.Focusable);
				base.KillFocus();
			}
		}
    
		//set focus for both parent and child when get mouse 
		public override void SetFocus()
		{
			// Focusing the button also focuses its parent container if that does not already have
			// focus.
			base.SetFocus();
			if (!this.UIParent.HasFocus)
				this.UIParent.SetFocus();
		}
   
		/// <summary>
		/// A menu button can always be selected.
		/// </summary>
		public override bool b_CanSelected()
		{
			return true;
		}
				
		public override void OnRightArrow(object sender, KeyEventArgs e)
		{
			base.OnRightArrow (sender, e);
		}
	}
}
