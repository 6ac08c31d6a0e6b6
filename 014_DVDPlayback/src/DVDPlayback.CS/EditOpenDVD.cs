/*
 * Finds a disc layout that holds a ".dvd" file in one of two fixed subfolders and hands that file
 * to the plugin that handles the category for the play verb. IsValidOpenDVD must run before
 * LaunchOpenDVD because it stores the found file path. ValidOpenDVDApplication must also run first
 * because it fills the plugin and key lists, and LaunchOpenDVD reads the first entry of each.
 * Launch failures show a localized error box instead of throwing.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using static CommonUIManaged.Engine.Category;
using CommonUIManaged.PlugIn;


namespace DVDPlayback
{
	public class EditOpenDVD
	{
		private CategoryID m_ID;

		 /// <summary>
		 /// Filled by GetOpenDVDPlugins together with m_keys; LaunchOpenDVD uses the first entry of
		 /// both lists as a pair.
		 /// </summary>
		 private ArrayList m_Plugins = null;
		 private ArrayList m_keys = null;
		 /// <summary>
		 /// Full path of the found ".dvd" file after IsValidOpenDVD succeeds, otherwise null.
		 /// </summary>
		 private string m_nOpenDVDPath = null;
		 private int m_nAssemblyID = 0;

		private string m_nLink = "http://dmx.example/redirect/redirect.aspx?linkid=0008";

		public string Link
		{
			// Null is ignored, so the property keeps its previous value.
			set
			{
				if (value != null)
				{
					m_nLink = value;
				}
			}
			get
			{
				return m_nLink;
			}
		}

		public int AssemblyID
		{
			set
			{
				m_nAssemblyID = value;
			}
		}

		public EditOpenDVD(CategoryID ID)
		{
			m_Plugins = new ArrayList();
			m_ID = ID;
		}

		public EditOpenDVD(CategoryID ID, int assemblyID)
		{
			m_Plugins = new ArrayList();
			m_ID = ID;
			m_nAssemblyID = assemblyID;
		}

		/// <summary>
		/// True only when a handling plugin is found and the first one's file exists on disk;
		/// calling it also refreshes m_Plugins and m_keys.
		/// </summary>
		public bool ValidOpenDVDApplication()
		{
			GetOpenDVDPlugins();

			bool bRet = true;
			if (m_Plugins.Count > 0)
			{
				VelmeNix.Plugin.DMXPlugInDll plugIn = m_Plugins[0] as VelmeNix.Plugin.DMXPlugInDll;
				if (plugIn != null && plugIn.Location != null)
				{
					if (System.IO.File.Exists(plugIn.Location))
					{
						return bRet;
					}
				}
			}

			return false;
		}

		public void LaunchOpenDVD()
		{
			try
			{
				if (m_Plugins.Count == 0)
				{
					return;
				}

				//save file list
				DMXApp.theDMXApp.CurrentState.ClearFileList();
				// The file list is reset to the single found path and written out before the
				// plugin is loaded.
				DMXApp.theDMXApp.CurrentState.AddFileItem(m_nOpenDVDPath);
				DMXApp.theDMXApp.CurrentState.WriteDMXFileList();

				VelmeNix.Plugin.DMXPlugInDll plugIn = m_Plugins[0] as VelmeNix.Plugin.DMXPlugInDll;
				
				//launch plugin with file list
				CommonUIManaged.PlugIn.LocationKey key = m_keys[0] as CommonUIManaged.PlugIn.LocationKey;
				DMXApp.theDMXApp.DMXPluginApp.LoadPlugin(plugIn, key, null);
				

			}
			catch
			{
				string szMessage = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString
					(m_nAssemblyID, "edit.opendvd.error");
				// The flag stays set only while the modal box is open.
				DMXApp.theDMXApp.DialogActived = true;
				CommonUIManaged.UIObjects.MessageBox.Show(szMessage,null,CommonUIManaged.UIObjects.MessageBox.DMXMessageBoxButtons.OK, 0);
				DMXApp.theDMXApp.DialogActived = false;

				return;
			}
		}

		private void GetOpenDVDPlugins()
		{
			m_Plugins = DMXApp.theDMXApp.DMXPluginApp.CheckForHandlingPlugins(m_ID, LocationKey.Verb.PLAY, out m_keys, null);
		}

		public bool IsValidOpenDVD(string path)
		{
			bool bRet = false;
			if (path == null)
			{
				return bRet;
			}

			// The first folder is checked before the second, and if both exist only the first is
			// searched. The parts are joined with a literal backslash, so a path of "D:" yields
			// "D:\" followed by the folder name.
			if (Directory.Exists(path + "\\Sonic"))
			{
				m_nOpenDVDPath = path + "\\Sonic";
			}
			else if (Directory.Exists(path + "\\OpenDVD"))
			{
				m_nOpenDVDPath = path + "\\OpenDVD";
			}
			else 
			{
				m_nOpenDVDPath = null;
			}

			if (m_nOpenDVDPath == null)
			{
				return bRet;
			}

			DirectoryInfo dirInfo = new DirectoryInfo(m_nOpenDVDPath);
			try
			{
				// Takes the first ".dvd" file in enumeration order, matching the extension without
				// regard to case; an error while listing files is swallowed and counts as not
				// found.
				foreach (FileInfo file in dirInfo.GetFiles())
				{
					if (file.Extension.ToLower() == ".dvd")
					{
						m_nOpenDVDPath = file.FullName;
						bRet = true;
						break;
					}
				}
			}
			catch (Exception)
			{
			}

			// Resets the stored path so it does not keep pointing at the folder when no file was
			// found.
			if (!bRet)
			{
				m_nOpenDVDPath = null;
			}

			return bRet;
		}
	}
}
