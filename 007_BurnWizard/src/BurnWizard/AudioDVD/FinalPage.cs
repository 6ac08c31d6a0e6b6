/*
 * Runs the final step of the audio DVD wizard: it fills the audio DVD wording into the instruction
 * strings and, on Update, rebuilds the burner's track list in the sort order chosen on the
 * appearance page. Update saves the project's file names, clears the burner's assets, sorts every
 * track from the music options and re-adds only those whose file name was saved, then lets the
 * base page refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Xml;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using BurnWizard.Controls;

namespace BurnWizard.AudioDVD
{
    public class FinalPage : BurnFinalPage
    {
        public FinalPage(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        { }

        public override void Loaded()
        {
            base.Loaded();
            // Only the [type] placeholder is filled here; [disc] and [plugin] are filled in
            // ChangeToFinalUI.
            m_strInstruction = m_strInstruction.Replace("[type]", ResourceManager.theResourceManager.GetString(Assembly, "type.audiodvd"));

        }

        protected override void ChangeToFinalUI()
        {
            m_strFinalInstructionReminder = m_strFinalInstructionReminder.Replace("[type]", ResourceManager.theResourceManager.GetString(Assembly, "type.audiodvd"));
            m_strFinalInstructionReminder = m_strFinalInstructionReminder.Replace("[disc]", ResourceManager.theResourceManager.GetString(Assembly, "audiodvd.disc"));

            m_strFinalInstruction = m_strFinalInstruction.Replace("[type]", ResourceManager.theResourceManager.GetString(Assembly, "type.audiodvd"));
            m_strFinalInstruction = m_strFinalInstruction.Replace("[disc]", ResourceManager.theResourceManager.GetString(Assembly, "audiodvd.disc"));
            m_strFinalInstruction = m_strFinalInstruction.Replace("[plugin]", ResourceManager.theResourceManager.GetString(Assembly, "music.plugin"));

            // Placeholders are replaced before the base call, so it runs with the filled-in
            // strings.
            base.ChangeToFinalUI();
        }


        public override void Update()
        {
            IComparer myComparer;

            // ARTIST and any value not listed fall to the default artist comparer, while NONE uses
            // the plain MediaTrackComparer.
            switch (theBurner.AudioDVDSortMethod)
            {
                case SortMethodForAudioDVD.ALBUM:
                    myComparer = new MediaTrackComparerByAlbum();
                    break;
                case SortMethodForAudioDVD.GENRE:
                    myComparer = new MediaTrackComparerByGenre();
                    break;
                case SortMethodForAudioDVD.NONE:
                    myComparer = new MediaTrackComparer();
                    break;
                default:
                    myComparer = new MediaTrackComparerByArtist();
                    break;
            }

            D3DApp.theApp.Cursor = Cursors.WaitCursor;
            try
            {
                /// Save Selection List
                StringCollection mySelectionList = new StringCollection();
                // The file names are copied out before RemoveAllAssets, so the filter below still
                // works from the selection as it stood before removal.
                foreach (string str in theBurner.FilesInProject)
                {
                    mySelectionList.Add(str);
                }
                theBurner.RemoveAllAssets();

                BurnMusicOptions myOptions = Options as BurnMusicOptions;
                {
                    MediaTrack[] sortArray = myOptions.TrackList.ToArray();
                    // Example: TrackList [A, B, C] sorted to [C, A, B] with project files {A, C}
                    // re-adds C and then A, so B is dropped and the burner holds the selection in
                    // sorted order.
                    Array.Sort(sortArray, myComparer);
                    {
                        /// Restore Selection List
                        for (int i = 0; i < sortArray.Length; i++)
                        {
                            MediaTrack track = sortArray[i];

                            if (mySelectionList.Contains(track.FileName))
                            {
                                theBurner.AddTrack(track);
                            }
                        }
                    }
                }
            }
            finally
            {
                // Restored in finally so the wait cursor is cleared even if sorting or re-adding
                // throws.
                D3DApp.theApp.Cursor = Cursors.Default;
            }
            base.Update();
        }
    }
}
