/*
 * Lets the user pick a DVD speaker configuration from a combo box and saves the choice as an index
 * in the general settings. The constructor chooses a list of resource keys by UI language. Loaded
 * then fills the combo with their localized text, wires OK and Cancel, and selects the saved
 * index. OK writes the index back, both buttons return to the previous pane, and Destroy restores
 * the Back state that Loaded changed.
 */
using System;
using CommonUIManaged.UIObjects;
using System.Xml;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;

using CommonUIManaged.Utility;
using CommonUIManaged;
namespace DMX.Panes
{
	/// <summary>
	/// Pane for choosing the DVD player speaker configuration.
	/// </summary>
	public class DVDAudioSettingPane : Pane
	{

		/// <summary>
		/// Resource keys for the combo entries in combo order; the stored setting is an index into
		/// whichever list was built.
		/// </summary>
		System.Collections.Specialized.StringCollection speakerstring;
		/// <summary>
		/// Sets the title to the parent's title, then " &gt; ", then this pane's localized title.
		/// </summary>
		public string ParentTitle
		{
			set{
				Text title = this["text"] as Text;
				if(title !=null)
				{
					title.Name = value+" > "+ResourceManager.theResourceManager.GetString(this.Assembly,"dvdauidosetting.title");
				}
			}
		}

		/// <summary>
		/// Back-enabled state saved in Loaded and put back in Destroy.
		/// </summary>
		bool OriginalBackCap = false;

		ComboBox speakcombo = null;
		Button OkBtn = null;
		Button CancelBtn = null;


		public DVDAudioSettingPane(UIObject parent,XmlNode node,int iAssembly):base(parent,node,iAssembly)
		{
			InitialComboBox();
		}

		protected void RegisterButton()
		{

			speakcombo = m_children["dvdauidosetting.speaker.combo"] as ComboBox;

			if(speakcombo != null)
			{
				for(int i=0;i<speakerstring.Count;i++)
				{
					string text = ResourceManager.theResourceManager.GetString(this.Assembly, speakerstring[i]);
					speakcombo.AddElement(text);
				}
			}

			OkBtn = m_children["ok.button"] as Button;

			if(OkBtn != null)
			{
				OkBtn.Click += new System.EventHandler(this.OnOK);
			}
			CancelBtn = m_children["cancel.button"] as Button;
			if(CancelBtn != null)
			{
				CancelBtn.Click += new System.EventHandler( this.OnCancel );
			}
		}
		public void InitRegister()
		{
			speakcombo.SelectedIndex = CommonUIManaged.Utility.SettingArgu.GeneralSetting_DVDPlayer_SpeakerConfig;
		}

		/// <summary>
		/// Back is enabled while this pane is shown. RegisterButton must run before InitRegister,
		/// because it finds the combo and adds the entries that the saved index selects.
		/// </summary>
		public override void Loaded()
		{

			OriginalBackCap = D3DApp.theApp.BackEnabled;
			D3DApp.theApp.BackEnabled = true;
			RegisterButton();
			InitRegister();
			base.Loaded ();
		}
		protected override void Destroy()
		{
			D3DApp.theApp.BackEnabled = OriginalBackCap;
			
			base.Destroy ();
		}


		protected void InitialComboBox()
		{
			speakerstring = new System.Collections.Specialized.StringCollection();

			// Any language other than "ENU" gets 7 keys and "ENU" gets 13, so the same saved index
			// can name different entries depending on the language.
			if (!D3DApp.theApp.Language.Equals("ENU"))
			{
				speakerstring.Add("dvdauidosetting.speaker.2");

				speakerstring.Add("dvdauidosetting.speaker.headphone");
				speakerstring.Add("dvdaudiosetting.speaker.use");
				speakerstring.Add("dvdauidosetting.speaker.4");
				speakerstring.Add("dvdauidosetting.speaker.6");
				speakerstring.Add("dvdauidosetting.speaker.7");
				speakerstring.Add("dvdauidosetting.speaker.8");
			}
			else
			{
				speakerstring.Add("dvdauidosetting.sysspeaker.no");
				speakerstring.Add("dvdauidosetting.sysspeaker.headphone");
				speakerstring.Add("dvdauidosetting.sysspeaker.desktop");
				speakerstring.Add("dvdauidosetting.sysspeaker.mono");
				speakerstring.Add("dvdauidosetting.sysspeaker.laptop");
				speakerstring.Add("dvdauidosetting.sysspeaker.monitor");
				speakerstring.Add("dvdauidosetting.sysspeaker.standard");
				speakerstring.Add("dvdauidosetting.sysspeaker.mounted");
				speakerstring.Add("dvdauidosetting.sysspeaker.keyboard");
				speakerstring.Add("dvdauidosetting.sysspeaker.quadraphonic");
				speakerstring.Add("dvdauidosetting.sysspeaker.surround");
				speakerstring.Add("dvdauidosetting.sysspeaker.51");
				speakerstring.Add("dvdauidosetting.sysspeaker.71");
			}
		}
		protected void OnOK(object o, EventArgs e)
		{
			if(speakcombo!=null)
			{
				// The combo's position is stored as it is; for example, picking the third entry
				// stores 2.
				int combosel = speakcombo.SelectedIndex;
				CommonUIManaged.Utility.SettingArgu.GeneralSetting_DVDPlayer_SpeakerConfig = combosel;
			}

			D3DApp.theApp.ShowPreviousPane();
			
		}
		protected void OnCancel(object o, EventArgs e)
		{
			D3DApp.theApp.ShowPreviousPane();
		}
	}
}
