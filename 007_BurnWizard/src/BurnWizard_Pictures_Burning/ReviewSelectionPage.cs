/*
 * Builds the picture review page. It lists the selected pictures minus any the burner has
 * excluded, lets the user reorder them, and keeps the burner's slide list in the same order.
 * Update fills the list, adds the pictures to the burner and enables Next only when the bit budget
 * check passes. Changing the sort clears the burner's assets and adds them again in the new order.
 * Next rejects any file whose name part is 256 characters or longer; once the base page accepts,
 * it replaces the shared selection with the entries checked in the list.
 */
using System;
using System.Xml;
using System.Collections.Specialized;

using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using UIObjects = CommonUIManaged.UIObjects;

namespace BurnWizard.Pictures
{
	/// <summary>
	/// Summary description for ReviewSelectionPage.
	/// </summary>
	public class ReviewSelectionPage : global::BurnWizard.Controls.BurnReviewPage
	{
        private global::BurnWizard.Controls.ReviewList	m_list      = null;
		private UIObjects.ComboBox		        m_cbSort    = null;
        
        public ReviewSelectionPage(UIObjects.UIObject parent, XmlNode node, int iAssembly) : base( parent, node, iAssembly )
		{
		}

        public override void Loaded()
		{
            base.Loaded();

            SetInstruction("pictures.review.selection.instruction");
            SetSubTitle("pictures.review.selection.subtitle");
        
            // The sort options and the initial index 2 are set before the handler is attached, so
            // the initial selection does not run OnSortChanged.
            m_cbSort            = (this["sort.combobox"])      as UIObjects.ComboBox;
            if( m_cbSort != null)
            {
                AddSortOptions();
                m_cbSort.SelectionChanged   += new EventHandler(OnSortChanged);
            }

            m_list              = (this["review.list"])        as global::BurnWizard.Controls.ReviewList;
		}

		public override void Update()
		{
            // update the list
            if (m_list != null)
            {

                // exclude
                StringCollection sc = new StringCollection();
                for(int i=0; i<theSelectedList.Count; i++ )
                {
                    // A null exclusion set counts as nothing excluded.
                    if( theBurner.FilesExcluded == null || !theBurner.FilesExcluded.Contains( theSelectedList[i] ) )
                    {
                        sc.Add( theSelectedList[i] );
                    }
                }
              
                if (sc != null && sc.Count > 0)
                {
                    m_list.TopPath = m_list.CurrentPath;
                    m_list.CreateByFileList(sc);
                    // Removing the handler before adding it keeps a single subscription, even
                    // though Update can run more than once.
                    m_list.ItemSelectChanged -= new EventHandler(OnSelectionChanged);
                    m_list.ItemSelectChanged += new EventHandler(OnSelectionChanged);
                }

                // The full selection is added to the burner, including files left out of the
                // displayed list.
                AddAssets(theSelectedList);

                // Next stays disabled when the bit budget check fails.
                NextEnabled = UpdateBitBudget();
            }

            if (!IsDVDProject)
            {
                NextPage = "Pictures/BurnVCDOptionsPage.xml";
            }

            base.Update();
		}

        /// <summary>
        /// overwrite for updating the bit budget
        /// </summary>
        override protected bool UpdateBitBudget()
        {
            // update the required bit budget
            return UpdateRequiredBitBudget();
        }

        /// <summary>
        /// Overwrite on next
        /// </summary>
        public override bool Next()
        {
			if(theSelectedList!=null)
			{
				string strFileName;
				int lastpos;
				foreach ( string strOriFileName in theSelectedList )
				{
					if(strOriFileName.Length>0)
					{
						lastpos = strOriFileName.LastIndexOf("\\");
						// When there is no backslash, or only one at position 0, the whole string
						// is checked as the name. For example, "C:\a\b.jpg" checks "b.jpg".
						if(lastpos>0)
						{
							strFileName = strOriFileName.Substring(lastpos+1);
						}
						else
						{
							strFileName = strOriFileName;
						}
						// A name of 256 characters or more keeps the wizard on this page and shows
						// a warning.
						if(strFileName.Length>=256)
						{
							string strTitle = ResourceManager.theResourceManager.GetString(Assembly,"warning");
							string strInfo = ResourceManager.theResourceManager.GetString(Assembly,"errors.burn.filenametoolong");
							UIObjects.MessageBox msgBox = new UIObjects.MessageBox(strInfo,strTitle,
								UIObjects.MessageBox.DMXMessageBoxButtons.OK,null,0);
							msgBox.Show();
							return false;
						}
					}
				}

			}
			  	
			bool bRet = base.Next();
            if( bRet )
            {
                // The selection is replaced only after base.Next accepts.
                theSelectedList = m_list.GetSelectedStrings();
            }

            return bRet;
        }


        #region support
        /// <summary>
        /// Add the sort options to the sort combobox
        /// </summary>
        virtual protected void AddSortOptions()
        {
            m_cbSort.AddElement(ResourceManager.theResourceManager.GetString( Assembly, "pictures.sort.by.name.text" ) );
            m_cbSort.AddElement(ResourceManager.theResourceManager.GetString( Assembly, "pictures.sort.by.date.text" ) );
            m_cbSort.AddElement(ResourceManager.theResourceManager.GetString( Assembly, "sort.by.selected" ) );            
            // Index 2 is "sort by selected", which matches case 2 of OnSortChanged.
            m_cbSort.SelectedIndex  = 2;
        }

        /// <summary>
        ///  Sorts the review list by the selected order
        /// </summary>
        virtual protected void OnSortChanged(object sender, EventArgs e)
        {
			if (m_list == null)
				return;

			switch(m_cbSort.SelectedIndex)
            {
                case 0:
					m_list.SortByName(true);
                    break;
                
                case 1:
					m_list.SortByDate(true);
                    break;

				case 2:
					// Case 2 requires the review list to be a SlideList, and restores the order of
					// theSelectedList.
					Controls.SlideList theList = m_list as Controls.SlideList;
					theList.SortBySelected(theSelectedList);
					break;

            }
            
			StringCollection listPath = m_list.GetSelectedStrings();
            
			if (listPath.Count > 0)
			{
                // Adding all assets again in list order keeps the burner's slide order in step
                // with the display. An empty selection leaves the burner unchanged.
                theBurner.RemoveAllAssets();
				AddAssets(listPath);
            }

        }
		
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

            theBurner.AddSlides(pathArray);

            global::BurnWizard.Controls.MyPicturesBurnOptions option = Options as global::BurnWizard.Controls.MyPicturesBurnOptions;

			if( option != null )
			{
                // The soundtrack is taken from the stored options after the slides are added.
                theBurner.SlideBackgroundAudioFile = option.SoundTrackPath; 
            }
        }
        
		/// <summary>
        /// Will remove the file from the burn list and undo add and possibly archive
        /// </summary>
        override protected void RemoveAssets(StringCollection pathlist)
		{
            // if add folder from plugin, pathlist may be NULL.
            if( pathlist == null || pathlist.Count == 0 )
                return;

            // convert collection to string[]
            string[] pathArray = new string[pathlist.Count];
            pathlist.CopyTo(pathArray,0);      

            theBurner.RemoveSlides(pathArray);
		}
        #endregion
	}
}
