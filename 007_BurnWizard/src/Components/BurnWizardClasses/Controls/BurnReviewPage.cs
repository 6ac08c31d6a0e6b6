using System;
using System.Collections.Specialized;
using System.Xml;

using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

namespace BurnWizard.Controls
{
    /******************************************************************
	 * Class: 	BurnReviewPage
	 * Description:	This class acts as a base class for file review page.
	 * Note:	
	 ******************************************************************/
    public abstract class BurnReviewPage : BurnWizardPage
    {
        /******************************************************************
		 * Data Members:
		 * Note:
		 ******************************************************************/
        protected ListBoxWS m_listReview;


        /// <summary>
        /// Derived pages turn the given paths into burner assets. OnItemClicked always passes
        /// exactly one full path.
        /// </summary>
        protected abstract void AddAssets(StringCollection pathlist);
        protected abstract void RemoveAssets(StringCollection pathlist);


        /******************************************************************
		 * Function: 	BurnReviewPage
		 * Description:	Constructor. Called when instantiate the class
		 * Input: 		parent - parent UI object, node - configuration node, iAssembly - the resource assembly
		 * Output:	None
		 * Note:
		 ******************************************************************/
        public BurnReviewPage(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        { }

        /******************************************************************
		 * Function: 	Destroy
		 * Description:	Release resource, called when the app close
		 * Input: 		None
		 * Output:	None
		 * Note:
		 ******************************************************************/
        protected override void Destroy()
        {
            base.Destroy();
        }

        /******************************************************************
		 * Function: 	Loaded
		 * Description:	Inherit from UIObject. Called when all UI Objects are
		 *                      loaded. Do some initialization here
		 * Input: 		None
		 * Output:	None
		 * Note:
		 ******************************************************************/
        public override void Loaded()
        {
            base.Loaded();
            m_listReview = this["review.list"] as ListBoxWS;
            if (m_listReview != null)
            {
                m_listReview.ItemClicked += OnItemClicked;

            }
        }

        /******************************************************************
		 * Function: 	Update
		 * Description:	Inherit from UIObject. To refresh the UI.
		 * Input: 		None
		 * Output:	None
		 * Note:
		 ******************************************************************/
        public override void Update()
        {
            // This only disables Next. Enabling it is left to item clicks and derived pages.
            if (m_listReview.GetSelectedCount() <= 0)
            {
                NextEnabled = false;
            }
            base.Update();
        }

        /******************************************************************
		 * Function: 	Next
		 * Description:	go to next page
		 * Input: 		None
		 * Output:	whether next operation successful
		 * Note:
		 ******************************************************************/
        public override bool Next()
        {
            // The disc name comes from the first selected item with its last extension removed, so
            // "Live.Set.mp3" becomes "Live.Set". A folder or an empty selection gives an empty
            // name.
            ThumbButton t = m_listReview.GetFirstSelectedItem() as ThumbButton;
            if (t != null && t.IsFile)
            {
                string fname = t.FileInfo.Name;
                int pos = fname.LastIndexOf(".");
                if (pos >= 0)
                {
                    fname = fname.Substring(0, pos);
                }
                theBurner.DiscName = fname;
            }
            else
            {
                theBurner.DiscName = "";
            }

            // The name is set before base.Next, so it is kept even when the media check fails or
            // is cancelled.
            return base.Next();
        }

        /******************************************************************
		 * Function: 	OnSelectionChanged
		 * Description:	called when selection is changed
		 * Input: 		sender - invoker of the function, e - event data
		 * Output:	None
		 * Note:
		 ******************************************************************/
        protected void OnSelectionChanged(object sender, EventArgs e)
        {
        }


        protected void OnItemClicked(object sender, EventArgs e)
        {
            ThumbButton button = sender as ThumbButton;
            if (button != null && button.IsFile)
            {
                StringCollection pathlist = new StringCollection();
                pathlist.Add(button.FileInfo.FullName);
                // Whether the path is in selectstring decides if the file is added or removed.
                if (m_listReview.selectstring.Contains(button.FileInfo.FullName))
                {
                    AddAssets(pathlist);
                }
                else
                {
                    RemoveAssets(pathlist);
                }

                // Next needs at least one selected item and a fit on the disc.
                NextEnabled = UpdateBitBudget() && (m_listReview.GetSelectedCount() > 0);
            }
        }
    }
}
