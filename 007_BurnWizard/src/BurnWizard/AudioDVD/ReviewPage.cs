/*
 * Runs the review step of the audio DVD wizard, showing the music options' tracks in a selectable
 * list and keeping the burner's tracks in step with the selection. Update builds the list without
 * excluded files, adds the selected tracks and enables Next only when the bit budget fits. The
 * select and deselect buttons and the base page's item clicks go through AddAssets and
 * RemoveAssets. Next replaces the disc name with a default resource string when one exists.
 */
using System;
using System.Collections.Specialized;
using System.Xml;

using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using BurnWizard.Controls;

namespace BurnWizard.AudioDVD
{
    public class ReviewPage: BurnReviewPage
    {
        Button m_btnSelectAll;
	    Button m_btnDeselectAll;
        /// <summary>
        /// Set on each Update; until then AddAssets and RemoveAssets return without doing anything.
        /// </summary>
        BurnMusicOptions m_musicOptions = null;
        SimpleTrackList m_trackList = null;

        public ReviewPage(UIObject parent, XmlNode node, int iAssembly)
            : base( parent, node, iAssembly)
        { }

        public override void Loaded()
        {
            base.Loaded();
            m_trackList = this["review.list"] as SimpleTrackList;
            SetInstruction("audiodvd.review.instruction");
            SetSubTitle("audiodvd.review.subtitle");

            m_btnSelectAll = this["selectall.button"] as Button;
            if( m_btnSelectAll != null )
            {
                m_btnSelectAll.Click += OnSelectAll;
            }
            m_btnDeselectAll = this["deselectall.button"] as Button;
            if( m_btnDeselectAll != null )
            {
                m_btnDeselectAll.Click += OnDeselectAll;
            }
        }

        public override void Update()
        {
            m_musicOptions = Options as BurnMusicOptions;
            
            if( m_trackList != null )
            {
	            CDCollection trackList = m_musicOptions.TrackList;
                // With no exclusions the options' own TrackList is shown as it is; otherwise a
                // filtered copy is built so the stored list is not altered.
                if (null != theBurner.FilesExcluded
                    && theBurner.FilesExcluded.Count > 0)
                {
                    trackList = new CDCollection();
                    foreach (MediaTrack track in m_musicOptions.TrackList)
                    {
                        if (false == theBurner.FilesExcluded.Contains(track.FileName))
                        {
                            trackList.AddTrack(track);
                        }
                    }
                }

                m_trackList.CreateTrackList(trackList);
                AddAssets(theSelectedList);
                // Removing before adding keeps repeated Update calls from attaching the handler
                // more than once.
                m_trackList.ItemSelectChanged -= OnSelectionChanged;
                m_trackList.ItemSelectChanged += OnSelectionChanged;
            }
            NextEnabled = UpdateBitBudget();
            base.Update();
        }

        protected void OnSelectAll(object sender, EventArgs e)
        {
            if (m_trackList.selectstring.Count >= m_trackList.Count - 1)
            {
                return;
            }
            m_trackList.SelectAll();
            AddAssets(m_trackList.selectstring);
            if (m_trackList.GetSelectedCount() <= 0)
            {
                NextEnabled = false;
            }
            else
            {
                NextEnabled = true;
            }
            // UpdateBitBudget is evaluated first, so the bit budget bar refreshes even when
            // nothing is selected; Next ends up enabled only when there is a selection and it
            // fits.
            NextEnabled = UpdateBitBudget() && NextEnabled;
        }

        protected void OnDeselectAll(object sender, EventArgs e)
        {
            if (m_trackList.selectstring.Count == 0)
            {
                return;
            }
            m_trackList.DeselectAll();
            // Clears every burner asset in one step instead of removing tracks one by one.
            theBurner.RemoveAllAssets();
            if (m_trackList.GetSelectedCount() <= 0)
            {
                NextEnabled = false;
            }
            else
            {
                NextEnabled = true;
            }
            NextEnabled = UpdateBitBudget()&& NextEnabled;
        }

        protected override void AddAssets(StringCollection pathlist)
        {
            if (m_musicOptions == null)
            {
                return;
            }

            CDCollection temp = m_musicOptions.TrackList;

            if (pathlist.Count == 1)
            {
                // The position in theSelectedList is used as an index into TrackList, so both
                // lists must be in the same order; a path that is not found adds nothing.
                int index = theSelectedList.IndexOf(pathlist[0]);
                if (index < 0)
                {
                    return;
                }
                CDCollection newTempList = new CDCollection();
                newTempList.AddTrack(temp[index]);

                theBurner.AddTracks(newTempList);
            }
            else
            {
                // Any list other than a single path adds the whole TrackList, whatever paths it
                // holds.
                theBurner.AddTracks(temp);
            }
        }

        protected override void RemoveAssets(StringCollection pathlist)
        {
            if (m_musicOptions == null)
            {
                return;
            }

            CDCollection temp = m_musicOptions.TrackList;

            if (pathlist.Count == 1)
            {
                int index = theSelectedList.IndexOf(pathlist[0]);
                if (index < 0)
                {
                    return;
                }
                CDCollection newTempList = new CDCollection();
                newTempList.AddTrack(temp[index]);
                theBurner.RemoveTracks(newTempList);
            }
        }

        public override bool Next()
        {
            bool bResult = base.Next();
            // This runs whether or not base.Next succeeded and reads from resource assembly 0,
            // overwriting the name the base page took from the first selected file; a null or
            // empty string leaves that name in place.
            string strName = ResourceManager.theResourceManager.GetString(0, "jukebox.disc.name.default");
            if (strName != null && strName.Length > 0)
            {
                theBurner.DiscName = strName;
            }
            return bResult;
        }
    }
}
