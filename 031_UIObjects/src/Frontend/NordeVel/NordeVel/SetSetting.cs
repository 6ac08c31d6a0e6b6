/*
 * Reads and writes the player's settings in the Windows registry through static properties of
 * SettingArgu, which is declared partial so other members can live alongside these. The static
 * constructor fixes two root paths: per-user options sit under RegistryParentPath in
 * HKEY_CURRENT_USER, and build, install and preference data sit under RegistryLocalMachinePath in
 * HKEY_LOCAL_MACHINE. Simple options go through RegisterOperation with a default. Many others open
 * or create their key directly and, when a value is missing, write the default back so the next
 * read finds it stored. Parental-control and several other machine-wide values go through the
 * nested LMRegOperator, which falls back to defaults when access is refused. Several values are
 * cached in static fields after the first read, so a registry change made elsewhere is not seen
 * until the field is reset.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using CommonUIManaged.Engine;
using Microsoft.Win32;
using System.Security.Principal;


using CommonUIManaged.UIObjects;


namespace CommonUIManaged.Utility
{
	public partial class SettingArgu
	{
		/// <summary>
		/// Both parent-path constants hold the same string. The static constructor copies
		/// _RegistryParentPath into both runtime parent paths, so RegistryParentPath and
		/// CurrentRegistryParentPath name the same key text. That text is used under
		/// HKEY_CURRENT_USER by the per-user options and under HKEY_LOCAL_MACHINE by the
		/// parental-control and MCE settings.
		/// </summary>
		public const string _RegistryParentPath = "SoftWare\\Sonic\\CinePlayer\\3.9";
        public const string _CurrentRegistryParentPath = "SoftWare\\Sonic\\CinePlayer\\3.9"; 
		/// <summary>
		/// Candidate local-machine roots. The static constructor starts from the first and then
		/// replaces it with the second, because its validity flag is set to true unconditionally,
		/// so RegistryLocalMachinePath ends up as the second path.
		/// </summary>
		protected const string _RegistryLocalMachinePath = "SOFTWARE\\Sonic\\DMX";
		protected const string _RegistryLocalMachinePathCP = "SOFTWARE\\Sonic\\CinePlayer";
        /// <summary>
        /// GetCPRegPath returns the second of these two paths when a key exists there in
        /// HKEY_LOCAL_MACHINE, and the first otherwise.
        /// </summary>
        private const string RegistryLocalMachinePathCM = "SOFTWARE\\Sonic\\CineMaster DS DVD\\2.5";
        private const string RegistryLocalMachinePathCM_HD = "Software\\Sonic\\CommonMPEGDecoders\\4.0";

        /// <summary>
        /// InstalledStylePath reads its "Default Styles" value from this key once and caches it for
        /// the rest of the process.
        /// </summary>
        private const string RegistryStylePath = "SoftWare\\Sonic\\DMX\\Installed Styles";

        /// <summary>
        /// Machine-wide key read by NordeVel_InstallDir and NordeVel_AVSettingInstallPath; it is
        /// only ever opened for reading.
        /// </summary>
        private const string NordeVelLocalMachinePath = "SOFTWARE\\NordeVel\\PowerDVD";

		/// <summary>
		/// Fixed offsets exposed to other code. The picture offset of 6 equals the floor that
		/// GeneralSetting_PictureDisc_DiscType applies, although that getter uses the literal 6
		/// rather than this constant.
		/// </summary>
		public const int VIDEODISKTYPEOFFSET = 0;
		public const int MUSICDISKTYPEOFFSET = 2;
		public const int PICTUREDISKTYPEOFFSET = 6;

        /// <summary>
        /// Drivers supplies the fallback disc driver for GeneralSetting_PictureDisc_DiscDriver
        /// through its first entry. DriversCapability is indexed by CanBurnDVD. Both lists start
        /// empty here.
        /// </summary>
        private static StringCollection Drivers = new StringCollection();
        private static StringCollection DriversCapability = new StringCollection();
        private static StringCollection MenuList = new StringCollection();

        private static ArrayList m_listStyles = new ArrayList();

		/// <summary>
		/// Starts as the plain decoder path and changes only when InitCPRegPath runs, which stores
		/// whatever GetCPRegPath picks at that moment.
		/// </summary>
		private static string RegistryLMPathCM = RegistryLocalMachinePathCM;

		/// <summary>
		/// Backing fields for the three path properties. They start empty so that the static
		/// constructor's emptiness checks fill each of them once.
		/// </summary>
		private static string _lmRegistryParentPath = "";
		private static string _lmCurrentRegistryParentPath = "";
        
		private static string _lmRegistryEntry = "";

		/// <summary>
		/// HKEY_LOCAL_MACHINE root for build and preference data. Callers append "\\Preference" or
		/// "\\PreferredDVDDecoders" to it, and nothing in this class changes it after the static
		/// constructor.
		/// </summary>
		public static string RegistryLocalMachinePath
		{
			get
			{
				return _lmRegistryEntry;
			}
		}
		/// <summary>
		/// HKEY_CURRENT_USER root for per-user options. RestoreDefaultSetting deletes whole
		/// subtrees below it, and the reminder, window position and first-run values are stored
		/// directly on it.
		/// </summary>
		public static string RegistryParentPath
		{
			get
			{
				return _lmRegistryParentPath;
			}
		}

		/// <summary>
		/// Same key text as RegistryParentPath. It is used with LMRegOperator against
		/// HKEY_LOCAL_MACHINE for parental-control and MCE values, and against HKEY_CURRENT_USER
		/// for the VistaAudio values.
		/// </summary>
		public static string CurrentRegistryParentPath
		{
			get
			{
				return _lmCurrentRegistryParentPath;
			}
		}

        
		/// <summary>
		/// Runs once before the first use of any static member and only assigns strings, so the
		/// paths are settled before any registry access. Any exception is swallowed and would leave
		/// a path empty.
		/// </summary>
		static SettingArgu()
		{
			try
			{
				bool IsCinePlayerValid = true;
				if (_lmRegistryEntry == "")
				{
					_lmRegistryEntry = _RegistryLocalMachinePath;
					if (IsCinePlayerValid)
					{
						_lmRegistryEntry = _RegistryLocalMachinePathCP;
					}
				}
				if (_lmRegistryParentPath == "")
				{
                    _lmRegistryParentPath = _RegistryParentPath;
				}
				if (_lmCurrentRegistryParentPath == "")
				{
                    _lmCurrentRegistryParentPath = _RegistryParentPath;
				}
			}
			catch{}
        }

		/// <summary>
		/// True only when the Preference key has a string BuildName that contains the upper-case
		/// marker tested below. IndexOf is case-sensitive, so a lower-case build name does not
		/// match. A missing key, a missing value or a non-string value gives false.
		/// </summary>
		public static bool bOnlyCinePlayer
		{	
			get
			{
				string registPathBuild = SettingArgu.RegistryLocalMachinePath+"\\Preference";
				RegistryKey reg = Registry.LocalMachine.OpenSubKey(registPathBuild);
                bool isValid = false;
                if (reg != null)
				{ 
					string strBuildName = "";
                    strBuildName = reg.GetValue("BuildName") as string;
                    if (strBuildName != null)
                    {
                        if (strBuildName != string.Empty && strBuildName.IndexOf("CINEPLAYER") >= 0)
                            isValid = true;
                        reg.Close();
                    }
				}
                return isValid;
			}
        }

        /// <summary>
        /// Starts from 1 and keeps it when the Preference key is missing or the value cannot
        /// convert. A present key with no DecoderAttributes value gives 0, because Convert.ToInt32
        /// turns null into 0.
        /// </summary>
        public static int AudioDecoderAtributes
        {
            get
            {
                const int DEFAULT_ATTRI = 0x00000001;
                int decoderAtri = DEFAULT_ATTRI;
                try
                {
                    string registPathBuild = SettingArgu.RegistryLocalMachinePath + "\\Preference";
                    RegistryKey reg = Registry.LocalMachine.OpenSubKey(registPathBuild);
                    if (reg != null)
                    {
                        // A string such as "3" converts to 3. A non-numeric string throws
                        // FormatException and lands in the catch, which returns 1.
                        decoderAtri = Convert.ToInt32(reg.GetValue("DecoderAttributes"));
                    }
                }
                catch
                {
                    decoderAtri = DEFAULT_ATTRI;
                }
                return decoderAtri;
            }
        }

        /// <summary>
        /// True for any nonzero SupportDTSFeature value. A missing key, a missing value (null
        /// converts to 0) or a value that fails to convert all give false.
        /// </summary>
        public static bool SupportDTSFeature
        {
            //check whether support dts feature
            get
            {
                bool isSupportDTS = false;
                try
                {
                    string registPathBuild = SettingArgu.RegistryLocalMachinePath + "\\Preference";
                    RegistryKey reg = Registry.LocalMachine.OpenSubKey(registPathBuild);
                    if (reg != null)
                    {
                        isSupportDTS = (Convert.ToInt32(reg.GetValue("SupportDTSFeature")) == 0 ? false : true);
                    }
                }
                catch
                {
                    isSupportDTS = false;
                }
                return isSupportDTS;
            }
        }

        /// <summary>
        /// Builds the plugin path from the process's current working directory, not from the
        /// executable's folder, so the answer changes if the working directory is changed before
        /// this is read.
        /// </summary>
        public static bool WithBurningPlugin
        {
            get
            {
                //auto check the Plugin/BurnWizard.dmx, if has, enable the burning function
                string burnPlugin = Directory.GetCurrentDirectory() + "\\Plugins\\BurnWizard.dmx";
                if (File.Exists(burnPlugin))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Null means not yet loaded. After the first read it holds a string, possibly empty, and
        /// the registry is not consulted again in this process.
        /// </summary>
        private static string m_strStylePath = null;
        public static string InstalledStylePath
        {
            get
            {
                if (m_strStylePath == null)
                {
                    string strBuildStylePath = "";
                    RegistryKey reg = Registry.LocalMachine.OpenSubKey(RegistryStylePath);
                    if (reg != null)
                    {
                        strBuildStylePath = reg.GetValue("Default Styles") as string;
                    }
                    // A missing key and a non-string value both end up as an empty string, which
                    // is cached like any other result.
                    strBuildStylePath = strBuildStylePath == null ? "" : strBuildStylePath;

                    m_strStylePath = strBuildStylePath;
                    if (reg != null)
                        reg.Close();
                }
                return m_strStylePath;
            }
        }

        /// <summary>
        /// Returns the string BuildOEM value. It returns null when the Preference key or the value
        /// is missing, or when the value is not a string.
        /// </summary>
        public static string BuildSetting_BuildOEM
        {
            get
            {
                string registPathBuild = SettingArgu.RegistryLocalMachinePath+"\\Preference";
                RegistryKey reg = Registry.LocalMachine.OpenSubKey(registPathBuild);
                string strBuildOEM = null;
                if ( reg != null )
                {
                     strBuildOEM = reg.GetValue("BuildOEM") as string;
                     reg.Close();
                }
                return strBuildOEM;
            }
        }

        /// <summary>
        /// Same lookup pattern as BuildSetting_BuildOEM, applied to InstallDir.
        /// bUserCanWriteAtInstallDir uses this result to pick the folder it probes.
        /// </summary>
        public static string BuildSetting_InstallDir
        {
            get
            {
                string strBuildInstallDir = null;

                {
                    string registPathBuild = SettingArgu.RegistryLocalMachinePath + "\\Preference";
                    RegistryKey reg = Registry.LocalMachine.OpenSubKey(registPathBuild);
                    if (reg != null)
                    {
                        strBuildInstallDir = reg.GetValue("InstallDir") as string;
                        reg.Close();
                    }
                }
                return strBuildInstallDir;
            }
        }

        /// <summary>
        /// Returns null when the machine-wide key or its InstallDir string is missing. No quote
        /// stripping is applied here, unlike NordeVel_AVSettingInstallPath.
        /// </summary>
        public static string NordeVel_InstallDir
        {
            get
            {
                string strInstallDir = null;
                string registPath = NordeVelLocalMachinePath;
                RegistryKey reg = Registry.LocalMachine.OpenSubKey(registPath);
                if (reg != null)
                {
                    strInstallDir = reg.GetValue("InstallDir") as string;
                    reg.Close();
                }
                return strInstallDir;
            }
        }

        /// <summary>
        /// Removes at most one leading and one trailing double quote from the stored path. Example:
        /// a stored value "C:\Tools\x" that includes its surrounding quotes becomes C:\Tools\x. A
        /// value that is a single quote character becomes empty after the first strip, and the
        /// trailing check then finds nothing to remove.
        /// </summary>
        public static string NordeVel_AVSettingInstallPath
        {
            get
            {
                string strAVSettingInstallPath = null;
                string registPath = NordeVelLocalMachinePath;
                RegistryKey reg = Registry.LocalMachine.OpenSubKey(registPath);
                if (reg != null)
                {
                    strAVSettingInstallPath = reg.GetValue("AVSettingInstallPath") as string;
                    // Empty and null values skip the stripping and are returned as read.
                    if (strAVSettingInstallPath != null && strAVSettingInstallPath != "")
                    {
                        if (strAVSettingInstallPath.StartsWith("\"") == true)
                        {
                            string strNew = strAVSettingInstallPath.Substring(1);
                            strAVSettingInstallPath = strNew;
                        }
                        if (strAVSettingInstallPath.EndsWith("\"") == true)
                        {
                            string strNew = strAVSettingInstallPath.Substring(0, strAVSettingInstallPath.Length - 1);
                            strAVSettingInstallPath = strNew;
                        }
                    }
                    reg.Close();
                }
                return strAVSettingInstallPath;
            }
        }

        /// <summary>
        /// Unboxes ProductID directly as an int, so the value has to be stored as a 32-bit number.
        /// The result is its decimal text, and "0" when the Preference key is absent.
        /// </summary>
        public static string BuildSetting_BuildProductID
        {
            get
            {
                string registPathBuild = SettingArgu.RegistryLocalMachinePath+"\\Preference";
                RegistryKey reg = Registry.LocalMachine.OpenSubKey(registPathBuild);
                int nProductID=0;
                if ( reg != null )
                {
                     nProductID = (int)reg.GetValue("ProductID");
                     reg.Close();
                }
                return nProductID.ToString();
            }
        }

        /// <summary>
        /// Returns the BuildLang string. It returns null when the key or the value is missing, or
        /// when the value is not a string.
        /// </summary>
        public static string BuildSetting_BuildLang
        {
            get
            {
                string registPathBuild = SettingArgu.RegistryLocalMachinePath+"\\Preference";
                RegistryKey reg = Registry.LocalMachine.OpenSubKey(registPathBuild);
                string strBuildLang=null;
                if ( reg != null )
                {
                     strBuildLang = reg.GetValue("BuildLang") as string;
                     reg.Close();
                }
                return strBuildLang;
            }
        }

		/// <summary>
		/// Checks a fixed machine-wide preference key first and falls back to the Preference key
		/// under RegistryLocalMachinePath only when that fixed key does not exist. A fixed key that
		/// exists but lacks BuildNumber gives null without trying the fallback.
		/// </summary>
		public static string BuildSetting_BuildNumber
		{
			get
			{
				string registPathBuild = "SOFTWARE\\Sonic\\DMX\\Preference";
				RegistryKey reg = Registry.LocalMachine.OpenSubKey(registPathBuild);
				if(reg == null)
				{
					registPathBuild = SettingArgu.RegistryLocalMachinePath+"\\Preference";
					reg = Registry.LocalMachine.OpenSubKey(registPathBuild); 
				}
				string strBuildNumber=null;
				if ( reg != null )
				{
					strBuildNumber = reg.GetValue("BuildNumber") as string;
					reg.Close();
				}
				return strBuildNumber;
			}
		}

        /// <summary>
        /// Same two-step lookup as BuildSetting_BuildNumber, but starting from a different fixed
        /// key. Again, the fallback is used only when the first key is missing, not when the value
        /// is missing.
        /// </summary>
        public static string CPBuildSetting_BuildNumber
        {
            get
            {
                string registPathBuild = "SOFTWARE\\Sonic\\CinePlayer\\Preference";
                RegistryKey reg = Registry.LocalMachine.OpenSubKey(registPathBuild);
                if (reg == null)
                {
                    registPathBuild = SettingArgu.RegistryLocalMachinePath + "\\Preference";
                    reg = Registry.LocalMachine.OpenSubKey(registPathBuild);
                }
                string strBuildNumber = null;
                if (reg != null)
                {
                    strBuildNumber = reg.GetValue("BuildNumber") as string;
                    reg.Close();
                }
                return strBuildNumber;
            }
        }

        /// <summary>
        /// Reads the CDKey string with the same fixed-key-then-fallback order. It returns null when
        /// the chosen key has no string CDKey value.
        /// </summary>
        public static string CPBuildSetting_CDKey
        {
            get
            {
                string registPathBuild = "SOFTWARE\\Sonic\\CinePlayer\\Preference";
                RegistryKey reg = Registry.LocalMachine.OpenSubKey(registPathBuild);
                if (reg == null)
                {
                    registPathBuild = SettingArgu.RegistryLocalMachinePath + "\\Preference";
                    reg = Registry.LocalMachine.OpenSubKey(registPathBuild);
                }
                string strCdKey = null;
                if (reg != null)
                {
                    strCdKey = reg.GetValue("CDKey") as string;
                    reg.Close();
                }
                return strCdKey;
            }
        }


		/// <summary>
		/// No registry access; the language comes straight from SARWrapper.GetUserLanguage.
		/// </summary>
		public static int BuildSetting_InstallLangID
		{
			get
			{
				return SARWrapper.GetUserLanguage();
			}
		}		
		/// <summary>
		/// Converts the Player value with Convert.ToInt32, so either a DWORD or a numeric string
		/// works. A missing value gives 0.
		/// </summary>
		public static int BuildSetting_Player
		{
			get
			{
				string registPathBuild = SettingArgu.RegistryLocalMachinePath+"\\Preference";
				RegistryKey reg = Registry.LocalMachine.OpenSubKey(registPathBuild);
				object objReg = reg.GetValue("Player");
				if(objReg != null)
				{
					int iPlayer=Convert.ToInt32(objReg);			
					reg.Close();
					return iPlayer;
				}
				return 0;
				
			}
		}
        /// <summary>
        /// Defaults to true when ShowOpenDVDButton is missing. Convert.ToBoolean maps a DWORD 0 to
        /// false and any other number to true, and it accepts the strings True and False in any
        /// letter case.
        /// </summary>
        public static bool BuildSetting_ShowOpenDVDButton
        {
            get
            {
                string registPathBuild = SettingArgu.RegistryLocalMachinePath + "\\Preference";
                RegistryKey reg = Registry.LocalMachine.OpenSubKey(registPathBuild);
                object objReg = reg.GetValue("ShowOpenDVDButton");
                if (objReg != null)
                {
                    bool iShowOpenDVD  =Convert.ToBoolean(objReg);
                    reg.Close();
                    return iShowOpenDVD;
                }
                return true;
            }
        }
        
        /// <summary>
        /// Returns 0 both when the PreferredDVDDecoders key is missing and when it has no
        /// PrefDVDDecoder value, so a 0 result cannot be told apart from a stored 0.
        /// </summary>
        public static int BuildSetting_PreferredDVDDecoder
        {
            get
            {
                     string registPathBuild =SettingArgu.RegistryLocalMachinePath  +  "\\PreferredDVDDecoders";
                     RegistryKey reg = Registry.LocalMachine.OpenSubKey(registPathBuild);
                     if(reg == null)
                     { 
                         return 0;
                     }
                     object objReg = reg.GetValue("PrefDVDDecoder");
                     if(objReg != null)
                     {
                         int iNumDVDDecoder  =Convert.ToInt32(objReg);			
                         reg.Close();
                         return iNumDVDDecoder;
                     }
                     return 0;			
                }
        }

		/// <summary>
		/// Resets per-user options by deleting the burning-reminder value and the DVDPlayer,
		/// General, Movie, Music and Picture subtrees. Other values stored directly on the parent
		/// key (window position, first-run marker, CPU reminder and more) are left in place. The
		/// CatEnable, DefalutPlugin and VistaAudio subkeys are also kept. Only the burning-reminder
		/// cache is cleared, so fields such as bSupportAnimation keep their in-memory values.
		/// </summary>
		public static void RestoreDefaultSetting()
		{
			// delete the video burning remaind
			string strRegParentDir = SettingArgu.RegistryParentPath ;
			RegistryKey regKeyRemaindBurning = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strRegParentDir, true );
			if( regKeyRemaindBurning != null )
			{
				// Passing false means a missing value is not treated as an error.
				regKeyRemaindBurning.DeleteValue( "NeedRemindBurning", false ); 
				regKeyRemaindBurning.Close();
				// Resetting the cache to -1 makes the next NeedRemindBurning read load the value
				// again, which now yields its default.
				m_nNeedRemindBurning = -1;
			}


			//delete DVD player information
            try
            {
                // DeleteSubKey refuses a key that still has subkeys and throws, so the catch
                // retries with DeleteSubKeyTree to remove the whole branch. Any other failure also
                // reaches the retry, and an exception thrown there propagates to the caller. The
                // same pattern repeats for the four subtrees below.
                Registry.CurrentUser.DeleteSubKey(SettingArgu.RegistryParentPath + "\\DVDPlayer", false);
            }
            catch
            {
                Registry.CurrentUser.DeleteSubKeyTree(SettingArgu.RegistryParentPath + "\\DVDPlayer");
            }

            //delete "General" information
            try
            {
                Registry.CurrentUser.DeleteSubKey(SettingArgu.RegistryParentPath + "\\General", false);
            }
            catch
            {
                Registry.CurrentUser.DeleteSubKeyTree(SettingArgu.RegistryParentPath + "\\General");
            }

            //delete movie information
            try
            {
                Registry.CurrentUser.DeleteSubKey(SettingArgu.RegistryParentPath + "\\Movie", false);
            }
            catch
            {
                Registry.CurrentUser.DeleteSubKeyTree(SettingArgu.RegistryParentPath + "\\Movie");
            }

            //delete music information
            try
            {
                Registry.CurrentUser.DeleteSubKey(SettingArgu.RegistryParentPath + "\\Music", false);
            }
            catch
            {
                Registry.CurrentUser.DeleteSubKeyTree(SettingArgu.RegistryParentPath + "\\Music");
            }

            //delete picture information
            try
            {
                Registry.CurrentUser.DeleteSubKey(SettingArgu.RegistryParentPath + "\\Picture", false);
            }
            catch
            {
                Registry.CurrentUser.DeleteSubKeyTree(SettingArgu.RegistryParentPath + "\\Picture");
            }
		}

		//General--start
		public static int GeneralSetting_StartMode
		{
			// Default 0. The (string) cast means this value must come back as text, which is why
			// the setter stores value.ToString(). Non-numeric text makes Convert.ToInt32 throw.
			get
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\General\\GeneralApp";
				string szReturn=(string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir,"startmode","0");

				return Convert.ToInt32(szReturn);
			}
			set
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\General\\GeneralApp";
				RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "startmode" ,value.ToString());
			}
		}

		public static int GeneralSetting_WinState
		{
			get
			{

				string strRegDir = SettingArgu.RegistryParentPath + "\\General\\GeneralApp";
				// Defaults to 1 when missing; stored and parsed as text like startmode.
				string szReturn=(string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir,"winstate","1");

				return Convert.ToInt32(szReturn);
			}
			set
			{

				string strRegDir = SettingArgu.RegistryParentPath + "\\General\\GeneralApp";
				RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "winstate" ,value.ToString());
			}
		}

		public static int GeneralSetting_ShutDownMode
		{
			get
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\General\\GeneralApp";
				// Defaults to 0; uses the same text storage as the other GeneralApp values.
				string szReturn=(string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir,"shutdown","0");

				return Convert.ToInt32(szReturn);
			}
			set
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\General\\GeneralApp";
				RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "shutdown" ,value.ToString());
			}
		}
        #region add the UI Interface for set style

		/// <summary>
		/// Writes only the in-memory flag, not the registry, and uses an inverted encoding: true
		/// stores 0 and false stores 1. Its getter reads the field without loading it, so before
		/// GeneralSetting_DisplayAnimate has been read the field is still -1 and this reports
		/// false.
		/// </summary>
		public static bool EnableAnimation
		{
			set
			{
				if(value)
				{
					bSupportAnimation = 0;
				}
				else
				{
					bSupportAnimation  = 1;
				}
				
			}
			get
			{
				return (bSupportAnimation == 0);
			}
		}
        #endregion

        #region HighContrast

        /// <summary>
        /// An empty string means not yet computed. The public setter can force a mode, and
        /// assigning an empty string makes the next read detect the mode again.
        /// </summary>
        public static string mHighContrast = "";
        /// <summary>
        /// Computes the mode once. The result is "normal" unless Windows high-contrast mode is on.
        /// In that case a pure black window colour gives "black", pure white gives "white", and any
        /// other colour keeps "normal". The result is cached in mHighContrast, so a later change of
        /// system colours is not picked up.
        /// </summary>
        public static string General_HighContrast
        {
            get
            {
                if (mHighContrast.Equals("") == true)
                {
                    mHighContrast = "normal";
                    // High-contrast mode is checked first, so a black or white window colour alone
                    // does not change the mode.
                    if (SystemInformation.HighContrast == true)
                    {
                        if (SystemColors.Window.R == 0 && SystemColors.Window.G == 0 && SystemColors.Window.B == 0)
                        {
                            mHighContrast = "black";
                        }
                        if (SystemColors.Window.R == 255 && SystemColors.Window.G == 255 && SystemColors.Window.B == 255)
                        {
                            mHighContrast = "white";
                        }
                    }
                }
                return mHighContrast;
            }

            set { mHighContrast = value; }
        }
        #endregion

        #region Animation
		/// <summary>
		/// -1 means not loaded. Once GeneralSetting_DisplayAnimate has read the registry, the field
		/// holds the stored number, and EnableAnimation treats 0 as enabled.
		/// </summary>
		private static int bSupportAnimation = -1 ;
		/// <summary>
		/// Loads the "display" value (default "0") on the first read and serves the cached field
		/// afterwards. The setter updates the cache before writing, so the cache and the registry
		/// stay in step.
		/// </summary>
		public static  int GeneralSetting_DisplayAnimate
		{
			get
			{
				if(bSupportAnimation == -1)
				{
					string strRegDir = SettingArgu.RegistryParentPath + "\\General\\GeneralApp";
					string szReturn=(string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir,"display","0");
					bSupportAnimation = Convert.ToInt32(szReturn);
				}
				return bSupportAnimation;
			}

			set
			{
				bSupportAnimation = value;
				string strRegDir = SettingArgu.RegistryParentPath + "\\General\\GeneralApp";
				RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "display" ,value.ToString());
			}
		}
        #endregion

         #region burn video remind
		/// <summary>
		/// -1 means not loaded. RestoreDefaultSetting sets it back to -1 after deleting the stored
		/// value.
		/// </summary>
		private static int m_nNeedRemindBurning = -1;
		/// <summary>
		/// Unboxes the stored value as an int, so it is kept as a number; the setter writes 1 or 0
		/// as an int. Any nonzero number counts as true, and a missing value yields the default 1.
		/// </summary>
		public static bool NeedRemindBurning
		{
			get
			{
				if( m_nNeedRemindBurning < 0 )
				{
					string strRegParentDir = SettingArgu.RegistryParentPath ;
					m_nNeedRemindBurning = (int)RegisterOperation.CurrentUser_GetRegisterValue( strRegParentDir, "NeedRemindBurning", 1 );
				}

				return( !(m_nNeedRemindBurning==0) ); 
			}
			// Skips the write when the requested state equals the cached one. Example: before any
			// read the cache is -1, which counts as true, so setting true writes nothing. Setting
			// false writes 0 and caches it.
			set
			{
				bool bNeedRemind = !(m_nNeedRemindBurning==0);
				if( value == bNeedRemind )
				{
					return;
				}

				int iNeedRemindBurning = value ? 1 : 0;
				m_nNeedRemindBurning = iNeedRemindBurning;

				string strRegParentDir = SettingArgu.RegistryParentPath ;
				RegisterOperation.CurrentUser_SetRegisterValue( strRegParentDir, "NeedRemindBurning", iNeedRemindBurning );

			}
		}
        #endregion

        #region General For Buring PictureCD or video CD
		/// <summary>
		/// Opens the key writable and creates it when missing, because the getter may store a
		/// default. A stored string is returned as is. Otherwise the first entry of Drivers, or an
		/// empty string when Drivers is empty, is saved and returned, so later reads keep that
		/// choice even if Drivers changes.
		/// </summary>
		public static string GeneralSetting_PictureDisc_DiscDriver
		{
			get
			{ 
				string regPath = SettingArgu.RegistryParentPath + "\\General\\PictureDisc";

				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				string szReturn = reg.GetValue("discdriver") as string;
				if( szReturn != null )
				{
					reg.Close();
					return szReturn;
				}

				string myString = "";
				if (Drivers.Count >0)
				{
					myString = Drivers[0];
				}
				reg.SetValue("discdriver",myString );
				reg.Close();
				return myString;
			}
			set
			{
				string regPath = SettingArgu.RegistryParentPath + "\\General\\PictureDisc";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regPath );
				}

				reg.SetValue("discdriver",value );
				reg.Close();
			}
		}

		/// <summary>
		/// Reads disctype as text. A missing value is saved as "0" and 0 is returned, so the
		/// default becomes a stored value on the first read.
		/// </summary>
		public static int GeneralSetting_VideoDisc_DiscType
		{
			get
			{ 
				string regPath = SettingArgu.RegistryParentPath + "\\General\\VideoDisc";

				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				string szReturn = reg.GetValue("disctype") as string;
				if( szReturn != null )
				{
					int iReturn = Convert.ToInt32(szReturn);
					reg.Close();
					return iReturn;
				}
				reg.SetValue("disctype",(0 ).ToString());
				reg.Close();
				return (0);			
			}
			set
			{
				string regPath = SettingArgu.RegistryParentPath + "\\General\\VideoDisc";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				reg.SetValue("disctype", value.ToString() );
				reg.Close();

			}
		}

        
		//Get PAL NTSC project type
		public static int GeneralSetting_VideoDisc_PrjType
		{
			// The default follows the application's current project type: 1 for PAL and 0
			// otherwise. It is saved on the first read, and after that the stored value wins even
			// if the application's project type changes. D3DApp.theApp must exist when the value
			// is missing.
			get
			{ 
				string regPath = SettingArgu.RegistryParentPath + "\\General\\VideoDisc";

				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				string szReturn = reg.GetValue("prjtype") as string;
				if( szReturn != null )
				{
					int iReturn = Convert.ToInt32( szReturn );
					reg.Close();
					return iReturn;
				}

                // get the default
                int defaultValue = (D3DApp.theApp.ProjectType == D3DApp.TV_TYPE.PAL) ? 1 : 0;
                // Storing the default as text keeps it readable by the string-based lookup above.
                reg.SetValue("prjtype", defaultValue.ToString());
                reg.Close();
                return defaultValue;
			}
			set
			{
				string regPath = SettingArgu.RegistryParentPath + "\\General\\VideoDisc";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				reg.SetValue("prjtype", value.ToString());
				reg.Close();
			}
		}

		/// <summary>
		/// Applies a floor of 6. A stored value below 6, for example "3", is rewritten as "6" and 6
		/// is returned, while "8" passes through unchanged. The setter stores any number, so a
		/// value below 6 written there is raised again on the next read.
		/// </summary>
		public static int GeneralSetting_PictureDisc_DiscType
		{
			get
			{ 
				string regPath = SettingArgu.RegistryParentPath + "\\General\\PictureDisc";

				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				string szReturn = reg.GetValue("disctype") as string;
				if( szReturn != null )
				{
					int iReturn = Convert.ToInt32(szReturn);

					if (iReturn < 6)
					{
							reg.SetValue("disctype",( 6).ToString());
						iReturn = 6;
					}
					reg.Close();
					return iReturn;
				}

				reg.SetValue("disctype",(6).ToString());
				reg.Close();
				return (6);			
			}
			set
			{
				string regPath = SettingArgu.RegistryParentPath + "\\General\\PictureDisc";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				reg.SetValue("disctype", value.ToString() );

				reg.Close();
			}
		}

		/// <summary>
		/// Same first-read default as GeneralSetting_VideoDisc_PrjType, but kept under the
		/// PictureDisc key, so the two project types can differ once either is changed.
		/// </summary>
		public static int GeneralSetting_PictureDisc_PrjType
		{
			get
			{ 
				string regPath = SettingArgu.RegistryParentPath + "\\General\\PictureDisc";

				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				string szReturn = reg.GetValue("prjtype") as string;
				if( szReturn != null )
				{
					int iReturn = Convert.ToInt32(szReturn);
					reg.Close();
					return iReturn;
				}
                int defaultValue = (D3DApp.theApp.ProjectType == D3DApp.TV_TYPE.PAL) ? 1 : 0;
                reg.SetValue("prjtype", defaultValue.ToString());
                reg.Close();
                return defaultValue;
			}
			set
			{
				string regPath = SettingArgu.RegistryParentPath + "\\General\\PictureDisc";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				reg.SetValue("prjtype", value.ToString() );
				reg.Close();
			}
		}

        #endregion

        #region CPU intensive remind
        /// <summary>
        /// Same encoding as m_nNeedRemindBurning: -1 means not loaded. RestoreDefaultSetting does
        /// not reset this one.
        /// </summary>
        private static int m_nNeedRemindCpuIntensive = -1;
        /// <summary>
        /// Works like NeedRemindBurning. The first read loads an int with default 1, and nonzero
        /// means true. The setter skips the write when the cached state already matches, which
        /// includes setting true while the cache is still -1.
        /// </summary>
        public static bool NeedRemindCpuIntensive
        {
            get
            {
                if (m_nNeedRemindCpuIntensive < 0)
                {
                    string strRegParentDir = SettingArgu.RegistryParentPath;
                    m_nNeedRemindCpuIntensive = (int)RegisterOperation.CurrentUser_GetRegisterValue(strRegParentDir, "NeedRemindCpuIntensive", 1);
                }

                return (!(m_nNeedRemindCpuIntensive == 0));
            }
            set
            {
                bool bNeedRemind = !(m_nNeedRemindCpuIntensive == 0);
                if (value == bNeedRemind)
                {
                    return;
                }

                int iNeedRemindCpuIntensive = value ? 1 : 0;
                m_nNeedRemindCpuIntensive = iNeedRemindCpuIntensive;

                string strRegParentDir = SettingArgu.RegistryParentPath;
                RegisterOperation.CurrentUser_SetRegisterValue(strRegParentDir, "NeedRemindCpuIntensive", iNeedRemindCpuIntensive);

            }
        }

        #endregion
		/// <summary>
		/// Text value with default "0", saved on the first read. Convert.ToInt32 throws on
		/// non-numeric text.
		/// </summary>
		public static int GeneralSetting_Online_UpdateManager
		{
			get
			{ 
				string regPath = SettingArgu.RegistryParentPath + "\\General\\Online";

				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				string szReturn = reg.GetValue("UpdateManager") as string;
				if( szReturn != null )
				{
					int iReturn = Convert.ToInt32(szReturn);
					reg.Close();
					return iReturn;
				}
				reg.SetValue("UpdateManager","0");
				reg.Close();
				return 0;			
			}
			set
			{
				string regPath = SettingArgu.RegistryParentPath + "\\General\\Online";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				reg.SetValue("UpdateManager", value.ToString());
				reg.Close();
			}
		}
		/// <summary>
		/// Default text "True". The getter parses with Convert.ToBoolean, so the stored text must
		/// read True or False in any letter case. The setter hands RegisterOperation the bool
		/// itself rather than its text.
		/// </summary>
		public static bool GeneralSetting_DVDPlayer_IsDefaultPlayer
		{
			get
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\General\\DVDPlayer";
				string szReturn=(string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir,"bDefautPlayer","True");
				bool bReturn =Convert.ToBoolean(szReturn);

				return bReturn;
			}
			set
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\General\\DVDPlayer";
				RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "bDefautPlayer" ,value );
			}
		}
		/// <summary>
		/// Unlike its neighbours, a missing DefaultDriver is not saved. The key is still created,
		/// and an empty string is returned until the setter stores a driver.
		/// </summary>
		public static string GeneralSetting_DVDPlayer_DefaultDriver
		{
			get
			{ 
				string regPath = SettingArgu.RegistryParentPath + "\\General\\DVDPlayer";

				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				string szReturn = reg.GetValue("DefaultDriver") as string;
				if( szReturn != null )
				{
					reg.Close();
					return szReturn;
				}
				reg.Close();
				return "";			
			}
			set
			{
				string regPath = SettingArgu.RegistryParentPath + "\\General\\DVDPlayer";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				reg.SetValue("DefaultDriver", value);
				reg.Close();
			}
		}
		//-----------------------------------------------------------------------
		public static bool GeneralSetting_DVDPlayer_IsAutoResume
		{
			// Same storage as GeneralSetting_DVDPlayer_IsDefaultPlayer, with default "True".
			get
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\General\\DVDPlayer";
				string szReturn=(string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir,"bAutoResume","True");
				bool bReturn =Convert.ToBoolean(szReturn);

				return bReturn;
			}
			set
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\General\\DVDPlayer";
				RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "bAutoResume" ,value );
			}
		}

		/// <summary>
		/// Reads a speaker type from the machine's device enumeration rather than from the user's
		/// settings. It scans the PCI subkeys of the current hardware profile and takes the first
		/// one whose name starts with VEN_8086 and whose first instance subkey has
		/// DirectSound\Speaker Type. It returns that int; if no such device is found, the result
		/// stays 2.
		/// </summary>
		public static int GeneralSetting_DVDPlayer_SpeakerConfig
		{
			get //get the default audio driver's speaker type
			{
				int intReturn = 2;//default of Intel default audio driver
				string registryPath = @"System\CurrentControlSet\Hardware Profiles\Current\System\CurrentControlSet\Enum\PCI";
				RegistryKey reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryPath,false);
				if(reg == null)
					return intReturn;
				RegistryKey tempKey1,tempKey2;
				string[] targetKey1;
				foreach(string targetKey in reg.GetSubKeyNames())
				{
					if(targetKey.StartsWith("VEN_8086"))
					{
						tempKey1 = reg.OpenSubKey(targetKey);
						targetKey1 = tempKey1.GetSubKeyNames();
						// Only the first instance subkey of each matching device is examined, so
						// the device needs at least one instance subkey.
						tempKey2 = tempKey1.OpenSubKey(targetKey1[0] + "\\DirectSound\\Speaker Type");
						if(tempKey2 != null)
						{
							object objReg = tempKey2.GetValue("Speaker Type");
							if( objReg != null)
							{
								// The cast requires a DWORD value. A missing value keeps the
								// default 2 but still ends the scan.
								intReturn = (int)objReg;
							}
							tempKey2.Close();
							tempKey1.Close();
							// Stops at the first device that has the Speaker Type key, even if
							// that key had no value.
							break;
						}
						else
						{
							tempKey1.Close();
						}
					}
				}

				reg.Close();
				return intReturn;
			}
			// Walks the same device keys as the getter, opened writable, and updates only the
			// first matching device. It stores the type in Speaker Type, creating that subkey when
			// absent, and stores a fixed Speaker Configuration value chosen by the switch. Values
			// 2 and 7 share one configuration, as do 4, 5, 6 and 8. A value outside 0 to 12
			// updates Speaker Type and leaves Speaker Configuration unchanged.
			set //set the defaultaudio driver's speaker type
			{
                // Only a SecurityException from the registry calls below is swallowed; any other
                // exception reaches the caller.
                try
                {
                    string registryPath = @"System\CurrentControlSet\Hardware Profiles\Current\System\CurrentControlSet\Enum\PCI";
                    RegistryKey reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryPath, true);
                    if (reg == null)
                        return;
                    RegistryKey tempKey1, tempKey2, tempKey3, tempKey4;
                    string[] targetKey1;
                    foreach (string targetKey in reg.GetSubKeyNames())
                    {
                        if (targetKey.StartsWith("VEN_8086"))
                        {
                            tempKey1 = reg.OpenSubKey(targetKey, true);
                            targetKey1 = tempKey1.GetSubKeyNames();
                            tempKey4 = tempKey1.OpenSubKey(targetKey1[0] + "\\DirectSound", true);
                            if (tempKey4 != null)
                            {
                                tempKey2 = tempKey4.OpenSubKey("Speaker Type", true);
                                if (tempKey2 == null)
                                {
                                    // The new subkey is reopened writable on the next line to get
                                    // the handle used for SetValue.
                                    tempKey4.CreateSubKey("Speaker Type");
                                    tempKey2 = tempKey4.OpenSubKey("Speaker Type", true);
                                }
                                // Speaker Configuration sits beside Speaker Type under DirectSound
                                // and is opened, not created.
                                tempKey3 = tempKey1.OpenSubKey(targetKey1[0] + "\\DirectSound\\Speaker Configuration", true);
                                tempKey2.SetValue("Speaker Type", value);

                                switch (value)
                                {
                                    case 0:
                                        tempKey3.SetValue("Speaker Configuration", 0x00000000);
                                        break;
                                    case 1:
                                        tempKey3.SetValue("Speaker Configuration", 0x00000001);
                                        break;
                                    case 2:
                                    case 7:
                                        tempKey3.SetValue("Speaker Configuration", 0x00140002);
                                        break;
                                    case 3:
                                        tempKey3.SetValue("Speaker Configuration", 0x00000002);
                                        break;
                                    case 4:
                                    case 5:
                                    case 6:
                                    case 8:
                                        tempKey3.SetValue("Speaker Configuration", 0x000A0004);
                                        break;
                                    case 9:
                                        tempKey3.SetValue("Speaker Configuration", 0x00000003);
                                        break;
                                    case 10:
                                        tempKey3.SetValue("Speaker Configuration", 0x00000005);
                                        break;
                                    case 11:
                                        tempKey3.SetValue("Speaker Configuration", 0x00000006);
                                        break;
                                    case 12:
                                        tempKey3.SetValue("Speaker Configuration", 0x00000007);
                                        break;
                                }
                                tempKey3.Close();
                                tempKey2.Close();
                                tempKey4.Close();
                                tempKey1.Close();
                                // Leaves the loop after the first device that has a DirectSound
                                // key, so later devices are not updated.
                                break;
                            }
                            else
                            {
                                tempKey1.Close();
                            }
                        }
                    }
                    reg.Close();
                }
                catch (System.Security.SecurityException)
                {

                }
			}
		}
		//-----------------------------------------------------------------------

		//Online--start
		public static int GeneralSetting_Online_AskBeforeSendInfo
		{	
			// Text value with default "0", saved on the first read. It is stored in the Online key
			// beside UpdateManager and ProfileShare.
			get
			{
				string regPath = SettingArgu.RegistryParentPath + "\\General\\Online";

				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				string szReturn = reg.GetValue("SendInfo") as string;
				if( szReturn != null )
				{
					int iReturn = Convert.ToInt32(szReturn);
					reg.Close();
					return iReturn;
				}
				reg.SetValue("SendInfo","0");
				reg.Close();
				return 0;			

			}
		
			set
			{
				string regPath = SettingArgu.RegistryParentPath + "\\General\\Online";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				reg.SetValue("SendInfo", value.ToString());
				reg.Close();
			
			}
		}

		/// <summary>
		/// Same text storage and saved default "0" as GeneralSetting_Online_AskBeforeSendInfo,
		/// under the ProfileShare name.
		/// </summary>
		public static int GeneralSetting_Online_EnableProFileShare
		{		
			get
			{	
				string regPath = SettingArgu.RegistryParentPath + "\\General\\Online";

				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				string szReturn = reg.GetValue("ProfileShare") as string;
				if( szReturn != null )
				{
					int iReturn = Convert.ToInt32(szReturn);
					reg.Close();
					return iReturn;
				}
				reg.SetValue("ProfileShare","0");
				reg.Close();
				return 0;			
			}
			set
			{
				string regPath = SettingArgu.RegistryParentPath + "\\General\\Online";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				reg.SetValue("ProfileShare", value.ToString());
				reg.Close();
			}
		
		}

		//Online--end


		//---------------------general setting-----end------------
		//Music setting--start
		public static string MusicSetting_General_HomeDirectory
		{
			// Returns the stored folder only if it is non-empty and still exists on disk.
			// Otherwise it falls back to the user's My Music folder and writes that over the
			// stored value. Example: a stored folder that has since been deleted is replaced by
			// the My Music path, both in the result and in the registry.
			get
			{
				string regPath = SettingArgu.RegistryParentPath + "\\Music\\General";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				string szReturn = reg.GetValue("Homedirectory") as string;
				if( szReturn != null && szReturn != "" )
				{
					DirectoryInfo di = new DirectoryInfo(szReturn);
					// DirectoryInfo.Exists does not throw for a missing folder, so clearing the
					// string here routes the stale path into the fallback below.
					if(di.Exists == false)
					{
						szReturn = null;
					}
				}
				if( szReturn != null && szReturn != "" )
				{
					reg.Close();
					return szReturn;
				}



				//get mydocument folder of mydocument folde of music category
				string musicFolderSource = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
				reg.SetValue("Homedirectory",musicFolderSource);
				reg.Close();
				return musicFolderSource;
			}
			set
			{
				string regPath = SettingArgu.RegistryParentPath + "\\Music\\General";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}
				reg.SetValue("Homedirectory", value );
				reg.Close();
			}
		}
        //Picture setting--start
		public static string PictureSetting_General_HomeDirectory
		{
			// Same existence check as the music home folder. The fallback is My Pictures; when
			// that path comes back empty, the Personal (My Documents) folder is used instead. The
			// chosen path is written back.
			get
			{
				string regPath =SettingArgu.RegistryParentPath +"\\Picture\\General";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}
				string szReturn = reg.GetValue("Homedirectory") as string;
				if( szReturn != null && szReturn != "" )
				{
					DirectoryInfo di = new DirectoryInfo(szReturn);
					if(di.Exists == false)
					{
						szReturn = null;
					}
				}
				if( szReturn != null && szReturn != "" )
				{
					reg.Close();
					return szReturn;
				}

				// The 255 passed here is only the builder's starting capacity, not a length limit.
				StringBuilder pictureFolderSource = new StringBuilder(255);
				pictureFolderSource.Append(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));
				// A length of zero means GetFolderPath returned an empty string, so Personal is
				// appended to the still-empty builder.
				if (pictureFolderSource.Length == 0)
				{
				 pictureFolderSource.Append(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
				}
				reg.SetValue("Homedirectory",pictureFolderSource.ToString() );
				reg.Close();
				return pictureFolderSource.ToString();
			}
			set
			{
				string regPath = SettingArgu.RegistryParentPath + "\\Picture\\General";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}
				reg.SetValue("Homedirectory", value );
				reg.Close();

			}
		}
        //Picture setting--end

        //Movie setting--start
		public static string MovieSetting_General_HomeDirectory
		{
			// Same existence check as the other home folders. The fallback asks the shell for the
			// video folder first. If that leaves the builder empty, it builds Personal plus a
			// backslash plus a localized folder name from the resource manager, and the result is
			// saved.
			get
			{
				string regPath = SettingArgu.RegistryParentPath + "\\Movie\\General";
				

				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				string szReturn = reg.GetValue("Homedirectory") as string;
				if( szReturn != null && szReturn != "" )
				{
					DirectoryInfo di = new DirectoryInfo(szReturn);
					if(di.Exists == false)
					{
						szReturn = null;
					}
				}
				if( szReturn != null && szReturn != "" )
				{
					reg.Close();
					return szReturn;
				}
				
				
				StringBuilder MyDocumentFolderSource = new StringBuilder(255);
					//in some languages, e.g. DE, SpecialFolder.MyVideo is invalid.
				CommonUIManaged.UIObjects.GetSpecialPath.SHGetSpecialFolderPath(System.IntPtr.Zero,MyDocumentFolderSource,CommonUIManaged.UIObjects.GetSpecialPath.CSIDL_MYVIDEO,false);
				// The builder's length, not the call's return value, decides whether the fallback
				// path is built.
				if(MyDocumentFolderSource.Length == 0)
				{
					// The folder is not created here; only its path is stored and returned, so
					// callers may receive a path that does not yet exist on disk.
					MyDocumentFolderSource.Append(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)).Append("\\").Append(CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(0,"myvideos.home.default"));
				}
				reg.SetValue("Homedirectory",MyDocumentFolderSource.ToString());
				reg.Close();
				return MyDocumentFolderSource.ToString();
			}
			set
			{
				string regPath = SettingArgu.RegistryParentPath+"\\Movie\\General";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				reg.SetValue("Homedirectory", value );
				reg.Close();
			}
		}

		/// <summary>
		/// Returns the stored text, or saves and returns "name" when the value is missing.
		/// </summary>
		public static string MovieSetting_General_SortType
		{		
			get
			{
				string regPath = SettingArgu.RegistryParentPath + "\\Movie\\General";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}
				string szReturn = reg.GetValue("SortType") as string;
				if( szReturn != null )
				{
					return szReturn;
				}

				

					reg.SetValue("SortType","name");
					reg.Close();
					return "name";
				
			}
			
			set
			{
				string regPath = SettingArgu.RegistryParentPath + "\\Movie\\General";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				reg.SetValue("SortType" , value );
				reg.Close();
			}
		}


		/// <summary>
		/// Text value with a saved default of "0". The setter's cast to int changes nothing,
		/// because the value is already an int.
		/// </summary>
		public static int MusicSetting_General_DisplayDevice
		{
			get
			{ 
				string regPath = SettingArgu.RegistryParentPath + "\\Music\\General";

				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				string szReturn = reg.GetValue("DisplayDevice") as string;
				if( szReturn != null )
				{
					int iReturn = Convert.ToInt32(szReturn);
					reg.Close();
					return iReturn;
				}
				reg.SetValue("DisplayDevice",("0").ToString());
				reg.Close();
				return 0;				
			}
			set
			{
				string regPath = SettingArgu.RegistryParentPath + "\\Music\\General";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}
				reg.SetValue("DisplayDevice", ((int)value).ToString() );
				reg.Close();
			}
		}
		//music general setting
		//Visulation between WMP and build-in
		public static int MusicSetting_General_VisualizationCatogory
		{
			// Text value with a saved default of "0", kept in the Music\General key.
			get
			{ 
				string regPath =SettingArgu.RegistryParentPath + "\\Music\\General";

				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				string szReturn = reg.GetValue("VisualizationCatogory") as string;
				if( szReturn != null )
				{
					int iReturn = Convert.ToInt32(szReturn);

		
					reg.Close();
					return iReturn;	
					
				}

				reg.SetValue("VisualizationCatogory",("0").ToString());

				reg.Close();
				return 0;				
			}
			set
			{
				string regPath = SettingArgu.RegistryParentPath + "\\Music\\General";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				reg.SetValue("VisualizationCatogory", ((int)value).ToString() );

				reg.Close();

			}
		}
        /// <summary>
        /// A fixed list of seven names in a set order. The per-visualization properties below each
        /// use their own value name rather than an index into this list.
        /// </summary>
        public static string[] MusicSetting_General_VisualizationNames = new string[]
        {
            "Alchemy",
            "Ambience",
            "Bars",
            "Battery",
            "Dotplane",
            "Plenoptic",
            "Spikes"
        };
		/// <summary>
		/// Each visualization property follows one pattern: open or create Music\General, parse its
		/// own text value with Convert.ToInt32, and save "0" when it is missing. Only the value
		/// name differs between them.
		/// </summary>
		public static int MusicSetting_General_Visualization_Ambience
		{
			get
			{ 
				string regPath =SettingArgu.RegistryParentPath + "\\Music\\General";

				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				string szReturn = reg.GetValue("VisualizationAmbience") as string;
				if( szReturn != null )
				{
					int iReturn = Convert.ToInt32(szReturn);

					reg.Close();
					return iReturn;	
					
				}

				reg.SetValue("VisualizationAmbience",("0").ToString());

				reg.Close();
				return 0;				
			}
			set
			{
				string regPath = SettingArgu.RegistryParentPath + "\\Music\\General";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				reg.SetValue("VisualizationAmbience", (value).ToString() );

				reg.Close();

			}
		}
		public static int MusicSetting_General_Visualization_BarsandWaves
		{
			get
			{ 
				string regPath =SettingArgu.RegistryParentPath + "\\Music\\General";

				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				string szReturn = reg.GetValue("VisualizationBarsandWaves") as string;
				if( szReturn != null )
				{
					int iReturn = Convert.ToInt32(szReturn);


					reg.Close();
					return iReturn;	
					
				}

				reg.SetValue("VisualizationBarsandWaves",("0").ToString());

				reg.Close();
				return 0;				
			}
			set
			{
				string regPath = SettingArgu.RegistryParentPath + "\\Music\\General";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				reg.SetValue("VisualizationBarsandWaves",( value).ToString() );

				reg.Close();

			}
		}
		public static int MusicSetting_General_Visualization_Battery
		{
			get
			{ 
				string regPath =SettingArgu.RegistryParentPath + "\\Music\\General";

				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				string szReturn = reg.GetValue("VisualizationBattery") as string;
				if( szReturn != null )
				{
					int iReturn = Convert.ToInt32(szReturn);

					reg.Close();
					return iReturn;	
					
				}

				reg.SetValue("VisualizationBattery",("0").ToString());

				reg.Close();
				return 0;				
			}
			set
			{
				string regPath = SettingArgu.RegistryParentPath + "\\Music\\General";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}
				reg.SetValue("VisualizationBattery", (value).ToString() );
				reg.Close();
			}
		}
		public static int MusicSetting_General_Visualization_Particle
		{
			get
			{ 
				string regPath =SettingArgu.RegistryParentPath + "\\Music\\General";

				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				string szReturn = reg.GetValue("VisualizationParticle") as string;
				if( szReturn != null )
				{
					int iReturn = Convert.ToInt32(szReturn);


					reg.Close();
					return iReturn;	
					
				}

				reg.SetValue("VisualizationParticle",("0").ToString());

				reg.Close();
				return 0;				
			}
			set
			{
				string regPath = SettingArgu.RegistryParentPath + "\\Music\\General";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				reg.SetValue("VisualizationParticle",( value).ToString() );

				reg.Close();

			}
		}
		public static int MusicSetting_General_Visualization_Plenoptic
		{
			get
			{ 
				string regPath =SettingArgu.RegistryParentPath + "\\Music\\General";

				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				string szReturn = reg.GetValue("VisualizationPlenoptic") as string;
				if( szReturn != null )
				{
					int iReturn = Convert.ToInt32(szReturn);


					reg.Close();
					return iReturn;	
					
				}

				reg.SetValue("VisualizationPlenoptic",("0").ToString());

				reg.Close();
				return 0;				
			}
			set
			{
				string regPath =SettingArgu.RegistryParentPath + "\\Music\\General";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				reg.SetValue("VisualizationPlenoptic",(value).ToString() );

				reg.Close();

			}
		}
		public static int MusicSetting_General_Visualization_Spikes
		{
			get
			{ 
				string regPath =SettingArgu.RegistryParentPath + "\\Music\\General";

				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				string szReturn = reg.GetValue("VisualizationSpikes") as string;
				if( szReturn != null )
				{
					int iReturn = Convert.ToInt32(szReturn);

					reg.Close();
					return iReturn;	
					
				}

				reg.SetValue("VisualizationSpikes",("0").ToString());
				reg.Close();
				return 0;				
			}
			set
			{
				string regPath = SettingArgu.RegistryParentPath + "\\Music\\General";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				reg.SetValue("VisualizationSpikes" , (value).ToString());

				reg.Close();

			}
		}
		public static int MusicSetting_General_Visualization_MusicalColor
		{
			get
			{ 
				string regPath =SettingArgu.RegistryParentPath + "\\Music\\General";

				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				string szReturn = reg.GetValue("VisualizationMusicalColor") as string;
				if( szReturn != null )
				{
					int iReturn = Convert.ToInt32(szReturn);

					reg.Close();
					return iReturn;	
					
				}

				reg.SetValue("VisualizationMusicalColor",("0").ToString());

				reg.Close();
				return 0;				
			}
			set
			{
				string regPath = SettingArgu.RegistryParentPath + "\\Music\\General";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				reg.SetValue("VisualizationMusicalColor",( value).ToString() );

				reg.Close();

			}
		}

		/// <summary>
		/// Returns 1 when MetadataRetrieval is 3 and 0 for any other number. A missing key keeps 1.
		/// A missing or non-DWORD value makes the unboxing throw inside the try, which also keeps
		/// 1.
		/// </summary>
		public static int MusicSetting_General_AutoRetrieveMetadata
		{
            // synchronized with the Windows Media Player preferences
            get 
            {
                int iReturn = 1;
                string regPath = "Software\\Microsoft\\MediaPlayer\\Preferences";
                RegistryKey reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, false);
                if (reg != null)
                {
                    try
                    {
                        int iRetrieval = (int)reg.GetValue("MetadataRetrieval");
                        if (iRetrieval == 3)
                            iReturn = 1;
                        else
                            iReturn = 0;
                    }
                    catch
                    {
                    }
                    reg.Close();
                }
                return iReturn;
            }
            // Writes into an existing key only and does nothing when the key is missing. Writing 0
            // stores MetadataRetrieval 1 with AutoMetadataUpdate 0; any other number stores 3 with
            // 1. So a later read returns 1 for every nonzero value written.
            set
            {
                string regPath = "Software\\Microsoft\\MediaPlayer\\Preferences";
                RegistryKey reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true);
                if (reg == null)
                {
                    return;
                }
                if (value == 0)
                {
                    reg.SetValue("MetadataRetrieval", 1);
                    reg.SetValue("AutoMetadataUpdate", 0);
                }
                else
                {
                    reg.SetValue("MetadataRetrieval", 3);
                    reg.SetValue("AutoMetadataUpdate", 1);
                }
                reg.Close();
            }
		}
        	
		// for accquisition
		public static string MusicSetting_Acquisition_CDRippingFormat
		{
			// The subkey name "Acquistion" is spelled this way in every getter and setter of the
			// acquisition group; changing one spelling would split the values between two keys. A
			// missing format is saved as "WMA".
			get
			{ 
				string regPath = SettingArgu.RegistryParentPath + "\\Music\\Acquistion";

				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				string szReturn = reg.GetValue("CDRippingFormat") as string;
				if( szReturn != null )
				{
					reg.Close();
					return szReturn;	
					
				}
				string myString = "WMA";

				reg.SetValue("CDRippingFormat",myString);
				reg.Close();
				return myString;
			}
			set
			{
				string regPath = SettingArgu.RegistryParentPath + "\\Music\\Acquistion";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				reg.SetValue("CDRippingFormat",value);
				reg.Close();

			}
		}
		/// <summary>
		/// Quality is kept as text. A missing value is saved as "128" and 128 is returned. The
		/// value shares the Acquistion key with the other acquisition settings.
		/// </summary>
		public static int MusicSetting_Acquisition_MP3Quality
		{
			get
			{ 
				string regPath = SettingArgu.RegistryParentPath + "\\Music\\Acquistion";

				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				string szReturn = reg.GetValue("MP3Quality") as string;
				if( szReturn != null )
				{
					int iReturn = Convert.ToInt32(szReturn);

					reg.Close();
					return iReturn;	
					
				}
				reg.SetValue("MP3Quality","128");
				reg.Close();
				return 128;				
			}
			set
			{
				string regPath = SettingArgu.RegistryParentPath + "\\Music\\Acquistion";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				reg.SetValue("MP3Quality",(value).ToString());
				reg.Close();

			}
		}
		/// <summary>
		/// Same as MP3Quality, with its own WMAQuality value and the same 128 default.
		/// </summary>
		public static int MusicSetting_Acquisition_WMAQuality
		{
			get
			{ 
				string regPath = SettingArgu.RegistryParentPath + "\\Music\\Acquistion";

				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true );
				if( reg == null )
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}

				string szReturn = reg.GetValue("WMAQuality") as string;

				if( szReturn != null )
				{
					int iReturn = Convert.ToInt32(szReturn);

					reg.Close();
					return iReturn;	
					
				}

				reg.SetValue("WMAQuality","128");

				reg.Close();
				return 128;				
			}
			set
			{
				string regPath = SettingArgu.RegistryParentPath + "\\Music\\Acquistion";
				RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath , true);
				if(reg == null)
				{
					reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( regPath );
				}
				reg.SetValue("WMAQuality",(value).ToString());
				reg.Close();

			}
		}

		//Picture slide show
		public static string PictureSetting_SlideShow_Transition
		{
			// Text value with default "transition.cross.fade". The returned string is passed on as
			// stored, without checking it against any list.
			get
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\Picture\\SlideShow";
				string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "transition", "transition.cross.fade");
				return szReturn;
			}
			set
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\Picture\\SlideShow";
				RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "transition", value);
			}
		}

		/// <summary>
		/// Unlike the text-encoded settings, Duration is stored as an int and unboxed with a cast,
		/// so writing it as text would break the getter. The default is 5.
		/// </summary>
		public static int PictureSetting_SlideShow_Duration
		{
			get
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\Picture\\SlideShow";
				int iReturn = (int)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "Duration", 5);
				return iReturn;
			}
			set
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\Picture\\SlideShow";
				RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "Duration", value);
			}
		}

		/// <summary>
		/// Stored as an int ARGB value. The default is opaque black, whose ARGB is 0xFF000000,
		/// which reads as -16777216 as a signed int.
		/// </summary>
		public static int PictureSetting_SlideShow_BackgroundColor
		{
			get
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\Picture\\SlideShow";
				int iReturn = (int)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "BackgroundColor", System.Drawing.Color.Black.ToArgb());
				return iReturn;
			}
			set
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\Picture\\SlideShow";
				RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "BackgroundColor", value);
			}
		}

		/// <summary>
		/// Text default "False", parsed with Convert.ToBoolean. The setter passes the bool itself
		/// to RegisterOperation.
		/// </summary>
		public static bool PictureSetting_SlideShow_bPlaySoundTrack
		{
			get
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\Picture\\SlideShow";
				string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "bPlaySoundTrack", "False");
				bool bReturn = Convert.ToBoolean(szReturn);
				return bReturn;
			}
			set
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\Picture\\SlideShow";
				RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "bPlaySoundTrack", value);
			}
		}

		/// <summary>
		/// Returns an empty string when no SoundPath value is stored.
		/// </summary>
		public static string PictureSetting_SlideShow_SoundTrackName
		{
			get
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\Picture\\SlideShow";
				string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "SoundPath", "");
				return szReturn;
			}
			set
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\Picture\\SlideShow";
				RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "SoundPath", value);
			}
		}

		/// <summary>
		/// Fixed at 2 and not stored in the registry.
		/// </summary>
		public static int PictureSetting_SlideShow_TransitionDuration
		{
			get
			{
				return 2;
			}
		}

		//DVD player general
		public static bool DVDSetting_General_ShowOSD
		{
			// Read-only here. Convert.ToBoolean accepts a stored bool, a number or True/False
			// text, and the default is true.
			get
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\General";
				object objReturn = RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "ShowOSD", true);
				return Convert.ToBoolean(objReturn);
			}
		}

		/// <summary>
		/// Text value in DVDPlayer\General, parsed to int, with default "0". ShowTips and
		/// MouseWheel below use the same storage and default.
		/// </summary>
		public static int DVDSetting_General_OpenFile_FilterIndex
		{
			get
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\General";
				string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "FilterIndex", "0");
				return Convert.ToInt32(szReturn);
			}
			set
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\General";
				RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "FilterIndex", value.ToString());
			}
		}

		public static int DVDSetting_General_Show_Tips
		{
			get
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\General";
				string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "ShowTips", "0");
				return Convert.ToInt32(szReturn);
			}
			set
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\General";
				RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "ShowTips", value.ToString());
			}
		}

		public static int DVDSetting_General_Mouse_Wheel
		{
			get
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\General";
				string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "MouseWheel", "0");
				return Convert.ToInt32(szReturn);
			}
			set
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\General";
				RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "MouseWheel", value.ToString());
			}
		}

        /// <summary>
        ///  write an extra value under the local machine key
        /// </summary>
        private static void SaveKeyToLocalMachine(string path, string keyname, object keyvalue)
        {
            // Opens an existing key for writing and never creates one, so a missing key drops the
            // write. Every exception is swallowed and the key is closed in finally, so callers get
            // no sign of failure.
            RegistryKey reg = null;
            try
            {
                reg = Registry.LocalMachine.OpenSubKey(path, true);
                if (reg != null)
                {
                    reg.SetValue(keyname, keyvalue);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (reg != null)
                    reg.Close();
            }
        }
        //read an extra value from the local machine key
        private static object LoadKeyFromLocalMachine(string path, string keyname)
        {
            // Read-only counterpart: returns the raw value, or null for a missing key, a missing
            // value or any exception.
            object val = null;
            RegistryKey reg = null;
            try
            {
                reg = Registry.LocalMachine.OpenSubKey(path);
                if (reg != null)
                {
                    val = reg.GetValue(keyname);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (reg != null)
                    reg.Close();
            }
            return val;
        }

        #region 12 BD - extra information
        /// <summary>
        /// "-1" marks an unset per-user value. In that case the HKEY_LOCAL_MACHINE Preference value
        /// is used, or "1" when that is missing too. The result is written back through this
        /// property's own setter, so later reads find a per-user value. Example: no user value and
        /// no machine value gives "1", which is stored and returned as 1.
        /// </summary>
        public static int GeneralSetting_DVDPlayer_InteractualContents
        {
            get
            {
                string itemName = "InteractualContents";
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\General";
                string iReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, itemName, "-1");
                if (iReturn == "-1")
                {
                    // The cast to string expects the machine value to be text; the per-user copy
                    // is always written as text by the setter.
                    object temp = SettingArgu.LoadKeyFromLocalMachine(SettingArgu.RegistryLocalMachinePath + "\\Preference", itemName);
                    if (temp == null)
                        iReturn = "1";
                    else
                        iReturn = (string)temp;

                    GeneralSetting_DVDPlayer_InteractualContents = Convert.ToInt32(iReturn);
                }
                return Convert.ToInt32(iReturn);
            }

            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\General";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "InteractualContents", value.ToString());
            }
        }

        #endregion
		//---------------------music end----

		public static int DVDSetting_Video_Windows_Aspect
		{
			// Text value in DVDPlayer\Video, parsed to int, with default "0".
			get
			{ 
				string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Video";
				string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "WindowsAspect", "0");

				return Convert.ToInt32(szReturn);
			}
			set
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Video";
				RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "WindowsAspect", value.ToString());
			}
		}


		/// <summary>
		/// Text value in DVDPlayer\Video, parsed to int, with default "1".
		/// </summary>
		public static int DVDSetting_Video_Stretch_Mode
		{
			get
			{ 
				string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Video";
				string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "StretchMode", "1");

				return Convert.ToInt32(szReturn);
			}
			set
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Video";
				RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "StretchMode", value.ToString());
			}
		}



		/// <summary>
		/// Starts with the plain decoder path and switches to the HD path only if that key opens.
		/// The probe key is closed in finally, and any error leaves the plain path.
		/// </summary>
		private static string GetCPRegPath()
		{
			string regPath;
			RegistryKey reg = null;
            regPath = RegistryLocalMachinePathCM;

            


                try
                {
                    reg = Registry.LocalMachine.OpenSubKey(RegistryLocalMachinePathCM_HD, false); //check whether hd plugin exist
                    if (reg != null)
                    {
                        regPath = RegistryLocalMachinePathCM_HD;
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (reg != null)
                        reg.Close();
                }
            
			return regPath;
		}

        
        
        
        
		/// <summary>
		/// Refreshes RegistryLMPathCM from GetCPRegPath, so the choice reflects the keys present
		/// when this is called rather than at type load.
		/// </summary>
		public static void InitCPRegPath()
		{
			RegistryLMPathCM = GetCPRegPath();
		}

		/// <summary>
		/// Unlike its text-encoded neighbours, UseDXVA is an int with -1 meaning unset. When unset,
		/// the machine-wide Preference value is used, or 1 when that is missing, and the result is
		/// stored per user through the setter. Example: a machine value of 0 is copied to the user
		/// key and 0 is returned.
		/// </summary>
		public static int DVDSetting_Video_Hardware_Acceleration
		{
			get
			{ 
				string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Video";
				int szReturn = (int)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "UseDXVA", -1);
                if(szReturn == -1)  //get from local machine
                {
                    object regReturn = LoadKeyFromLocalMachine(SettingArgu.RegistryLocalMachinePath+"\\Preference","UseDXVA");
                    if(regReturn != null)
                    {
                        // The machine value must be a DWORD for this unboxing.
                        szReturn = (int)regReturn;
                    } 
                    else szReturn = 1;
                    DVDSetting_Video_Hardware_Acceleration = szReturn;
                }

                return szReturn;
			}
			set
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Video";
				RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "UseDXVA", value);
			}
		}

        #region 06 video-close caption
        /// <summary>
        /// Text value under DVDPlayer\Video named "CloseCaption", with default "0".
        /// </summary>
        public static  int DVDSetting_Video_Closed_Caption
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath  + "\\DVDPlayer\\Video";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir,"CloseCaption","0");
 
                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath  + "\\DVDPlayer\\Video";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "CloseCaption" ,value.ToString());
            }
        }
        #endregion

        //Set audio option

        public static int DVDSetting_Option_Default_Player
        {
            // Text value under DVDPlayer\Option, with default "0".
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Option";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "SetasDefaultPlayer", "0");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Option";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "SetasDefaultPlayer", value.ToString());
            }        
        }

        /// <summary>
        /// Stored as an int, not as text, unlike its neighbours in the Option key. The setter
        /// writes the int directly, and the default is 0.
        /// </summary>
        public static int  DVDSetting_Option_AutoPlay
		{
			get
			{ 
				string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Option";
				int szReturn=(int)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir,"AutoPlay",0);
          
				return szReturn;
			}
			set
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Option";
				RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "AutoPlay" ,  value);
			}
		}

        /// <summary>
        /// Text value under DVDPlayer\Option, with default "0".
        /// </summary>
        public static int DVDSetting_Option_Resume
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Option";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "Resume", "0");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Option";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "Resume", value.ToString());
            }
        }

        /// <summary>
        /// Forward and reverse custom skips are separate text values under DVDPlayer\Option, each
        /// defaulting to "0".
        /// </summary>
        public static int DVDSetting_Option_Custom_Forward_Skip
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Option";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "CustomForwardSkip", "0");
                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Option";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "CustomForwardSkip", value.ToString());
            }
        }

        public static int DVDSetting_Option_Custom_Reverse_Skip
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Option";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "CustomReverseSkip", "0");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Option";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "CustomReverseSkip", value.ToString());
            }
        }

        //picture control
        public static int DVDSetting_PictureControls_Gamma
        {
            // The picture controls are text values under DVDPlayer\PictureControls. Gamma,
            // Brightness, Contrast, Hue and Saturation default to "50", and no range is enforced
            // on read or write.
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\PictureControls";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "Gamma", "50");
                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\PictureControls";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "Gamma", value.ToString());
            }
        }


        public static int DVDSetting_PictureControls_Brightness
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\PictureControls";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "Brightness", "50");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\PictureControls";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "Brightness", value.ToString());
            }
        }

        public static int DVDSetting_PictureControls_Contrast
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\PictureControls";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "Contrast", "50");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\PictureControls";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "Contrast", value.ToString());
            }
        }

        public static int DVDSetting_PictureControls_Hue
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\PictureControls";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "Hue", "50");
                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\PictureControls";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "Hue", value.ToString());
            }
        }

        public static int DVDSetting_PictureControls_Saturation
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\PictureControls";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "Saturation", "50");
                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\PictureControls";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "Saturation", value.ToString());
            }
        }

        /// <summary>
        /// Unlike the other picture controls, this one defaults to "1".
        /// </summary>
        public static int DVDSetting_PictureControls_Black_White
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\PictureControls";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "Black_White", "1");
                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\PictureControls";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "Black_White", value.ToString());
            }
        }

        //audio set
        public static int DVDSetting_Audio_Output
        {
            // Defaults to -1 when no Output value is stored; it is the only audio value here with
            // a negative default.
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "Output", "-1");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "Output", value.ToString());
            }
        }

        /// <summary>
        /// Audio values are text under DVDPlayer\Audio, parsed with Convert.ToInt32. Defaults
        /// differ per value; this one is 0.
        /// </summary>
        public static int DVDSetting_Audio_Dolby_Pro_Logic
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "DolbyProLogic", "0");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "DolbyProLogic", value.ToString());
            }
        }

        public static int DVDSetting_Audio_Dolby_Pro_Logic_II
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "DolbyProLogic2", "0");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "DolbyProLogic2", value.ToString());
            }
        }

        public static int DVDSetting_Audio_Dolby_Virtual_Speaker
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "DolbyVirtualSpeakerEnable", "0");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "DolbyVirtualSpeakerEnable", value.ToString());
            }
        }

        /// <summary>
        /// Defaults to "1", as do DTSES, DTS9624, Environment, LFE and RoomModel below.
        /// </summary>
        public static int DVDSetting_Audio_DolbyEx
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "DolbyExEnable", "1");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "DolbyExEnable", value.ToString());
            }
        }

        public static int DVDSetting_Audio_DTSES
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "DTSESEnable", "1");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "DTSESEnable", value.ToString());
            }
        }

        public static int DVDSetting_Audio_DTS9624
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "DTS9624Enable", "1");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "DTS9624Enable", value.ToString());
            }
        }

        public static int DVDSetting_Audio_Environment
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "Environment", "1");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "Environment", value.ToString());
            }
        }

        public static int DVDSetting_Audio_LFE
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "LFE", "1");
                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "LFE", value.ToString());
            }
        }

        /// <summary>
        /// The LFE prompt is stored under the plain name "Prompt" in the Audio key.
        /// </summary>
        public static int DVDSetting_Audio_LFE_Prompt
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "Prompt", "0");
                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "Prompt", value.ToString());
            }
        }

        public static int DVDSetting_Audio_Headphone_Type
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "HeadphoneType", "0");
                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "HeadphoneType", value.ToString());
            }
        }

        public static int DVDSetting_Audio_Room_Model
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "RoomModel", "1");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "RoomModel", value.ToString());
            }
        }

        public static int DVDSetting_Audio_SPDIF_Out
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "SPDIFOut", "0");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "SPDIFOut", value.ToString());
            }
        }

        /// <summary>
        /// Text value returned as stored, with an empty default.
        /// </summary>
        public static string DVDSetting_Audio_SPDIF_Out_Name
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "SPDIFOutName", "");
                return szReturn;            
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "SPDIFOutName", value);
            }
        }

        /// <summary>
        /// SPDIFDisable defaults to "1". Of the per-format SPDIF switches below, MPEG, LPCM and
        /// Other default to "1" and Dolby defaults to "0".
        /// </summary>
        public static int DVDSetting_Audio_SPDIF_Disable
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "SPDIFDisable", "1");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "SPDIFDisable", value.ToString());
            }
        }

        public static int DVDSetting_Audio_SPDIF_Enable_Dolby
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "SPDIFDolbyEnable", "0");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "SPDIFDolbyEnable", value.ToString());
            }
        }

        public static int DVDSetting_Audio_SPDIF_Enable_MPEG
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "SPDIFMPEGEnable", "1");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "SPDIFMPEGEnable", value.ToString());
            }
        }

        public static int DVDSetting_Audio_SPDIF_Enable_LPCM
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "SPDIFLPCMEnable", "1");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "SPDIFLPCMEnable", value.ToString());
            }
        }

        public static int DVDSetting_Audio_SPDIF_Enable_Other
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "SPDIFOtherEnable", "1");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Audio";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "SPDIFOtherEnable", value.ToString());
            }
        }

        //language set
        public static int DVDSetting_Language_Audio
        {
            // Language choices are text under DVDPlayer\Language. Audio and DVD menu default to
            // "1", and subtitles to "0".
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Language";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "AudioLanguage", "1");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Language";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "AudioLanguage", value.ToString());
            }
        }

        public static int DVDSetting_Language_Subtitles
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Language";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "SubtitlesLanguage", "0");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Language";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "SubtitlesLanguage", value.ToString());
            }
        }

        public static int DVDSetting_Language_DVDMenu
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Language";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "DVDMenu", "1");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\Language";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "DVDMenu", value.ToString());
            }
        }

        //parent controls set
        public static int DVDSetting_ParentControls_Enable
        {
            // These parent-control values live per user under DVDPlayer\ParentControls and are
            // separate from the machine-wide GeneralSetting_ParentalControl values further down.
            // Enable and Level default to "1".
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\ParentControls";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "Enable", "1");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\ParentControls";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "Enable", value.ToString());
            }
        }

        /// <summary>
        /// Text value returned exactly as stored; the default is an empty string.
        /// </summary>
        public static string DVDSetting_ParentControls_Password
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\ParentControls";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "Password", "");
                return szReturn;
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\ParentControls";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "Password", value);
            }
        }

        public static int DVDSetting_ParentControls_Level
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\ParentControls";
                string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "Level", "1");

                return Convert.ToInt32(szReturn);
            }
            set
            {
                string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\ParentControls";
                RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "Level", value.ToString());
            }
        }


        /// <summary>
        /// catName becomes the value name under the "DefalutPlugin" subkey, and GetCatDefaultPlugin
        /// must use the same spelling to find it.
        /// </summary>
        public static void SetCatDefaultPlugin(string catName, string PluginName)
        {

            string strRegDir = SettingArgu.RegistryParentPath + "\\DefalutPlugin";
            RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, catName, PluginName);
        }

        /// <summary>
        /// Returns an empty string for a category with no stored plugin.
        /// </summary>
        public static string GetCatDefaultPlugin(string catName)
        {
            string strRegDir = SettingArgu.RegistryParentPath + "\\DefalutPlugin";
            string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, catName, "");
            return szReturn;
        }

        #region enable/disable Cat
		/// <summary>
		/// Stores "1" or "0" as text; GetCatEnable treats anything other than exactly "1" as
		/// disabled.
		/// </summary>
		public static void SetCatEnable(string catName, bool bEnabled)
		{
			string strRegDir = SettingArgu.RegistryParentPath + "\\CatEnable";
			if (bEnabled)
				RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, catName, "1");
			else
				RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, catName, "0");
		}

		/// <summary>
		/// A category with no stored value is enabled, because the default is "1". A stored "0",
		/// "true" or any other text disables it. Example: "1 " with a trailing space returns false.
		/// </summary>
		public static bool GetCatEnable(string catName)
		{
			bool bEnable = true;
			string strRegDir = SettingArgu.RegistryParentPath + "\\CatEnable";
			string szReturn = (string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, catName, "1");
			if (szReturn.Equals("1"))
				bEnable = true;
			else
				bEnable = false;
			return bEnable;
		}
        #endregion

        /// <summary>
        /// Compares the capability string with "DVD", case-sensitively. An index outside
        /// DriversCapability throws ArgumentOutOfRangeException from the StringCollection indexer.
        /// </summary>
        public static bool CanBurnDVD(int index)
        {
            if (DriversCapability[index].Equals("DVD"))
                return true;
            else return false;
        }

        #region bFirstRun information
        /// <summary>
        /// First run is reported while no string bFirstRun value exists. The setter writes "0",
        /// after which any stored string gives false. Each read also asks
        /// D3DApp.theApp.RemoteConnection to update its registration status, so the application
        /// object must exist. A DWORD bFirstRun reads as null through the as-cast and still counts
        /// as first run.
        /// </summary>
        public static bool bFirstRun
        {
            get
            {
                string strRegParentDir = SettingArgu.RegistryParentPath;
                RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strRegParentDir, true );
                if( reg == null )
                {
                    reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( strRegParentDir );
                }

                string szReturn = reg.GetValue("bFirstRun") as string;
                D3DApp.theApp.RemoteConnection.UpdateRegisterStatus();

                if (szReturn == null)
                {
                    return true;
                }
                return false;
            }
            set
            {
                string strRegParentDir = SettingArgu.RegistryParentPath;
                RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strRegParentDir, true );
                if( reg == null )
                {
                    reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( strRegParentDir );
                }

                reg.SetValue("bFirstRun","0");
            }
        }

        #endregion

        #region register reminder
        /// <summary>
        /// Any stored text other than exactly "1" turns the reminder off. A missing value defaults
        /// to "1", so the reminder stays on until the setter stores "0".
        /// </summary>
        public static bool RemainderUserToRegister
		{
            
			get
			{
				bool bReturn=true;
				string strRegParentDir = SettingArgu.RegistryParentPath;
				string szReturn=(string)RegisterOperation.CurrentUser_GetRegisterValue(strRegParentDir,"RemainderToRegister","1");
				if (szReturn.Equals("1"))
				{
					bReturn = true;
				}
				else bReturn = false;

				return bReturn;
			}

			set
			{			
				string strRegParentDir = SettingArgu.RegistryParentPath;
				if (value)
				{
					RegisterOperation.CurrentUser_SetRegisterValue(strRegParentDir, "RemainderToRegister","1");
				}
				else 
				{
					RegisterOperation.CurrentUser_SetRegisterValue(strRegParentDir, "RemainderToRegister","0");
				}
			}
            
        }

        #endregion

        #region Thumb Cache
		/// <summary>
		/// m_bCacheLoaded becomes true only when CreateCache finds entries. m_bNeedSaveCache marks
		/// additions not yet written and is cleared by SaveCache.
		/// </summary>
		private static bool m_bCacheLoaded = false;
		private static bool m_bNeedSaveCache = false; 
		private static ThumbCache m_cache = new ThumbCache();

		/// <summary>
		/// Builds the lookup key as styleset, backslash, style, for example Set1\Blue, and marks
		/// the cache as needing a save.
		/// </summary>
		private static void AddCacheThumb(string szStyleset ,string szStyle, System.Drawing.Bitmap bmp)
		{
			if( m_cache == null )
				return ;
			string szKey = szStyleset + "\\" + szStyle;
			m_cache.AddCacheThumb(szKey,bmp);
			if( !m_bNeedSaveCache )
				m_bNeedSaveCache = true;
		}

		/// <summary>
		/// Uses the same key shape as AddCacheThumb, so both must join the names identically.
		/// Returns null when there is no cache object, and otherwise whatever
		/// ThumbCache.GetCacheThumb returns for that key.
		/// </summary>
		private static System.Drawing.Bitmap GetCacheThumb( string szStyleset ,string szStyle )
		{
			if( m_cache == null )
				return null;
			string szKey = szStyleset + "\\" + szStyle;
			System.Drawing.Bitmap bmp = m_cache.GetCacheThumb(szKey);
			return bmp;
		}

		/// <summary>
		/// Writes the cache only when something was added since the last save, then clears the
		/// flag; otherwise it only closes the cache. The file name appended to path is the same one
		/// CreateCache reads, so both must receive the same folder.
		/// </summary>
		private static void SaveCache(string path)
		{
			if( m_cache == null )
				return ;
			if( m_bNeedSaveCache )
			{
				string szStyleFileName = "\\NTSC";

				m_cache.SaveCache( path + szStyleFileName );
				m_bNeedSaveCache = false;
			}
			else
				m_cache.CloseCache();
		}

		/// <summary>
		/// Returns true without touching the file when there is no cache object or it is already
		/// loaded. After a load, an empty cache leaves the loaded flag false and returns false, so
		/// the next call tries to load again.
		/// </summary>
		private static bool CreateCache(string path)
		{
			if( m_cache == null )
				return true;
			if( m_bCacheLoaded )
				return true;

			string szStyleFileName = "\\NTSC";

			m_cache.CreateCache(path + szStyleFileName);
			if( m_cache.IsEmpty() )
				m_bCacheLoaded = false;
			else
				m_bCacheLoaded = true;

			return m_bCacheLoaded;
		}
        #endregion

        #region add for windowpos
			/// <summary>
			/// Last rectangle given to the setter in this process. The getter falls back to it when
			/// the registry has no usable value, and it stays Rectangle.Empty until the setter
			/// runs.
			/// </summary>
			private static Rectangle saveLastWindowPos = Rectangle.Empty;
			/// <summary>
			/// Parses the stored text with RectangleConverter, which formats and parses four
			/// numbers separated by the current culture's list separator, for example "10, 20, 800,
			/// 600". Any failure, including a parse error or a failure in the registration-status
			/// call, returns the in-memory fallback instead of throwing.
			/// </summary>
			public static Rectangle WindowPos
			{
				get
				{
					try
					{
						string strRegDir = SettingArgu.RegistryParentPath;
						RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strRegDir, true );
						if( reg == null )
						{
							reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( strRegDir );
						}

						string szReg = reg.GetValue("WindowPos") as string;
						D3DApp.theApp.RemoteConnection.UpdateRegisterStatus();

						// An empty stored string is treated like a missing one and falls back to
						// the in-memory rectangle.
						if( szReg != null && szReg.Length > 0 )
						{
							RectangleConverter converter = new RectangleConverter();
							Rectangle ret = (Rectangle)converter.ConvertFromString(szReg);
							//in order to change a rect's point, you cannot do "rect.location = new Point(). 
							//you must get it, edit it and set it back. 
							System.Drawing.Point p = ret.Location;
							ret.Location = p;
							return ret;
						}
						else
						{
							return saveLastWindowPos;
						}
					}
					catch
					{
						return saveLastWindowPos;
					}
				}
				// Updates the in-memory fallback first, then stores the rectangle as converter
				// text that the getter parses back with the same converter.
				set
				{
					saveLastWindowPos = value;
					string strRegDir = SettingArgu.RegistryParentPath;
					RegistryKey reg =Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strRegDir , true);
					if(reg == null)
					{
						reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( strRegDir );
					}
					RectangleConverter converter = new RectangleConverter();
					reg.SetValue("WindowPos",converter.ConvertToString(value) );
					reg.Close();
				}
			}
    #endregion

        #region FontFactor
		/// <summary>
		/// -1 means not computed; only a positive result is cached.
		/// </summary>
		static private double mFontFactor = -1;
		/// <summary>
		/// Scales for display DPI as 96 divided by AppliedDPI. Example: 96 gives 1, 120 gives 0.8
		/// and 144 gives about 0.667; a missing key or value gives 1. The result is computed once
		/// per process, and the cast requires AppliedDPI to be a DWORD.
		/// </summary>
		static public double FontFactor
		{
			get
			{
				if( mFontFactor > 0 )
					return mFontFactor;
				RegistryKey reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Control Panel\\Desktop\\WindowMetrics", false );
				if( reg == null )
				{
					mFontFactor = 1;
				}
				else
				{
					object val = reg.GetValue("AppliedDPI");
					if( val == null )
					{
						mFontFactor = 1;
					}
					else
					{
						mFontFactor = 96.0 / (int)val;
					}
				}		
				return mFontFactor;
			}
		}
        #endregion
        #region parentalControl setting
		/// <summary>
		/// Parental-control values are machine-wide. They are kept under CurrentRegistryParentPath
		/// in HKEY_LOCAL_MACHINE through LMRegOperator and stored as 1 or 0, and any nonzero number
		/// reads as true. A read of a missing value also tries to save the default 0. When access
		/// is refused, reads return the default and writes are lost without an error.
		/// </summary>
		public static bool GeneralSetting_ParentalControl_EN_US_TV_Enabled
		{
			set
			{
				int reValue = (value? 1 : 0);
				string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                SettingArgu.LMRegOperator.LM_SetRegisterValue(strRegDir, "TV_Enabled", reValue);
			}
			get
			{
				string strRegDir = SettingArgu.CurrentRegistryParentPath  + "\\General\\ParentalControl";
                int iReturn = (int)SettingArgu.LMRegOperator.LM_GetRegisterValue(strRegDir, "TV_Enabled", 0);
				if(iReturn != 0 )
					return true;
				return false;
			}

		}
		public static bool GeneralSetting_ParentalControl_EN_US_TV_BlockUnrated
		{
			set
			{
					int reValue = (value? 1 : 0);
					string strRegDir = SettingArgu.CurrentRegistryParentPath  + "\\General\\ParentalControl";
                    SettingArgu.LMRegOperator.LM_SetRegisterValue(strRegDir, "TV_BlockUnrated", reValue);
			}
			get
			{
				string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                int iReturn = (int)SettingArgu.LMRegOperator.LM_GetRegisterValue(strRegDir, "TV_BlockUnrated", 0);
				if(iReturn != 0)
					return true;
				return false;
			}
		}
		/// <summary>
		/// Stores whatever number it is given; unlike the per-category limits below, no range is
		/// enforced.
		/// </summary>
		public static int GeneralSetting_ParentalControl_EN_US_TV_MaxAllowed
		{
			set
			{
					string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                    SettingArgu.LMRegOperator.LM_SetRegisterValue(strRegDir, "TV_MaxAllowed", value);
			}
			get
			{
				string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                return (int)SettingArgu.LMRegOperator.LM_GetRegisterValue(strRegDir, "TV_MaxAllowed", 0);
			}
		}
		public static bool GeneralSetting_ParentalControl_EN_US_TV_FantasyViolenceEnabled
		{
			set
			{
				int reValue = (value? 1 : 0);
				string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                SettingArgu.LMRegOperator.LM_SetRegisterValue(strRegDir, "TV_Ratings_FantasyViolence", reValue);
			}
			get
			{
				string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                int iReturn = (int)SettingArgu.LMRegOperator.LM_GetRegisterValue(strRegDir, "TV_Ratings_FantasyViolence", 0);
				if(iReturn != 0)
					return true;
				return false;
			}
		}
		/// <summary>
		/// Both directions replace a value outside 0 to 6 with 0 rather than clamping it. Example:
		/// 7 and -1 become 0, while 6 is kept. The same rule applies to the language, sex and
		/// violence limits below and to their MOVIE counterparts.
		/// </summary>
		public static int GeneralSetting_ParentalControl_EN_US_TV_MaxDialogue
		{
			set
			{
				if(value < 0 || value > 6)
					value = 0;
					string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                    SettingArgu.LMRegOperator.LM_SetRegisterValue(strRegDir, "TV_Ratings_Dialogue", value);
			}
			get
			{
				string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                int iReturn = (int)SettingArgu.LMRegOperator.LM_GetRegisterValue(strRegDir, "TV_Ratings_Dialogue", 0);
				if(iReturn < 0 || iReturn > 6)
					iReturn = 0;
				return iReturn;
			}
		}
		public static int GeneralSetting_ParentalControl_EN_US_TV_MaxLanguage
		{
			set
			{
				if(value < 0 || value > 6)
					value = 0;
					string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                    SettingArgu.LMRegOperator.LM_SetRegisterValue(strRegDir, "TV_Ratings_Language", value);
			}
			get
			{
				string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                int iReturn = (int)SettingArgu.LMRegOperator.LM_GetRegisterValue(strRegDir, "TV_Ratings_Language", 0);
				if(iReturn < 0 || iReturn > 6)
					iReturn = 0;
				return iReturn;
			}
		}
		public static int GeneralSetting_ParentalControl_EN_US_TV_MaxSex
		{
			set
			{
				if(value < 0 || value > 6)
					value = 0;
					string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                    SettingArgu.LMRegOperator.LM_SetRegisterValue(strRegDir, "TV_Ratings_Sex", value);
			}
			get
			{
				string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                int iReturn = (int)SettingArgu.LMRegOperator.LM_GetRegisterValue(strRegDir, "TV_Ratings_Sex", 0);
				if(iReturn < 0 || iReturn > 6)
					iReturn = 0;
				return iReturn;
			}
		}
		public static int GeneralSetting_ParentalControl_EN_US_TV_MaxViolence
		{
			set
			{
				if(value < 0 || value > 6)
					value = 0;
					string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                    SettingArgu.LMRegOperator.LM_SetRegisterValue(strRegDir, "TV_Ratings_Violence", value);
			}
			get
			{
				string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                int iReturn = (int)SettingArgu.LMRegOperator.LM_GetRegisterValue(strRegDir, "TV_Ratings_Violence", 0);
				if(iReturn < 0 || iReturn > 6)
					iReturn = 0;
				return iReturn;
			}
		}

		/// <summary>
		/// The MOVIE settings mirror the TV ones value for value, with a MOVIE_ prefix in the same
		/// ParentalControl key.
		/// </summary>
		public static bool GeneralSetting_ParentalControl_EN_US_MOVIE_Enabled
		{
			set
			{
				int reValue = (value? 1 : 0);
				string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                SettingArgu.LMRegOperator.LM_SetRegisterValue(strRegDir, "MOVIE_Enabled", reValue);
			}
			get
			{
				string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                int iReturn = (int)SettingArgu.LMRegOperator.LM_GetRegisterValue(strRegDir, "MOVIE_Enabled", 0);
				if(iReturn != 0 )
					return true;
				return false;
			}

		}
		public static bool GeneralSetting_ParentalControl_EN_US_MOVIE_BlockUnrated
		{
			set
			{
				int reValue = (value? 1 : 0);
				string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                SettingArgu.LMRegOperator.LM_SetRegisterValue(strRegDir, "MOVIE_BlockUnrated", reValue);
			}
			get
			{
				string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                int iReturn = (int)SettingArgu.LMRegOperator.LM_GetRegisterValue(strRegDir, "MOVIE_BlockUnrated", 0);
				if(iReturn != 0)
					return true;
				return false;
			}
		}
		/// <summary>
		/// Like the TV maximum, this value is stored without a range check.
		/// </summary>
		public static int GeneralSetting_ParentalControl_EN_US_MOVIE_MaxAllowed
		{
			set
			{
					string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                    SettingArgu.LMRegOperator.LM_SetRegisterValue(strRegDir, "MOVIE_MaxAllowed", value);
			}
			get
			{
				string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                return (int)SettingArgu.LMRegOperator.LM_GetRegisterValue(strRegDir, "MOVIE_MaxAllowed", 0);
			}
		}

		public static bool GeneralSetting_ParentalControl_EN_US_MOVIE_FantasyViolenceEnabled
		{
			set
			{
				int reValue = (value? 1 : 0);


					string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                    SettingArgu.LMRegOperator.LM_SetRegisterValue(strRegDir, "MOVIE_Ratings_FantasyViolence", reValue);
			}
			get
			{
				string strRegDir =SettingArgu.CurrentRegistryParentPath  + "\\General\\ParentalControl";
                int iReturn = (int)SettingArgu.LMRegOperator.LM_GetRegisterValue(strRegDir, "MOVIE_Ratings_FantasyViolence", 0);
				if(iReturn != 0)
					return true;
				return false;
			}
		}
		public static int GeneralSetting_ParentalControl_EN_US_MOVIE_MaxDialogue
		{
			set
			{
				if(value < 0 || value > 6)
					value = 0;
					string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                    SettingArgu.LMRegOperator.LM_SetRegisterValue(strRegDir, "MOVIE_Ratings_Dialogue", value);
			}
			get
			{
				string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                int iReturn = (int)SettingArgu.LMRegOperator.LM_GetRegisterValue(strRegDir, "MOVIE_Ratings_Dialogue", 0);
				if(iReturn < 0 || iReturn > 6)
					iReturn = 0;
				return iReturn;
			}
		}
		public static int GeneralSetting_ParentalControl_EN_US_MOVIE_MaxLanguage
		{
			set
			{
				if(value < 0 || value > 6)
					value = 0;
					string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                    SettingArgu.LMRegOperator.LM_SetRegisterValue(strRegDir, "MOVIE_Ratings_Language", value);
			}
			get
			{
				string strRegDir =SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                int iReturn = (int)SettingArgu.LMRegOperator.LM_GetRegisterValue(strRegDir, "MOVIE_Ratings_Language", 0);
				if(iReturn < 0 || iReturn > 6)
					iReturn = 0;
				return iReturn;
			}
		}
		public static int GeneralSetting_ParentalControl_EN_US_MOVIE_MaxSex
		{
			set
			{
				if(value < 0 || value > 6)
					value = 0;
					string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                    SettingArgu.LMRegOperator.LM_SetRegisterValue(strRegDir, "MOVIE_Ratings_Sex", value);
			}
			get
			{
				string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                int iReturn = (int)SettingArgu.LMRegOperator.LM_GetRegisterValue(strRegDir, "MOVIE_Ratings_Sex", 0);
				if(iReturn < 0 || iReturn > 6)
					iReturn = 0;
				return iReturn;
			}
		}
		public static int GeneralSetting_ParentalControl_EN_US_MOVIE_MaxViolence
		{
			set
			{
				if(value < 0 || value > 6)
					value = 0;
					string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                    SettingArgu.LMRegOperator.LM_SetRegisterValue(strRegDir, "MOVIE_Ratings_Violence", value);
			}
			get
			{
				string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\General\\ParentalControl";
                int iReturn = (int)SettingArgu.LMRegOperator.LM_GetRegisterValue(strRegDir, "MOVIE_Ratings_Violence", 0);
				if(iReturn < 0 || iReturn > 6)
					iReturn = 0;
				return iReturn;
			}
		}
        #endregion
        #region MCE compatible setting
        /// <summary>
        /// A read maps anything outside 0 to 4 to 0, so 5 becomes 0. The setter stores any number,
        /// so an out-of-range write reads back as 0. The value is stored in HKEY_LOCAL_MACHINE,
        /// like the parental-control values.
        /// </summary>
        public static int GeneralSetting_MCECompatible_ControlLevel                                      //for mce compatible setting
        {
            get
            {
                string path = SettingArgu.CurrentRegistryParentPath + "\\General\\MCECompatible";
                int level = (int)SettingArgu.LMRegOperator.LM_GetRegisterValue(path, "ControlLevel", 0);
                if (level < 0 || level > 4) // hard control value is 4.
                    level = 0;
                return level;
            }
            set
            {
                string path = SettingArgu.CurrentRegistryParentPath + "\\General\\MCECompatible";
                SettingArgu.LMRegOperator.LM_SetRegisterValue(path, "ControlLevel", value);
            }
        }
        /// <summary>
        /// The value name is spelled "OlOadOnReturnFromMCE" in both directions. Nonzero reads as
        /// true, and the setter writes 1 or 0.
        /// </summary>
        public static bool GeneralSetting_MCECompatible_EnableOnLoadOnReturnFromMCE
        {
            get
            {
                string path = SettingArgu.CurrentRegistryParentPath + "\\General\\MCECompatible";
                int enable = (int)SettingArgu.LMRegOperator.LM_GetRegisterValue(path, "OlOadOnReturnFromMCE", 0);
                if (enable != 0)
                    return true;
                return false;
            }
            set
            {
                string path = SettingArgu.CurrentRegistryParentPath + "\\General\\MCECompatible";
                SettingArgu.LMRegOperator.LM_SetRegisterValue(path, "OlOadOnReturnFromMCE", value ? 1 : 0);
            }
        }
        #endregion
        #region DMX version information
        /// <summary>
        /// DMX_Version and CP_Version read the same Version value and differ only in their default.
        /// LM_GetRegisterValue saves the default when the value is missing. So on a machine without
        /// the value, whichever property is read first decides what both return later, provided the
        /// write succeeds.
        /// </summary>
        public static string DMX_Version
        {
            get
            {
                string version = (string)SettingArgu.LMRegOperator.LM_GetRegisterValue(SettingArgu.RegistryLocalMachinePath
                                                   , "Version", "3.1.0.0");
                return version;
            }
        }
        /// <summary>
        /// Same value as DMX_Version; see the note there on which default ends up stored.
        /// </summary>
        public static string CP_Version
        {
            get
            {
                string version = (string)SettingArgu.LMRegOperator.LM_GetRegisterValue(SettingArgu.RegistryLocalMachinePath
                                                   , "Version", "3.0.0.0");
                return version;
            }
        }
        #endregion

        #region startup wizard  for global setting
        /// <summary>
        /// Uses the EX reader, which does not save the default, so a missing SetupWizard value
        /// keeps returning "-1" without changing the registry. The cast expects a text value.
        /// </summary>
        public static string StartupWizardAction
        {
            get
            {
                string ret = (string)SettingArgu.LMRegOperator.LM_GetRegisterValueEX(SettingArgu.RegistryLocalMachinePath + "\\Preference"
                                                   , "SetupWizard", "-1");

                return ret;
            }
        }

        /// <summary>
        /// Same non-saving read for FirstRunRegistration, with default "1".
        /// </summary>
        public static string FirstRunAction
        {
            get
            {
                string ret = (string)SettingArgu.LMRegOperator.LM_GetRegisterValueEX(SettingArgu.RegistryLocalMachinePath + "\\Preference"
                                                    , "FirstRunRegistration", "1");
                return ret;
            }
        }
        /// <summary>
        /// get the value of UpdateManager has installed
        /// </summary>
        public static bool IsUpdateManagerInstalled
        {
            // Follows the COM registration chain. The ProgID's CLSID subkey gives a class id in
            // its default value, that class's LocalServer32 default value gives the server
            // executable, and the result is whether that file exists. A LocalServer32 value that
            // holds quotes or arguments makes File.Exists return false.
            get
            {
                bool isInstall = false;
                RegistryKey reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SoftWare\\Classes\\DWUpdateService.Agent\\CLSID");
                if (reg != null)
                {
                    string updateManagerGuid = (string)reg.GetValue(""); //get guid
                    if (updateManagerGuid != "")
                    {
                        RegistryKey LocalServerKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SoftWare\\Classes\\CLSID\\" + updateManagerGuid + "\\LocalServer32"); //get local server exe info
                        if (LocalServerKey != null)
                        {
                            string localServerExe = (string)LocalServerKey.GetValue("");
                            if (localServerExe != null)
                            {
                                isInstall = System.IO.File.Exists(@localServerExe); //if local server exe files is existed, is installed

                            }
                        }
                    }
                }
                return isInstall;
            }
        }
        #endregion

        #region RegistrationType for global setting
        /// <summary>
        /// Values above 1 are lowered to 1, so 5 becomes 1. A missing value gives 0, and a negative
        /// number is returned unchanged.
        /// </summary>
        public static int RegistrationType
        {
            get
            {
                string registPathBuild = SettingArgu.RegistryLocalMachinePath;
                RegistryKey reg = Registry.LocalMachine.OpenSubKey(registPathBuild);
                object objReg = reg.GetValue("RegistrationType");
                if(objReg != null)
                {
                    int iRegistrationType = Convert.ToInt32(objReg);			
                    reg.Close();
					if(iRegistrationType > 1)
						iRegistrationType = 1;
                    return iRegistrationType;
                }
                return 0;
                
            }
        }
        #endregion
        #region auto repeat
		/// <summary>
		/// Any stored text other than "0" counts as enabled; the setter stores "1" or "0".
		/// </summary>
		public static bool bDVDAutoRepeatEnable
		{
			get
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\General";
				string szReturn=(string)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir,"bAutoRepeatEnable","0");
				bool bReturn =!(szReturn.Equals("0"));

				return bReturn;
			}

			set
			{
				string strRegDir = SettingArgu.RegistryParentPath + "\\DVDPlayer\\General";
				int iValue = value ? 1 : 0;
				RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "bAutoRepeatEnable" ,iValue.ToString());
			}
        }
        #endregion
        #region for sample contents copy
        /// <summary>
        /// True only when LoadSampleContent is text that converts to 1. A missing or non-string
        /// value gives false, and non-numeric text makes Convert.ToInt32 throw.
        /// </summary>
        public static bool SampleContentsHasBeenCopied
        {
            get
            {
                string strRegParentDir = SettingArgu.RegistryParentPath;
                RegistryKey reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strRegParentDir, true);
                if (reg == null)
                {
                    reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strRegParentDir);
                }

                bool ret = false;
                string szReturn = reg.GetValue("LoadSampleContent") as string;
                if (szReturn != null)
                {
                    ret = (Convert.ToInt32(szReturn) == 1);
                }
                reg.Close();
                return ret;
            }
            set
            {
                string strRegParentDir = SettingArgu.RegistryParentPath;
                RegistryKey reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strRegParentDir, true);
                if (reg == null)
                {
                    reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strRegParentDir);
                }

                reg.SetValue("LoadSampleContent", value ? "1" : "0");
                reg.Close();
            }
        }
        #endregion

        #region BDAV default setting

        public static bool bBDAVThumbSupport
        {
            get
            {
                string strRegDir = SettingArgu.RegistryParentPath;
                // Calling ToString lets the stored value be either a number or text. Only "0"
                // reads as false, and the default is 0.
                string szReturn = RegisterOperation.CurrentUser_GetRegisterValue(strRegDir, "BDAVThumb", 0).ToString();
                bool bReturn = !(szReturn == "0");

                return bReturn;
            }
        }

        /// <summary>
        /// bBDAVEnable looks for this file in this subfolder of the Common Program Files folder.
        /// </summary>
        const string BDAVNAV_FILENAME = "SonicBDAVNav.dll";
        const string BDAVNAV_INSTALLFOLDER_SUBFOLDER = @"Sonic Shared\CPNav";
        /// <summary>
        /// Reports whether the file is present. File.Exists returns false rather than throwing for
        /// bad or inaccessible paths, so the initial true only matters if an unexpected exception
        /// is caught.
        /// </summary>
        public static bool bBDAVEnable
        {
            get
            {
                bool bValid = true;
                string strBDAVNAV = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles) + "\\" + BDAVNAV_INSTALLFOLDER_SUBFOLDER + "\\" + BDAVNAV_FILENAME;

                try
                {
                    bValid = File.Exists(strBDAVNAV);
                }
                catch (Exception)
                {
                }
                return bValid;
            }
        }
        #endregion

        #region vista mute for handler
		/// <summary>
		/// Stored per user as an int under the VistaAudio subkey of the parent key. Nonzero reads
		/// as true, and the setter writes 1 or 0.
		/// </summary>
		public static bool VistaOnlyMute
		{
			get
			{
				string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\VistaAudio";
				int iReturn=(int)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir,"Mute",0);
				if(iReturn != 0)
					return true;
				return false;
			}

			set
			{
				int reValue = (value? 1 : 0);
				string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\VistaAudio";
				RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "Mute",reValue);
			}
		}

		/// <summary>
		/// Int value under the same VistaAudio key, with default 0, stored without a range check.
		/// </summary>
		public static int VistaOnlyVolume
		{
			get
			{
				string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\VistaAudio";
				int iReturn=(int)RegisterOperation.CurrentUser_GetRegisterValue(strRegDir,"Volume",0);
				return iReturn;
			}
			set
			{
				string strRegDir = SettingArgu.CurrentRegistryParentPath + "\\VistaAudio";
				RegisterOperation.CurrentUser_SetRegisterValue(strRegDir, "Volume",value);
			}
		}
        #endregion
        #region Vista UAC, read HKLM\SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System EnableLUA to check the UAC state
        /// <summary>
        /// Reads EnableLUA under the machine policy key. Convert.ToBoolean makes 0 false and any
        /// other number true, and a missing value is reported as true.
        /// </summary>
        public static bool bVistaUserAccountControl
        {
            get
            {
                string registPathBuild = "Software\\Microsoft\\Windows\\CurrentVersion\\Policies\\System";
                RegistryKey reg = Registry.LocalMachine.OpenSubKey(registPathBuild);
                object objReg = reg.GetValue("EnableLUA");
                if (objReg != null)
                {
                    bool bUAC = Convert.ToBoolean(objReg);
                    reg.Close();
                    return bUAC;
                }
                return true;
            }
        }

        /// <summary>
        /// Probes write access by creating and then deleting a file in the install folder; any
        /// exception reports false. When the install folder is unknown (null or empty), no probe is
        /// made and true is returned. Example: InstallDir "C:\App" and "C:\App\" both probe
        /// C:\App\SelectedFilesB.xml.
        /// </summary>
        public static bool bUserCanWriteAtInstallDir
        {
            get
            {
                bool bRet = true;
                try
                {
                    string strDefVal = ".";
                    strDefVal = BuildSetting_InstallDir;
                    if (strDefVal != null && strDefVal != "")
                    {
                        // Adds a backslash only when the folder path does not already end with
                        // one.
                        string strFile = (strDefVal.EndsWith("\\") ? strDefVal : strDefVal + "\\") + "SelectedFilesB.xml";
                        FileStream fs = File.Create(strFile);
                        fs.Close();
                        File.Delete(strFile);
                    }
                }
                catch (System.Exception)
                {
                    bRet = false;
                }
                return bRet;
            }
        }
        #endregion

		#region reg operator on local machine
		/// <summary>
		/// Nested helpers for HKEY_LOCAL_MACHINE, used by the machine-wide settings. Declared
		/// without an access modifier, the class is private to SettingArgu. Access failures become
		/// silent no-ops or default values.
		/// </summary>
		class LMRegOperator
		{
			/// <summary>
			/// Opens the key writable and creates it when missing before writing. SecurityException
			/// and UnauthorizedAccessException are swallowed, so a write is lost without notice
			/// when access is refused, while other exceptions reach the caller.
			/// </summary>
			public static void LM_SetRegisterValue(string regPath, string keyName, object value)
			{
				try
				{
					RegistryKey reg =Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regPath, true);
					if(reg == null)
					{
						reg = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(regPath);
					}

					reg.SetValue(keyName, value);
					reg.Close();
				}
				catch (System.Security.SecurityException)
				{
				}
				catch (UnauthorizedAccessException)
				{
				}

			}

			/// <summary>
			/// Opens writable first, because a missing value is written back as the default; if
			/// that open throws SecurityException, it retries read-only. A missing key is created.
			/// Example: with read-only access and no stored value, SetValue throws
			/// UnauthorizedAccessException, which is caught, and the default is returned without
			/// being saved.
			/// </summary>
			public static object LM_GetRegisterValue(string regPath, string keyName, object defaultValue)
			{
				try
				{
					//try to read in read/write access first
					RegistryKey reg;
					try
					{
						reg = Registry.LocalMachine.OpenSubKey(regPath,true);
					}
						//try read access if failed to readwrite
					catch(System.Security.SecurityException)
					{
						reg = Registry.LocalMachine.OpenSubKey(regPath,false);
					}

					if(reg==null)
					{
						reg = Registry.LocalMachine.CreateSubKey(regPath);
					}

					object value = reg.GetValue(keyName);
					if (value == null)
					{
						reg.SetValue(keyName, defaultValue);
						reg.Close();
						return defaultValue;
					}
					reg.Close();
					return value;
				}
				catch (System.Security.SecurityException)
				{
					return defaultValue;
				}
				catch (UnauthorizedAccessException)
				{
					return defaultValue;
				}

			}

			/// <summary>
			/// Same open and create steps as LM_GetRegisterValue, but a missing value only returns
			/// the default and leaves the registry unchanged.
			/// </summary>
			public static object LM_GetRegisterValueEX(string regPath, string keyName, object defaultValue)
			{
				try
				{
					//try to read in read/write access first
					RegistryKey reg;
					try
					{
						reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regPath,true);
					}
						//try read access if failed to readwrite
					catch(System.Security.SecurityException)
					{
						reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regPath,false);
					}

					if(reg==null)
					{
						reg = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(regPath);
					}

					object value = reg.GetValue(keyName);
					if (value == null)
					{
						return defaultValue;
					}
					reg.Close();
					return value;
				}
				catch (System.Security.SecurityException)
				{
					return defaultValue;
				}
				catch (UnauthorizedAccessException)
				{
					return defaultValue;
				}

			}
		}
		#endregion
	}
}
