/*
 * Hooks the upload into the music view and starts the wizard. On the music page, when no action is
 * in progress, GetLocationTextAndEvent adds an Export button. Its delegate, UploadMp3Device, takes
 * the pane's selected tracks, builds and validates an UploadSessionImpl, and then hands the
 * session to the plug-in's wizard along with the page sequence.
 */
using System;
using System.Collections;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.PlugIn;
using System.Collections.Specialized;
using VelmeNix.Plugin;
using System.IO;

namespace UploadMp3Device
{
	/// <summary>
	/// Summary description for UploadMp3DevicePlugin.
	/// </summary>
	public class UploadMp3DevicePlugin : DMXPlugInDll 
	{
		public override string GetSkinFile()
		{
			// The path is resolved against the process's current working directory, not the
			// plug-in's own location.
			string rValue = Directory.GetCurrentDirectory() + "\\Skin\\UploadMp3Device.skn";
			return rValue;
		}

		public override string GetPaneXML(string szCommand)
		{
			return "Wizard.xml";
		}

		public override void GetLocationTextAndEvent(LocationKey currentkey, out ArrayList keys, Pane callingPane)
		{
			keys = new ArrayList();

			LocationKey l = new LocationKey(currentkey.Page, currentkey.Action);
			LocationKey.PluginLoadDelegate d = null;

			// The current location is always passed on unhandled, whether or not a button is
			// added.
			l.Handled = false;
			keys.Add(l);

			// If nothing selected, and in Music, show a button
			if(currentkey.Page == Category.CategoryID.MyMusic && currentkey.Action == LocationKey.Verb.Nothing)
			{
				d = new LocationKey.PluginLoadDelegate(UploadMp3Device);
				AddNounButtons(currentkey, keys, "Export", "upload.Mp3Device", "tips.string.plugin.upload.Portable.Player", null, 
					callingPane, "Mp3Device.icon", d);
			}
		}

		void UploadMp3Device(object arg)
		{
			MyMusic.Plugin.MusicPane parentPane = arg as MyMusic.Plugin.MusicPane;
			CDCollection selectedTracks = parentPane.GetSelectedTracks();

			// Display warning when none selected
			if (selectedTracks.Count == 0)
			{
				// When no tracks are selected, the user is told so and no wizard is started.
				string mMessageText = ResourceManager.theResourceManager.GetString(
					AssemblyID, 
					"none.selected.content");
				string mMessageTitle =  ResourceManager.theResourceManager.GetString(
					AssemblyID, 
					"none.selected.title");

				CommonUIManaged.UIObjects.MessageBox.Show(mMessageText,mMessageTitle,MessageBox.DMXMessageBoxButtons.BUTTONS_OK,0);
				return;
			}

			// Validate builds the grouping lists and the device handler; if it fails, nothing more
			// happens.
			UploadSession session = new UploadSessionImpl(selectedTracks);
			if (!session.Validate())
				return;
			session.HomePane = parentPane;
            
			//run wizard to upload them
			Wizard wizard = Wizard.GetWizard(AssemblyID);
			wizard.SetSession(session);

			StringCollection  steps = new StringCollection();
			steps.Add("Connection.xml");
			steps.Add("ArrangeTracks.xml");
			// The uploading page is listed for two steps; on success, UploadingPage.Complete
			// increments Step and switches to its finish text.
			steps.Add("Uploading.xml");
			steps.Add("Uploading.xml");
			wizard.AddSteps(steps, AssemblyID);
		}
	}
}
