/*
 * Edits the slide show settings through four combo boxes and a file selector, reading from and
 * writing to SettingArgu. The settings are the transition, the slide duration, the background
 * color, and whether a chosen sound track plays. The constructor builds the value lists. Loaded
 * then finds the controls by name, fills them from resources and selects the stored values, in
 * that order, because selection needs filled combos. OnOK converts each combo index back to a
 * stored value, with the last duration entry stored as -1 for fit to music. RegisterControl
 * separately makes sure a registry key path exists under the current user and exposes its string
 * values.
 */
using System;
using System.Xml;
using Microsoft.Win32;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using CommonUIManaged.UIObjects;
using VelmeNix.Panes;
using System.Collections;
using System.Collections.Specialized;

using System.Drawing;

namespace MyPictures
{
  /// <summary>
  /// The pane contain the individual slide show settings:transitions, Duration, Music.
  /// </summary>
  public class SlideShowSettingPane : SettingItemPane {
    protected ComboBoxWithTips m_nTransitonSelection;
    protected ComboBoxWithTips m_nDurationSelection;
    protected ComboBoxWithTips m_nPlaySoundTrack;
    protected ComboBoxWithTips m_nBackgroundColorSelection;

    protected Text soundPath;

    /// <summary>
    /// Durations "2" to "10" as strings. Combo index i maps to DurationString[i], and index Count,
    /// one past the end, is the fit-to-music entry.
    /// </summary>
    StringCollection DurationString;
    /// <summary>
    /// Kept in the same order as ColorStringList, so one combo index selects both the color and its
    /// resource name.
    /// </summary>
    ArrayList ColorList;//System.Drawing.Color
    /// <summary>
    /// Resource keys for the sound track combo: index 0 means play and index 1 means do not play.
    /// </summary>
    StringCollection YesOrNoString;
    StringCollection ColorStringList;

    /// <summary>
    /// Keys of the transitions that were added to the combo, in combo order. OnOK maps the selected
    /// index back through this list, so it must stay parallel to the combo elements.
    /// </summary>
    StringCollection TransitionEffStringName;
    
    /// <summary>
    /// Sound track path picked in the file selector or loaded from settings; OnOK saves it.
    /// </summary>
    private string folderName;

    public SlideShowSettingPane(UIObject parent, XmlNode node, int iAssembly)
      : base(parent, node, iAssembly) {
      // The value lists are built here, before Loaded fills the combo boxes from them.
      InitialComboBox();
    }

    public override void Loaded() {
      // Order matters: InitRegister selects indices, so the combos must already be filled.
      RegisterButton();
      RegisterComboBox();
      InitRegister();
      base.Loaded();
    }

    protected void RegisterButton() {
      Button selectSoundTrack = this["select.soundtrack.button"] as Button;
      if (selectSoundTrack != null) {
        selectSoundTrack.Click += new EventHandler(OnSelectSoundTrack);
      }
    }

    protected void RegisterComboBox() {
      string selectedItemTips = null;
      m_nTransitonSelection = this["transitions.combobox"] as ComboBoxWithTips;
      m_nBackgroundColorSelection = this["backgroundcolor.combobox"] as ComboBoxWithTips;
      m_nDurationSelection = this["duration.combobox"] as ComboBoxWithTips;
      m_nPlaySoundTrack = this["play.soundtrack.combobox"] as ComboBoxWithTips;
      soundPath = this["trackpath.title"] as Text;

      if (m_nTransitonSelection != null) {
        ListDictionary transitionList = MyPicturesPlugIn.MyPicturesInformation.TransitionNameList;
        selectedItemTips = ResourceManager.theResourceManager.GetString(
            base.Assembly, "tips.setting.pictures.slideshow.default.transition.contents");

        // Only transitions with a resource string are added, and each key is recorded at the same
        // moment, which keeps the combo and the key list aligned.
        foreach (DictionaryEntry dic in transitionList) {
          string transitionKey = dic.Key.ToString();
          string transtionString = ResourceManager.theResourceManager.GetString(
                                      base.Assembly, transitionKey);
          if (transtionString != null) {
            m_nTransitonSelection.AddElement(transtionString);
            TransitionEffStringName.Add(transitionKey);
            m_nTransitonSelection.AddTipsTitleItem(
              string.Format(selectedItemTips, transtionString));
          }
        }

        m_nTransitonSelection.SelectionChanged += new EventHandler(OnTransitionChanged);
      }

      if (m_nDurationSelection != null) {
        string durationDescription = ResourceManager.theResourceManager.GetString(
                                          base.Assembly, "slide.duration.seconds");
        selectedItemTips =
          ResourceManager.theResourceManager.GetString(
            base.Assembly, "tips.setting.pictures.slideshow.duration.contents");

        // Each duration gets a formatted label and tip. The fit-to-music entry is appended after
        // them, at index DurationString.Count.
        for (int i = 0; i < DurationString.Count; i++) {
          m_nDurationSelection.AddElement(
               string.Format(durationDescription, DurationString[i]));
          m_nDurationSelection.AddTipsTitleItem(
                   string.Format(selectedItemTips, DurationString[i]));
        }
        string fitToMusicString = ResourceManager.theResourceManager.GetString(
                                          base.Assembly, "slide.duration.fit.music");

        m_nDurationSelection.AddElement(fitToMusicString);
        m_nDurationSelection.AddTipsTitleItem("tips.setting.pictures.slideshow.duration.fitsound.contents");
        m_nDurationSelection.SelectionChanged += new EventHandler(OnDurationChanged);

      }

      //Background Color ComboBox
      if (m_nBackgroundColorSelection != null) {
        selectedItemTips = ResourceManager.theResourceManager.GetString(
                                          base.Assembly, "tips.setting.pictures.slideshow.background.color.contents");
        for (int i = 0; i < ColorList.Count; i++) {
          // Color names come from resource assembly 0 rather than from this plug-in's assembly.
          string colorName=ResourceManager.theResourceManager.GetString(
                                     0, ColorStringList[i]);
          m_nBackgroundColorSelection.AddElement(colorName);
          m_nBackgroundColorSelection.AddTipsTitleItem(
            string.Format(selectedItemTips, colorName));
        }
      }

      //Play SoundTrack ComboBox
      if (m_nPlaySoundTrack != null) {
        for (int i = 0; i < YesOrNoString.Count; i++) {
          string temp = ResourceManager.theResourceManager.GetString(
                                   base.Assembly, YesOrNoString[i]);
          m_nPlaySoundTrack.AddElement(temp);
        }
        m_nPlaySoundTrack.AddTipsTitleItem("tips.setting.pictures.slideshow.soundtrack.yes.contents");
        m_nPlaySoundTrack.AddTipsTitleItem("tips.setting.pictures.slideshow.soundtrack.no.contents");

        m_nPlaySoundTrack.SelectionChanged += new EventHandler(OnPlaySoundChanged);
      }
    }

    /// <summary>
    /// Writes each present combo's selection back to SettingArgu. For example, duration index 3
    /// stores 5 seconds, while index 9 (DurationString.Count) stores -1. The color is stored as its
    /// ARGB integer, and sound track index 0 stores true.
    /// </summary>
    protected override void OnOK(object o, EventArgs e) {
      int index = 0;

      if (m_nTransitonSelection != null) {
        index = m_nTransitonSelection.SelectedIndex;
        SettingArgu.PictureSetting_SlideShow_Transition =
          (string)TransitionEffStringName[index];
      }

      if (m_nDurationSelection != null) {
        index = m_nDurationSelection.SelectedIndex;
        if (index == DurationString.Count) {
          SettingArgu.PictureSetting_SlideShow_Duration = -1;
        } else {
          SettingArgu.PictureSetting_SlideShow_Duration =
            Convert.ToInt32(DurationString[index]);
        }
      }

      if (m_nBackgroundColorSelection != null) {
        index = m_nBackgroundColorSelection.SelectedIndex;
        SettingArgu.PictureSetting_SlideShow_BackgroundColor =((Color)ColorList[index]).ToArgb();
      }

      if (m_nPlaySoundTrack != null) {
        index = m_nPlaySoundTrack.SelectedIndex;
        bool bMusicSetting = (index == 0);
        SettingArgu.PictureSetting_SlideShow_bPlaySoundTrack = bMusicSetting;
      }

      if (soundPath != null && index == 0)
      {
        SettingArgu.PictureSetting_SlideShow_SoundTrackName = folderName;
      }
      else
        SettingArgu.PictureSetting_SlideShow_SoundTrackName = "";

      base.OnOK(o, e);
    }

    /// <summary>
    /// Cancel returns to the previous pane without writing any settings.
    /// </summary>
    protected override void OnCancel(object o, EventArgs e) {
      D3DApp.theApp.ShowPreviousPane();
    }
    private string m_nMyMusicPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);

    /// <summary>
    /// Opens a file selector that starts in the user's Music folder, with filters built from a
    /// resource string. A selected file becomes folderName and is shown in soundPath. The process
    /// current directory is saved first and restored afterwards.
    /// </summary>
    protected void OnSelectSoundTrack(object o, EventArgs e) {
      String m_CurrentDirectory = System.Environment.CurrentDirectory;

      string title = ResourceManager.theResourceManager.GetString(0, "selectfolder.string");

      string filte =
        ResourceManager.theResourceManager.GetString(base.Assembly, "selectfolder.filter");

      string filter = filte;

      string[] items = filter.Split('|');

      Hashtable ht = new Hashtable(10);
      // Consecutive parts are paired as name and pattern, so the filter string needs an even
      // number of parts. For example, "Audio|*.mp3|All|*.*" gives two entries.
      for (int i = 0; i < items.Length; i = i + 2) {
        ht.Add(items[i], items[i + 1]);
      }

      FileFolderSelector10.FileSelectorSetting.SelectorTitle = title;
      FileFolderSelector10.FileSelectorSetting.DefaultDirectory = m_nMyMusicPath;

      FileFolderSelector10.FileSelectorSetting.set_FileExtension_Custom(ht);

      FileFolderSelector10.FileSelectorSetting.DefaultFilterIndex = items[0];

      // DialogActived is set for the duration of the modal selector and cleared afterwards.
      DMXApp.theDMXApp.DialogActived = true;
      FileSelectorResult result = new FileSelectorResult();
      FileFolderSelector10.OpenFileDialog(D3DApp.theApp, out result);

      if (result.Result == 1) {
          folderName = result.SelectedFile;
          soundPath.Name = folderName;
      }
      DMXApp.theDMXApp.DialogActived = false;

      System.Environment.CurrentDirectory = m_CurrentDirectory;
    }

    protected void InitialComboBox() {
      DurationString = new StringCollection();
      // Builds the choices "2" through "10" in order, so index 0 is 2 seconds.
      for (int i = 2; i <= 10; i++) {
        string tempString = i.ToString();
        DurationString.Add(tempString);
      }

      ColorList = new ArrayList();
      ColorList.Add(Color.Black);
      ColorList.Add(Color.White);
      ColorList.Add(Color.Red);
      ColorList.Add(Color.Green);
      ColorList.Add(Color.Blue);
      ColorList.Add(Color.Yellow);
      ColorList.Add(Color.Magenta);
      ColorList.Add(Color.Cyan);

      YesOrNoString = new StringCollection();
      YesOrNoString.Add("title.play.soundtrack");
      YesOrNoString.Add("title.do.not.play.soundtrack");

      ColorStringList = new StringCollection();
      ColorStringList.Add("black.color");
      ColorStringList.Add("white.color");
      ColorStringList.Add("red.color");
      ColorStringList.Add("green.color");
      ColorStringList.Add("blue.color");
      ColorStringList.Add("yellow.color");
      ColorStringList.Add("magenta.color");
      ColorStringList.Add("cyan.color");

      TransitionEffStringName = new StringCollection();
    }

    /// <summary>
    /// Returns the position of the color with a matching ARGB value, or -1 when the stored color is
    /// not one of the eight choices.
    /// </summary>
    private int IndexOfColorList(int Argb) {
      
      int i = 0;
      for (i = 0; i < ColorList.Count; i++) {
        if (((Color)ColorList[i]).ToArgb() == Argb) {
          return i;
        }
      }
      return -1;
    }

    //Get the setting values when booting up the pictures setting page
    public void InitRegister() {      
      // A negative stored duration selects the fit-to-music entry. A duration that is not in the
      // list gives IndexOf -1.
      int index;
      if (m_nDurationSelection != null) {
        int tempDuration = SettingArgu.PictureSetting_SlideShow_Duration;

        if (tempDuration < 0) {
          index = DurationString.Count;
        } else {
          index = DurationString.IndexOf(tempDuration.ToString());
        }
        m_nDurationSelection.SelectedIndex = index;

      }

      if (m_nTransitonSelection != null) {
        string tempString = SettingArgu.PictureSetting_SlideShow_Transition;
        index = TransitionEffStringName.IndexOf(tempString);
        // An unknown transition key gives -1 and is ignored, leaving the current selection.
        if (index >= 0 && index < m_nTransitonSelection.ElementCount)
          m_nTransitonSelection.SelectedIndex = index;
      }

      if (m_nBackgroundColorSelection != null) {

        int tempColorArgb = SettingArgu.PictureSetting_SlideShow_BackgroundColor;

        index = IndexOfColorList(tempColorArgb);
        m_nBackgroundColorSelection.SelectedIndex = index;
      }

      if (m_nPlaySoundTrack != null) {
        bool temp = SettingArgu.PictureSetting_SlideShow_bPlaySoundTrack;
        // Play-sound true maps to index 0, false to index 1.
        index = temp ? 0 : 1;       
        m_nPlaySoundTrack.SelectedIndex = index;
      }
      if (soundPath != null) {
        folderName = SettingArgu.PictureSetting_SlideShow_SoundTrackName;
        soundPath.Name = folderName;
      }
    }

    /// <summary>
    /// The select button, its title and the path text are visible only while index 0 (play) is
    /// selected.
    /// </summary>
    public void OnPlaySoundChanged(object sender, EventArgs e) {
      Button selectButton = this["select.soundtrack.button"] as Button;
      Text tempText = this["soundtrack.title"] as Text;
      if (m_nPlaySoundTrack.SelectedIndex == 0)
      {
          selectButton.Visible = true;
          tempText.Visible = true;
          soundPath.Visible = true;
      }
      else
      {
          selectButton.Visible = false;
          tempText.Visible = false;
          soundPath.Visible = false;
      }
    }


    /// <summary>
    /// Choosing the first duration, or a selection below 0, resets the transition to its first
    /// entry.
    /// </summary>
    void OnDurationChanged(object sender, System.EventArgs e)
    {
        if (m_nDurationSelection.SelectedIndex <= 0)
            if (m_nTransitonSelection != null)
                m_nTransitonSelection.SelectedIndex = 0;

    }

    /// <summary>
    /// While the first duration is selected, any other transition choice is switched back to the
    /// first one.
    /// </summary>
    void OnTransitionChanged(object sender, System.EventArgs e)
    {
        if (m_nDurationSelection.SelectedIndex == 0)
        {
            if (m_nTransitonSelection.SelectedIndex != 0)
                m_nTransitonSelection.SelectedIndex = 0;
        }
    }

  }

  /// <summary>
  /// RegisterControl class.
  /// </summary>
  public class RegisterControl {
    /// <summary>
    /// Relative to Registry.CurrentUser; the constructor walks it one segment at a time.
    /// </summary>
    const string RegistryPath = @"SoftWare\Sonic\DMX\SlideShowSetting";
    /// <summary>
    /// Set by RegisterValue whenever it has to create a key.
    /// </summary>
    bool isFirstRun = false;

    public RegisterControl() {
      // For example, a path A\B\C is visited as A, then A\B, then A\B\C, each checked or created
      // in turn. If any key was missing, the full path gets default values.
      string[] regPathArray = RegistryPath.Split(@"\".ToCharArray());
      string regPath = regPathArray[0];
      RegisterValue(regPath);
      for (int i = 1; i < regPathArray.Length; i++) {
        regPath = regPath + @"\" + regPathArray[i];
        RegisterValue(regPath);
        Console.WriteLine(regPathArray[i]);
      }

      if (isFirstRun) {
        InitRegister(regPath);
      }
    }

    /// <summary>
    /// Each property opens the settings key writable and reads or writes one named value. A getter
    /// returns null when the value is absent or is not a string.
    /// </summary>
    public string Captions {
      get {
        RegistryKey reg = Registry.CurrentUser.OpenSubKey(RegistryPath, true);
          return reg.GetValue("Captions") as string;
      }
      set {
        RegistryKey reg = Registry.CurrentUser.OpenSubKey(RegistryPath, true);
        reg.SetValue("Captions", value);
      }
    }

    public string Duration {
      get {
        RegistryKey reg = Registry.CurrentUser.OpenSubKey(RegistryPath, true);
        return reg.GetValue("Duration") as string;
      }
      set {
        RegistryKey reg = Registry.CurrentUser.OpenSubKey(RegistryPath, true);
        reg.SetValue("Duration", value);
      }
    }

    public string BackgroundColor {
      get {
        RegistryKey reg = Registry.CurrentUser.OpenSubKey(RegistryPath, true);
        return reg.GetValue("BackgroundColor") as string;
      }
      set {
        RegistryKey reg = Registry.CurrentUser.OpenSubKey(RegistryPath, true);
        reg.SetValue("BackgroundColor", value);
      }
    }

    public string Transitions {
      get {
        RegistryKey reg = Registry.CurrentUser.OpenSubKey(RegistryPath, true);
        return reg.GetValue("Transitions") as string;
      }
      set {
        RegistryKey reg = Registry.CurrentUser.OpenSubKey(RegistryPath, true);
        reg.SetValue("Transitions", value);
      }
    }

    public string SoundTrackPath {
      get {
        RegistryKey reg = Registry.CurrentUser.OpenSubKey(RegistryPath, true);
        return reg.GetValue("SoundTrackPath") as string;
      }
      set {
        RegistryKey reg = Registry.CurrentUser.OpenSubKey(RegistryPath, true);
        reg.SetValue("SoundTrackPath", value);
      }
    }

    public string PlaySoundTrack {
      get {
        RegistryKey reg = Registry.CurrentUser.OpenSubKey(RegistryPath, true);
        return reg.GetValue("PlaySoundTrack") as string;
      }
      set {
        RegistryKey reg = Registry.CurrentUser.OpenSubKey(RegistryPath, true);
        reg.SetValue("PlaySoundTrack", value);
      }
    }

    /// <summary>
    /// Opening the key tests whether it exists; a null result marks first run and creates the key.
    /// </summary>
    protected void RegisterValue(string localPath) {
      RegistryKey reg = Registry.CurrentUser.OpenSubKey(localPath, true);
      if (reg == null) {
        isFirstRun = true;
        Registry.CurrentUser.CreateSubKey(localPath);
      }
    }

    /// <summary>
    /// Init all value if first time run this program
    /// </summary>
    protected void InitRegister(string path) {
      // Cleared so the defaults are written only once per construction, as strings.
      isFirstRun = false;
      path = path + @"\";
      RegistryKey reg = Registry.CurrentUser.OpenSubKey(path, true);
      reg.SetValue("Transitions", "0");
      reg.SetValue("Duration", "0");
      reg.SetValue("Captions", "0");
      reg.SetValue("BackgroundColor", "0");
      reg.SetValue("PlaySoundTrack", "1");
      reg.SetValue("SoundTrackPath", "");
    }
  }

}
