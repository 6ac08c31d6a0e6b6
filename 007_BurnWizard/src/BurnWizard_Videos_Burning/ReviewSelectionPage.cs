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
	/// Summary description for ReviewSelectionPage.
	/// </summary>
	public class ReviewSelectionPage : global::BurnWizard.Controls.BurnReviewPage
	{
		private global::BurnWizard.Controls.ReviewList m_list = null;
		private UIObjects.ComboBox		m_cbSort = null;
		/// <summary>
		/// Set only when AddVideos succeeds, and never reset in this class. Until then, Update
		/// skips the bit budget and base.Update.
		/// </summary>
		private bool m_bAddFinished = false;

		public ReviewSelectionPage(UIObjects.UIObject parent, XmlNode node, int iAssembly) : base( parent, node, iAssembly )
		{
		}

		public override void Loaded()
		{			
			base.Loaded();

			SetInstruction("videos.review.selection.instruction");
			SetSubTitle("videos.review.selection.subtitle");
		
			m_cbSort    = (this["sort.combobox"])      as UIObjects.ComboBox;

			if( m_cbSort != null)
			{
				AddSortOptions();
                // because when set m_cbSort.SelectedIndex, it will raise SelectionChanged event,
				// but m_list is null, if do not set SelectedIndex value, it may be has default value 0
				// but not raise event, and it cause a float page dispaly a review list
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
				StringCollection scExcluded = new StringCollection();
				for(int i=0; i<theSelectedList.Count; i++ )
				{
					if( theBurner.FilesExcluded == null || !theBurner.FilesExcluded.Contains( theSelectedList[i] ) )
					{
						scExcluded.Add( theSelectedList[i] );
					}
				}

				if ( scExcluded != null && scExcluded.Count > 0)
				{
					m_list.TopPath = m_list.CurrentPath;
					m_list.CreateByFileList(scExcluded);
					m_list.ItemSelectChanged -= new EventHandler(OnSelectionChanged);
					m_list.ItemSelectChanged += new EventHandler(OnSelectionChanged);
				}
				
				// On failure AddAssets navigates back and leaves m_bAddFinished false, so the
				// return below is taken.
				AddAssets(theSelectedList);

				// need wait add finished.
				if(!m_bAddFinished)
					return;

				NextEnabled = UpdateBitBudget();
			}
			
			base.Update();
		}

		/// <summary>
		/// Overwrite on next
		/// </summary>
		public override bool Next()
		{			
			bool bRet = base.Next();
			if( bRet )
			{
                //-- when clicking on next button, we should get the final
                //-- selected list from the spreadsheet data, including add all and remove all items.

                theSelectedList = m_list.GetSelectedStringsAfterSorting();
				
				//Active decoders in case that user can use something on next page
				D3DApp.theApp.DialogActived = true;
                bRet = SARWrapper.ActivateDecoders();
				D3DApp.theApp.DialogActived = false;
			}			

			return bRet;
		}

		#region support sorted the list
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
					Random r = new Random();
                    // Gives 0 to 198. Values 0 to 99 sort by name and 100 to 198 by date, both
                    // called with false. For example, 57 sorts by name and 150 by date.
                    int id = r.Next(0, 199);
					if (id / 100 == 0)
					{
						m_list.SortByName(false);
					}
					else
					{
						m_list.SortByDate(false);
					}					
					break;
			}
		}

		virtual protected void AddSortOptions()
		{
			m_cbSort.AddElement(ResourceManager.theResourceManager.GetString( Assembly, "button.sortName" ) );
			m_cbSort.AddElement(ResourceManager.theResourceManager.GetString( Assembly, "button.sortDate" ) );
			m_cbSort.AddElement(ResourceManager.theResourceManager.GetString( Assembly, "videos.sort.in.random.order.text") );       
			// Index order must match the cases in OnSortChanged.
			m_cbSort.SelectedIndex = 0;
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
			
			bool isAdd = theBurner.AddVideos(pathArray, null);

			if (isAdd == false)	//if add fail, we go back
			{
				BackManager.theBackManager.Back();
				return;
			}

			m_bAddFinished = true;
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

			// remove them from the burn list
			theBurner.RemoveVideos(pathArray);
		}
		#endregion
	}
}
