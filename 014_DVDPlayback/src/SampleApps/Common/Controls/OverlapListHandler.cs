/*
 * Two handlers run a menu that is drawn over video playback and lets the user move down a disc's
 * structure, then start playback at the chosen entry. FillList builds the first list from the
 * player. Each ItemClicked event either rebuilds the list with the next level or tells the player
 * to play and clears the list. A level field records which list is showing so a click index is
 * read the right way, and zero-based list indices are passed to the player as one-based numbers.
 * RegisterList must run before UnRegisterList or DrawList, which use the registered list without
 * checking it.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using Microsoft.DirectX.Direct3D;
using Mtd3D = Microsoft.DirectX.Direct3D;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;

namespace DVDPlayback.Controls
{
    /// <summary>
    /// Handles two paths: top, then playlists, then chapters; or top, then programs, then titles.
    /// </summary>
    public class DashVROverlapListHandler : OverlapListHandler
    {
        protected OverlapList overlapList = null;
        protected DVDPlayer m_nPlayer = null;
        /// <summary>
        /// One-based number of the chosen playlist, kept so a later chapter click can be paired
        /// with it.
        /// </summary>
        protected int m_nPlaylistIndex = 1;
        /// <summary>
        /// One-based number of the chosen program, kept so a later title click can be paired with
        /// it.
        /// </summary>
        protected int m_nProgramIndex = 1;

        public void RegisterList(OverlapList list)
        {
            overlapList = list;

            // Each call adds another subscription, so calling RegisterList twice would run the
            // click handler twice per click.
            overlapList.ItemClicked += new EventHandler(overlapList_Click);
        }

        public void UnRegisterList()
        {
            overlapList.ItemClicked -= new EventHandler(overlapList_Click);
        }

        /// <summary>
        /// VR_Top is the first menu, where entry 0 opens programs and entry 1 opens playlists.
        /// </summary>
        enum VR_LevelType
        {
            VR_Top = 0,
            VR_PlayList,
            VR_Program,
            VR_Chapter,
            VR_Title
        }

        /// <summary>
        /// True while a list is showing and NeedOverlap reports it; ClearList sets it false after
        /// playback starts.
        /// </summary>
        private bool m_bOverlap = false;
        private VR_LevelType m_nLevel = VR_LevelType.VR_Top;

        /// <summary>
        /// Replaces the list's contents, and gives focus only when there is at least one item.
        /// </summary>
        private void CreateOverlapList(StringCollection list)
        {
            overlapList.CreateList(list);
            m_bOverlap = true;

            if (overlapList.Count > 0)
            {
                overlapList.SetFocus();
            }
        }

        private void overlapList_Click(object sender, EventArgs e)
        {
            // An index of -1 means nothing is selected, so the click is ignored.
            if (overlapList.SelectedIndex == -1)
            {
                return;
            }

            switch (m_nLevel)
            {
                case VR_LevelType.VR_Top:
                    // Any top-level index other than 0 or 1 does nothing, and the level stays at
                    // VR_Top.
                    if (overlapList.SelectedIndex == 0)
                    {
                        CreateOverlapList(m_nPlayer.GetPrograms());
                        m_nLevel = VR_LevelType.VR_Program;
                    }
                    else if (overlapList.SelectedIndex == 1)
                    {
                        CreateOverlapList(m_nPlayer.GetPlaylist());
                        m_nLevel = VR_LevelType.VR_PlayList;
                    }
                    break;
                case VR_LevelType.VR_PlayList:
                    // For example, SelectedIndex 2 stores playlist 3 and builds the chapter list
                    // for playlist 3.
                    m_nPlaylistIndex = overlapList.SelectedIndex + 1;
                    CreateOverlapList(m_nPlayer.GetChapterCount(overlapList.SelectedIndex + 1));
                    m_nLevel = VR_LevelType.VR_Chapter;
                    break;
                case VR_LevelType.VR_Chapter:
                    {
                        // With playlist 3 stored, a click on chapter index 0 calls
                        // PlayEntryPointInPlaylist(3, 1).
                        m_nPlayer.PlayEntryPointInPlaylist(m_nPlaylistIndex, overlapList.SelectedIndex + 1);
                        // The level stays at VR_Chapter after clearing, and the next FillList
                        // resets it to VR_Top.
                        ClearList();
                    }
                    break;
                case VR_LevelType.VR_Program:
                    m_nProgramIndex = overlapList.SelectedIndex + 1;
                    CreateOverlapList(m_nPlayer.GetTitleCount(overlapList.SelectedIndex + 1));
                    m_nLevel = VR_LevelType.VR_Title;
                    break;
                case VR_LevelType.VR_Title:
                    {
                        m_nPlayer.PlayEntryPointInProgram(m_nProgramIndex, overlapList.SelectedIndex + 1);
                        ClearList();
                    }
                    break;
                default:
                    break;
            }
        }

        public bool NeedOverlap() { return m_bOverlap; }
        public void FillList(BasicPlayer player)
        {
            if (overlapList == null || player == null)
            {
                return;
            }

            // The overlay is not shown for DVD-Video discs or when no path is set.
            if (player.Path == null || player.DiskType(player.Path) == BelleNex.DISC_TYPE.DISC_TYPE_DVD_VIDEO)
            {
                return;
            }

            m_bOverlap = true;
            // The cast gives null when the player is not a DVDPlayer, and then no list is built.
            m_nPlayer = player as DVDPlayer;

            if (m_nPlayer != null)
            {
                CreateOverlapList(m_nPlayer.GetTopList());
                m_nLevel = VR_LevelType.VR_Top;
            }
        }
        /// <summary>
        /// Renders the current list onto the Direct3D device over the playback picture.
        /// </summary>
        public void DrawList(PlayerBase player, Mtd3D.Device device)
        {
            overlapList.FillOverlapSurface(player, device);
        }

        private void ClearList()
        {
            overlapList.Clear();
            m_bOverlap = false;
        }
    }

    /// <summary>
    /// Handles Blu-ray AV menus: a playlist click plays that whole playlist at once.
    /// </summary>
    public class BDAVOverlapListHandler : OverlapListHandler
    {
        protected OverlapList overlapList = null;
        protected DVDPlayer m_nPlayer = null;

        public void RegisterList(OverlapList list)
        {
            overlapList = list;

            overlapList.ItemClicked += new EventHandler(overlapList_Click);
        }

        public void UnRegisterList()
        {
            overlapList.ItemClicked -= new EventHandler(overlapList_Click);
        }

        enum BDAV_LevelType
        {
            BDAV_PlayList = 0,
            BDAV_PlayItem
        }

        private bool m_bOverlap = false;
        private int m_nPlaylistIndex = 1;
        private BDAV_LevelType m_nLevel = BDAV_LevelType.BDAV_PlayList;

        public bool NeedOverlap() { return m_bOverlap; }
        public void FillList(BasicPlayer player)
        {
            // Unlike the DashVR handler, this one does not check the disc type.
            if (overlapList == null || player == null || player.Path == null)
            {
                return;
            }

            m_bOverlap = true;
            m_nPlayer = player as DVDPlayer;

            if (m_nPlayer != null)
            {
                CreateOverlapList(m_nPlayer.GetBDAVPlaylist());
                m_nLevel = BDAV_LevelType.BDAV_PlayList;
            }
        }
        public void DrawList(PlayerBase player, Mtd3D.Device device)
        {
            overlapList.FillOverlapSurface(player, device);
        }

        private void CreateOverlapList(StringCollection list)
        {
            overlapList.CreateList(list);
            m_bOverlap = true;

            if (overlapList.Count > 0)
            {
                overlapList.SetFocus();
            }
        }

        private void overlapList_Click(object sender, EventArgs e)
        {
            if (overlapList.SelectedIndex == -1)
            {
                return;
            }

            switch (m_nLevel)
            {
                case BDAV_LevelType.BDAV_PlayList:
                    // For example, SelectedIndex 0 plays playlist 1 and then hides the list.
                    m_nPlaylistIndex = overlapList.SelectedIndex + 1;
                    m_nPlayer.PlayBDAVPlayList(m_nPlaylistIndex);
                    ClearList();
                    break;
                case BDAV_LevelType.BDAV_PlayItem:
                    // Pairs the stored playlist number with the one-based item number taken from
                    // the click.
                    m_nPlayer.PlayBDAVItemInPlayList(m_nPlaylistIndex, overlapList.SelectedIndex + 1);
                    ClearList();
                    break;
                default:
                    break;
            }
        }

        private void ClearList()
        {
            overlapList.Clear();
            m_bOverlap = false;
        }
    }

}
