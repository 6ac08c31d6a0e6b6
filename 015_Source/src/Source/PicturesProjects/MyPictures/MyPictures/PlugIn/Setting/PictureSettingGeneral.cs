/*
 * Settings page for the pictures home folder. On load it finds the path text, wires the select
 * button and seeds HomePath from the stored setting or the user's My Pictures folder; the folder
 * browser can change it, and OK writes it back to the setting before the base handling.
 */
using System;
using System.Xml;
using System.Text;

using CommonUIManaged.Utility;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using VelmeNix.Panes;
using VelmeNix.App;

namespace MyPictures
{
	public class PictureSettingGeneral : SettingItemPane
	{
		public PictureSettingGeneral(UIObject parent, XmlNode node, int iAssembly): base(parent, node, iAssembly)
		{
		}
		
		public override void Loaded()
		{
			// The text element is found before InitRegister runs, so the first HomePath assignment
			// already shows the path.
			m_txtFolder = m_children["pathinfo"] as CommonUIManaged.UIObjects.Text;
			RegisterButton();
			InitRegister();
	
			base.Loaded();
		}

		protected void RegisterButton()
		{
			Button button = this["select.button"] as Button;
			if (button != null)
			{
				button.Click += new EventHandler(OnSelectFolder);
			}
		}

		protected void OnSelectFolder(Object o, EventArgs e)
		{
			// The working directory is saved and restored at the end, so browsing does not leave
			// it changed.
			string path = Environment.CurrentDirectory;
	
			string szDialogTitle = ResourceManager.theResourceManager.GetString( (int)0, 
				"selectfolder.string" );
			CommonUIManaged.UIObjects.FileFolderSelector10.FileSelectorSetting.DefaultDirectory = this.HomePath;
			CommonUIManaged.UIObjects.FileFolderSelector10.FileSelectorSetting.SelectorTitle = szDialogTitle;

			// DialogActived stays true only while the folder browser is open.
			DMXApp.theDMXApp.DialogActived = true;
			CommonUIManaged.UIObjects.FileSelectorResult result = default(CommonUIManaged.UIObjects.FileSelectorResult);
			CommonUIManaged.UIObjects.FileFolderSelector10.BrowseForFolder(
				CommonUIManaged.D3DApp.theApp, out result);
			// Only a result of 1 updates the path; any other result keeps the old one.
			if (result.Result == 1)
			{				
				this.HomePath = result.CurrentFolder;
			}
			DMXApp.theDMXApp.DialogActived = false;
			
			Environment.CurrentDirectory = path;
		}

		public void InitRegister()
		{
			HomePath = SettingArgu.PictureSetting_General_HomeDirectory;
			// An empty stored setting falls back to the user's My Pictures folder.
			if (HomePath.Length == 0)
			{
				HomePath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
			}
		}
		
		protected override void OnOK(Object o, EventArgs e)
		{
			SettingArgu.PictureSetting_General_HomeDirectory = HomePath;
			base.OnOK(o, e);
		}
	
		private string m_szHomePath = "";
		protected string HomePath
		{
			get 
			{
				return m_szHomePath;
			}
			// Null and unchanged values are ignored; a new value is stored even when the text
			// element is missing, and only then copied into its Name.
			set
			{
				if (value == null)
				{
					return;
				}
				if (m_szHomePath.Equals(value))
				{
					return;
				}
				m_szHomePath = value;
				if (m_txtFolder == null)
				{
					return;
				}
				m_txtFolder.Name = m_szHomePath;
			}
		}
	
		private CommonUIManaged.UIObjects.Text m_txtFolder;
	}
}
