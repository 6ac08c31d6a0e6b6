/*
 * Builds and starts a picture slide show from a thumbnail list. The two public entry points
 * collect the selected pictures, or every thumbnail in the folder when the selection gives nothing
 * to show, and sort them by date or by name to match the list's sort mode. They then hand the
 * ordered collection to SlideShowPictures. That method decides whether audio already playing
 * should continue, finds or activates the slide pane, reads the slide show settings, adds one
 * slide per file, and then starts the music and playback. The isDoubleClick flag set by the entry
 * points is read at the very end to pause the show right after it starts.
 */
using System;
using System.Collections;
using VelmeNix.Controls;
using System.IO;
using System.Collections.Specialized;
using CommonUIManaged;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;

namespace MyPictures.Controls {
  /// <summary>
  /// Summary description for SlideShowPlay.
  /// </summary>
  public class SlideShowPlay {
    #region fields
    /// <summary>
    /// Extension patterns from the thumbnail list, split on backslash. GetAllPictures compares each
    /// one against "*" plus a lower-cased file extension, so only entries in that form can match.
    /// </summary>
    private string[] supportExtCollection;
    /// <summary>
    /// Settings key meaning a transition is picked at random for each slide instead of one fixed
    /// transition.
    /// </summary>
    private string RandomEffStr = "transition.random";
    /// <summary>
    /// Snapshot of the plug-in's transition list as key/value pairs, taken once at construction so
    /// random picks index a fixed order.
    /// </summary>
    private DictionaryEntry[] m_nTransitionArray;
    /// <summary>
    /// Assembly identifier passed on when the slide pane is activated from its XML definition.
    /// </summary>
    private int m_nAssembly;
    private DMXThumbList pictureList = null;
    /// <summary>
    /// Set by SlideShowByClick and cleared by SlideShowByButton. When true, the show is paused
    /// right after Play and any settings sound track is stopped.
    /// </summary>
    private bool isDoubleClick = false;
    /// <summary>
    /// The caller's request to keep audio playing during the show; SlideShowPictures may still turn
    /// it off.
    /// </summary>
    private bool isAudioShouldPlay = false;
    #endregion

    #region ctor
    /// <summary>
    /// The list must be non-null, because its supported extensions are read here.
    /// </summary>
    public SlideShowPlay(DMXThumbList list, int assembly, bool bAudioplayback) {
      pictureList = list;
      m_nAssembly = assembly;
      isAudioShouldPlay = bAudioplayback;
      supportExtCollection = pictureList.GetSupportExt().Split('\\');
      m_nTransitionArray = new DictionaryEntry[MyPicturesPlugIn.MyPicturesInformation.TransitionNameList.Count];
      MyPicturesPlugIn.MyPicturesInformation.TransitionNameList.CopyTo(m_nTransitionArray, 0);
    }
    #endregion

    #region public methods
    /// <summary>
    /// Starts a show at the clicked picture. The sorted list is rotated so the clicked name comes
    /// first and the pictures before it wrap to the end. For example, sorted [a, b, c, d] with c
    /// clicked gives c, d, a, b. If the name is not in the sorted list, nothing is shown.
    /// </summary>
    public void SlideShowByClick(string name) {
      this.isDoubleClick = true;
      //get all selected stringcollection
      StringCollection temSelection = pictureList.GetSelectedStrings();

      string[] sortedPictureList = GetSortedPictureList(temSelection, name);
      int index = Array.IndexOf(sortedPictureList, name);
      if (index == -1) {
        return;
      }

      // The selection collection is reused as the output and refilled in rotated order.
      temSelection.Clear();
      for (int i = index; i < sortedPictureList.Length; i++) {
        temSelection.Add(sortedPictureList[i]);
      }

      for (int i = 0; i < index; i++) {
        temSelection.Add(sortedPictureList[i]);
      }

      SlideShowPictures(temSelection);
    }

    /// <summary>
    /// Shows the selection, or the whole folder when nothing is selected, in sorted order starting
    /// from the first picture.
    /// </summary>
    public void SlideShowByButton() {
      this.isDoubleClick = false;
      StringCollection temSelection = pictureList.GetSelectedStrings();
      string[] sortedPictureList = GetSortedPictureList(temSelection, null);
      temSelection.Clear();
      temSelection.AddRange(sortedPictureList);
      SlideShowPictures(temSelection);
    }
    #endregion

    #region private SlideShow
    /// <summary>
    /// Returns the pictures to show as a sorted array. A clicked name that is not selected is added
    /// to the caller's collection. The folder is used instead when the list holds only the
    /// already-selected clicked picture, or is empty when no name is given. For example, selected
    /// {x} with x clicked gives count 1 == 1, so the folder is used. With nothing selected and y
    /// clicked, the list becomes [y], count 1 != 0, so only y is shown.
    /// </summary>
    private string[] GetSortedPictureList(StringCollection stringList, string clickedName) {
      int selectedPictureCount = 0;
      if (clickedName != null) {
        if (stringList.Contains(clickedName)) {
          selectedPictureCount = 1;
        } else {
          stringList.Add(clickedName);
        }
      }

      if (stringList.Count == selectedPictureCount) {
        stringList.Clear();
        // The caller's collection is left cleared, and the local variable now refers to the
        // folder's thumbnails.
        stringList = pictureList.GetAllThumbInFolder();                
      }

      string[] sortRes = new string[stringList.Count];
      stringList.CopyTo(sortRes, 0);

      // Any sort mode other than DateTime falls back to name order.
      if (pictureList.ThumbSortType == DMXThumbList.ThumbListSortType.DateTime) {
        DateComparerClass OpenFileObjectCompare = new DateComparerClass();
        Array.Sort(sortRes, OpenFileObjectCompare);
      } else  //DMXThumbListSortType.Name
      {
        NameComparerClass OpenFileObjectCompare = new NameComparerClass();
        Array.Sort(sortRes, OpenFileObjectCompare);
      }

      return sortRes;
    }

    /// <summary>
    /// Plays the given files in collection order and returns at once for an empty collection. The
    /// steps after the settings are read use slideShowPane directly, so a pane is expected from the
    /// follow-me manager or from activation.
    /// </summary>
    public void SlideShowPictures(StringCollection picturesList) {
      bool isPicturesPaneOrContextPane = true;
      if (picturesList.Count == 0)
        return;
      bool bPlayAudio = isAudioShouldPlay;
      D3DApp theApp = CommonUIManaged.D3DApp.theApp;
      // While a follow-me pane is shown and audio was requested, audio continues only if the
      // shared player is already playing or paused. Otherwise the follow-me pane's playback is
      // stopped.
      if (theApp.View.DMXFollowMePane != null) {
        if (D3DApp.AudioPlayer != null && this.isAudioShouldPlay)
          bPlayAudio = D3DApp.AudioPlayer.IsPlaying() || D3DApp.AudioPlayer.IsPaused();
        IDMXFollowMe iDMXFollowMe = theApp.View.DMXFollowMePane as IDMXFollowMe;
        if (iDMXFollowMe != null) {
          if(!bPlayAudio)
            iDMXFollowMe.StopPlaying();
        }
        
        if (iDMXFollowMe != null) {
          string temString = iDMXFollowMe.GetID();
          if (temString == DMXFollowMeManager.theManager.GetPaneIDFromType(DMXFollowMeManager.FollowMeType.MediaBrowser)
            || temString == DMXFollowMeManager.theManager.GetPaneIDFromType(DMXFollowMeManager.FollowMeType.MyMenu)) {
            bPlayAudio &= isPicturesPaneOrContextPane;
          }
        }
      }
      SlideShowPane slideShowPane = null;
      // Reuses the slide pane attached in the follow-me manager and brings the main pictures pane
      // forward. Otherwise it activates the slide pane from its XML definition.
      if ( DMXFollowMeManager.theManager.Contains(DMXFollowMeManager.FollowMeType.Slide)) {
        slideShowPane = DMXFollowMeManager.theManager[DMXFollowMeManager.FollowMeType.Slide].GetAttachedPane()
                        as SlideShowPane;
        //show the pictures pane when in spotlight state
        theApp.View.CurrentPane = MyPicturesPane.theMainPane;
      } else {
        slideShowPane = theApp.SetActivePanePlugin("MyPicturesSlidePane.xml", m_nAssembly)
                        as SlideShowPane;
      }

      IDMXFollowMe idFollowMe;
      if (slideShowPane != null) {
        idFollowMe = slideShowPane as IDMXFollowMe;
        // A follow-me-enabled pane is told to return to the main pictures pane and is reset to
        // normal.
        if (idFollowMe != null && idFollowMe.IsFollowMeEnabled()) {
          idFollowMe.SetCallerPane(MyPicturesPane.theMainPane);
          idFollowMe.SetToNormal();
        }
        slideShowPane.IsAudioPlaying = bPlayAudio;
      }

      //begin add slides;
      Random random = null;

      string transitionEffStr = SettingArgu.PictureSetting_SlideShow_Transition;
      int picDuration = SettingArgu.PictureSetting_SlideShow_Duration;
      int transDuration = SettingArgu.PictureSetting_SlideShow_TransitionDuration;
      uint backGroundColor = (uint)SettingArgu.PictureSetting_SlideShow_BackgroundColor;
      bool bPlaySoundTrack = SettingArgu.PictureSetting_SlideShow_bPlaySoundTrack;
      string soundTrackName = SettingArgu.PictureSetting_SlideShow_SoundTrackName;

      // A sound track plays only when it is enabled and a non-empty path is stored.
      bPlaySoundTrack = bPlaySoundTrack && soundTrackName != null
                          && soundTrackName.Length != 0;

      // General audio playback is turned off, and the shared player is stopped when a settings
      // sound track will replace it.
      D3DApp.theApp.CanPlayAudio = false;
      if (bPlaySoundTrack && D3DApp.AudioPlayer != null) {
        D3DApp.AudioPlayer.Stop();
      }
      string currentTransition = MyPicturesPlugIn.MyPicturesInformation.TransitionNameList[transitionEffStr]
        .ToString();
      // A stored duration of -1 means fit slides to the music. The settings pane writes -1 for its
      // last duration entry.
      bool fitSlideToAudio = picDuration == -1;
      bool isRandomTrans = transitionEffStr.Equals(RandomEffStr);

      slideShowPane.FitSlidesToAudio = fitSlideToAudio;

      if (fitSlideToAudio) {
        //Just set a default picDuration, this value will be replaced after we
        //know the duration of a sound track.
        picDuration = 5;
      }

      foreach (string file in picturesList) {
        SlideElement slidesElement = new SlideElement();
        slidesElement.SetDefault(file);
        if (isRandomTrans) {
          if (random == null) {
            random = new Random();
          }
          // The upper bound of Random.Next is exclusive, so picks range from index 2 to the last
          // transition. For example, with 10 transitions the pick is 2 to 9.
          int index1 = random.Next(2, m_nTransitionArray.Length);
          if (index1 == m_nTransitionArray.Length) {
            index1 = 0;
          }
          currentTransition = m_nTransitionArray[index1].Value.ToString();
        }
        slidesElement.TransitionName = currentTransition;
        slidesElement.TransitionDuration = transDuration;
        slidesElement.SlideDuration = picDuration;
        slidesElement.BackColor = backGroundColor;
        slideShowPane.AddSlides(slidesElement);
      }

      //Add background music 
      if (bPlaySoundTrack) {
        if (fitSlideToAudio) {
          //Setup the background audio, when it's ready, fit slides to it.
          slideShowPane.BackgroundAudio = soundTrackName;
          
          //If the sound track can not be used to fit the slides, play it directly.
          if (!slideShowPane.CanSlidesToAudio) {
            slideShowPane.PlayBackGroundTrack(soundTrackName);
          }
        } else {
          //If not fitting slides to sound track, play it directly.
          slideShowPane.PlayBackGroundTrack(soundTrackName);
        }
      } else if (bPlayAudio && D3DApp.AudioPlayer != null) {
        //play Music
        D3DApp.theApp.View.DMXFollowMePane = null;
        // The follow-me pane reference is cleared before the shared player resumes. Any follow-me
        // pane that is set again by then is hidden.
        D3DApp.AudioPlayer.Play();
        //Hide FollowMe Pane:
        if (D3DApp.theApp.View.DMXFollowMePane != null) {
          D3DApp.theApp.View.DMXFollowMePane.Visible = false;
        }
      }

      slideShowPane.Play();
      // A double-click start is paused straight after Play, and a settings sound track is stopped.
      if (isDoubleClick) {
        slideShowPane.Pause();
        if (bPlaySoundTrack && D3DApp.AudioPlayer != null) {
          D3DApp.AudioPlayer.Stop();
        }
      }
    }
    #endregion

    #region private method

    /// <summary>
    /// Recursively appends the full paths of files in path and all its subfolders whose
    /// "*"-prefixed, lower-cased extension equals a supported pattern. The break keeps a file from
    /// being added twice when patterns repeat.
    /// </summary>
    private void GetAllPictures(string path, StringCollection list) {
      DirectoryInfo currentFolder = new DirectoryInfo(path);
      FileInfo[] currentFolderFile = currentFolder.GetFiles();
      foreach (FileInfo fileInfo in currentFolderFile) {
        foreach (string ext in supportExtCollection) {
          if ("*" + fileInfo.Extension.ToLower() == ext) {
            list.Add(fileInfo.FullName);
            break;
          }
        }
      }

      DirectoryInfo[] directoryInfo = currentFolder.GetDirectories();
      foreach (DirectoryInfo eachDirectoryImo in directoryInfo) {
        GetAllPictures(eachDirectoryImo.FullName, list);
      }
    }
    #endregion
  }

}
