/*
 * First wizard step: it shows the pictures chosen for printing and lets the user narrow the
 * selection. Loading requires an installed printer; without one it shows an error and goes back.
 * Otherwise it applies the default printer setup, fills the list from the shared picture selection
 * and keeps Next and the count label in step with the selection.
 */
using System;
using PrintWizard.Controls;
using System.Xml;

using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using System.Drawing.Printing;
using CommonUIManaged.Utility;

namespace PrintWizard
{
	/// <summary>
	/// Summary description for PrintWizard.
	/// </summary>
	public class ReviewPage:PrintWizardPage
	{
		private FileList m_list = null;

		public ReviewPage(UIObject parent, XmlNode node, int iAssembly):base(parent,node,iAssembly)
		{
			m_nText = ResourceManager.theResourceManager.GetString(Assembly,"selected.pictures.number");

			SetInstruction("instruction.printwizard.step2");
			SetSubTitle("title.select.print.pictures");
		}
		#region Displayable Overrides

		public override void Loaded()
		{
			base.Loaded();
			if(HasPrinter())
			{
				// Passing null records the system default printer and its paper in the shared
				// settings.
				DefaultPrintSetup(null);
				m_list = this["file.list"] as FileList;
				if(m_list != null)
				{
 					m_list.CreateByFileList(PrintWizardPlugin.MyPrintWizardInformation.SelectedPicturesForPrint);
 				}
				ButtonState();

				m_list.ItemSelectChanged += new EventHandler(OnSelectChanged);
			}
			else
			{
				NoPrinter();
				// Jump back to home pane.
				BackManager.theBackManager.Back();
			}

		}

		#endregion

		#region Event Handlers
		protected void OnSelectChanged(object sender, EventArgs e)
		{
			ButtonState();
		}
		
		#endregion

		/// <summary>
		/// Next is enabled only when at least one picture is selected. The label shows the count
		/// through a format string taking it as {0}.
		/// </summary>
		protected void ButtonState()
		{
			int count = m_list.GetSelectedStrings().Count;
			bool nextEnabled = count>0;

			Text layoutNumber = this["selected.pictures.number"] as Text;
			if(layoutNumber !=  null)
			{
				layoutNumber.Name = string.Format(m_nText,count.ToString());
			}
			NextEnabled = nextEnabled;
		}

		 protected override  void Destroy()
		{
			base.Destroy ();
		}
		 
		#region Variables
		string m_nText;
		#endregion

	}
}
