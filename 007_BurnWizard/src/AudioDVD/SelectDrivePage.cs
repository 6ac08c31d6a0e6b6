/*
 * Wizard page for choosing the recording drive when burning audio. Loaded looks up the device
 * combo box and sets the page's instruction and subtitle text. Update fills the combo box with the
 * drives and hooks its selection event. It then hands the music tracks to the burner and refreshes
 * the bit budget. The chosen index is written to the burner both when the selection changes and in
 * Next.
 */
using System;
using System.Collections.Specialized;
using System.Xml;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;

using BurnWizard.Controls;

namespace BurnWizard.AudioDVD
{
	/// <summary>
	/// SelectDrivePage derives BurnWizardPage,
	/// replace the Drive Combo-box's function as burnwizard's select drive page.
	/// </summary>
	public class SelectDrivePage : Controls.BurnWizardPage
	{

		#region Private Data
		/// <summary>
		/// Device combobox
		/// </summary>
		private CommonUIManaged.UIObjects.ComboBox m_cbDevices;
		private BurnMusicOptions m_musicOptions = null;
		#endregion

		#region Constructor/Destructor
		public SelectDrivePage(UIObject parent, XmlNode node,int iAssembly)
            : base(parent, node,iAssembly)
		{
		}

		#endregion
		
		public override void Loaded()
		{
			base.Loaded();
			
			m_cbDevices = this["devices.combobox"] as ComboBox;
			this.SetInstruction("audiodvd.discformat.instruction");
			this.SetSubTitle("audiodvd.discformat.subtitle");
		}

		public override void Update()
		{		
			// When Options is not a BurnMusicOptions, this is null and AddAssets adds no tracks.
			m_musicOptions = this.Options as BurnMusicOptions;
			if(m_cbDevices != null)
			{
				LoadDrives();
				m_cbDevices.SelectionChanged +=new EventHandler(OnDeviceIndexChanged);
			}

			AddAssets(theSelectedList);
			UpdateBitBudget();
			base.Update();
		}

		public override bool Next()
		{
			// A negative index, meaning nothing is selected, falls back to the first drive;
			// CheckForErase runs only if base.Next returns true.
			theBurner.SelectedDeviceIndex = m_cbDevices.SelectedIndex<0?0:m_cbDevices.SelectedIndex;
			return base.Next() && CheckForErase();
		}


		/// <summary>
		/// Loads the recording drives into the combo-box in the page
		/// and selects the preferred drive.
		/// </summary>
		protected void LoadDrives()
		{
			StringCollection driveList = theBurner.GetRecordingDevices();
			if(driveList != null)
			{
				int iIndex=0;
				m_cbDevices.ClearElements();
				for(int i=0;i<driveList.Count;i++)
				{
					m_cbDevices.AddElement(driveList[i]);
					if(Options.PreferedDevice == driveList[i])
					{
						iIndex = i;
					}
				}
				// If the preferred drive is first or absent, iIndex stays 0 and the selection is
				// left as it is; with drives D: and E: and E: preferred, index 1 is selected.
				if(iIndex>0)
				{
					m_cbDevices.SelectedIndex = iIndex;
				}
			}
		}


		protected void OnDeviceIndexChanged(Object sender,EventArgs e)
		{
			theBurner.SelectedDeviceIndex = m_cbDevices.SelectedIndex<0?0:m_cbDevices.SelectedIndex;
			UpdateBitBudget();
		}

		protected void AddAssets(StringCollection pathlist)
		{
            if (m_musicOptions == null) 
            {
                return;
            }

            CDCollection tracklist = m_musicOptions.TrackList;
			foreach (MediaTrack track in tracklist)
			{
				theBurner.AddTrack(track);
			}
		}
	}
}
