/*
 * Adds a copy-CD-to-library button to music view and play locations, and starts a four-step
 * ripping wizard when it is pressed. The button's delegate runs CDRip, which gets a session from
 * the replaceable factory and waits until a drive holding an audio CD is found. It then loads the
 * session with per-step instruction and subtitle string IDs plus the caller's home pane and
 * destination folder, and hands it to the wizard along with the step pane files. The wizard's
 * finish event is routed back to the ImportClient that supplied the destination.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;

using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using CommonUIManaged.UIObjects;
using VelmeNix.Plugin;

namespace CDRip
{
	public class CDRipPlugin : DMXPlugInDll
	{
        /// <summary>
        /// Only sessions created by CDRip calls made after this swap come from the new factory.
        /// </summary>
        public void ReplaceCopyFromCDSessionFactory(CopyFromCDSessionFactory factory)
        {
            mSessionFactory = factory;
        }

        private CopyFromCDSessionFactory mSessionFactory = new CopyFromCDSessionFactoryImpl();
        
        #region IPlugIn
		public override string GetSkinFile()
		{
			// Resolved against the process's current working directory, not the assembly's
			// location.
			String strSkinFile = System.IO.Directory.GetCurrentDirectory() + "\\Skin\\CDRip.skn";
			return strSkinFile;
		}

		public override string GetPaneXML(string szCommand)
		{
			return "Wizard.xml";
		}

		public override bool CheckConfig(LocationKey key)
		{
			// Availability follows the application-wide ripping flag; the key itself is not
			// consulted.
			return D3DApp.theApp.IsRippingCDEnabled;
		}

		public override void GetLocationTextAndEvent(
			LocationKey          currentkey, 
			out ArrayList        keys, 
			Pane                 callingPane)
		{
			// The incoming page and action are echoed back as an unhandled key whatever the page
			// is.
			keys = new ArrayList();
			LocationKey thisKey = new LocationKey(currentkey.Page, currentkey.Action);
			LocationKey.PluginLoadDelegate e = null;
			thisKey.Handled = false;
			keys.Add(thisKey);

			if (currentkey.Page == Category.CategoryID.Music)
			{
				if (currentkey.Action == LocationKey.Verb.View ||
                    currentkey.Action == LocationKey.Verb.Play)
				{    
					// The copy button is offered only on the music page while viewing or playing.
					e = new LocationKey.PluginLoadDelegate(this.CDRip);
					this.AddNounButtons(currentkey, keys, "copy.cd.to.library" ,"copy.cd.to.library", "tips.string.plugin.copy.to.library", null, callingPane, "copy.cd.to.library.icon", e);
				}
			}
        }


		public void CDRip(object arg)
		{
			ImportClient client = arg as ImportClient;
			CopyFromCDSession session = this.mSessionFactory.CreateCopyFromCDSession();
			StringCollection driver = session.GetAudioCDDrivers();
			// Keeps asking the user to insert an audio CD and rescans after Return; Cancel leaves
			// before any wizard is created.
			while (driver.Count == 0)
			{
				string content = ResourceManager.theResourceManager.GetString(this.AssemblyID, "no.audio.cd.content");
				string title = ResourceManager.theResourceManager.GetString(this.AssemblyID, "no.audio.cd.title");
				System.Windows.Forms.DialogResult result = MessageBox.Show(content, title, MessageBox.DMXMessageBoxButtons.ReturnCancel, 0L);
				if (result == System.Windows.Forms.DialogResult.Cancel)
					return;
				driver = session.GetAudioCDDrivers();
			}

			// These lists are read at index Step minus one, so their order must match the pane
			// order below.
			session.InstructionStringIDList.Add("copy.from.cd.preference.instruction.text");
			session.InstructionStringIDList.Add("copy.from.cd.select.track.instruction.text");
			session.InstructionStringIDList.Add("copying.music.instruction.text");
			session.InstructionStringIDList.Add("copy.music.finished.instruction.text");

			session.SubTitleStringIDList.Add("copy.from.cd.step1.text");
			session.SubTitleStringIDList.Add("copy.from.cd.step2.text");
			session.SubTitleStringIDList.Add("copy.from.cd.step3.text");
			session.SubTitleStringIDList.Add("copy.from.cd.step4.text");
			
			session.HomePane = client.GetHomePane();
			session.DestinationDirectory = client.GetDestinationDirectory();

			Wizard wizard = Wizard.GetWizard(this.AssemblyID);
            wizard.SetSession(session);

			StringCollection xmlList = new StringCollection();
			xmlList.Add("CopyMusicFromCDPrefrencePane.xml");
			xmlList.Add("CopyMusicFromCDSelectTrackPane.xml");
			xmlList.Add("CopyingMusicPane.xml");
			// The fourth step has no pane file; the copying pane shows the finish texts itself by
			// advancing Step.
			xmlList.Add("");

            wizard.AddSteps(xmlList, this.AssemblyID);

			wizard.OnWizardFinished += new Wizard.WizardFinishHandler(client.OnCopyDone);
        }
        #endregion
    }
}
