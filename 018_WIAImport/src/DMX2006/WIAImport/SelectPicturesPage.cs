/*
 * First wizard step: the user starts picture selection on the WIA device and picks a destination
 * folder, and cannot move on until at least one picture is selected. Loading the page creates a
 * new transfer object on the plugin instance, which the button handlers and later pages reach
 * through WIAImportPlugin.WIAPlugin. Destroying the page tears that object down.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using CommonUIManaged.UIObjects;

namespace WIAImport
{
	public class SelectPicturesPage : WizardPage
	{
		private ButtonWithTip m_SelectButton = null;
		private ButtonWithTip m_DestinationButton = null;
		private Text m_Path = null;

		public SelectPicturesPage(UIObject parent, XmlNode node, int iAssembly) : base (parent, node, iAssembly)
		{
			// Sub Class initialization code goes here
			// Like, Initialization of all UI Object
			SetSubTitle("title.select.picture");
		}

		public override void Loaded()
		{
			base.Loaded();
			
			m_SelectButton = this["select.button"] as ButtonWithTip;

			if(m_SelectButton != null)
				m_SelectButton.Click += new EventHandler(OnSelectButtonClick);

			m_DestinationButton = this["destination.button"] as ButtonWithTip;
			if(m_DestinationButton != null)
				m_DestinationButton.Click += new EventHandler(OnDestinationButtonClick);

			

			m_Path = this["pathinfo"] as Text;
			if(WIAImportPlugin.WIAPlugin.Destination != null)
			{
				m_Path.Name = WIAImportPlugin.WIAPlugin.Destination;
			}
			
			
			// Replaces any earlier transfer object each time the page loads. ProgressPage's
			// constructor subscribes to whichever object is stored here, so this must run first.
			WIAImportPlugin.WIAPlugin.TheWIATHREAD = new WIAThread();
			WIAImportPlugin.WIAPlugin.TheWIATHREAD.WIADeviceError += new EventHandler(m_nThread_WIADeviceError);
				
			NextEnabled = true;
		
		
		}			
			
		private void m_nThread_WIADeviceError(object sender, EventArgs e)
		{
			WIAImportPlugin.WIAPlugin.NoWIADevice();

		}


		private void OnSelectButtonClick(object sender, EventArgs e)
		{
			try
			{
				// Any exception while starting the selection thread is reported as a missing WIA
				// device.
				WIAImportPlugin.WIAPlugin.TheWIATHREAD.WIAThreadActive();
			}
			catch
			{
				WIAImportPlugin.WIAPlugin.NoWIADevice();
			}
		}

		private void OnDestinationButtonClick(object sender, EventArgs e)
		{
			string sTemp = System.Environment.CurrentDirectory;

			FolderBrowserDialog nFolder = new FolderBrowserDialog();
			nFolder.ShowNewFolderButton = false;
			// The application-wide dialog flag is set only while the modal folder browser is open.
			DMXApp.theDMXApp.DialogActived = true;
			if(nFolder.ShowDialog() == DialogResult.OK)
			{
				m_Path.Name = nFolder.SelectedPath;
			}
			DMXApp.theDMXApp.DialogActived = false;

			// Restores the working directory saved before the dialog, so later relative paths,
			// such as the plugin's skin path, resolve as before.
			System.Environment.CurrentDirectory = sTemp;
			// A null or empty path leaves the plugin's destination unchanged.
			if(m_Path.Name !=null && m_Path.Name !="")
			{
				WIAImportPlugin.WIAPlugin.Destination = m_Path.Name;
				DateTime starttime = DateTime.Now;
			}

		}

		
		protected override void Destroy()
		{
			WIAImportPlugin.WIAPlugin.TheWIATHREAD.Destroy();			
			base.Destroy ();
		}


		public override bool Next()
		{
			// Refuses to advance, with a message box, until the transfer object reports at least
			// one selected picture.
			if(WIAImportPlugin.WIAPlugin.TheWIATHREAD.SelectedCount > 0)
				return true;
			string sMessage = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, "error.no.pictures");
			CommonUIManaged.UIObjects.MessageBox.Show(sMessage, null, CommonUIManaged.UIObjects.MessageBox.DMXMessageBoxButtons.OK, 0L);
			return false;

		}





	}
}
