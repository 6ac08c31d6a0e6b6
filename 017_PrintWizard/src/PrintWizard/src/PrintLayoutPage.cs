/*
 * Third wizard step: the user picks a print layout and how many times each picture is printed. It
 * fills a ten-entry combo box from two format strings and wires it to the layout preview list.
 * Every choice is written into the plugin's shared PrintWizardInformation, which the printing page
 * and print thread read later. Next may ask about CPU load when a follow-me pane exists, and may
 * veto the step.
 */
using System;
using System.Xml;
using System.Windows.Forms;
 
using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;

using PrintWizard.Controls;

using Microsoft.DirectX.Direct3D;

namespace PrintWizard
{
	/// <summary>
	/// Summary description for PrintWizard.
	/// </summary>
	public class PrintLayoutPage:PrintWizardPage
	{
		private LayoutList  m_list = null;
		CommonUIManaged.UIObjects.ComboBox m_nPrintCopies = null;
		CommonUIManaged.UIObjects.ComboBox.ComboBoxElement[] cbItems; 
		string oneCopy;
		string copies;
	
		public PrintLayoutPage(UIObject parent, XmlNode node, int iAssembly):base(parent,node,iAssembly) 
		{	
			// Both strings are format patterns taking the copy number as {0}; one is for a single
			// copy and the other for several.
			copies = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly,"title.print.copies");
			oneCopy = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly,"title.one.print.copy");
			// Resets the shared layout choice to FullPageCentered each time this page is built, so
			// an earlier run's layout is not kept.
			PrintWizardPlugin.MyPrintWizardInformation.MyLayoutType = PrintWizardInformation.LayoutType.FullPageCentered;
			SetInstruction("instruction.printwizard.step3");
			SetSubTitle("title.select.layout");
		}

		public override void Loaded()
		{
			base.Loaded();
			// The list must be fetched before InitialCombox and before the handler is attached,
			// because OnPrintNumberChanged and OnListErrorEvent both use it. The error handler is
			// subscribed before CreateSupportLayout is called.
			m_list = this["file.list"] as LayoutList;
			InitialCombox();
			m_list.ErrorEvent +=new LayoutList.DrawErrorHandler(OnListErrorEvent);
			m_list.CreateSupportLayout();
		}

		/// <summary>
		/// base.Next reports whether any printer is installed, but its result is only returned at
		/// the end, after the prompt below has run.
		/// </summary>
		public override bool Next()
		{
			bool ret = base.Next();

            if(D3DApp.theApp.View.DMXFollowMePane != null && CommonUIManaged.Utility.SettingArgu.NeedRemindCpuIntensive)
            { 
                string CpuperformanceText = ResourceManager.theResourceManager.GetString(0, "alert.cpu.performance.content");
                string CpuperformanceTitle = ResourceManager.theResourceManager.GetString(0, "alert.cpu.performance.title");
                string CpuperformancebuttonYes = ResourceManager.theResourceManager.GetString(0, "alert.cpu.performance.button.continue");
                string CpuperformancebuttonNo = ResourceManager.theResourceManager.GetString(0, "alert.cpu.performance.button.dontaskagain");
                string CpuperformancebuttonCancel = ResourceManager.theResourceManager.GetString(0, "alert.cpu.performance.button.cancel");
                CommonUIManaged.UIObjects.MessageBox msgBox = new CommonUIManaged.UIObjects.MessageBox(CpuperformanceText, CpuperformanceTitle, CommonUIManaged.UIObjects.MessageBox.DMXMessageBoxButtons.YesNoCancel, null, 0);
                msgBox.SetButtonText(CommonUIManaged.UIObjects.MessageBox.DMXMessageBoxButtons.Yes, CpuperformancebuttonYes);
                msgBox.SetButtonText(CommonUIManaged.UIObjects.MessageBox.DMXMessageBoxButtons.No, CpuperformancebuttonNo);
                msgBox.SetButtonText(CommonUIManaged.UIObjects.MessageBox.DMXMessageBoxButtons.Cancel, CpuperformancebuttonCancel);
                // OK pauses follow-me mode when it is active. Yes also turns off further reminders
                // and then pauses. No leaves the step by returning false. Any other result falls
                // through unchanged.
                DialogResult aa=msgBox.Show();
                if (DialogResult.OK == aa)
                {
                    //Followme mode
                    if (D3DApp.theApp.View.DMXFollowMePane != null)
                    {
                        CommonUIManaged.UIObjects.IDMXFollowMe followme = D3DApp.theApp.View.DMXFollowMePane as CommonUIManaged.UIObjects.IDMXFollowMe;
                        if (followme != null)
                        {
                            if (followme.IsFollowMeMode())
                                followme.MakePause();
                        }

                    }
                }
                else if (DialogResult.Yes == aa)
                {
                    //don't ask
                    CommonUIManaged.Utility.SettingArgu.NeedRemindCpuIntensive = false;

                    //Followme mode
                    if (D3DApp.theApp.View.DMXFollowMePane != null)
                    {
                        CommonUIManaged.UIObjects.IDMXFollowMe followme = D3DApp.theApp.View.DMXFollowMePane as CommonUIManaged.UIObjects.IDMXFollowMe;
                        if (followme != null)
                        {
                            if (followme.IsFollowMeMode())
                                followme.MakePause();
                        }
                    }
                }
                else if (DialogResult.No == aa)
                {
                    //Cancel
                    return false;
                }
            }
			// Stores the picture repeat count from the combo position: index 0 gives 1 and index 9
			// gives 10.
			PrintWizardPlugin.MyPrintWizardInformation.PrintNumber = (short)(m_nPrintCopies.SelectedIndex+1);
			return ret;
		}

		#region Combox

		/// <summary>
		/// Builds ten entries numbered 1 to 10. Entry 0 uses the single-copy text and entries 1–9
		/// use the plural text with numbers 2–10, so SelectedIndex+1 is always the number shown.
		/// </summary>
		protected void InitialCombox()
		{
			m_nPrintCopies = this["print.copies"] as CommonUIManaged.UIObjects.ComboBox;
			int totalItems = 10;
			cbItems=new CommonUIManaged.UIObjects.ComboBox.ComboBoxElement[totalItems];
			int index = 1;
			cbItems[0] = m_nPrintCopies.AddElement(string.Format(oneCopy,index.ToString()));
			for(int i=1;i<totalItems;i++)
			{
				index++;
				cbItems[i]=m_nPrintCopies.AddElement(string.Format(copies,index.ToString()));
			}
			m_nPrintCopies.SelectionChanged += new EventHandler(OnPrintNumberChanged);
		}

		/// <summary>
		/// Keeps PrintNumber in step with the combo box and redraws the previews so they reflect
		/// the new count.
		/// </summary>
		void OnPrintNumberChanged(object o,EventArgs e)
		{
			PrintWizardPlugin.MyPrintWizardInformation.PrintNumber = (short)(m_nPrintCopies.SelectedIndex+1);
			m_list.RefreshPictures();
		}

		#endregion

		/// <summary>
		/// Raised by the layout list with the failing file name. It locks navigation and the copies
		/// box, then shows the image-too-large message.
		/// </summary>
		void OnListErrorEvent(string filename)
		{
				NextEnabled = false;
				BackEnabled = false;
				m_nPrintCopies.Enabled = false;
				ImageLargeError(filename);
		}
	}
}
