/*
 * Shows a modal, tabbed settings form that loads values from the static SettingArgu store into
 * radio buttons, check boxes and combo boxes, tracks which tabs the user edited, and writes back
 * only those tabs. The constructor builds the controls, then InitRegister localizes their text
 * through the CTRL_RES table and runs one Regist method per tab before it sets m_bLoad, so change
 * handlers ignore the loading itself. After that, each handler ORs its tab's CHG_ flag into
 * m_nChangeStatus and enables Apply; OK and Apply call AcceptSettings, which runs the Accept
 * method for each set bit. The video, audio and language accept steps also refresh the active
 * D3DApp.theApp.player or IAPlaybackPane. On the audio tab, the comboBox6 selection rebuilds the
 * comboBox10 sub-options, the speaker picture and which check boxes are enabled.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using BelleNex;
using VistaUtil;
using EvreDex;

using CommonUIManaged;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using MessageBox = System.Windows.Forms.MessageBox;
using Bitmap = System.Drawing.Bitmap;
using ComboBox = System.Windows.Forms.ComboBox;
using Button = System.Windows.Forms.Button;
using CheckBox = System.Windows.Forms.CheckBox;
using Font = System.Drawing.Font;

namespace VelmeNix
{
	/// <summary>
	/// Implements IModalForm so callers can show it through that interface; the explicit ShowDialog
	/// only forwards to Form.ShowDialog.
	/// </summary>
	public class SettingDialog : System.Windows.Forms.Form, IModalForm
	{
		#region The Flags for Status Change
		/// <summary>
		/// Each flag is a distinct power of two, so several tabs can be marked at once; for
		/// example, editing Video and then Audio leaves 32 | 8 = 40 in m_nChangeStatus.
		/// </summary>
		public const int	CHG_None = 0;
		public const int	CHG_General = 1;
		public const int	CHG_Playback = 2;
		public const int	CHG_DVD = 4;
		public const int	CHG_Audio = 8;
		public const int	CHG_Language = 16;
		public const int	CHG_Video = 32;
		#endregion
		#region The Controls for Define the Form
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.RadioButton radioButton5;
		private System.Windows.Forms.RadioButton radioButton6;
		private System.Windows.Forms.TabPage DVD;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.ComboBox comboBox3;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.RadioButton radioButton11;
		private System.Windows.Forms.RadioButton radioButton12;
		private System.Windows.Forms.RadioButton radioButton13;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.RadioButton radioButton14;
		private System.Windows.Forms.RadioButton radioButton15;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.RadioButton radioButton16;
		private System.Windows.Forms.RadioButton radioButton17;
		private System.Windows.Forms.GroupBox groupBox9;
		private System.Windows.Forms.RadioButton radioButton18;
		private System.Windows.Forms.RadioButton radioButton19;
		private System.Windows.Forms.RadioButton radioButton20;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox comboBox6;
		private System.Windows.Forms.TabPage tabPage5;
		private System.Windows.Forms.ComboBox comboBox8;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox comboBox9;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ComboBox comboBox10;
		private System.Windows.Forms.Button Apply;
		private System.Windows.Forms.GroupBox groupBox12;
		private System.Windows.Forms.RadioButton radioButton25;
		private System.Windows.Forms.RadioButton radioButton26;
		private System.Windows.Forms.RadioButton radioButton27;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.CheckBox checkBoxLFE;
		private System.Windows.Forms.CheckBox checkBoxEX;
		private System.Windows.Forms.CheckBox checkBoxDTS96KHZ;
		private System.Windows.Forms.CheckBox checkBoxDTSEs;
		private System.Windows.Forms.GroupBox groupBox_VirSpeakerMode;
		private System.Windows.Forms.RadioButton radio_Wide;
		private System.Windows.Forms.RadioButton radio_Reference;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		#endregion
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Resource assembly index used by every ResourceManager string and bitmap lookup in this
		/// form.
		/// </summary>
		private int	m_iAssembly = -1;
		/// <summary>
		/// Holds the CHG_ flags of tabs edited since load or since the last Apply; CHG_None also
		/// means Apply is still disabled, which MentionSettingChange relies on.
		/// </summary>
		private int	m_nChangeStatus = CHG_None;

		#region Class Constructor
		public SettingDialog(int iAssembly)
		{
			// Assigned before InitRegister runs, because InitRegister reads it through Assembly
			// for every localized string.
			m_iAssembly = iAssembly;
			InitializeComponent();
			// Runs after InitializeComponent because it finds controls by name and fills them.
			InitRegister();
		}
		#endregion
		#region Class Destructor
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region System.Windows.Forms.Form Implement
		/// <summary>
		/// Returns an empty array on every call; the dialog's results go into SettingArgu instead.
		/// </summary>
		public string[] Result
		{
			get
			{
				return new string[0];
			}
		}

		DialogResult IModalForm.ShowDialog(IWin32Window owner)
		{
			return base.ShowDialog(owner);
		}
		#endregion

		#region CommonUIManged.UIObject Implement
		public int Assembly
		{
			get { return m_iAssembly;}
			set{ m_iAssembly = value;}
		}
		#endregion

		#region Constant
		/// <summary>
		/// Pairs an output kind with the resource key for its comboBox6 caption and the resource id
		/// of its speaker picture.
		/// </summary>
		private class AudioOutputInfo
		{
			public SMP_AUDIO_OUTPUT	audioOutput;
			public string	strTitle;
			public string	bmpName;

			public AudioOutputInfo(SMP_AUDIO_OUTPUT output, string title, string bmp)
			{
				audioOutput = output;
				strTitle = title;
				bmpName = bmp;
			}
		}

		// Two speakers with Dolby Surround processing
		private const int	AUDIOOUTPUT_SPEAKER_2_SURROUND = 4;

		/// <summary>
		/// The array order fixes the comboBox6 row order, because GetAudioOutput appends rows in
		/// this order: row 0 is two speakers and row 6 is headphone. comboBox6_SelectedIndexChanged
		/// also scans this table to find the picture for the chosen output.
		/// </summary>
		private static AudioOutputInfo[] AudioOutputMap =
			new AudioOutputInfo[7]{	new AudioOutputInfo(SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPEAKER_2, "dvdsetting.audio.2.speaker.title", 
															"dvd.audio.setting.2speaker"), 
											new AudioOutputInfo(SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPEAKER_4, "dvdsetting.audio.4.channel.title", 
															"dvd.audio.setting.4speaker"), 
											new AudioOutputInfo(SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPEAKER_51, "dvdsetting.audio.5.1.speaker.title",
															"dvd.audio.setting.dolby51"), 
											new AudioOutputInfo(SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPEAKER_61, "dvdsetting.audio.6.1.speaker.title",
															"dvd.audio.setting.61"), 
											new AudioOutputInfo(SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPEAKER_71, "dvdsetting.audio.7.1.speaker.title",
															"dvd.audio.setting.71"), 
											new AudioOutputInfo(SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPDIF, "dvdsetting.audio.spdif.title", 
															"dvd.audio.setting.spdif"),
											new AudioOutputInfo(SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_HEADPHONE, "dvdsetting.audio.headphone.title",
															"dvd.audio.setting.Headphone")};

		/// <summary>
		/// Maps a control Name to a resource key, and InitRegister replaces that control's text
		/// with the looked-up string. A name with no matching control is skipped, so the control
		/// keeps its initial text. The declared size of 46 rows must equal the number of entries,
		/// or the initializer does not compile.
		/// </summary>
		private static string[,] CTRL_RES = new string[46,2]{	{"tabPage1", "settings.general.generalapp"},
						{"groupBox1", "settings.general.generalapp.winstate"}, 
						{"radioButton1", "settings.general.generalapp.winstate.2ft"},
						{"radioButton2", "settings.general.generalapp.winstate.10ft"},
						{"groupBox3", "setting.general.showtips"}, 
						{"radioButton6", "settings.general.generalapp.display.yes"}, 
						{"radioButton5", "settings.general.generalapp.display.no"},

						{"tabPage3", "setting.dvdplayer.plackback.option.setting"},
						{"groupBox8", "setting.default.player.title"}, 
						{"radioButton17", "setting.Yes.title"},
						{"radioButton16", "setting.No.title"},
						{"groupBox9", "setting.option.resume.title"}, 
						{"radioButton20", "setting.option.resume.prompt"}, 
						{"radioButton19", "setting.option.resume.ask"},
						{"radioButton18", "setting.option.resume.start"},

						{"tabPage2", "setting.dvdplayer.video.btn.setting" },
						{"groupBox6", "dvdsetting.video.closed.caption.title"},
						{"radioButton11", "dvdsetting.video.closed.caption.mute"},
						{"radioButton12", "dvdsetting.video.closed.caption.always"},
						{"radioButton13", "dvdsetting.video.closed.caption.off"},
						{"groupBox7", "dvdsetting.video.dxva.title"},
						{"radioButton14", "dvdsetting.video.dxva.use"},
						{"radioButton15", "dvdsetting.video.dxva.no"},
						{"groupBox12", "tips.transpane.videostretch.title"},
						{"radioButton27", "transpane.videostretch.wide"},
						{"radioButton26", "transpane.videostretch.cinema"},
						{"radioButton25", "transpane.videostretch.zoom"},

						{"DVD", "setting.dvd.title"}, 
						{"label1", "settings.dvdplayer.defaultdriver"}, 
						{"label2", "setting.general.mousewheel.title"}, 
						{"label3", "setting.general.interactual.title"},
						
						{"tabPage4", "setting.dvdplayer.audio.btn.setting"},
						{"label6", "dvdsetting.audio.output.title"},
						{"checkBoxLFE", "dvdsetting.audio.lfe.title"},
						{"checkBoxEX", "dvdsetting.audio.dolby.ex.title"},
						{"checkBoxDTSEs", "dvdsetting.audio.dtses.title"},
						{"checkBoxDTS96KHZ", "dvdsetting.audio.dtsdecoding.title"},
						{"label4", "dvdsetting.process.mode.title"},
						{"radio_Reference", "dvdsetting.audio.virspeaker.reference"},
						{"radio_Wide", "dvdsetting.audio.virspeaker.wide"},
						
						{"tabPage5", "setting.dvdplayer.language.btn.setting"},
						{"label8", "setting.dvdplayer.language.audio.title"}, 
						{"label9", "setting.dvdplayer.language.subtitles.title"},
						
						{"button1", "button.ok"}, {"button2", "button.cancel"}, 
						{"Apply", "button.apply"}};
		#endregion
		#region InitializeComponent
		/// <summary>
		/// Builds the layout, sets the default checked radios and wires each control's change event
		/// to a per-tab handler. The wiring is why later value loading must happen while m_bLoad is
		/// still false.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.radioButton5 = new System.Windows.Forms.RadioButton();
			this.radioButton6 = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.groupBox9 = new System.Windows.Forms.GroupBox();
			this.radioButton18 = new System.Windows.Forms.RadioButton();
			this.radioButton19 = new System.Windows.Forms.RadioButton();
			this.radioButton20 = new System.Windows.Forms.RadioButton();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.radioButton16 = new System.Windows.Forms.RadioButton();
			this.radioButton17 = new System.Windows.Forms.RadioButton();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.groupBox12 = new System.Windows.Forms.GroupBox();
			this.radioButton25 = new System.Windows.Forms.RadioButton();
			this.radioButton26 = new System.Windows.Forms.RadioButton();
			this.radioButton27 = new System.Windows.Forms.RadioButton();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.radioButton15 = new System.Windows.Forms.RadioButton();
			this.radioButton14 = new System.Windows.Forms.RadioButton();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.radioButton13 = new System.Windows.Forms.RadioButton();
			this.radioButton12 = new System.Windows.Forms.RadioButton();
			this.radioButton11 = new System.Windows.Forms.RadioButton();
			this.DVD = new System.Windows.Forms.TabPage();
			this.comboBox3 = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.groupBox_VirSpeakerMode = new System.Windows.Forms.GroupBox();
			this.radio_Reference = new System.Windows.Forms.RadioButton();
			this.radio_Wide = new System.Windows.Forms.RadioButton();
			this.checkBoxDTSEs = new System.Windows.Forms.CheckBox();
			this.checkBoxDTS96KHZ = new System.Windows.Forms.CheckBox();
			this.checkBoxEX = new System.Windows.Forms.CheckBox();
			this.checkBoxLFE = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.comboBox6 = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.comboBox10 = new System.Windows.Forms.ComboBox();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.comboBox9 = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.comboBox8 = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.Apply = new System.Windows.Forms.Button();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.groupBox9.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.groupBox12.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.DVD.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.groupBox_VirSpeakerMode.SuspendLayout();
			this.tabPage5.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.DVD);
			this.tabControl1.Controls.Add(this.tabPage4);
			this.tabControl1.Controls.Add(this.tabPage5);
			this.tabControl1.Location = new System.Drawing.Point(8, 16);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(352, 328);
			this.tabControl1.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.groupBox3);
			this.tabPage1.Controls.Add(this.groupBox1);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(344, 302);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "General";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.radioButton5);
			this.groupBox3.Controls.Add(this.radioButton6);
			this.groupBox3.Location = new System.Drawing.Point(16, 100);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(304, 48);
			this.groupBox3.TabIndex = 3;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Display Tooltips";
			// 
			// radioButton5
			// 
			this.radioButton5.Location = new System.Drawing.Point(144, 24);
			this.radioButton5.Name = "radioButton5";
			this.radioButton5.Size = new System.Drawing.Size(104, 16);
			this.radioButton5.TabIndex = 1;
			this.radioButton5.Text = "No";
			this.radioButton5.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged_General);
			// 
			// radioButton6
			// 
			this.radioButton6.Checked = true;
			this.radioButton6.Location = new System.Drawing.Point(16, 24);
			this.radioButton6.Name = "radioButton6";
			this.radioButton6.Size = new System.Drawing.Size(88, 16);
			this.radioButton6.TabIndex = 0;
			this.radioButton6.TabStop = true;
			this.radioButton6.Text = "Yes";
			this.radioButton6.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged_General);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioButton2);
			this.groupBox1.Controls.Add(this.radioButton1);
			this.groupBox1.Location = new System.Drawing.Point(16, 20);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(304, 48);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Application Startup Window State";
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(144, 24);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(104, 16);
			this.radioButton2.TabIndex = 1;
			this.radioButton2.Text = "Normal";
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged_General);
			// 
			// radioButton1
			// 
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(16, 24);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(88, 16);
			this.radioButton1.TabIndex = 0;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "Full-screen";
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged_General);
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.groupBox9);
			this.tabPage3.Controls.Add(this.groupBox8);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(344, 302);
			this.tabPage3.TabIndex = 3;
			this.tabPage3.Text = "Playback Options";
			// 
			// groupBox9
			// 
			this.groupBox9.Controls.Add(this.radioButton18);
			this.groupBox9.Controls.Add(this.radioButton19);
			this.groupBox9.Controls.Add(this.radioButton20);
			this.groupBox9.Location = new System.Drawing.Point(8, 80);
			this.groupBox9.Name = "groupBox9";
			this.groupBox9.Size = new System.Drawing.Size(304, 112);
			this.groupBox9.TabIndex = 5;
			this.groupBox9.TabStop = false;
			this.groupBox9.Text = "Resume Playback of Previously Viewed Title";
			// 
			// radioButton18
			// 
			this.radioButton18.Location = new System.Drawing.Point(8, 80);
			this.radioButton18.Name = "radioButton18";
			this.radioButton18.Size = new System.Drawing.Size(248, 24);
			this.radioButton18.TabIndex = 2;
			this.radioButton18.Text = "Always Resume";
			this.radioButton18.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged_PlayBack);
			// 
			// radioButton19
			// 
			this.radioButton19.Location = new System.Drawing.Point(8, 52);
			this.radioButton19.Name = "radioButton19";
			this.radioButton19.Size = new System.Drawing.Size(248, 24);
			this.radioButton19.TabIndex = 1;
			this.radioButton19.Text = "Always Start From Begining";
			this.radioButton19.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged_PlayBack);
			// 
			// radioButton20
			// 
			this.radioButton20.Checked = true;
			this.radioButton20.Location = new System.Drawing.Point(8, 24);
			this.radioButton20.Name = "radioButton20";
			this.radioButton20.Size = new System.Drawing.Size(248, 24);
			this.radioButton20.TabIndex = 0;
			this.radioButton20.TabStop = true;
			this.radioButton20.Text = "Prompt";
			this.radioButton20.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged_PlayBack);
			// 
			// groupBox8
			// 
			this.groupBox8.Controls.Add(this.radioButton16);
			this.groupBox8.Controls.Add(this.radioButton17);
			this.groupBox8.Location = new System.Drawing.Point(8, 5);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(304, 48);
			this.groupBox8.TabIndex = 4;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "Set as Default DVD Player";
			// 
			// radioButton16
			// 
			this.radioButton16.Location = new System.Drawing.Point(144, 24);
			this.radioButton16.Name = "radioButton16";
			this.radioButton16.Size = new System.Drawing.Size(104, 16);
			this.radioButton16.TabIndex = 1;
			this.radioButton16.Text = "No";
			this.radioButton16.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged_PlayBack);
			// 
			// radioButton17
			// 
			this.radioButton17.Checked = true;
			this.radioButton17.Location = new System.Drawing.Point(16, 24);
			this.radioButton17.Name = "radioButton17";
			this.radioButton17.Size = new System.Drawing.Size(88, 16);
			this.radioButton17.TabIndex = 0;
			this.radioButton17.TabStop = true;
			this.radioButton17.Text = "Yes";
			this.radioButton17.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged_PlayBack);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.groupBox12);
			this.tabPage2.Controls.Add(this.groupBox7);
			this.tabPage2.Controls.Add(this.groupBox6);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(344, 302);
			this.tabPage2.TabIndex = 2;
			this.tabPage2.Text = "Video";
			// 
			// groupBox12
			// 
			this.groupBox12.Controls.Add(this.radioButton25);
			this.groupBox12.Controls.Add(this.radioButton26);
			this.groupBox12.Controls.Add(this.radioButton27);
			this.groupBox12.Location = new System.Drawing.Point(24, 192);
			this.groupBox12.Name = "groupBox12";
			this.groupBox12.Size = new System.Drawing.Size(304, 104);
			this.groupBox12.TabIndex = 2;
			this.groupBox12.TabStop = false;
			this.groupBox12.Text = "Video Stretch";
			// 
			// radioButton25
			// 
			this.radioButton25.Checked = true;
			this.radioButton25.Location = new System.Drawing.Point(8, 72);
			this.radioButton25.Name = "radioButton25";
			this.radioButton25.Size = new System.Drawing.Size(248, 24);
			this.radioButton25.TabIndex = 2;
			this.radioButton25.TabStop = true;
			this.radioButton25.Text = "Wide Zoom";
			this.radioButton25.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged_Video);
			// 
			// radioButton26
			// 
			this.radioButton26.Location = new System.Drawing.Point(8, 48);
			this.radioButton26.Name = "radioButton26";
			this.radioButton26.Size = new System.Drawing.Size(248, 24);
			this.radioButton26.TabIndex = 1;
			this.radioButton26.Text = "Wide Cinema";
			this.radioButton26.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged_Video);
			// 
			// radioButton27
			// 
			this.radioButton27.Location = new System.Drawing.Point(8, 24);
			this.radioButton27.Name = "radioButton27";
			this.radioButton27.Size = new System.Drawing.Size(248, 24);
			this.radioButton27.TabIndex = 0;
			this.radioButton27.Text = "Wide";
			this.radioButton27.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged_Video);
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.radioButton15);
			this.groupBox7.Controls.Add(this.radioButton14);
			this.groupBox7.Location = new System.Drawing.Point(24, 112);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(304, 72);
			this.groupBox7.TabIndex = 1;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "Hardware Acceleration(DXVA)";
			// 
			// radioButton15
			// 
			this.radioButton15.Location = new System.Drawing.Point(8, 40);
			this.radioButton15.Name = "radioButton15";
			this.radioButton15.Size = new System.Drawing.Size(248, 24);
			this.radioButton15.TabIndex = 1;
			this.radioButton15.Text = "Off";
			this.radioButton15.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged_Video);
			// 
			// radioButton14
			// 
			this.radioButton14.Checked = true;
			this.radioButton14.Location = new System.Drawing.Point(8, 16);
			this.radioButton14.Name = "radioButton14";
			this.radioButton14.Size = new System.Drawing.Size(248, 24);
			this.radioButton14.TabIndex = 0;
			this.radioButton14.TabStop = true;
			this.radioButton14.Text = "Use If Available";
			this.radioButton14.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged_Video);
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.radioButton13);
			this.groupBox6.Controls.Add(this.radioButton12);
			this.groupBox6.Controls.Add(this.radioButton11);
			this.groupBox6.Location = new System.Drawing.Point(24, 8);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(304, 96);
			this.groupBox6.TabIndex = 0;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Closed Captions";
			// 
			// radioButton13
			// 
			this.radioButton13.Checked = true;
			this.radioButton13.Location = new System.Drawing.Point(8, 64);
			this.radioButton13.Name = "radioButton13";
			this.radioButton13.Size = new System.Drawing.Size(248, 24);
			this.radioButton13.TabIndex = 2;
			this.radioButton13.TabStop = true;
			this.radioButton13.Text = "Off";
			this.radioButton13.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged_Video);
			// 
			// radioButton12
			// 
			this.radioButton12.Location = new System.Drawing.Point(8, 40);
			this.radioButton12.Name = "radioButton12";
			this.radioButton12.Size = new System.Drawing.Size(248, 24);
			this.radioButton12.TabIndex = 1;
			this.radioButton12.Text = "Always Show When Available";
			this.radioButton12.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged_Video);
			// 
			// radioButton11
			// 
			this.radioButton11.Location = new System.Drawing.Point(8, 16);
			this.radioButton11.Name = "radioButton11";
			this.radioButton11.Size = new System.Drawing.Size(248, 24);
			this.radioButton11.TabIndex = 0;
			this.radioButton11.Text = "Show When Muted";
			this.radioButton11.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged_Video);
			// 
			// DVD
			// 
			this.DVD.Controls.Add(this.comboBox3);
			this.DVD.Controls.Add(this.label3);
			this.DVD.Controls.Add(this.comboBox2);
			this.DVD.Controls.Add(this.label2);
			this.DVD.Controls.Add(this.label1);
			this.DVD.Controls.Add(this.comboBox1);
			this.DVD.Location = new System.Drawing.Point(4, 22);
			this.DVD.Name = "DVD";
			this.DVD.Size = new System.Drawing.Size(344, 302);
			this.DVD.TabIndex = 1;
			this.DVD.Text = "DVD";
			// 
			// comboBox3
			// 
			this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox3.Location = new System.Drawing.Point(16, 192);
			this.comboBox3.Name = "comboBox3";
			this.comboBox3.Size = new System.Drawing.Size(184, 21);
			this.comboBox3.TabIndex = 5;
			this.comboBox3.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged_DVDGeneral);
			this.comboBox3.DropDown += new System.EventHandler(this.AdjustWidthComboBox_DropDown);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 168);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(312, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Display InterActual Contentwhen available)";
			// 
			// comboBox2
			// 
			this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox2.Location = new System.Drawing.Point(16, 112);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(184, 21);
			this.comboBox2.TabIndex = 3;
			this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged_DVDGeneral);
			this.comboBox2.DropDown += new System.EventHandler(this.AdjustWidthComboBox_DropDown);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 88);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(320, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Mouse Wheel Behavior";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(320, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Default DVD Player Drive";
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Location = new System.Drawing.Point(16, 40);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(184, 21);
			this.comboBox1.TabIndex = 0;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged_DVDGeneral);
			this.comboBox1.DropDown += new System.EventHandler(this.AdjustWidthComboBox_DropDown);
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.groupBox_VirSpeakerMode);
			this.tabPage4.Controls.Add(this.checkBoxDTSEs);
			this.tabPage4.Controls.Add(this.checkBoxDTS96KHZ);
			this.tabPage4.Controls.Add(this.checkBoxEX);
			this.tabPage4.Controls.Add(this.checkBoxLFE);
			this.tabPage4.Controls.Add(this.label4);
			this.tabPage4.Controls.Add(this.pictureBox1);
			this.tabPage4.Controls.Add(this.comboBox6);
			this.tabPage4.Controls.Add(this.label6);
			this.tabPage4.Controls.Add(this.comboBox10);
			this.tabPage4.Location = new System.Drawing.Point(4, 22);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new System.Drawing.Size(344, 302);
			this.tabPage4.TabIndex = 4;
			this.tabPage4.Text = "Audio";
			// 
			// groupBox_VirSpeakerMode
			// 
			this.groupBox_VirSpeakerMode.Controls.Add(this.radio_Reference);
			this.groupBox_VirSpeakerMode.Controls.Add(this.radio_Wide);
			this.groupBox_VirSpeakerMode.Location = new System.Drawing.Point(8, 120);
			this.groupBox_VirSpeakerMode.Name = "groupBox_VirSpeakerMode";
			this.groupBox_VirSpeakerMode.Size = new System.Drawing.Size(328, 48);
			this.groupBox_VirSpeakerMode.TabIndex = 14;
			this.groupBox_VirSpeakerMode.TabStop = false;
			this.groupBox_VirSpeakerMode.Visible = false;
			// 
			// radio_Reference
			// 
			this.radio_Reference.Checked = true;
			this.radio_Reference.Location = new System.Drawing.Point(8, 16);
			this.radio_Reference.Name = "radio_Reference";
			this.radio_Reference.Size = new System.Drawing.Size(160, 24);
			this.radio_Reference.TabIndex = 1;
			this.radio_Reference.TabStop = true;
			this.radio_Reference.Text = "radioButton4";
			this.radio_Reference.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged_Audio);
			// 
			// radio_Wide
			// 
			this.radio_Wide.Location = new System.Drawing.Point(184, 16);
			this.radio_Wide.Name = "radio_Wide";
			this.radio_Wide.Size = new System.Drawing.Size(120, 24);
			this.radio_Wide.TabIndex = 0;
			this.radio_Wide.Text = "radioButton3";
			this.radio_Wide.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged_Audio);
			// 
			// checkBoxDTSEs
			// 
			this.checkBoxDTSEs.Enabled = false;
			this.checkBoxDTSEs.Location = new System.Drawing.Point(8, 240);
			this.checkBoxDTSEs.Name = "checkBoxDTSEs";
			this.checkBoxDTSEs.Size = new System.Drawing.Size(272, 24);
			this.checkBoxDTSEs.TabIndex = 13;
			this.checkBoxDTSEs.Text = "checkBox3";
			this.checkBoxDTSEs.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged_Audio);
			// 
			// checkBoxDTS96KHZ
			// 
			this.checkBoxDTS96KHZ.Enabled = false;
			this.checkBoxDTS96KHZ.Location = new System.Drawing.Point(8, 272);
			this.checkBoxDTS96KHZ.Name = "checkBoxDTS96KHZ";
			this.checkBoxDTS96KHZ.Size = new System.Drawing.Size(272, 24);
			this.checkBoxDTS96KHZ.TabIndex = 12;
			this.checkBoxDTS96KHZ.Text = "checkBox2";
			this.checkBoxDTS96KHZ.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged_Audio);
			// 
			// checkBoxEX
			// 
			this.checkBoxEX.Enabled = false;
			this.checkBoxEX.Location = new System.Drawing.Point(8, 208);
			this.checkBoxEX.Name = "checkBoxEX";
			this.checkBoxEX.Size = new System.Drawing.Size(272, 24);
			this.checkBoxEX.TabIndex = 11;
			this.checkBoxEX.Text = "checkBox1";
			this.checkBoxEX.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged_Audio);
			// 
			// checkBoxLFE
			// 
			this.checkBoxLFE.Location = new System.Drawing.Point(8, 176);
			this.checkBoxLFE.Name = "checkBoxLFE";
			this.checkBoxLFE.Size = new System.Drawing.Size(272, 24);
			this.checkBoxLFE.TabIndex = 10;
			this.checkBoxLFE.Text = "Enable Low Frequency Effect(LFE)";
			this.checkBoxLFE.CheckedChanged += new System.EventHandler(this.checkBoxLFE_CheckedChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 72);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(224, 16);
			this.label4.TabIndex = 9;
			this.label4.Text = "Processing Mode";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(220, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(117, 81);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 6;
			this.pictureBox1.TabStop = false;
			// 
			// comboBox6
			// 
			this.comboBox6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox6.Location = new System.Drawing.Point(8, 40);
			this.comboBox6.Name = "comboBox6";
			this.comboBox6.Size = new System.Drawing.Size(208, 21);
			this.comboBox6.TabIndex = 1;
			this.comboBox6.SelectedIndexChanged += new System.EventHandler(this.comboBox6_SelectedIndexChanged);
			this.comboBox6.SelectionChangeCommitted += new System.EventHandler(this.comboBox6_SelectionChangeCommitted);
			this.comboBox6.DropDown += new System.EventHandler(this.AdjustWidthComboBox_DropDown);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 8);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(224, 16);
			this.label6.TabIndex = 0;
			this.label6.Text = "Audio Output";
			// 
			// comboBox10
			// 
			this.comboBox10.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox10.Location = new System.Drawing.Point(8, 96);
			this.comboBox10.Name = "comboBox10";
			this.comboBox10.Size = new System.Drawing.Size(208, 21);
			this.comboBox10.TabIndex = 8;
			this.comboBox10.SelectedIndexChanged += new System.EventHandler(this.comboBox10_SelectedIndexChanged);
			this.comboBox10.DropDown += new System.EventHandler(this.AdjustWidthComboBox_DropDown);
			// 
			// tabPage5
			// 
			this.tabPage5.Controls.Add(this.comboBox9);
			this.tabPage5.Controls.Add(this.label9);
			this.tabPage5.Controls.Add(this.comboBox8);
			this.tabPage5.Controls.Add(this.label8);
			this.tabPage5.Location = new System.Drawing.Point(4, 22);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Size = new System.Drawing.Size(344, 302);
			this.tabPage5.TabIndex = 5;
			this.tabPage5.Text = "Language";
			// 
			// comboBox9
			// 
			this.comboBox9.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox9.Location = new System.Drawing.Point(8, 120);
			this.comboBox9.Name = "comboBox9";
			this.comboBox9.Size = new System.Drawing.Size(208, 21);
			this.comboBox9.TabIndex = 5;
			this.comboBox9.SelectedIndexChanged += new System.EventHandler(this.comboBox4_SelectedIndexChanged_Lang);
			this.comboBox9.DropDown += new System.EventHandler(this.AdjustWidthComboBox_DropDown);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 96);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(224, 16);
			this.label9.TabIndex = 4;
			this.label9.Text = "Preferred Subtitles Language";
			// 
			// comboBox8
			// 
			this.comboBox8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox8.Location = new System.Drawing.Point(8, 48);
			this.comboBox8.Name = "comboBox8";
			this.comboBox8.Size = new System.Drawing.Size(208, 21);
			this.comboBox8.TabIndex = 3;
			this.comboBox8.SelectedIndexChanged += new System.EventHandler(this.comboBox4_SelectedIndexChanged_Lang);
			this.comboBox8.DropDown += new System.EventHandler(this.AdjustWidthComboBox_DropDown);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(224, 16);
			this.label8.TabIndex = 2;
			this.label8.Text = "Preferred Audio Language";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(152, 352);
			this.button1.Name = "button1";
			this.button1.TabIndex = 1;
			this.button1.Text = "OK";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(264, 352);
			this.button2.Name = "button2";
			this.button2.TabIndex = 2;
			this.button2.Text = "Cancel";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// Apply
			// 
			this.Apply.Enabled = false;
			this.Apply.Location = new System.Drawing.Point(32, 352);
			this.Apply.Name = "Apply";
			this.Apply.TabIndex = 3;
			this.Apply.Text = "Apply";
			this.Apply.Click += new System.EventHandler(this.Apply_Click);
			// 
			// SettingDialog
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.button2;
			this.ClientSize = new System.Drawing.Size(376, 384);
			this.Controls.Add(this.Apply);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.tabControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Setting";
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SettingDialog_HelpRequested);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.groupBox9.ResumeLayout(false);
			this.groupBox8.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.groupBox12.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.DVD.ResumeLayout(false);
			this.tabPage4.ResumeLayout(false);
			this.groupBox_VirSpeakerMode.ResumeLayout(false);
			this.tabPage5.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region Initialize Register
		/// <summary>
		/// Localizes the form and loads every tab. Callers must invoke it after
		/// InitializeComponent.
		/// </summary>
		protected void InitRegister()
		{
			// Set Caption
			Text = ResourceManager.theResourceManager.GetString(Assembly, "button.setting");

			// Set controls text
			for(int i=0;i<CTRL_RES.GetLength(0);i++)
			{
				// Searches recursively, because most controls sit inside tab pages and group boxes
				// rather than directly on the form.
				Control	ctrl = GetControlByName(this, CTRL_RES[i,0], true);

				if (ctrl != null)
					ctrl.Text = ResourceManager.theResourceManager.GetString(Assembly, CTRL_RES[i,1]);
			}

			// Each Regist step sets control values, which fires CheckedChanged or
			// SelectedIndexChanged; those handlers do nothing yet because m_bLoad is still false.
			RegistGeneral();
			RegistDVDGeneral();
			RegistVideoSetting();
			RegistPlayback();
			RegistAudioSetting();
			RegistLanguage();

			// From here on, any change to a control marks its tab as changed and enables Apply.
			m_bLoad = true;
		}

		/// <summary>
		/// Only tabs whose flag is set are written back, so untouched tabs leave SettingArgu
		/// unchanged. The fixed order General, DVD, Video, Playback, Audio, Language decides which
		/// player refresh runs first.
		/// </summary>
		private void AcceptSettings()
		{
			if ((m_nChangeStatus & CHG_General) != CHG_None)
				AcceptGeneral();
			if ((m_nChangeStatus & CHG_DVD) != CHG_None)
				AcceptDVDGeneral();
			if ((m_nChangeStatus & CHG_Video) != CHG_None)
				AcceptVideoSetting();
			if ((m_nChangeStatus & CHG_Playback) != CHG_None)
				AcceptPlayback();
			if ((m_nChangeStatus & CHG_Audio) != CHG_None)
				AcceptAudioSetting();
			if ((m_nChangeStatus & CHG_Language) != CHG_None)
				AcceptLanguage();
		}

		/// <summary>
		/// Depth-first search by Name that returns the first match in control-collection order, or
		/// null when nothing matches. With bRecur false, only the direct children are checked.
		/// </summary>
		public Control GetControlByName(Control parent, string name, bool bRecur)
		{
			Control	ctrl = null;
			for(int i=0;i<parent.Controls.Count;i++)
			{
				if (parent.Controls[i].Name == name)
				{
					ctrl = parent.Controls[i];
					break;
				}
				else if (bRecur && parent.Controls[i].Controls.Count > 0)
				{
					// Stops in the first child subtree that contains the name, so a control with
					// the same name under a later sibling is never reached.
					ctrl = GetControlByName(parent.Controls[i], name, bRecur);
					if (ctrl != null)
						break;
				}
			}
			return ctrl;
		}
		#endregion
		#region  General General Settings
		/// <summary>
		/// A stored 0 checks the first radio of each pair (radioButton1, radioButton6), and any
		/// other value checks the second.
		/// </summary>
		private void RegistGeneral()
		{
			// Startup Window State
			if (SettingArgu.GeneralSetting_WinState == 0)
				radioButton1.Checked = true;
			else
				radioButton2.Checked = true;

			if (SettingArgu.DVDSetting_General_Show_Tips == 0)
				radioButton6.Checked = true;
			else
				radioButton5.Checked = true;
		}

		private void AcceptGeneral()
		{
			// Writes 0 for the first radio and 1 otherwise, so a stored 2 would come back as 1
			// after an edit.
			SettingArgu.GeneralSetting_WinState = radioButton1.Checked ? 0 : 1;
			SettingArgu.DVDSetting_General_Show_Tips = radioButton6.Checked ? 0 : 1;
		}

		/// <summary>
		/// Shared by both General radio pairs. Switching a radio fires CheckedChanged twice (once
		/// on the unchecked radio, once on the checked one); OR-ing the flag makes the repeat
		/// harmless.
		/// </summary>
		private void radioButton_CheckedChanged_General(object sender, System.EventArgs e)
		{
			if (m_bLoad)
			{
				// Called before the flag is set, because MentionSettingChange enables Apply only
				// while the status is still CHG_None.
				MentionSettingChange();
				m_nChangeStatus |= CHG_General;
			}
		}
		#endregion
		#region DVD Setting
		/// <summary>
		/// Holds drive names in the same order as the comboBox1 items, so a combo index maps
		/// straight back to a drive string in AcceptDVDGeneral.
		/// </summary>
		StringCollection DiscDriverString	= null;

		private void RegistDVDGeneral()
		{
			// Default DVD Player Drive
			DiscDriverString = new StringCollection();
			DriverInfo driverinfo = new DriverInfo();
			DiscDriverString = driverinfo.GetAllCDDrivers();
            
			// With no drives, the row is hidden and comboBox1 has no selection; AcceptDVDGeneral
			// checks Count again, so it never indexes an empty collection.
			if (DiscDriverString.Count > 0)
			{
				foreach(string str in DiscDriverString)
					comboBox1.Items.Add(str);

				string	sDriver = SettingArgu.GeneralSetting_DVDPlayer_DefaultDriver;
				int	index = DiscDriverString.IndexOf(sDriver);
				// A stored drive that is no longer listed falls back to the first drive; for
				// example, a stored "E:\" with only "D:\" listed gives index 0.
				if (index < 0)
					index = 0;
				comboBox1.SelectedIndex = index;
			}
			else
			{
				label1.Visible = false;
				comboBox1.Visible = false;
			}

			// Mouse Wheel
			comboBox2.Items.Add(ResourceManager.theResourceManager.GetString(Assembly, "setting.mousewheel.none"));
			comboBox2.Items.Add(ResourceManager.theResourceManager.GetString(Assembly, "setting.mousewheel.step.fast"));
			comboBox2.Items.Add(ResourceManager.theResourceManager.GetString(Assembly, "setting.mousewheel.step.all"));
			comboBox2.Items.Add(ResourceManager.theResourceManager.GetString(Assembly, "setting.mousewheel.volume"));
			comboBox2.Items.Add(ResourceManager.theResourceManager.GetString(Assembly, "setting.mousewheel.next"));

			// The stored value is used directly as a list position, so it must lie in 0..4 to
			// match the five items added above; SelectedIndex throws for values outside that
			// range.
			comboBox2.SelectedIndex = SettingArgu.DVDSetting_General_Mouse_Wheel;

			// Interactual
			if (D3DApp.theApp.IsIASupporting)
			{
				// Items are added in the order Yes, No, Prompt. ConvertIndex swaps positions 0 and
				// 1 against the stored value in both directions: stored 0 selects position 1,
				// stored 1 selects position 0, and stored 2 selects position 2.
				comboBox3.Items.Add(ResourceManager.theResourceManager.GetString(Assembly, "setting.Yes.title"));
				comboBox3.Items.Add(ResourceManager.theResourceManager.GetString(Assembly, "setting.No.title"));
				comboBox3.Items.Add(ResourceManager.theResourceManager.GetString(Assembly, "setting.option.resume.prompt"));
			
				comboBox3.SelectedIndex = ConvertIndex(SettingArgu.GeneralSetting_DVDPlayer_InteractualContents);
			}
			else
			{
				// The row is hidden, and AcceptDVDGeneral skips this value under the same
				// IsIASupporting test.
				label3.Visible = false;
				comboBox3.Visible = false;
			}
		}

		private void AcceptDVDGeneral()
		{
			if (DiscDriverString.Count > 0)
				SettingArgu.GeneralSetting_DVDPlayer_DefaultDriver = DiscDriverString[comboBox1.SelectedIndex];

			SettingArgu.DVDSetting_General_Mouse_Wheel = comboBox2.SelectedIndex;

			if (D3DApp.theApp.IsIASupporting)
			{
				// Converted back through ConvertIndex, so the swap round-trips: position 1 stores
				// 0.
				SettingArgu.GeneralSetting_DVDPlayer_InteractualContents = ConvertIndex(comboBox3.SelectedIndex);
			}
		}

		/// <summary>
		/// Shared by all three DVD-tab combos.
		/// </summary>
		private void comboBox_SelectedIndexChanged_DVDGeneral(object sender, System.EventArgs e)
		{
			if (m_bLoad)
			{
				MentionSettingChange();
				m_nChangeStatus |= CHG_DVD;
			}
		}

		// Swaps 0 and 1 between the stored value and the list position
		private int ConvertIndex(int value)
		{
			int	nIndex = value;
			// Values other than 0 and 1 pass through unchanged (2 stays 2), so applying the method
			// twice returns the input.
			if (nIndex == 0)
				nIndex = 1;
			else if (nIndex == 1)
				nIndex = 0;
			return nIndex;
		}
		#endregion
		#region Video Setting

		/// <summary>
		/// Closed caption 0, 1 and 2 check radioButton13, 12 and 11, and stretch 0, 1 and 2 check
		/// radioButton27, 26 and 25. Any other stored value leaves the initial defaults
		/// (radioButton13, radioButton25) checked.
		/// </summary>
		private void RegistVideoSetting()
		{
			switch (SettingArgu.DVDSetting_Video_Closed_Caption)
			{
				case 0:
					radioButton13.Checked = true;
					break;
				case 1:
					radioButton12.Checked = true;
					break;
				case 2:
					radioButton11.Checked = true;
					break;
				default:
					break;
			}

			switch(SettingArgu.DVDSetting_Video_Stretch_Mode)
			{
				case 0:
					radioButton27.Checked = true;
					break;
				case 1:
					radioButton26.Checked = true;
					break;
				case 2:
					radioButton25.Checked = true;
					break;
				default:
					break;
			}
			
			// Not running on Vista
			if (!D3DApp.theApp.RunningInVISTA)
			{
				// A stored 0 checks radioButton15 (Off), and any other value checks radioButton14.
				if (SettingArgu.DVDSetting_Video_Hardware_Acceleration == 0)
					radioButton15.Checked = true;
				else
					radioButton14.Checked = true;
			}
			else
			{
				// When the group is hidden, its radios keep their initial state, and
				// AcceptVideoSetting skips them under the same RunningInVISTA test.
				groupBox7.Visible = false;
			}
		}

		private void AcceptVideoSetting()
		{
			// Falls through to 2 when neither of the first two radios is checked, so radioButton11
			// never needs its own test.
			if (radioButton13.Checked)
			{
				SettingArgu.DVDSetting_Video_Closed_Caption = 0;
			}
			else if (radioButton12.Checked)
			{
				SettingArgu.DVDSetting_Video_Closed_Caption = 1;
			}
			else
			{
				SettingArgu.DVDSetting_Video_Closed_Caption = 2;
			}
			
			// Unlike the closed caption block, if none of these three radios is checked the stored
			// stretch mode is left as it was.
			if (radioButton27.Checked)
			{
				SettingArgu.DVDSetting_Video_Stretch_Mode = 0;
			}
			else if (radioButton26.Checked)
			{
				SettingArgu.DVDSetting_Video_Stretch_Mode = 1;
			}
			else if (radioButton25.Checked)
			{
				SettingArgu.DVDSetting_Video_Stretch_Mode = 2;
			}

			if (!D3DApp.theApp.RunningInVISTA)
			{
				try
				{
					// The value is written only when it differs from the stored one, and any
					// exception is swallowed, so the rest of the video accept still runs.
					int	nValue = radioButton15.Checked ? 0 : 1;
				
					if (nValue != SettingArgu.DVDSetting_Video_Hardware_Acceleration)
					{
						SettingArgu.DVDSetting_Video_Hardware_Acceleration = nValue;
					} 
				}
				catch {}		
			}

			// Accept In Playing Dialog Closed Caption
			if (D3DApp.theApp.player != null && D3DApp.theApp.player is BasicPlayer)
			{
                // A DiscPlayer also reloads closed captions; any other BasicPlayer refreshes only
                // the stretch mode.
                if (D3DApp.theApp.player is VelmeNix.Controls.DiscPlayer)
                {
                    (D3DApp.theApp.player as  VelmeNix.Controls.DiscPlayer).InitializeClosedCaption();
                }
				(D3DApp.theApp.player as BasicPlayer).InitializeStretchMode();
				// Returning here means the IAPlaybackPane branch below runs only when no
				// BasicPlayer is active.
				return;
			}

			// Accept In IA Playback Closed Caption
			if (D3DApp.theApp.IsIAPlaying && D3DApp.theApp.View.CurrentPane is IAPlaybackPane)
			{
				(D3DApp.theApp.View.CurrentPane as IAPlaybackPane).InitializeClosedCaption();
			}
		}

		private void radioButton_CheckedChanged_Video(object sender, System.EventArgs e)
		{
			if (m_bLoad)
			{
				MentionSettingChange();
				m_nChangeStatus |= CHG_Video;
			}
		}
		#endregion
		#region Playback Setting
		/// <summary>
		/// AutoPlay 0 checks radioButton17, and any other value checks radioButton16. Resume values
		/// 0, 1 and 2 check radioButton20, 18 and 19, which differs from the on-screen order: value
		/// 1 is the bottom radio.
		/// </summary>
		private void RegistPlayback()
		{
			if (SettingArgu.DVDSetting_Option_AutoPlay == 0)
				radioButton17.Checked = true;
			else
				radioButton16.Checked = true;

			switch (SettingArgu.DVDSetting_Option_Resume)
			{
				case 0:
					radioButton20.Checked = true;
					break;
				case 1:
					radioButton18.Checked = true;
					break;
				case 2:
					radioButton19.Checked = true;
					break;
				default:
					break;
			}
		}

		private void AcceptPlayback()
		{
			SettingArgu.DVDSetting_Option_AutoPlay = radioButton17.Checked ? 0 : 1;

			// Mirrors the load mapping; if no resume radio is checked, the stored value is kept.
			if (radioButton20.Checked)
				SettingArgu.DVDSetting_Option_Resume = 0;
			else if (radioButton18.Checked)
				SettingArgu.DVDSetting_Option_Resume = 1;
			else if (radioButton19.Checked)
				SettingArgu.DVDSetting_Option_Resume = 2;
		}

		private void radioButton_CheckedChanged_PlayBack(object sender, System.EventArgs e)
		{
			if (m_bLoad)
			{
				MentionSettingChange();
				m_nChangeStatus |= CHG_Playback;
			}
		}

		private void comboBox4_SelectedIndexChanged_PlayBack(object sender, System.EventArgs e)
		{
			if (m_bLoad)
			{
				MentionSettingChange();
				m_nChangeStatus |= CHG_Playback;
			}
		}
		#endregion
		#region Audio Setting
		/// <summary>
		/// Maps a comboBox6 row position (int key) to its SMP_AUDIO_OUTPUT value, filled by
		/// GetAudioOutput; every lookup by comboBox6 index goes through this map.
		/// </summary>
		private ListDictionary	m_nAvailableOutput = null;
		/// <summary>
		/// Created once per dialog in RegistAudioSetting and reused to build AudioCommonSetting and
		/// to list audio renderers.
		/// </summary>
		private SonicTexturePlayer	player = null;

		private void RegistAudioSetting()
		{
			// Audio Output
			m_nAvailableOutput = new ListDictionary();
            player = new BelleNex.SonicTexturePlayerClass();
			
			// Must run before the SelectedAudioOutput call below, because GetAudioOutput creates
			// audioCommonSetting.
			GetAudioOutput();

			// The current output is matched against the map values to find which comboBox6 row to
			// select; if nothing matches, row 0 is used.
			int	nDriverOutput = audioCommonSetting.SelectedAudioOutput();
			int	nValue = 0;

			foreach(DictionaryEntry entry in m_nAvailableOutput)
			{
				if ((int)entry.Value == nDriverOutput)
				{
					nValue = (int)entry.Key;
					break;
				}
			}

			// The surround variant has no row of its own, so that output selects the two-speaker
			// row; comboBox6_SelectedIndexChanged then chooses the surround sub-option in
			// comboBox10.
			if (AUDIOOUTPUT_SPEAKER_2_SURROUND == nDriverOutput)
			{
				foreach(DictionaryEntry entry in m_nAvailableOutput)
				{
					if ((SMP_AUDIO_OUTPUT)entry.Value == SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPEAKER_2)
					{
						nValue = (int)entry.Key;
						break;
					}
				}
			}

			// Fires comboBox6_SelectedIndexChanged immediately, which fills comboBox10, sets the
			// picture and, through the comboBox10 event, sets which check boxes are enabled. Since
			// m_bLoad is false, nothing is marked as changed.
			comboBox6.SelectedIndex = nValue;

			//Low Frequency Effect

			checkBoxLFE.Checked = (SettingArgu.DVDSetting_Audio_LFE == 0);
			
			// checkBoxEX is shown only when AudioDecoderAtributes is 1, and the two DTS-named
			// boxes also need SupportDTSFeature. For all of these boxes a stored 0 means checked.
			if (1 == SettingArgu.AudioDecoderAtributes)
			{
				checkBoxEX.Visible = true;
				checkBoxEX.Checked = (SettingArgu.DVDSetting_Audio_DolbyEx == 0);
				if (!SettingArgu.SupportDTSFeature)
				{
					checkBoxDTSEs.Visible = false;
					checkBoxDTS96KHZ.Visible = false;
				}
				else
				{
					checkBoxDTSEs.Visible = true;
					checkBoxDTS96KHZ.Visible = true;
					checkBoxDTSEs.Checked = (SettingArgu.DVDSetting_Audio_DTSES == 0);
					checkBoxDTS96KHZ.Checked = (SettingArgu.DVDSetting_Audio_DTS9624 == 0);
				}
			}
			else
			{
				checkBoxEX.Visible = false;
				checkBoxDTSEs.Visible = false;
				checkBoxDTS96KHZ.Visible = false;
			}
		} 

		/// <summary>
		/// Writes the output and check-box values while bAccepted records whether anything the
		/// player uses has changed. Only in that case is the user shown the restart text and an
		/// active DiscPlayer reloaded.
		/// </summary>
		private void AcceptAudioSetting()
		{
			// Audio Output
            int audioOutput = (int)m_nAvailableOutput[comboBox6.SelectedIndex];
            // bAccepted starts as true only when the chosen row's output differs from the stored
            // output.
            bool bAccepted = (SettingArgu.DVDSetting_Audio_Output != audioOutput);
			SettingArgu.DVDSetting_Audio_Output = audioOutput;

			// Low Frequency Effect
			audioOutput = checkBoxLFE.Checked ? 0 : 1;
			bAccepted |= (SettingArgu.DVDSetting_Audio_LFE != audioOutput);
			SettingArgu.DVDSetting_Audio_LFE = audioOutput;

			// Hidden or disabled boxes are not written, so a value saved under one output survives
			// a switch to an output where that box is disabled.
			if(checkBoxEX.Visible && checkBoxEX.Enabled)
			{	
				audioOutput = checkBoxEX.Checked ? 0 : 1;
				bAccepted |= (SettingArgu.DVDSetting_Audio_DolbyEx != audioOutput);
				SettingArgu.DVDSetting_Audio_DolbyEx = audioOutput;
			}
			if(checkBoxDTS96KHZ.Visible && checkBoxDTS96KHZ.Enabled)
			{
				audioOutput = checkBoxDTS96KHZ.Checked ? 0 : 1;
				bAccepted |= (SettingArgu.DVDSetting_Audio_DTS9624 != audioOutput);
				SettingArgu.DVDSetting_Audio_DTS9624 = audioOutput;
			}
			if(checkBoxDTSEs.Visible && checkBoxDTSEs.Enabled)
			{
				audioOutput = checkBoxDTSEs.Checked ? 0 : 1;
				bAccepted |= (SettingArgu.DVDSetting_Audio_DTSES != audioOutput);
				SettingArgu.DVDSetting_Audio_DTSES = audioOutput;
			}
			
			// Snapshot of four values that the switch below may rewrite; they are compared
			// afterwards to decide whether bAccepted must be forced.
			int	nVirSpeaker  = SettingArgu.DVDSetting_Audio_Dolby_Virtual_Speaker; 
			int	nLogic2 = SettingArgu.DVDSetting_Audio_Dolby_Pro_Logic_II; 
			int	nLogic = SettingArgu.DVDSetting_Audio_Dolby_Pro_Logic;
			int	nHeadphoneType = SettingArgu.DVDSetting_Audio_Headphone_Type;

			// Reset to 1 before the switch, so the stored value ends as 0 only for the 5.1 branch
			// with sub-option 1 when AudioDecoderAtributes is 1.
			SettingArgu.DVDSetting_Audio_Dolby_Pro_Logic_II = 1;

			// Branches on audioCommonSetting.SelectedAudioOutput() rather than on the comboBox6
			// row. Outputs with no case here (4, 6.1 and 7.1 speakers) receive only the reset
			// above.
			switch(audioCommonSetting.SelectedAudioOutput())
			{
				case (int)SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPEAKER_2:
					switch(comboBox10.SelectedIndex)
					{
						case 0:
							SettingArgu.DVDSetting_Audio_Dolby_Virtual_Speaker = 0;
							break;
						// Sub-option 1 stores the surround variant as the output itself, with the
						// virtual speaker set to 0.
						case 1:
							if (SettingArgu.DVDSetting_Audio_Output != AUDIOOUTPUT_SPEAKER_2_SURROUND)
							{
								bAccepted = true;
								SettingArgu.DVDSetting_Audio_Output = AUDIOOUTPUT_SPEAKER_2_SURROUND;
							}
							SettingArgu.DVDSetting_Audio_Dolby_Virtual_Speaker = 0;
							break;
						case 2:
							// Stores 1 for radio_Reference and 2 for radio_Wide; sub-option 0
							// stores 0.
							SettingArgu.DVDSetting_Audio_Dolby_Virtual_Speaker = radio_Reference.Checked ? 1 : 2;
							break;
					}
					break;
				case (int)SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPEAKER_51:
					switch(comboBox10.SelectedIndex)
					{
						case 0:
							if (SettingArgu.AudioDecoderAtributes == 1)
								SettingArgu.DVDSetting_Audio_Dolby_Pro_Logic_II = 1;
							break;
						case 1:
							if (SettingArgu.AudioDecoderAtributes == 1)
								SettingArgu.DVDSetting_Audio_Dolby_Pro_Logic_II = 0;
							break;
					}
					break;
				// Stores both the renderer index and its name. When this output is shown again,
				// comboBox6_SelectedIndexChanged keeps the stored index only if the name at that
				// position still matches.
				case (int)SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPDIF:
					// Creates the player here if it is null.
					if (player == null)
						player = new SonicTexturePlayerClass();
					IPlayerBuilder builder = player as IPlayerBuilder;
					bAccepted |= (SettingArgu.DVDSetting_Audio_SPDIF_Out != comboBox10.SelectedIndex);
					SettingArgu.DVDSetting_Audio_SPDIF_Out = comboBox10.SelectedIndex;
					SettingArgu.DVDSetting_Audio_SPDIF_Out_Name = builder.GetAudioRenderName(comboBox10.SelectedIndex);
					break;
				case (int)SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_HEADPHONE:
					switch(comboBox10.SelectedIndex)
					{
						// Sub-option 0 stores the plain two-speaker output and forces bAccepted;
						// sub-options 1 and 2 store headphone type 1 and 0.
						case 0:
							SettingArgu.DVDSetting_Audio_Output = (int)SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPEAKER_2;
							bAccepted = true;
							SettingArgu.DVDSetting_Audio_Headphone_Type = 1;
							break;
						case 1:
							SettingArgu.DVDSetting_Audio_Headphone_Type = 1;
							break;
						case 2:
							SettingArgu.DVDSetting_Audio_Headphone_Type = 0;
							break;
					}
					break;
			}

			// Any difference from the snapshot forces bAccepted; for example, choosing radio_Wide
			// (2) over a stored 1 leads to the restart text.
			if (nVirSpeaker != SettingArgu.DVDSetting_Audio_Dolby_Virtual_Speaker ||
				nLogic2 != SettingArgu.DVDSetting_Audio_Dolby_Pro_Logic_II ||
				nLogic != SettingArgu.DVDSetting_Audio_Dolby_Pro_Logic ||
				nHeadphoneType != SettingArgu.DVDSetting_Audio_Headphone_Type)
			{
				bAccepted = true;
			}

			// Accept In Playing Dialog Audio Setting
			if (D3DApp.theApp.player != null && D3DApp.theApp.player is VelmeNix.Controls.DiscPlayer)
			{
				// The restart text and the reload happen only while a DiscPlayer is active;
				// otherwise the values are just stored.
				if (bAccepted)
				{
					string	sText = ResourceManager.theResourceManager.GetString(Assembly, "setting.restart.text");
					string	sTitle = ResourceManager.theResourceManager.GetString(Assembly, "application.name");
					MessageBox.Show(this, sText, sTitle, MessageBoxButtons.OK);
					(D3DApp.theApp.player as VelmeNix.Controls.DiscPlayer).InitializeAudioSetting();
					(D3DApp.theApp.player as VelmeNix.Controls.DiscPlayer).InitializeHeadPhoneSetting();
				}
			}

		}

		/// <summary>
		/// Clears the position map and appends one comboBox6 row per AudioOutputMap entry. The
		/// current item count is used as the key, so each key equals its row position. Any
		/// exception is swallowed, which can leave the list shorter.
		/// </summary>
		private void GetAudioOutput()
		{
			m_nAvailableOutput.Clear();

			try
			{
				if (player != null)
				{
					// RegistAudioSetting and the audio change handlers call SelectedAudioOutput on
					// this object, so it requires player to be set before this method runs.
					audioCommonSetting = new AudioCommonSetting (player);
					audioCommonSetting.SupportOutput();					

				}
				for(int i=0;i<AudioOutputMap.Length;i++)
				{
					m_nAvailableOutput.Add(comboBox6.Items.Count, AudioOutputMap[i].audioOutput);
					comboBox6.Items.Add(ResourceManager.theResourceManager.GetString(Assembly, AudioOutputMap[i].strTitle));
				}

			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// If the bitmap is missing, the previous picture stays in place.
		/// </summary>
		private void SetSpeakerBitmap(string id)
		{
			Bitmap bitmap = ResourceManager.theResourceManager.GetBitmappedImage(Assembly, id);
			if (bitmap != null && pictureBox1 != null)
				pictureBox1.Image = bitmap;
		}

		/// <summary>
		/// Cache of renderer names, filled on the first S/PDIF selection and reused later, so the
		/// player is asked for its renderers once per dialog.
		/// </summary>
		private StringCollection m_strAudioRenderList = null;
		/// <summary>
		/// False while InitRegister loads values; the change handlers check it so that loading does
		/// not count as a user edit.
		/// </summary>
		private bool	m_bLoad = false;
        private AudioCommonSetting audioCommonSetting = null;

		/// <summary>
		/// Runs on every output change, including during load. It finds the picture, rebuilds the
		/// comboBox10 items for the output and selects the entry that matches the stored settings.
		/// Setting comboBox10.SelectedIndex fires comboBox10_SelectedIndexChanged, which updates
		/// the check-box enabling.
		/// </summary>
		private void  comboBox6_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SMP_AUDIO_OUTPUT nDriverOutput = (SMP_AUDIO_OUTPUT)m_nAvailableOutput[((ComboBox)sender).SelectedIndex];
			int	i = 0;
			for(i=0;i<AudioOutputMap.Length;i++)
			{
				if (nDriverOutput == AudioOutputMap[i].audioOutput)
				{
					SetSpeakerBitmap(AudioOutputMap[i].bmpName);
					break;
				}	
			}

			// Resets comboBox10 to enabled and empty and hides the virtual-speaker group before
			// each rebuild; comboBox10_SelectedIndexChanged may show the group again.
			comboBox10.Enabled = true;
			comboBox10.Items.Clear();
			groupBox_VirSpeakerMode.Visible = false;

			switch(nDriverOutput)
			{
				case SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPEAKER_2:
					comboBox10.Items.Add(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.type.stereo"));
					comboBox10.Items.Add(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.dolby.surround"));
					if (1 == SettingArgu.AudioDecoderAtributes)
						comboBox10.Items.Add(ResourceManager.theResourceManager.GetString(Assembly, "dvdauidosetting.output.dolbyVS"));
	
					// Chooses in this order: a non-zero stored virtual speaker picks option 2
					// (listed only when AudioDecoderAtributes is 1), otherwise the surround output
					// picks option 1, otherwise stereo.
					if ((1 == SettingArgu.AudioDecoderAtributes) && 
						(SettingArgu.DVDSetting_Audio_Dolby_Virtual_Speaker != 0))
						comboBox10.SelectedIndex = 2;
					else if (AUDIOOUTPUT_SPEAKER_2_SURROUND == audioCommonSetting.SelectedAudioOutput())
						comboBox10.SelectedIndex = 1;
					else
						comboBox10.SelectedIndex = 0;
					break;
				case SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPEAKER_4:
					comboBox10.Items.Add(ResourceManager.theResourceManager.GetString(Assembly, "dvdauidosetting.output.none"));
					comboBox10.SelectedIndex = 0;
					comboBox10.Enabled = false;
					break;
				case SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPEAKER_51:
					comboBox10.Items.Add(ResourceManager.theResourceManager.GetString(Assembly, "dvdauidosetting.output.none"));
					if (1 == SettingArgu.AudioDecoderAtributes)
					{
						comboBox10.Items.Add(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.dolby2"));
						// A stored 0 selects option 1, matching AcceptAudioSetting, which stores 0
						// for option 1.
						if (SettingArgu.DVDSetting_Audio_Dolby_Pro_Logic_II == 0)
							comboBox10.SelectedIndex = 1;
						else
							comboBox10.SelectedIndex = 0;
					}
					else
					{
						comboBox10.SelectedIndex = 0;
						comboBox10.Enabled = false;
					}
					break;
				case SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPEAKER_61:
				case SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPEAKER_71:
					comboBox10.Items.Add(ResourceManager.theResourceManager.GetString(Assembly, "dvdauidosetting.output.none"));
					comboBox10.SelectedIndex = 0;
					comboBox10.Enabled = false;
					break;
				case SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPDIF:
					if (null == m_strAudioRenderList)
					{
						m_strAudioRenderList = new System.Collections.Specialized.StringCollection();

						if (player == null)
							player = new SonicTexturePlayerClass();
						IPlayerBuilder builder = player as IPlayerBuilder;
						int nCount = builder.AvailableAudioRender;
						for(int n =0;n<nCount;n++)
						{
							int p = m_strAudioRenderList.Add(builder.GetAudioRenderName(n));
							comboBox10.Items.Add(m_strAudioRenderList[p]);
						}
					}
					else
					{
						for(int n=0;n<m_strAudioRenderList.Count;++n)
							comboBox10.Items.Add(m_strAudioRenderList[n]);
					}
					// The stored index is kept only if it is in range and the name at that
					// position still equals the stored name. For example, stored 1 with list [A,
					// B] and stored name B keeps 1; if the list has shifted, 0 is used.
					int	nIndex = SettingArgu.DVDSetting_Audio_SPDIF_Out;
					if (nIndex < 0 || nIndex >= m_strAudioRenderList.Count || 
						SettingArgu.DVDSetting_Audio_SPDIF_Out_Name != m_strAudioRenderList[nIndex])
						nIndex = 0;
					// With no renderers, the combo stays empty and has no selection.
					if (comboBox10.Items.Count > 0)
						comboBox10.SelectedIndex = nIndex;
					break;
				case SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_HEADPHONE:
					comboBox10.Items.Add(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.type.stereo"));
					comboBox10.Items.Add(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.headphone.type.soundcard"));
					if (1 == SettingArgu.AudioDecoderAtributes)
						comboBox10.Items.Add(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.headphone.type.dolby"));
					// Stored type 0 picks option 2 when it is listed, type 1 picks option 1, and
					// anything else picks stereo.
					if ((1 == SettingArgu.AudioDecoderAtributes) && (SettingArgu.DVDSetting_Audio_Headphone_Type == 0))
						comboBox10.SelectedIndex = 2;
					else if (SettingArgu.DVDSetting_Audio_Headphone_Type == 1)			
						comboBox10.SelectedIndex = 1;
					else
						comboBox10.SelectedIndex = 0;
					break;
			}
			
			// Marks the audio tab as changed once loading is done; during load, m_bLoad blocks it.
			comboBox4_SelectedIndexChanged_Audio(sender, e);
		}

		/// <summary>
		/// Enables checkBoxDTSEs and checkBoxEX only for 6.1 and 7.1, and checkBoxDTS96KHZ also for
		/// 5.1. Because AcceptAudioSetting writes only enabled boxes, this decides which of them
		/// are saved.
		/// </summary>
		private void comboBox10_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SMP_AUDIO_OUTPUT nDriverOutput = (SMP_AUDIO_OUTPUT)m_nAvailableOutput[comboBox6.SelectedIndex];
			
			if ((int)SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPEAKER_61 == (int)nDriverOutput || (int)SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPEAKER_71 == (int)nDriverOutput)
			{//Support dts enabled item
                checkBoxDTSEs.Enabled = true;
                checkBoxEX.Enabled = true;
			}
			else
			{
                checkBoxDTSEs.Enabled = false;
                checkBoxEX.Enabled = false;
			}

			if ((int)SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPEAKER_61 == (int)nDriverOutput ||
				 (int)SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPEAKER_71 == (int)nDriverOutput ||
				 (int)SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPEAKER_51 == (int)nDriverOutput)
			{//Support dts enabled item
                checkBoxDTS96KHZ.Enabled = true;
			}
			else
			{
                checkBoxDTS96KHZ.Enabled = false;
			}

			// For two speakers, option 2 shows the radio group; 5.1, 6.1, S/PDIF and headphone
			// leave the group as comboBox6 reset it (hidden).
			if ((int)SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPEAKER_2 == (int)nDriverOutput)
			{
				if (comboBox10.SelectedIndex == 2)
				{
					groupBox_VirSpeakerMode.Visible = true;

					// A stored 2 checks radio_Wide, and anything else checks radio_Reference.
					// Checking a radio fires radioButton_CheckedChanged_Audio, so after load this
					// alone can enable Apply.
					if (SettingArgu.DVDSetting_Audio_Dolby_Virtual_Speaker == 2)
						radio_Wide.Checked = true;
                    else
                        radio_Reference.Checked = true;
				}
				else
				{
					groupBox_VirSpeakerMode.Visible = false;
				}
			}
			else if ((int)SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPEAKER_4 == (int)nDriverOutput)
			{
				groupBox_VirSpeakerMode.Visible = false;
			}
			
			comboBox4_SelectedIndexChanged_Audio(sender, e);
		}

		/// <summary>
		/// Shared by the virtual-speaker radios and three of the check boxes.
		/// </summary>
		private void radioButton_CheckedChanged_Audio(object sender, System.EventArgs e)
		{
			if (m_bLoad)
			{
				MentionSettingChange();
				m_nChangeStatus |= CHG_Audio;
			}
		}

		private void comboBox4_SelectedIndexChanged_Audio(object sender, System.EventArgs e)
		{
			if (m_bLoad)
			{
				MentionSettingChange();
				m_nChangeStatus |= CHG_Audio;
			}
		}
		#endregion
		#region Language Setting
		/// <summary>
		/// Static, so the language list is built once and shared by every dialog instance. It is
		/// built with the view's assembly, not this dialog's.
		/// </summary>
		static DVDLanguageInfo	langInfo = null;

		static public DVDLanguageInfo LangInfo
		{
			get
			{
				if (langInfo == null)
					langInfo = new DVDLanguageInfo(D3DApp.theApp.View.Assembly);
				return langInfo;
			}
		}
		private void RegistLanguage()
		{
			foreach(LanguageClass lang in LangInfo.AudioLanguages)
				comboBox8.Items.Add(lang.languageStr);
			// The stored value is a position in LangInfo.AudioLanguages and must be within its
			// range, or SelectedIndex throws.
			comboBox8.SelectedIndex = SettingArgu.DVDSetting_Language_Audio;

			foreach(LanguageClass lang in LangInfo.SubtitleLanguages)
				comboBox9.Items.Add(lang.languageStr);
			comboBox9.SelectedIndex = SettingArgu.DVDSetting_Language_Subtitles;
		}
		
		private void AcceptLanguage()
		{
			// Stores list positions, not language codes, so the stored values stay meaningful only
			// while LangInfo keeps the same order.
			SettingArgu.DVDSetting_Language_Audio = comboBox8.SelectedIndex;
			SettingArgu.DVDSetting_Language_Subtitles = comboBox9.SelectedIndex;

			// Accept In Playing Dialog Language
			if (D3DApp.theApp.player != null && D3DApp.theApp.player is VelmeNix.Controls.DiscPlayer)
			{
				(D3DApp.theApp.player as VelmeNix.Controls.DiscPlayer).InitializeLanguage();
				// With a DiscPlayer active, the IAPlaybackPane branch is skipped.
				return;
			}

			// Accept In IA Playback Language
			if (D3DApp.theApp.IsIAPlaying && D3DApp.theApp.View.CurrentPane is IAPlaybackPane)
			{
				(D3DApp.theApp.View.CurrentPane as IAPlaybackPane).InitializeLanguage();
			}
		}

		private void comboBox4_SelectedIndexChanged_Lang(object sender, System.EventArgs e)
		{
			if (m_bLoad)
			{
				MentionSettingChange();
				m_nChangeStatus |= CHG_Language;
			}
		}
		#endregion
		#region Button Proc
		/// <summary>
		/// Saves the marked tabs and then closes the form.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			AcceptSettings();
			Close();
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Saves and clears the flags, so the next edit enables Apply again through
		/// MentionSettingChange, and a later OK saves only tabs edited after this point.
		/// </summary>
		private void Apply_Click(object sender, System.EventArgs e)
		{
			AcceptSettings();
			((Button)sender).Enabled = false;
			m_nChangeStatus = CHG_None;
		}
		#endregion
		/// <summary>
		/// Enables Apply only on the first edit after load or after Apply; later edits find flags
		/// already set.
		/// </summary>
		private void MentionSettingChange()
		{
			if (m_nChangeStatus == CHG_None)
			{
				Apply.Enabled = true;
			}
		}

		#region Support Help File
		private void SettingDialog_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			// Tabs are ordered General, Playback, Video, DVD, Audio, Language. Positions 1 and 2
			// are swapped before being added to 2000, so Playback (1) opens topic 2002, Video (2)
			// opens 2001, and the other tabs map directly.
			int	nIndex = tabControl1.SelectedIndex;
			if (tabControl1.SelectedIndex == 1)
				nIndex = 2;
			if (tabControl1.SelectedIndex == 2)
				nIndex = 1;
            
			Help.ShowHelp(D3DApp.theApp, D3DApp.theApp.HelpFilePath, HelpNavigator.Topic, 2000 + nIndex);
		}
		#endregion

		/// <summary>
		/// Checking the box after load asks for confirmation. Answering No unchecks it, which
		/// re-enters this handler with Checked false, so the prompt does not repeat and the tab is
		/// marked as changed either way.
		/// </summary>
		private void checkBoxLFE_CheckedChanged(object sender, System.EventArgs e)
		{
			if(m_bLoad)
			{
				if(((CheckBox)sender).Checked)
				{
					string	sText = ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.lfe.waring.title");
					string	sTitle = ResourceManager.theResourceManager.GetString(Assembly, "application.name");
					DialogResult dr = MessageBox.Show(this, sText, sTitle, MessageBoxButtons.YesNo);
					if (DialogResult.No == dr)
						((CheckBox)sender).Checked = false;
				}

				radioButton_CheckedChanged_Audio(sender, e);
			}
		}
		[ System.Runtime.InteropServices.DllImport("shell32")]
		protected static extern int ShellExecute(IntPtr hWnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);
		
		
		VistaUtil.VistaHelperClass vistaHelper = null;
		/// <summary>
		/// SelectionChangeCommitted fires for user picks, not for SelectedIndex set in code, so
		/// this warning never appears during load. The S/PDIF selection is kept whether or not the
		/// warning is shown.
		/// </summary>
		private void comboBox6_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			int nDriverOutput = (int)m_nAvailableOutput[((ComboBox)sender).SelectedIndex];
			if ((int)SMP_AUDIO_OUTPUT.SMP_AUDIOOUTPUT_SPDIF == nDriverOutput && D3DApp.theApp.RunningInVISTA)
			{
				vistaHelper = new VistaHelperClass();

				if (!vistaHelper.IsSPDIFDefaultAudioDevice)
				{
					string	sText = ResourceManager.theResourceManager.GetString(Assembly, "vista.spdif.warning");
					string	sTitle = ResourceManager.theResourceManager.GetString(Assembly, "application.name");
					MessageBox.Show(this, sText, sTitle, MessageBoxButtons.OK);
				}
			}
		}

		// 根据ComboBox中Item的多少，自动调整下拉框的宽度
		private void AdjustWidthComboBox_DropDown(object sender, System.EventArgs e)
		{
			// Computes the width of the widest item's measured text plus the scrollbar width when
			// the items exceed MaxDropDownItems. For example, a 150 px widest item with 10 items,
			// a limit of 8 and a 17 px bar gives 167.
			System.Windows.Forms.ComboBox senderComboBox = (System.Windows.Forms.ComboBox)sender;
			if (senderComboBox.Items.Count < 1)
				return;

			int width = 0;
			Graphics g = senderComboBox.CreateGraphics();
			Font font = senderComboBox.Font;

			//获取ComboBox的滚动条的宽度
			int vertScrollBarWidth = (senderComboBox.Items.Count > senderComboBox.MaxDropDownItems) ?
				SystemInformation.VerticalScrollBarWidth : 0;

			//计算ComboBox中所有Item中最长的宽度
			int newWidth;
			foreach (string s in ((System.Windows.Forms.ComboBox)sender).Items)
			{
				newWidth = (int)g.MeasureString(s, font).Width + vertScrollBarWidth;
				if (width < newWidth)
					width = newWidth;
			}

			// DropDownWidth affects only the open list, so the closed combo keeps its layout
			// width.
			senderComboBox.DropDownWidth = width;
		}
	}
}
