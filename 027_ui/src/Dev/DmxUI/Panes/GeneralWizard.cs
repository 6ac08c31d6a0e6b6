/*
 * Defines the start-up wizard's pages and a comparer that sorts regions by display name. The pages
 * share a cycle. A constructor may prepare resource keys for combo boxes, and Loaded looks up
 * controls by key and sets labels. ReceiveSession stores the shared StartUpSession and may prefill
 * controls from it. Next copies the user's choices into that session before calling base.Next.
 * Step1 collects name, email, terms, opt-in and country, validates them and saves them to the
 * server. Step2 picks music, picture and video folders, Step3 picks a recorder from the session's
 * list, and Step4 picks start mode, window state and quit behaviour.
 */
namespace DMX.Panes
{
	using System;
	using System.Collections;
	using System.Xml;
	using System.Globalization;
	using CommonUIManaged.Engine;
	using CommonUIManaged.UIObjects;
	using CommonUIManaged.Utility;
	using VelmeNix.App;
	using System.Text;
	using System.Windows.Forms;
	using System.Collections.Specialized;
	
	/// <summary>
	/// Orders RegionInfo objects by DisplayName using string.CompareTo, which is culture-sensitive.
	/// Both arguments are cast with as and then used directly, so only RegionInfo items may be
	/// sorted with it, as the country list is.
	/// </summary>
	public class NameComparerClass : IComparer
	{
		int IComparer.Compare(object x, object y)
		{
			int result;
			RegionInfo rg1 = x as RegionInfo;
			RegionInfo rg2 = y as RegionInfo;
			result = rg1.DisplayName.CompareTo(rg2.DisplayName);
			return result;
		}
	}

	/// <summary>
	/// Registration page. The terms and opt-in combos each hold two entries in a fixed order: index
	/// 0 means accepted or yes, and index 1 means refused or no. Next and OnAgreeTermsChanged both
	/// rely on that order.
	/// </summary>
	public class StartUpWizardStep1 : CommonUIManaged.UIObjects.WizardPage
	{
		#region private class and data
		private CommonUIManaged.UIObjects.Edit m_firstname = null;
		private CommonUIManaged.UIObjects.Edit m_lastname = null;
		private CommonUIManaged.UIObjects.Edit m_emailaddress = null;
		private CommonUIManaged.UIObjects.ComboBox m_terms = null;
		private CommonUIManaged.UIObjects.Button m_reviewterms = null;
		private CommonUIManaged.UIObjects.Button m_termsbtn = null;
		private CommonUIManaged.UIObjects.ComboBox m_country = null;
		private CommonUIManaged.UIObjects.ComboBox m_OptinSelection = null;
		private StringCollection Acceptterms = null;
		private StringCollection OptionSelectionString = null;
		private VelmeNix.Panes.StartUpSession StartupInfo = null;
		/// <summary>
		/// Sorted region list. Position i here matches position i in m_country, which is how Next
		/// and ReceiveSession translate between a combo selection and a region.
		/// </summary>
		protected System.Collections.ArrayList m_nCountryList = null;
		/// <summary>
		/// The region whose DisplayName equals the default country name. It stays null when no
		/// culture's region matches, and then no country is preselected.
		/// </summary>
		private RegionInfo DefaultRegion = null;
		private VelmeNix.Panes.StartUpWizard ParentWizard = null;
		protected override void Destroy()
		{
			m_firstname.Dispose();
			m_lastname.Dispose();
			m_emailaddress.Dispose();
			base.Destroy();
		}
		#endregion

		public StartUpWizardStep1(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			InitialComboBox();
		}
		protected void InitialComboBox()
		{
			// Filled in the constructor, so the key lists already exist when Loaded calls
			// RegisterButton. Only the keys are stored here; RegisterButton resolves them to
			// display text.
			Acceptterms = new StringCollection();
            Acceptterms.Add("wizard.startup1.terms.received");
            Acceptterms.Add("wizard.startup1.terms.refused");
            OptionSelectionString = new StringCollection();
            OptionSelectionString.Add("wizard.startup1.terms.optinSelection.Yes");
            OptionSelectionString.Add("wizard.startup1.terms.optinSelection.No");
		}

		/// <summary>
		/// Fills the terms and opt-in combos with localized text and builds and sorts the country
		/// list. It then fills the country combo, preselects the default country and wires the two
		/// terms buttons. It depends on the control fields that Loaded sets just before calling it.
		/// </summary>
		protected void RegisterButton()
		{
			if (null != m_terms)
			{
				for (int i = 0; i < Acceptterms.Count; i++)
				{
					String strModeString = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, Acceptterms[i]);
					m_terms.AddElement(strModeString);
				}
				m_terms.SelectionChanged += new EventHandler(OnAgreeTermsChanged);
			}
			if (null != m_OptinSelection)
			{
				for (int i = 0; i < OptionSelectionString.Count; i++)
				{
					String strModeString = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, OptionSelectionString[i]);
					m_OptinSelection.AddElement(strModeString);
				}
			}
			m_nCountryList = new System.Collections.ArrayList();
			String DefaultCounty = null;
			// The current region's display name is the default. The localized default string is
			// used only when no current region is available.
			RegionInfo ri = RegionInfo.CurrentRegion;
            if (null != ri)
			{
				DefaultCounty = ri.DisplayName;
			}
			else
			{
                DefaultCounty = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, "wizard.startup1.country.default");
			}
			foreach (CultureInfo cul in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
			{
				//filter out the Invariant language and neutral cultures ids
				if ((!cul.IsNeutralCulture) && (127 != cul.LCID) && (4096 != cul.LCID))
				{
					RegionInfo ri1 = new RegionInfo(cul.LCID);
					//make sure there's no such a country region name in list
					if (!m_nCountryList.Contains(ri1))
					{
						// RegionInfo equality compares region names. Several cultures of one
						// country, such as en-US and es-US, therefore yield a single entry.
						m_nCountryList.Add(ri1);
					}
					// This check also runs for duplicates that were not added. That is harmless,
					// because IndexOf later uses the same name-based equality and still finds the
					// listed entry.
					if (DefaultCounty.Equals(ri1.DisplayName))
					{
						DefaultRegion = ri1;
					}
				}
			}
			System.Collections.IComparer myComparer1 = new NameComparerClass();
			// Sorting happens before the combo is filled, so combo positions line up with list
			// positions.
			m_nCountryList.Sort(0, m_nCountryList.Count, myComparer1);
			if (null != m_country)
			{
				foreach (RegionInfo country in m_nCountryList)
				{
					m_country.AddElement(country.DisplayName);
				}
			}
			if (null != DefaultRegion)
			{
				// Finds the position of the equal region in the sorted list. For example, if the
				// default sorts third, index 2 is selected.
				int index = m_nCountryList.IndexOf(DefaultRegion);
				m_country.SelectedIndex = index;
			}
			// Event Handle
			if (null != m_reviewterms)
			{
				m_reviewterms.Click += new EventHandler(OnViewPolicy);
			}
			if (null != m_termsbtn)
			{
				m_termsbtn.Click += new EventHandler(OnViewTerms);
			}
		}

		#region Pane members
		//Invoked when end of loading pane.
		public override void Loaded()
		{
			base.Loaded();
			// Controls are looked up after base.Loaded. A key with no matching control leaves its
			// field null.
			m_firstname = this["wizard.startup1.firstname.edit"] as CommonUIManaged.UIObjects.Edit;
			m_lastname = this["wizard.startup1.lastname.edit"] as CommonUIManaged.UIObjects.Edit;
			m_emailaddress = this["wizard.startup1.emailaddress.edit"] as CommonUIManaged.UIObjects.Edit;
			m_terms = this["wizard.startup1.terms.combobox"] as CommonUIManaged.UIObjects.ComboBox;
			m_reviewterms = this["wizard.startup1.reviewterm.btn"] as CommonUIManaged.UIObjects.Button;
			m_termsbtn = this["wizard.startup1.terms.btn"] as CommonUIManaged.UIObjects.Button;
			m_country = this["wizard.startup1.country.combobox"] as CommonUIManaged.UIObjects.ComboBox;
			m_OptinSelection = this["wizard.startup1.selection.combobox"] as CommonUIManaged.UIObjects.ComboBox;

			m_strInstruction = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, @"wizard.startup1.instruction");
			m_strSubTitle = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, "wizard.startup1.subtitle");
			ParentWizard = UIParent as VelmeNix.Panes.StartUpWizard;
			// RegisterButton needs every lookup above to be done first, because it fills and wires
			// those controls.
			RegisterButton();
			// Skip starts shown and Cancel hidden. OnAgreeTermsChanged swaps the two when the
			// terms choice changes.
			SkipVisible = true;
			CancelVisible = false;
			m_bNeedStepString = false;
		}

		public override void ReceiveSession(CommonUIManaged.Engine.WizardSession session)
		{
			StartupInfo = session as VelmeNix.Panes.StartUpSession;
			// Applies only when this page is the last step. The localized Next label inside the
			// instruction is replaced by the Finish label. For example, with TotalStep 3 the
			// replace runs only at Step 3; with TotalStep 0 it never runs.
			if (Step == ParentWizard.TotalStep && ParentWizard.TotalStep > 0)
			{
				String next = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, "button.next");
				String finish = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, "button.finish");
				m_strInstruction = m_strInstruction.Replace(next, finish);
			}
			// Fields are prefilled only when the session reports stored user info and the email is
			// neither empty nor "-1". Otherwise the controls keep their defaults.
			if ((null != StartupInfo) && StartupInfo.GetUserInfo())
			{
				StartupInfo.GetUserInfo();
				String email = StartupInfo.email;
				if (email.Length > 0 && email != "-1")
				{
					m_emailaddress.Name = StartupInfo.email;
					m_firstname.Name = StartupInfo.firstname;
					m_lastname.Name = StartupInfo.lastname;
					// A subscriber selects index 0 (yes) and a non-subscriber index 1 (no),
					// matching the order of OptionSelectionString.
					m_OptinSelection.SelectedIndex = StartupInfo.subscriber ? 0 : 1;
					if (StartupInfo.country_name.Length > 0)
					{
						// The stored country is matched by DisplayName in the sorted list. When
						// nothing matches, the combo index is set to -1.
						int countryIndex = -1;
						for (int i = 0; i < m_nCountryList.Count; i++)
						{
							RegionInfo region = m_nCountryList[i] as RegionInfo;
							if (null != region && region.DisplayName.Equals(StartupInfo.country_name))
							{
								countryIndex = i;
								break;
							}
						}
						m_country.SelectedIndex = countryIndex;
					}
				}
			}
		}

		/// <summary>
		/// Returns false after showing an OK message box for the first check that fails. Next then
		/// returns false, so the wizard stays on this page.
		/// </summary>
		private bool CheckInformation(String firstname, String lastname, String emailaddress)
		{
			// A null or empty first name, last name or email fails first. Its message gets the
			// same Next-to-Finish label swap that ReceiveSession applies on the last step.
			if ((null == firstname) || (null == lastname) || (null == emailaddress) || (firstname.Equals("")) || (lastname.Equals("")) || (emailaddress.Equals(""))) {
				String message = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, "error.register.message");
				if (Step == ParentWizard.TotalStep && ParentWizard.TotalStep > 0)
				{
					String next = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, "button.next");
					String finish = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, "button.finish");
					message = message.Replace(next, finish);
				}
				String title = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, "title.dmx.dialog");
				CommonUIManaged.UIObjects.MessageBox messagebox = new CommonUIManaged.UIObjects.MessageBox(message, title, CommonUIManaged.UIObjects.MessageBox.DMXMessageBoxButtons.OK, null, 0);
				messagebox.Show();
				return false;
			}
			int dot = emailaddress.IndexOf(@"@");
			int dot1 = emailaddress.LastIndexOf(@".");
			int dot2 = emailaddress.LastIndexOf(@"@");
			if ((dot < 1) || (dot1 < 1) || ((dot > dot1)) || (dot != dot2)){
                String email_message = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, "error.invalidaddress.message");
				String email_title = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, "title.dmx.dialog");
				CommonUIManaged.UIObjects.MessageBox email_messagebox = new CommonUIManaged.UIObjects.MessageBox(email_message, email_title, CommonUIManaged.UIObjects.MessageBox.DMXMessageBoxButtons.OK, null, 0);
				email_messagebox.Show();
				return false;
			}
			return true;
		}

		public override bool Next()
		{
			String firstname = m_firstname.Name;
			String lastname = m_lastname.Name;
			String emailaddress = m_emailaddress.Name;
			bool accept = true;
			// Only index 1 (refused) clears accept. Index 0, or any other index including -1,
			// counts as accepted.
			if (1 == m_terms.SelectedIndex)
			{
				accept = false;
			}
			int ind = m_country.SelectedIndex;
			// A selection outside the list gives an empty country code and name instead of an
			// index error.
			RegionInfo region = (ind >= 0 && ind < m_nCountryList.Count) ? m_nCountryList[ind] as RegionInfo : null;
			String countrycode = (null != region) ? region.TwoLetterISORegionName : "";
			String countryname = (null != region) ? region.DisplayName : "";
			
			bool subscriber = true;
			// Only index 1 (no) clears subscriber. Any other index leaves it true.
			if (m_OptinSelection.SelectedIndex == 1)
			{
				subscriber = false;
			}

			// Nothing reaches the session unless validation passes.
			if (!CheckInformation(firstname, lastname, emailaddress))
			{
				return false;
			}
			else
			{
				StartupInfo.FillUserInfo(firstname, lastname, emailaddress, accept, "", countrycode, countryname, subscriber);
			}
			// The data is sent to the server before base.Next advances the wizard.
			StartupInfo.SaveUserInfoToServer();
			return base.Next();
		}

		/// <summary>
		/// Accepting (index 0) enables Next and shows Skip instead of Cancel. Any other choice
		/// disables Next and offers Cancel instead, so refused terms cannot be taken forward with
		/// Next.
		/// </summary>
		public void OnAgreeTermsChanged(object sender, EventArgs e)
		{
			CommonUIManaged.UIObjects.ComboBox box = sender as CommonUIManaged.UIObjects.ComboBox;
			if (box.SelectedIndex == 0)
			{
				NextEnabled = true;
				ParentWizard.cancelbutton.Visible = false;
				ParentWizard.skipbutton.Visible = true;
			}
			else
			{
				NextEnabled = false;
				ParentWizard.cancelbutton.Visible = true;
				ParentWizard.skipbutton.Visible = false;
			}
		}

		public void OnViewPolicy(object sender, EventArgs e)
		{
			DMXApp.theDMXApp.View.SetActivePane(@"ViewPolicy.xml");
		}

		/// <summary>
		/// When the view is a DMXView, its transition pane's back button is turned on before
		/// switching to the terms pane. OnViewPolicy switches panes without doing this.
		/// </summary>
		public void OnViewTerms(object sender, EventArgs e)
		{
			VelmeNix.App.DMXView view = CommonUIManaged.D3DApp.theApp.View as VelmeNix.App.DMXView;
			if (view != null)
			{
				view.TransPane.SetButtonBack(true);
			}
			DMXApp.theDMXApp.View.SetActivePane(@"ViewTerm.xml");
		}

		public override void ShowPane()
		{
			base.ShowPane();
			// Back is enabled unless this page is the session's first step.
			if (Step != StartupInfo.FirstStep)
			{
				BackEnabled = true;
			}
			else
			{
				BackEnabled = false;
			}
		}
		public override void HidePane()
		{
			base.HidePane();
			// Hiding always re-enables Back, so the next page starts with Back on unless it turns
			// it off itself.
			BackEnabled = true;
		}
		#endregion
	}

	/// <summary>
	/// Folder page. Each of music, pictures and videos has a browse button and a text control whose
	/// Name holds the path. Next copies the three paths into the session.
	/// </summary>
	public class StartUpWizardStep2 : CommonUIManaged.UIObjects.WizardPage
	{
		#region private class and data
		private CommonUIManaged.UIObjects.Button m_musichomebtn = null;
		private CommonUIManaged.UIObjects.Button m_picturehomebtn = null;
		private CommonUIManaged.UIObjects.Button m_moviehomebtn = null;
		private CommonUIManaged.UIObjects.Text m_musichomecontent = null;
		private CommonUIManaged.UIObjects.Text m_picturehomecontent = null;
		private CommonUIManaged.UIObjects.Text m_moviehomecontent = null;
		private VelmeNix.Panes.StartUpSession StartupInfo = null;
		#endregion

		public StartUpWizardStep2(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}
		#region Pane members
		//Invoked when end of loading pane.
		public override void Loaded()
		{
			base.Loaded();
			m_musichomebtn = this["wizard.startup2.musichomedirectory.btn"] as CommonUIManaged.UIObjects.Button;
			m_picturehomebtn = this["wizard.startup2.picturehomedirectory.btn"] as CommonUIManaged.UIObjects.Button;
			m_moviehomebtn = this["wizard.startup2.moviehomedirectory.btn"] as CommonUIManaged.UIObjects.Button;
			m_musichomecontent = this["wizard.startup2.musichomedirectory.content"] as CommonUIManaged.UIObjects.Text;
			m_picturehomecontent = this["wizard.startup2.picturehomedirectory.content"] as CommonUIManaged.UIObjects.Text;
			m_moviehomecontent = this["wizard.startup2.moviehomedirectory.content"] as CommonUIManaged.UIObjects.Text;
			m_strInstruction = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, @"wizard.startup2.instruction");
			m_strSubTitle = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, "wizard.startup2.subtitle");

			// Default Path
			String musicDefaultPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyMusic);
			String picDefaultPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
			StringBuilder pathBuilder = new StringBuilder(255);
			// The video folder is read from the shell's CSIDL_MYVIDEO into a buffer with capacity
			// 255. An empty result falls back to My Documents plus a backslash and a localized
			// folder name.
			CommonUIManaged.UIObjects.GetSpecialPath.SHGetSpecialFolderPath(IntPtr.Zero, pathBuilder, CommonUIManaged.UIObjects.GetSpecialPath.CSIDL_MYVIDEO, false);
			string movDefaultPath = pathBuilder.ToString();
			if (movDefaultPath == String.Empty)
			{
				movDefaultPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "\\"
								 + CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, @"myvideos.home.default");
			}
			// These defaults are written on every Loaded and overwrite any earlier folder choice
			// shown in the controls.
			m_musichomecontent.Name = musicDefaultPath;
			m_picturehomecontent.Name = picDefaultPath;
			m_moviehomecontent.Name = movDefaultPath;

			BackEnabled = false;
			RegisterButton();
		}
		#endregion

		#region EventHandler
		protected void RegisterButton()
		{
			if (null != m_musichomebtn)
			{
				m_musichomebtn.Click += new EventHandler(this.OnMyMusicSelectFolder);
			}
			if (null != m_picturehomebtn)
			{
				m_picturehomebtn.Click += new EventHandler(this.OnMyPicturesSelectFolder);
			}
			if (null != m_moviehomebtn)
			{
				m_moviehomebtn.Click += new EventHandler(this.OnMyMoviesSelectFolder);
			}
		}

		/// <summary>
		/// Opens a folder browser that starts at the path currently shown, with new-folder creation
		/// turned off. On OK the chosen path replaces the shown one; on cancel the shown path
		/// stays.
		/// </summary>
		protected void OnMyMusicSelectFolder(object o, EventArgs e)
		{
			FolderBrowserDialog SelectDialog;
			String description = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, "selectfolder.string");
			//selecting folder
			SelectDialog = new FolderBrowserDialog();
			SelectDialog.Description = description;
			SelectDialog.ShowNewFolderButton = false;
			SelectDialog.SelectedPath = m_musichomecontent.Name;

			// DialogActived is true only while the blocking ShowDialog runs. It is cleared
			// afterwards whatever the dialog result.
			DMXApp.theDMXApp.DialogActived = true;

			if (SelectDialog.ShowDialog() == DialogResult.OK)
			{
				String SelectPath = SelectDialog.SelectedPath;
				int i = SelectPath.LastIndexOf(@"\");
				if (i < SelectPath.Length - 1 && i >= 0)
				{
					m_musichomecontent.Name = SelectPath;
				}
				else
				{
					m_musichomecontent.Name = SelectPath;
				}
			}
			// Notify the event handle that the Forms.Dialog has exited.
			DMXApp.theDMXApp.DialogActived = false;
		}

		/// <summary>
		/// Same flow as OnMyMusicSelectFolder, applied to the picture path.
		/// </summary>
		protected void OnMyPicturesSelectFolder(object o, EventArgs e)
		{
			FolderBrowserDialog SelectDialog;
			String description = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, "selectfolder.string");
			//selecting folder
			SelectDialog = new FolderBrowserDialog();
			SelectDialog.Description = description;
			SelectDialog.ShowNewFolderButton = false;
			SelectDialog.SelectedPath = m_picturehomecontent.Name;

			DMXApp.theDMXApp.DialogActived = true;

			if (SelectDialog.ShowDialog() == DialogResult.OK)
			{
				String SelectPath = SelectDialog.SelectedPath;
				int i = SelectPath.LastIndexOf(@"\");
				if (i < SelectPath.Length - 1 && i >= 0)
				{
					m_picturehomecontent.Name = SelectPath;
				}
				else
				{
					m_picturehomecontent.Name = SelectPath;
				}
			}
			// Notify the event handle that the Forms.Dialog has exited.
			DMXApp.theDMXApp.DialogActived = false;
		}

		/// <summary>
		/// Same flow as OnMyMusicSelectFolder, applied to the video path.
		/// </summary>
		protected void OnMyMoviesSelectFolder(object o, EventArgs e)
		{
			FolderBrowserDialog SelectDialog;
			String description = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, "selectfolder.string");
			//selecting folder
			SelectDialog = new FolderBrowserDialog();
			SelectDialog.Description = description;
			SelectDialog.ShowNewFolderButton = false;
			SelectDialog.SelectedPath = m_moviehomecontent.Name;

			DMXApp.theDMXApp.DialogActived = true;

			if (SelectDialog.ShowDialog() == DialogResult.OK)
			{
				String SelectPath = SelectDialog.SelectedPath;
				int i = SelectPath.LastIndexOf(@"\");
				if (i < SelectPath.Length - 1 && i >= 0)
				{
					m_moviehomecontent.Name = SelectPath;
				}
				else
				{
					m_moviehomecontent.Name = SelectPath;
				}
			}
			// Notify the event handle that the Forms.Dialog has exited.
			DMXApp.theDMXApp.DialogActived = false;
		}
		#endregion

		public override void ReceiveSession(CommonUIManaged.Engine.WizardSession session)
		{
			StartupInfo = session as VelmeNix.Panes.StartUpSession;
		}

		public override bool Next()
		{
			String musiccontent = m_musichomecontent.Name;
			String picturecontent = m_picturehomecontent.Name;
			String moviecontent = m_moviehomecontent.Name;
			// FillHomeDirectory takes the picture path first, then music, then video. This differs
			// from the order the values are read above.
			StartupInfo.FillHomeDirectory(picturecontent, musiccontent, moviecontent);
			return base.Next();
		}
	}

	/// <summary>
	/// Recorder page, which lets the user pick the default recording drive from the names the
	/// session provides.
	/// </summary>
	public class StartUpWizardStep3 : CommonUIManaged.UIObjects.WizardPage
	{
		#region private class and data
		private CommonUIManaged.UIObjects.ComboBox m_recorddriver = null;
		private StringCollection DiscDriverString = null;
		private VelmeNix.Panes.StartUpSession StartupInfo = null;
		#endregion

		public StartUpWizardStep3(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		protected override void Destroy()
		{
			base.Destroy();
		}

		#region Pane members
		//Invoked when end of loading pane.
		public override void Loaded()
		{
			base.Loaded();
			m_recorddriver = this["wizard.startup3.recorddriver.combobox"] as CommonUIManaged.UIObjects.ComboBox;
			m_strInstruction = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, @"wizard.startup3.instruction");
			m_strSubTitle = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, "wizard.startup3.subtitle");
			m_bNeedStepString = false;
		}
		public override void ReceiveSession(CommonUIManaged.Engine.WizardSession session)
		{
			StartupInfo = session as VelmeNix.Panes.StartUpSession;
			// The combo is filled here rather than in Loaded, because the recorder names come from
			// the session, which exists only once it has been received.
			RegisterButton();
			String strDiscDriver = SettingArgu.GeneralSetting_MusicDisc_DiscDriver;
			// The saved recorder is looked up by name. If it is not in the list, IndexOf gives -1
			// and the first entry, index 0, is selected.
			int Driver = DiscDriverString.IndexOf(strDiscDriver);
			Driver = Driver < 0 ? 0 : Driver;
			m_recorddriver.SelectedIndex = Driver;
		}

		protected void RegisterButton()
		{
			
			// The session's recorder names become both the combo entries and the lookup list, so
			// combo index i maps to DiscDriverString[i].
			DiscDriverString = StartupInfo.GetRecorderInfo();
			if (null != m_recorddriver)
			{
				for (int i = 0; i < DiscDriverString.Count; i++)
				{
					m_recorddriver.AddElement(DiscDriverString[i]);
				}
			}
		}

		public override bool Next()
		{
			int index = m_recorddriver.SelectedIndex;
			// Reads the name at the selected index, so Next expects a valid selection.
			string value = DiscDriverString[index];
			StartupInfo.FillDefaultRecorder(value);
			return base.Next();
		}
		#endregion
	}

	/// <summary>
	/// Page for start mode, window state and quit behaviour. Each combo holds two localized entries
	/// in the order set in InitialComboBox. Saved settings and stored choices are plain indices
	/// into those lists.
	/// </summary>
	public class StartUpWizardStep4 : CommonUIManaged.UIObjects.WizardPage
	{
		#region private class and data
		private CommonUIManaged.UIObjects.ComboBox m_startupmode = null;
		private CommonUIManaged.UIObjects.ComboBox m_appearence = null;
		private CommonUIManaged.UIObjects.ComboBox m_quit = null;
		private StringCollection OsStartModeString = null;
		private StringCollection WindowStateString = null;
		private StringCollection ShutDownString = null;
		private VelmeNix.Panes.StartUpSession StartupInfo = null;
		#endregion

		public StartUpWizardStep4(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			InitialComboBox();
		}

		#region Pane members
		//Invoked when end of loading pane.
		public override void Loaded()
		{
			base.Loaded();
			m_startupmode = this["wizard.startup4.winstartupmode.combobox"] as CommonUIManaged.UIObjects.ComboBox;
			m_appearence = this["wizard.startup4.appearance.combobox"] as CommonUIManaged.UIObjects.ComboBox;
			m_quit = this["wizard.startup4.quit.combobox"] as CommonUIManaged.UIObjects.ComboBox;
			m_strInstruction = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, @"wizard.startup4.instruction");
			m_strSubTitle = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, "wizard.startup4.subtitle");
			RegisterButton();
			// Each saved setting is used directly as a combo index. It selects the entry at that
			// position in the matching two-entry key list.
			int index = SettingArgu.GeneralSetting_StartMode;
			m_startupmode.SelectedIndex = index;
			index = SettingArgu.GeneralSetting_WinState;
			m_appearence.SelectedIndex = index;
			index = SettingArgu.GeneralSetting_ShutDownMode;
			m_quit.SelectedIndex = index;
			m_bNeedStepString = false;
		}

		protected void InitialComboBox()
		{
			OsStartModeString = new StringCollection();
			OsStartModeString.Add("settings.general.generalapp.startmode.normal");
			OsStartModeString.Add("settings.general.generalapp.startmode.FastBoot");
			WindowStateString = new StringCollection();
			WindowStateString.Add("settings.general.generalapp.winstate.2ft");
			WindowStateString.Add("settings.general.generalapp.winstate.10ft");
			ShutDownString = new StringCollection();
			ShutDownString.Add("settings.general.generalapp.shutdown.quitonly");
			ShutDownString.Add("settings.general.generalapp.shutdown.system");
		}
		protected void RegisterButton()
		{
			if (null != m_startupmode)
			{
				for (int i = 0; i < OsStartModeString.Count; i++)
				{
					String strModeString = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, OsStartModeString[i]);
					m_startupmode.AddElement(strModeString);
				}
				m_startupmode.SelectionChanged += new EventHandler(OnStartModeSelectionChanged);
			}
			if (null != m_appearence)
			{
				for (int i = 0; i < WindowStateString.Count; i++)
				{
					String strModeString = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, WindowStateString[i]);
					m_appearence.AddElement(strModeString);
				}
			}
			if (null != m_quit)
			{
				for (int i = 0; i < ShutDownString.Count; i++)
				{
					String strModeString = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, ShutDownString[i]);
					m_quit.AddElement(strModeString);
				}
			}
		}
		public void OnStartModeSelectionChanged(object sender, EventArgs e)
		{
			// Index 1, the FastBoot entry, forces window state index 0, the 2ft entry, and
			// disables that combo. Any other start mode restores the saved window state and
			// re-enables the combo.
			if (m_startupmode.SelectedIndex == 1)
			{
				m_appearence.SelectedIndex = 0;
				m_appearence.Enabled = false;
			}
			else
			{
				m_appearence.SelectedIndex = SettingArgu.GeneralSetting_WinState;
				m_appearence.Enabled = true;
			}
		}
		public override void ReceiveSession(CommonUIManaged.Engine.WizardSession session)
		{
			StartupInfo = session as VelmeNix.Panes.StartUpSession;
		}

		public override bool Next()
		{
			int startmode = m_startupmode.SelectedIndex;
			int appearence = m_appearence.SelectedIndex;
			int quit = m_quit.SelectedIndex;
			// The session receives the selected indices, not the display strings.
			StartupInfo.FillGeneralSetting(startmode, appearence, quit);
			return base.Next();
		}

		public override void ShowPane()
		{
			base.ShowPane();
			// Back is disabled every time this page is shown. HidePane re-enables it for the page
			// that follows.
			BackEnabled = false;
		}
		public override void HidePane()
		{
			base.HidePane();
			BackEnabled = true;
		}
		#endregion
	}
}
