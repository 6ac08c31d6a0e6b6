/*
 * Plugin entry point for importing pictures from a WIA device. It adds a WIA button to the
 * image-import location, and pressing that button builds a two-page wizard session. The instance
 * stored by the constructor also holds shared state for the wizard pages: the destination folder,
 * the transfer object and the busy flags. The pages read and replace this state through the static
 * WIAPlugin property.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using VelmeNix.Plugin;
using VelmeNix.Panes;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;

namespace WIAImport
{
	public class WIAImportPlugin : DMXPlugInDll
	{
		/// <summary>
		/// Set by every constructor call, so WIAPlugin returns the most recently created plugin, or
		/// null before any has been created.
		/// </summary>
		private static WIAImportPlugin m_WiaPicPlugin = null;

		private WIAThread m_nThread = null;

		private bool m_bTransfering = false;
		public string Destination
		{
			get
			{
				return m_sPath;
			}
			set
			{
				m_sPath = value;
			}
		}

		public bool Transfering
		{
			get
			{
				return m_bTransfering;
			}
			set
			{
				m_bTransfering = value;
			}
		}

		public WIAThread TheWIATHREAD
		{
			get
			{
				return m_nThread;
			}
			set
			{
				m_nThread = value;
			}
		}

		private string m_sPath = null;

		public static WIAImportPlugin WIAPlugin
		{
			get
			{
				return m_WiaPicPlugin;
			}
		}

		public bool m_bActive = true;

		public WIAImportPlugin()
		{
			m_WiaPicPlugin = this;
			// Destination starts at the general home directory setting until the user picks a
			// folder.
			m_sPath = SettingArgu.PictureSetting_General_HomeDirectory;
		}

		public override string GetSkinFile()
		{
			// Resolved against the working directory at call time; for example, a working
			// directory of C:\App gives C:\App\Skin\WIAImport.skn.
			string theFile = System.IO.Directory.GetCurrentDirectory()+"\\"+"Skin"+"\\WIAImport.skn";
			return theFile;
		}

		public override string GetPaneXML(string szCommand)
		{
			// Every command maps to the same pane file.
			switch(szCommand)
			{
				default:
					return "Wizard.xml";
			}
		}

		public override void GetLocationTextAndEvent(LocationKey currentkey, out ArrayList keys, CommonUIManaged.UIObjects.Pane callingPane) 
		{
			
			keys = new ArrayList();
			LocationKey lk = new LocationKey(currentkey.Page, currentkey.Action);
			LocationKey.PluginLoadDelegate f = null;
						
			
			// A copy of the current key, marked unhandled, is always returned. The WIA button is
			// added only for the primary action on the image-import page.
			lk.Handled = false;
			keys.Add(lk);

			
			if( currentkey.Page == CommonUIManaged.Engine.Category.CategoryID.ImportImage && currentkey.Action == LocationKey.Verb.Primary )
			{				
				f = new LocationKey.PluginLoadDelegate(WIAImportPictures);				
				this.AddNounButtons(currentkey, keys, 
					"title.wia","title.wia", "tips.string.picture.wia", null, callingPane, "wia.picture.icon", f);
			}
		
		}

		class WIAImportWizardSession : WizardSession
		{
			
			public override void Destroy()
			{
				base.Destroy();
			}	
			
	
		}

		private void WIAImportPictures(object arg)
		{

			ImportClient theCient = arg as ImportClient;
			// The same argument is cast two ways. The pane cast is required, or nothing is built,
			// and the ImportClient cast supplies the handler that runs when the wizard finishes.
			VelmeNix.Panes.VerbAndNounPane dmxpane = arg as VelmeNix.Panes.VerbAndNounPane;

			if(dmxpane == null)
				return;
      
			WizardSession wizardsession = new WIAImportWizardSession();
			wizardsession.HomePane = dmxpane;

			Wizard wizard = Wizard.GetWizard(AssemblyID); 
			wizard.SetSession(wizardsession);

			StringCollection steps = new StringCollection() ;
			steps.Add("SelectPicturesPage.xml");
			steps.Add("ProgressPage.xml");
			steps.Add("");		

			wizard.AddSteps(steps,this.AssemblyID);
			wizard.OnWizardFinished += new Wizard.WizardFinishHandler(theCient.OnWIAImportDone);

		}
		
		public void NoWIADevice()
		{
			CommonUIManagedException ui = new CommonUIManagedException(this.AssemblyID, "error.no.wia");
			CommonUIManaged.UIObjects.MessageBox.Show(ui.Message, null, CommonUIManaged.UIObjects.MessageBox.DMXMessageBoxButtons.OK, 0L);
			return;
		}
		


	}
}
