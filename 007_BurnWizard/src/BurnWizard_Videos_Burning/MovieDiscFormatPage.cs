/*
 * Builds the video disc-format page, where the user picks DVD or CD output and NTSC or PAL. Update
 * fills both combo boxes and wires their handlers. Each change writes the choice into Options,
 * rebuilds the shared Burner when needed, and calls UpdateOptions so the burner gets the remaining
 * settings. AddAssets hands the paths to the burner as videos.
 */
using System;
using System.Xml;
using System.Collections.Specialized;

using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using UIObjects = CommonUIManaged.UIObjects;

namespace BurnWizard.Videos
{
	/// <summary>
	/// Summary description for MovieDiscFormatPage.
	/// </summary>
	public class MovieDiscFormatPage : global::BurnWizard.Controls.DiscFormatPage
	{
		//NTSC/PAL
		private UIObjects.ComboBox				m_cbTypes			= null;

		public MovieDiscFormatPage(UIObjects.UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly) 
		{
		}
		
		/// <summary>
		/// overwrite loaded to init components
		/// </summary>
		public override void Loaded()
		{
			base.Loaded();

			m_cbTypes = (this["types.combobox"]) as UIObjects.ComboBox;

			SetInstruction("videos.discformat.instruction");
			SetSubTitle("videos.discformat.subtitle");
		}

		public override void Update()
		{	
			if (m_cbOptions != null)
			{
				AddDiscFormats();
				m_cbOptions.SelectionChanged	+= new EventHandler(OnDiscFormatChanged);
			}

			if (m_cbTypes != null)
			{
				AddTypes();
				m_cbTypes.SelectionChanged		+= new EventHandler(OnTypeChanged);
			}
			
			base.Update();
		}

		// on next
		public override bool Next()
		{	
			// m_cbDevices and m_cbStyles are used without a null check, so both controls must
			// exist. A selection of -1 falls back to index 0.
			theBurner.SelectedDeviceIndex = (m_cbDevices.SelectedIndex < 0 ? 0 : m_cbDevices.SelectedIndex);
			theBurner.StyleIndex = (m_cbStyles.SelectedIndex < 0 ? 0 : m_cbStyles.SelectedIndex);
			
			return base.Next();
		}

		#region support
		//adds the disc formats burn option
		protected void AddDiscFormats()
		{
			bool canDVDWrite = Burner.CanDVD;
			bool canCDWrite = true;
			
			if(canDVDWrite)
			{
				m_cbOptions.AddElement(ResourceManager.theResourceManager.GetString( Assembly, "disktype.video.dvd" ));
			}

			if(canCDWrite)
			{
				m_cbOptions.AddElement(ResourceManager.theResourceManager.GetString( Assembly, "disktype.video.vcd" ));
			}
            
			// select
            int index = (int)Options.DiscType - (canDVDWrite ? 0 : 1);
			// Without DVD support only the CD entry exists, so 1 is subtracted. An out-of-range
			// result leaves the default selection.
			if(index < m_cbOptions.ElementCount &&  index >= 0)
			{
				m_cbOptions.SelectedIndex = index;
			}
		}

		protected void AddTypes()
		{
			m_cbTypes.AddElement(ResourceManager.theResourceManager.GetString( Assembly, "settings.general.diskburn.type.ntsc" ));
			m_cbTypes.AddElement(ResourceManager.theResourceManager.GetString( Assembly, "settings.general.diskburn.type.pal" ));

			m_cbTypes.SelectedIndex = Options.IsNTSC ? 0 : 1;
		}

		/// <summary>
		///  On Select disc format
		/// </summary>
		protected void OnDiscFormatChanged(object sender, EventArgs e)
		{
			// Adding 1 when DVD is unavailable maps the only entry, the CD one at position 0, onto
			// case 1.
			switch (m_cbOptions.SelectedIndex + (Burner.CanDVD ? 0 : 1))
			{
				case 0:
					Options.DiscType = BurnOptions.DISC_TYPE.DVD;
					// A new Burner is built only when IsDVDProject agrees with the chosen type.
					// UpdateOptions runs after the switch in every case.
					if ( IsDVDProject )
					{
						theBurner = null;
						theBurner = new Burner(Options);
					}
					break;

				case 1:
					Options.DiscType = BurnOptions.DISC_TYPE.CD;
					if ( !IsDVDProject )
					{
						theBurner = null;
						theBurner = new Burner(Options);
					}
					break;
			}
			//when switching formats i need to also copy the style
			UpdateOptions();			
		}

		/// <summary>
		///  On Select NTSC/PAL type
		/// </summary>
		protected void OnTypeChanged(object sender, EventArgs e)
		{
			Options.IsNTSC = m_cbTypes.SelectedIndex == 0;
			
			// Every NTSC/PAL change rebuilds the Burner from the updated Options.
			theBurner = new Burner(Options);
							
			UpdateOptions();
		}
		#endregion

		#region support
		/// <summary>
		/// Add asset to the burner
		/// </summary>    
		override protected void AddAssets( StringCollection pathlist )
		{   
			// if add folder from plugin, pathlist may be NULL.
			if( pathlist == null || pathlist.Count == 0 )
				return;
            
			// convert collection to string[]
			string[] pathArray = new string[pathlist.Count];
			pathlist.CopyTo(pathArray,0);

			// add them as selected	
			theBurner.AddVideos(pathArray, null);
		}
		#endregion
	}
}
