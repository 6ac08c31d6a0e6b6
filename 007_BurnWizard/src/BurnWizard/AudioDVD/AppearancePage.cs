/*
 * Sets up the audio DVD options step, which has a sort-order combo box and a menu-style combo box
 * with a preview thumbnail. Loaded finds both controls and fills the sort list. Update fills the
 * style list from the burner, preselects the style named in the options and refreshes the bit
 * budget. Changing the style selection only redraws the preview, and nothing reaches the shared
 * Burner until Next writes the sort method and style index once the base step succeeds.
 */
using System;
using System.Text;
using System.Xml;

using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using System.Collections.Specialized;
using BurnWizard.Controls;

namespace BurnWizard.AudioDVD
{
    public class AppearancePage : BurnWizardPage
    {
        protected ComboBox m_cbSort;
        ComboBox m_cbStyles;

        public AppearancePage(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        { }

        public override void Loaded()
        {
            base.Loaded();
            SetInstruction("audiodvd.options.instruction");
            SetSubTitle("audiodvd.options.subtitle");

            m_cbSort = this["sort.combobox"] as ComboBox;
            if (m_cbSort != null)
            {
                // These four entries must stay in the same order as the switch cases in Next: 0 is
                // artist, 1 album, 2 genre and 3 title, which is stored as NONE.
                m_cbSort.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "sort.track.by.artist"));
                m_cbSort.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "sort.track.by.album"));
                m_cbSort.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "sort.track.by.Genre"));
                m_cbSort.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "sort.track.by.Title"));
                m_cbSort.SelectedIndex = 0;
            }

            m_cbStyles = this["styles.combobox"] as ComboBox;
        }

        public override void Update()
        {
            if (m_cbStyles != null)
            {
                // The selection ends on the last style whose name equals Options.StyleName, or
                // stays 0 when none matches; for example, styles {A, B, C} with StyleName B select
                // index 1.
                StringCollection arrStyles = theBurner.Styles;
                int selected = 0;
                for (int i = 0; i < arrStyles.Count; i++)
                {
                    m_cbStyles.AddElement(arrStyles[i]);
                    if (arrStyles[i].Equals(Options.StyleName))
                    {
                        selected = i;
                    }
                }

                // With an empty style list ElementCount is 0, so this check leaves the combo box
                // selection untouched.
                if (selected < m_cbStyles.ElementCount && selected >= 0)
                {
                    m_cbStyles.SelectedIndex = selected;
                }

                m_cbStyles.SelectionChanged += OnStyleIndexChanged;
                // The preview is drawn for the current selection right away, because the handler
                // only runs on later selection changes.
                SetStylePreview(m_cbStyles.SelectedIndex);

            }

            UpdateBitBudget();
            base.Update();
        }

        public override bool Next()
        {
            bool bResult = base.Next();
            // Choices are written to the burner only when the base step, which also waits for a
            // ready disc, returns true.
            if (bResult)
            {
                if (m_cbSort != null)
                {
                    switch (m_cbSort.SelectedIndex)
                    {
                        case 0:
                            {
                                theBurner.AudioDVDSortMethod = SortMethodForAudioDVD.ARTIST;
                            } break;
                        case 1:
                            {
                                theBurner.AudioDVDSortMethod = SortMethodForAudioDVD.ALBUM;
                            } break;
                        case 2:
                            {
                                theBurner.AudioDVDSortMethod = SortMethodForAudioDVD.GENRE;
                            } break;
                        case 3:
                            {
                                // Keeping track order (NONE) is refused for more than 99 project
                                // files: a warning is shown and Next returns false, so the wizard
                                // stays on this page; exactly 99 files are accepted.
                                if (theBurner.FilesInProject.Count > 99)
                                {
                                    string msgVideoNumOver = ResourceManager.theResourceManager.GetString(Assembly, "videos.error.select.over");
                                    string msgBoxCaption = ResourceManager.theResourceManager.GetString(Assembly, "warning");
                                    MessageBox.Show(msgVideoNumOver, msgBoxCaption, MessageBox.DMXMessageBoxButtons.ButtonCancel);
                                    bResult = false;
                                }
                                else
                                {
                                    theBurner.AudioDVDSortMethod = SortMethodForAudioDVD.NONE;
                                }
                            } break;
                    }
                }
                if (m_cbStyles != null)
                {
                    // A negative index, meaning no selection, is stored as style 0.
                    theBurner.StyleIndex = (m_cbStyles.SelectedIndex < 0) ? 0 : (m_cbStyles.SelectedIndex);
                }
            }
            return bResult;
        }

        protected void OnStyleIndexChanged(object sender, EventArgs e)
        {
            // Clamped the same way as in Next, so the preview is never asked for a negative style
            // index.
            int theIndex = (m_cbStyles.SelectedIndex < 0) ? 0 : (m_cbStyles.SelectedIndex);
            SetStylePreview(theIndex);
        }
    }
}
