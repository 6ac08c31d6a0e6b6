using CommonUIManaged.UIObjects;
using System;
using System.Xml;

namespace BurnWizard.Controls
{
	/// <summary>
	/// UI page for selecting the following options: Disc Driver, Disc Format (CDR/CDRW), UI styles.
	/// </summary>
	public class DiscFormatPage : BurnWizardPage
	{

		#region Private Data

		/// <summary>
		/// Device combobox
		/// </summary>
		protected ComboBox m_cbDevices;

		/// <summary>
		/// Style combobox
		/// </summary>
		protected ComboBox m_cbStyles;

		/// <summary>
		/// Option combobox. Mean the format of the disk. (CDR or CDRW).
		/// </summary>
		protected CommonUIManaged.UIObjects.ComboBox m_cbOptions;

		#endregion

		#region Constructor/Destructor
		public DiscFormatPage(UIObject parent, XmlNode node,int iAssembly)
            : base(parent, node, iAssembly)
		{
           
		}
		#endregion

		public override void Loaded()
		{
			base.Loaded();
		    m_cbOptions = this["options.combobox"] as CommonUIManaged.UIObjects.ComboBox;
			m_cbDevices = this["devices.combobox"] as ComboBox;
			m_cbStyles = this["styles.combobox"] as ComboBox;
              
		}

		public override void Update()
		{
			UpdateOptions();
			base.Update();
		}


		public override bool Next()
		{
			return base.Next() && CheckForErase();
		}


		/// <summary>
		/// Update the page content.
		/// </summary>
		protected void UpdateOptions()
		{
			if (m_cbDevices != null)
			{      
				LoadDrives();
			}

			if (m_cbStyles != null)
			{
				AddStyles();
			}

			AddAssets(theSelectedList);

			// Next stays disabled until the burner project holds at least one file.
			NextEnabled = theBurner.FilesInProject.Count > 0;
            
			UpdateBitBudget();
		}

		/// <summary>
		/// Load the recording drives of this computer into the device combobox
		/// and select the preferred drive.
		/// </summary>
		protected void LoadDrives()
		{
			
				// The handler is detached before reloading and attached again at the end.
				// Selection changes made while loading therefore never reach OnDeviceIndexChanged
				// and never overwrite Options.PreferedDevice.
				if (m_cbDevices.ElementCount > 0)
				{
					m_cbDevices.ClearElements();
					m_cbDevices.SelectionChanged -=new EventHandler(OnDeviceIndexChanged);
				}
			
				System.Collections.Specialized.StringCollection driveList = theBurner.GetRecordingDevices();
				if(driveList != null)
				{
					int iIndex=0;
					for(int i=0;i<driveList.Count;i++)
					{
						m_cbDevices.AddElement(driveList[i]);
						if(Options.PreferedDevice == driveList[i])
						{
							iIndex = i;
						}
					}
					// Index 0 is never set explicitly, so a preferred drive in the first slot
					// relies on the combo box default.
					if(iIndex>0)
					{
						m_cbDevices.SelectedIndex = iIndex;
					}
				}

				m_cbDevices.SelectionChanged +=new EventHandler(OnDeviceIndexChanged);
			

		}

		/// <summary>
		/// Load the style list and create preview.
		/// </summary>
		protected void AddStyles()
		{
		
			if (m_cbStyles.ElementCount > 0)
			{
				m_cbStyles.ClearElements();
				m_cbStyles.SelectionChanged -=new EventHandler(OnStyleIndexChanged);
			}
			System.Collections.Specialized.StringCollection styles = theBurner.Styles;
			// With two or more styles, the second entry is the default; with one, the first. A
			// name matching Options.StyleName overrides this, and the last match wins.
			int styleIndex= styles.Count > 1 ? 1 : 0; // check if there are real styles
			for (int i=0; i < styles.Count; i++)
			{
				m_cbStyles.AddElement(styles[i]);
				if (styles[i].Equals(Options.StyleName))
				{
					styleIndex = i;
				}
			}
            
			// With an empty style list, styleIndex is 0, which is not below ElementCount, so no
			// selection is made.
			if (styleIndex < m_cbStyles.ElementCount && styleIndex>=0)
			{
				m_cbStyles.SelectedIndex = styleIndex;
			}
			m_cbStyles.SelectionChanged += new EventHandler(OnStyleIndexChanged);
			// The handler is attached only after the selection is set, so the first preview has to
			// be requested here.
			SetStylePreview(m_cbStyles.SelectedIndex);			
		}

		/// <summary>
		/// Add assets in the selected file list into burner.
		/// </summary>
		/// <param name="pathlist">The list of file names.</param>
		protected virtual void AddAssets(System.Collections.Specialized.StringCollection pathlist)
		{
		}

		protected void OnDeviceIndexChanged(Object sender,EventArgs e)
		{
			
			theBurner.SelectedDeviceIndex = m_cbDevices.SelectedIndex<0?0:m_cbDevices.SelectedIndex;
			// Saving the chosen drive lets the next LoadDrives select it again.
			Options.PreferedDevice = m_cbDevices.SelectedItemText;
			UpdateBitBudget();
		}

		protected void OnStyleIndexChanged(Object sender,EventArgs e)
		{
			int styleIndex = m_cbStyles.SelectedIndex<0? 0:m_cbStyles.SelectedIndex;
			SetStylePreview(styleIndex);
		}
	}

  
}
