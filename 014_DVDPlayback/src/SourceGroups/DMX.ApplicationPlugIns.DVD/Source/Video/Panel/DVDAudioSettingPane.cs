/*
 * Builds the DVD audio settings pane and applies its choices to the stored settings. The pane
 * lists only the output modes the player reports as supported, plus fixed environment and LFE
 * choices. Loaded must run RegisterButton before InitRegister: RegisterButton creates the player,
 * fills the combos and builds the AudioCommonSetting that InitRegister reads the current selection
 * from. Picking an output swaps the speaker picture and decides whether the advanced button
 * applies. OnOK writes the choices back to SettingArgu, and Destroy releases the player and the
 * extra texture usage held by the picture. AudioCommonSetting wraps the player to derive the
 * supported-output bitmask and a default output.
 */
using System;
using System.Text;
using System.Collections.Specialized;
using VelmeNix.Panes;
using BelleNex;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using System.Xml;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CommonUIManaged.UIObjects;
using MessageBox = CommonUIManaged.UIObjects.MessageBox;
namespace DVDPlayback
{
	/// <summary>
	/// Settings pane whose controls are looked up by name, so any control missing from the layout
	/// is simply skipped during registration.
	/// </summary>
	public class DVDAudioSettingPane : SettingItemPane
	{
		/// <summary>
		/// Native shell call used by SystemAdvanceSetting to launch the system sound control panel.
		/// </summary>
		[DllImport ("shell32", CallingConvention= CallingConvention.StdCall)]
			
		protected static extern int ShellExecute (IntPtr hWnd, 
			String lpOperation,string lpFile, string lpParameters,string lpDirectory,int nShowCmd);

		/// <summary>
		/// Holds the application's BackEnabled value from before Loaded forced it on, so that
		/// Destroy can restore it.
		/// </summary>
		private bool OriginalBackCap = false;
		/// <summary>
		/// Stays false until Loaded has finished. This keeps LFEComboChanged from warning while
		/// InitRegister sets the LFE index from saved settings.
		/// </summary>
		private bool		m_bLoad		 = false;
		/// <summary>
		/// Aborted and cleared in Destroy, and also on failure in SystemAdvanceSetting.
		/// </summary>
		private Thread		   m_nSystemAdvanceAudioThread    = null;
		/// <summary>
		/// Maps each output combo index to its SMP_AUDIO_OUTPUT value. Keys are taken from
		/// ElementCount just before each item is added, so they line up with combo positions.
		/// </summary>
		private ListDictionary m_nAvailableOutput			     = null;
		private SonicTexturePlayer player = null;
		/// <summary>
		/// Supported-output bitmask from AudioCommonSetting. It stays 0 if no player exists, and
		/// then no output entries are added.
		/// </summary>
		private int output		= 0;
		/// <summary>
		/// Built in GetAudioOutput and read by InitRegister, so it must exist before InitRegister
		/// runs.
		/// </summary>
		private AudioCommonSetting audioCommonSetting = null;

		private ComboBoxWithTips	audioOutputCombo      = null;
		private ComboBoxWithTips	audioEnvironmentCombo = null;
		private ComboBoxWithTips	lfeCombo			  = null;
		private ButtonWithTip		advanceButton		  = null;
		private Bitmap				settingBitmap	      = null;

		/// <summary>
		/// True while this pane holds an extra usage on settingBitmap's current texture, so that
		/// SetSpeakerBitmap and Destroy release it only once.
		/// </summary>
		private bool				m_bExtraUsage		  = false;

		public DVDAudioSettingPane(UIObject parent, XmlNode node, int iAssembly): base(parent,node,iAssembly)   
		{
			m_nAvailableOutput = new ListDictionary();
			m_bExtraUsage	   = false;
		}

		/// <summary>
		/// Builds the output list by testing each capability bit in a fixed order. For each bit
		/// that is set, it adds the map entry, the label and the tip together, keeping the three
		/// lists in step. Example: a mask with only the STEREO and SPDIF bits gives the map {0:
		/// STEREO, 1: SPDIF}. Any exception ends the loop quietly, so the entries added before it
		/// stay in place.
		/// </summary>
		private void GetAudioOutput()
		{
			m_nAvailableOutput.Clear();

			try
			{
				if (player != null)
				{
					audioCommonSetting = new AudioCommonSetting(player);
					output = audioCommonSetting.SupportOutput();
				}

				if (((int)SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_RSP & output) != 0)
				{
					m_nAvailableOutput.Add(audioOutputCombo.ElementCount, SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_RSP);
					audioOutputCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.system.title"));
					audioOutputCombo.AddTipsTitleItem("tips.audio.system.setting");
				}
				
				if (((int)SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_STEREO & output) != 0)
				{
					m_nAvailableOutput.Add(audioOutputCombo.ElementCount, SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_STEREO);
					audioOutputCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.2.speaker.title"));
					audioOutputCombo.AddTipsTitleItem("tips.audio.2.channel");
				}

				if (((int)SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_STEREO_LFE & output) != 0)
				{
					m_nAvailableOutput.Add(audioOutputCombo.ElementCount, SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_STEREO_LFE);					
					audioOutputCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.2.speaker.subwoofer"));
					audioOutputCombo.AddTipsTitleItem("tips.audio.2.channel.subwoofer");
				}

				if (((int)SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_QUAD & output) != 0)
				{
					m_nAvailableOutput.Add(audioOutputCombo.ElementCount, SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_QUAD);					
					audioOutputCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.4.channel.title"));
					audioOutputCombo.AddTipsTitleItem("tips.audio.4.speaker");
				}

				if (((int)SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_QUAD_LFE & output) != 0)
				{
					m_nAvailableOutput.Add(audioOutputCombo.ElementCount, SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_QUAD_LFE);					
					audioOutputCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.4.channel.subwoofer"));
					audioOutputCombo.AddTipsTitleItem("tips.audio.4.speaker.subwoofer");
				}				

				if (((int)SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_SPDIF & output) != 0)
				{
					m_nAvailableOutput.Add(audioOutputCombo.ElementCount, SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_SPDIF);
					audioOutputCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.spdif.title"));
					audioOutputCombo.AddTipsTitleItem("tips.audio.digital");
				}

				if (((int)SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_5PT1_CHANNEL & output) != 0)
				{					
					m_nAvailableOutput.Add(audioOutputCombo.ElementCount, SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_5PT1_CHANNEL);					
					audioOutputCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.5.1.speaker.title"));
					audioOutputCombo.AddTipsTitleItem("tips.audio.5.1.speaker");
				}

				if (((int)SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_SPDIF_ANALOG & output) != 0)
				{
					m_nAvailableOutput.Add(audioOutputCombo.ElementCount, SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_SPDIF_ANALOG);					
					audioOutputCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.dolby.title"));
					audioOutputCombo.AddTipsTitleItem("tips.audio.dolby");
				}

				if (((int)SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_PHONE & output) != 0)
				{
					m_nAvailableOutput.Add(audioOutputCombo.ElementCount, SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_PHONE);
					audioOutputCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.headphone.title"));
					audioOutputCombo.AddTipsTitleItem("tips.audio.headphone");
				}

				if (((int)SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_7PT1_CHANNEL & output) != 0)
				{
					m_nAvailableOutput.Add(audioOutputCombo.ElementCount, SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_7PT1_CHANNEL);					
					audioOutputCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.7.1.speaker.title"));
					audioOutputCombo.AddTipsTitleItem("tips.audio.7.1.speaker");
				}
			}
			catch (Exception )
			{
			}
		}

		/// <summary>
		/// Creates the player before anything else, because GetAudioOutput queries it. The output
		/// combo's handler is attached before GetAudioOutput fills the list.
		/// </summary>
		protected void RegisterButton()
		{
			player = new SonicTexturePlayerClass();
			
			audioEnvironmentCombo = this["dvdauidosetting.audio.environment.combo"] as ComboBoxWithTips;
			if (audioEnvironmentCombo != null)
			{
				// The item order (quiet, normal, noisy) gives indexes 0 to 2, which match
				// IndexToEnvEnum and are stored directly as DVDSetting_Audio_Environment.
				audioEnvironmentCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.quiet.title"));
				audioEnvironmentCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.normal.title"));
				audioEnvironmentCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.noisy.title"));
				audioEnvironmentCombo.AddTipsTitleItem("tips.audio.environment.quiet");
				audioEnvironmentCombo.AddTipsTitleItem("tips.audio.environment.normal");
				audioEnvironmentCombo.AddTipsTitleItem("tips.audio.environment.noisy");
			}

			advanceButton = this["advance.button"] as ButtonWithTip;
			if (advanceButton != null)
			{
				advanceButton.Click += new EventHandler(OnAdvanceButton);
			}

			audioOutputCombo = this["dvdauidosetting.audio.output.combo"] as ComboBoxWithTips;
			if (audioOutputCombo != null)
			{
				audioOutputCombo.SelectionChanged += new EventHandler(OnAudioOutputChanged);
				GetAudioOutput();
			}

			lfeCombo = this["dvdauidosetting.audio.lfe.combo"] as ComboBoxWithTips;
			if (lfeCombo != null)
			{
				// Index 0 means LFE on and index 1 means off. LFEComboChanged and
				// ShowWaringMessage both rely on this order.
				lfeCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "setting.Yes.title"));
				lfeCombo.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "setting.No.title"));
				lfeCombo.AddTipsTitleItem("tips.audio.enable.lfe");
				lfeCombo.AddTipsTitleItem("tips.audio.disable.lfe");
				lfeCombo.SelectionChanged += new EventHandler(LFEComboChanged);
			}

			// Image target that SetSpeakerBitmap retextures for each output mode.
			settingBitmap = this["speaker.image"] as Bitmap;
		}

		/// <summary>
		/// Finds the combo index whose mapped value equals the selected output, and falls back to
		/// index 0 when none matches. Example: with the map {0: STEREO, 1: SPDIF} and SPDIF
		/// selected, the index is 1.
		/// </summary>
		private void InitRegister()
		{	
			int index = 0;
			int selected = audioCommonSetting.SelectedAudioOutput();

			foreach(System.Collections.DictionaryEntry entry in m_nAvailableOutput)
			{	
				if ((int)entry.Value == selected)
				{
					index = (int)entry.Key;
					break;
				}
			}

			audioEnvironmentCombo.SelectedIndex = SettingArgu.DVDSetting_Audio_Environment;
			// Setting this index raises SelectionChanged, so OnAudioOutputChanged updates the
			// environment combo, the advanced button and the picture to match the saved output.
			audioOutputCombo.SelectedIndex = index;
			// This runs while m_bLoad is still false, so a saved value of 0 does not bring up the
			// LFE warning.
			lfeCombo.SelectedIndex = SettingArgu.DVDSetting_Audio_LFE;
		}

		/// <summary>
		/// Checks whether the chosen output differs from the stored one before overwriting it. The
		/// restart notice appears only when the output changed and the active player is a
		/// DVDPlayer. The player then reloads its audio settings, and the base handler runs last.
		/// </summary>
		protected override void OnOK(object o, EventArgs e)
		{		
			bool bValueChange = ((int)m_nAvailableOutput[audioOutputCombo.SelectedIndex] != SettingArgu.DVDSetting_Audio_Output ? true : false);

			SettingArgu.DVDSetting_Audio_Output = (int)m_nAvailableOutput[audioOutputCombo.SelectedIndex];
			SettingArgu.DVDSetting_Audio_Environment = audioEnvironmentCombo.SelectedIndex;
			SettingArgu.DVDSetting_Audio_LFE = lfeCombo.SelectedIndex;

			DVDPlayback.Controls.DVDPlayer dvdPlayer = D3DApp.theApp.player as DVDPlayback.Controls.DVDPlayer;
			if (dvdPlayer != null)
			{				
				if (bValueChange)
				{
					string strMsg = ResourceManager.theResourceManager.GetString(Assembly, "setting.restart.text");

					MessageBox.Show(strMsg, ""
						, MessageBox.DMXMessageBoxButtons.OK, 0);
				}
				dvdPlayer.InitializeAudioSetting();
			}

			base.OnOK (o, e);
		}

		/// <summary>
		/// Forces the back action on, then registers and initialises the controls. m_bLoad is set
		/// only afterwards, so events raised during setup are treated as programmatic.
		/// </summary>
		public override void Loaded()
		{
			OriginalBackCap = D3DApp.theApp.BackEnabled;
			D3DApp.theApp.BackEnabled = true;
			RegisterButton();
			InitRegister();
			m_bLoad = true;
			base.Loaded();
		}

		/// <summary>
		/// Undoes what Loaded and SetSpeakerBitmap acquired: the thread, the BackEnabled override,
		/// the player reference and the extra texture usage.
		/// </summary>
		protected override void Destroy()
		{
			if (m_nSystemAdvanceAudioThread != null)
			{
				m_nSystemAdvanceAudioThread.Abort();
				m_nSystemAdvanceAudioThread = null;
			}

			D3DApp.theApp.BackEnabled = OriginalBackCap;

			if (player != null)
			{
				// Only releases the reference when the player is a COM object. The field is then
				// cleared so the player is not used again.
				if (Marshal.IsComObject(player)) Marshal.ReleaseComObject(player);
				player = null;
			}
			
			if (m_bExtraUsage && settingBitmap != null)
			{		
				settingBitmap.Texture.Release();
				m_bExtraUsage = false;
			}

			base.Destroy();
		}

		/// <summary>
		/// Asks for confirmation with No as the default button. Answering No sets the LFE combo
		/// back to index 1. That raises SelectionChanged again, but index 1 does not call this
		/// method again.
		/// </summary>
		private void ShowWaringMessage()
		{
			string strMessage = ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.lfe.waring.title");
			string strTitle = "";
			MessageBox mb = new MessageBox(strMessage, strTitle
				, MessageBox.DMXMessageBoxButtons.Yes
				| MessageBox.DMXMessageBoxButtons.No
				, null, 0);
			mb.SetDefaultButton(MessageBox.DMXMessageBoxButtons.No);

			DialogResult result = mb.Show();

			if (DialogResult.No == result)
			{
				lfeCombo.SelectedIndex = 1;
			}
		}

		private void LFEComboChanged(object sender, EventArgs e)
		{
			// Warns only when the user turns LFE on after loading has finished.
			if (lfeCombo.SelectedIndex == 0 && m_bLoad)
			{
				ShowWaringMessage();
			}
		}

		/// <summary>
		/// Acts on the output currently selected. RSP opens the system sound panel and disables the
		/// button if that fails. SPDIF and headphone first select that output on the player, then
		/// switch to their advanced pane, passing it this pane's header text and the shared player.
		/// Other outputs do nothing here.
		/// </summary>
		private void OnAdvanceButton(object sender, EventArgs e)
		{
			switch((SMP_AUDIO_OUTPUT)m_nAvailableOutput[audioOutputCombo.SelectedIndex])
			{
				case SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_RSP:
				{				
					if (!SystemAdvanceSetting())
					{
						advanceButton.Enabled = false;
					}
					break;							
				}
				case SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_SPDIF:
				{					
					player.SelectAudioOutput(SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_SPDIF);
					// The result of the `as` cast is used without a null check, so the plugin must
					// load as a DVDAdvSPDIFSettingPane.
					DVDAdvSPDIFSettingPane advSPDIFPanel = D3DApp.theApp.SetActivePanePlugin("DVDAdvSPDIFSetting.xml", Assembly) as DVDAdvSPDIFSettingPane;
					advSPDIFPanel.HeadText = m_text.Name;
					advSPDIFPanel.Init(player);
					break;
				}
				case SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_PHONE:
				{					
					player.SelectAudioOutput(SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_PHONE);
					DVDAdvHeadPhoneSettingPane advHPPanel = D3DApp.theApp.SetActivePanePlugin("DVDAdvHeadPhoneSetting.xml", Assembly) as DVDAdvHeadPhoneSettingPane;
					advHPPanel.HeadText = m_text.Name;
					advHPPanel.Init(player);
					break;
				}
				default:
				{					
					break;							
				}
			}
		}

		/// <summary>
		/// Returns true once the control panel launch call has been made, and false when it throws.
		/// On false, it clears the thread and shows an error message.
		/// </summary>
		private bool SystemAdvanceSetting()
		{
			try
			{
				// rundll32 runs Control_RunDLL on mmsys.cpl, the Windows Sound control panel,
				// opening its first tab.
				ShellExecute(D3DApp.theApp.Handle, "open", "rundll32.exe", "shell32.dll,Control_RunDLL mmsys.cpl,,0", "", 1);
				// Taking focus away and giving it back refocuses the advanced button after the
				// launch.
				advanceButton.KillFocus();
				advanceButton.SetFocus();
				return true;
			}
			catch
			{
				if (m_nSystemAdvanceAudioThread != null)
				{
					m_nSystemAdvanceAudioThread.Abort();
					m_nSystemAdvanceAudioThread = null;
				}

				string strMsg = ResourceManager.theResourceManager.GetString(Assembly, "set.system.advance.audio.setting.error");
				MessageBox.Show(strMsg, ""
					, MessageBox.DMXMessageBoxButtons.OK, 0);

				return false;
			}
		}

		/// <summary>
		/// Changes nothing when the image control or the named texture is missing. Otherwise it
		/// releases the usage held on the old texture, assigns the new one and adds a usage to it.
		/// The flag is always false after the first check, so the second block always runs and the
		/// pane ends up holding exactly one usage.
		/// </summary>
		private void SetSpeakerBitmap(String id)
		{
			if (settingBitmap != null)
			{
				DirectUITexture defaultTexture = null;
				defaultTexture = ResourceManager.theResourceManager.GetTexture(0, id);
				if (defaultTexture != null)
				{
					if (m_bExtraUsage)
					{
						settingBitmap.Texture.Release();
						m_bExtraUsage = false;
					}

					settingBitmap.Texture = defaultTexture;
					settingBitmap.ImageName = id;

					if (!m_bExtraUsage)
					{		
						settingBitmap.Texture.AddUsage();
						m_bExtraUsage = true;
					}
				}				
			}
		}
	
		/// <summary>
		/// The environment combo is disabled only for SPDIF. The advanced button is enabled only
		/// for RSP, SPDIF and headphone, which are the outputs that OnAdvanceButton handles.
		/// </summary>
		private void OnAudioOutputChanged(object sender, EventArgs e)
		{
			switch((SMP_AUDIO_OUTPUT)m_nAvailableOutput[audioOutputCombo.SelectedIndex])
			{
				case SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_STEREO:
				{					
					audioEnvironmentCombo.Enabled = true;
					advanceButton.Enabled = false;
					SetSpeakerBitmap("dvd.audio.setting.2speaker");
					break;
				}
				case SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_SPDIF:
				{					
					audioEnvironmentCombo.Enabled = false;
					advanceButton.Enabled = true;
					SetSpeakerBitmap("dvd.audio.setting.spdif");
					break;							
				}
				case SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_SPDIF_ANALOG:
				{					
					audioEnvironmentCombo.Enabled = true;
					advanceButton.Enabled = false;
					SetSpeakerBitmap("dvd.audio.setting.ProLogic");					
					break;							
				}
				case SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_RSP:
				{					
					audioEnvironmentCombo.Enabled = true;
					advanceButton.Enabled = true;
					SetSpeakerBitmap("dvd.audio.setting.none");
					break;							
				}
				case SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_QUAD:
				{					
					audioEnvironmentCombo.Enabled = true;
					advanceButton.Enabled = false;
					SetSpeakerBitmap("dvd.audio.setting.4speaker");
					break;							
				}
				case SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_QUAD_LFE:
				{					
					audioEnvironmentCombo.Enabled = true;
					advanceButton.Enabled = false;
					SetSpeakerBitmap("dvd.audio.setting.4speaker.sub");
					break;							
				}
				case SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_5PT1_CHANNEL:
				{					
					audioEnvironmentCombo.Enabled = true;
					advanceButton.Enabled = false;
					SetSpeakerBitmap("dvd.audio.setting.dolby51");
					break;							
				}
				case SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_7PT1_CHANNEL:
				{					
					audioEnvironmentCombo.Enabled = true;
					advanceButton.Enabled = false;
					SetSpeakerBitmap("dvd.audio.setting.71");
					break;							
				}
				case SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_STEREO_LFE:
				{					
					audioEnvironmentCombo.Enabled = true;
					advanceButton.Enabled = false;
					SetSpeakerBitmap("dvd.audio.setting.2speaker.sub");
					break;							
				}
				case SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_PHONE:
				{					
					advanceButton.Enabled = true;
					audioEnvironmentCombo.Enabled = true;
					SetSpeakerBitmap("dvd.audio.setting.Headphone");
					break;							
				}
				default:
				{					
					break;							
				}
			}
		}
	}

	/// <summary>
	/// Queries the player for its audio capabilities and resolves the saved output setting against
	/// them.
	/// </summary>
	public class AudioCommonSetting
	{
		private SonicTexturePlayer m_nPlayer = null;
		private int m_nSupportOutput = 0;
		private int m_nDefaultOutput = 0;

		public AudioCommonSetting(SonicTexturePlayer player)
		{
			m_nPlayer = player;

			IPlayerBuilder builder = (IPlayerBuilder)m_nPlayer;

			// An output counts as supported only if its bit is set in both capability masks.
			// Example: if decoding to PCM reports STEREO and SPDIF and decoding to speakers
			// reports STEREO only, the result is STEREO.
			m_nSupportOutput = builder.GetAudioCapabilities(SMP_AUDIO_DECODER_CAPABILITY.SMP_DECODER_DECODE_TO_PCM)
				             & builder.GetAudioCapabilities(SMP_AUDIO_DECODER_CAPABILITY.SMP_DECODER_DECODE_TO_SPEAKERS);

			// By default use stereo output
			m_nDefaultOutput = (int)SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_STEREO;
			// If RSP DTS supported, try to use RSP DTS
			if ((m_nSupportOutput & (int)SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_RSP) != 0)
			{
				m_nDefaultOutput = (int)SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_RSP;
			}
		}

		public int SupportOutput()
		{
			return m_nSupportOutput;
		}

		/// <summary>
		/// A stored value of -1 means unset; it is replaced by the default, and that default is
		/// written back. A stored output the player does not support returns the default, but the
		/// stored value is left unchanged.
		/// </summary>
		public int SelectedAudioOutput()
		{
			int output = SettingArgu.DVDSetting_Audio_Output;

			if (output == -1)
			{
				output = m_nDefaultOutput;
				SettingArgu.DVDSetting_Audio_Output = output;
			}
		
			if (IsSupportOutput(output))
			{
				return output;
			}

			return m_nDefaultOutput;
		}

		/// <summary>
		/// True when the value shares any bit with the supported mask, so a value that combines
		/// several bits passes if any one of them is supported.
		/// </summary>
		private bool IsSupportOutput(int output)
		{
			return (output & m_nSupportOutput) == 0
				   ? false : true;
		}

		/// <summary>
		/// Maps the environment combo index to its enum value. Any index outside 0 to 2 falls back
		/// to NORMAL.
		/// </summary>
		public SMP_AUDIO_ENVIRONMENT  IndexToEnvEnum(int index)
		{
			SMP_AUDIO_ENVIRONMENT env = SMP_AUDIO_ENVIRONMENT.SMP_AUDIO_ENVIRONMENT_NORMAL;
			switch(index)
			{
				case 0:
				{
					env = SMP_AUDIO_ENVIRONMENT.SMP_AUDIO_ENVIRONMENT_QUIET;
					break;
				}
				case 1:
				{
					env = SMP_AUDIO_ENVIRONMENT.SMP_AUDIO_ENVIRONMENT_NORMAL;
					break;
				}
				case 2:
				{
					env = SMP_AUDIO_ENVIRONMENT.SMP_AUDIO_ENVIRONMENT_NOISY;
					break;
				}
			}
			
			return env;
		}

		/// <summary>
		/// Compares the name with the player's audio renderer name at the given index. If the
		/// lookup throws, the method returns false.
		/// </summary>
		public bool SupportAudioRender(string name, int index)
		{
			bool bRetVal = false;

			try
			{
				IPlayerBuilder  builder = m_nPlayer as IPlayerBuilder;
			
				bRetVal = (name == builder.GetAudioRenderName(index));
			}
			catch (Exception e)
			{
				e.ToString();
			}

			return bRetVal;
		}
	}
}
