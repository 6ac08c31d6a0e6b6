/*
 * Wraps product version, update, registration and online queries behind one process-wide lock. The
 * constructor takes the install language from a build setting and falls back to 1033 if that
 * fails. GetAppLangVersion reads the version and display name from the Windows uninstall registry
 * key named by the app GUID. Start, IsUpdateAvailable and InvokeUpdate call it, and InvokeUpdate
 * then hands off to SARWrapper.InvokeUpdate. Each public method, the constructor included through
 * CreateObjRef, takes and releases the same static mutex, so calls from all instances run one at a
 * time.
 */
using System;
using System.Runtime.Remoting.Services ;
using System.Threading;
using Microsoft.Win32;
using SonicHTTPClientlib;
using CommonUIManaged.Utility ;

namespace CommonUIManaged.Engine
{
	/// <summary>
	/// Summary description for ConnectionManager.
	/// </summary>
	public class ConnectionManager
	{
		const string email_header = "email" ;
		const string firstname_header = "firstName" ;
		const string lastname_header = "lastName" ;
		const string country_header = "country" ;
		const string countryid_header = "countryid" ;
		const string activation_header = "activation" ;
		const string serial_header = "serial" ;
		const string subscribed_header = "subscribed" ;
		const string guid_header = "guid" ;

		/// <summary>
		/// Static and unnamed, so it is shared by every instance in this process but not across
		/// processes; being a Mutex, the owning thread may acquire it again without blocking.
		/// </summary>
		static Mutex		m_Mutex = new Mutex() ;

		private String		m_regPath ;
		String				m_appGuid ;
		/// <summary>
		/// Stays 1033 when the build setting cannot be converted, and is copied into the language
		/// output only when the uninstall key exists.
		/// </summary>
		private uint		appLanguage = 1033 ;

		Thread threadPtr = null;

		public ConnectionManager(String regPath, String appGuid)
		{
			// Runs before the fields are assigned; it only takes and releases the mutex.
			CreateObjRef() ;

			m_regPath	= regPath ;
			m_appGuid = appGuid;
				
			try
			{
				// Any conversion exception is swallowed, leaving the 1033 default.
				appLanguage = Convert.ToUInt32(SettingArgu.BuildSetting_InstallLangID );
			}
			catch{ }
		}
		/// <summary>
		/// Blocks the finalizer thread until a live worker thread finishes.
		/// </summary>
		~ConnectionManager()
		{
			if(threadPtr != null && threadPtr.IsAlive)
			{
				threadPtr.Join();
			}
		}

		/// <summary>
		/// Fills every ref with defaults first, so callers get usable values even when the key is
		/// missing. It then opens the uninstall key read-only and overwrites them. The language is
		/// set before the reads, so a failed read still leaves appLanguage in place.
		/// </summary>
		protected void GetAppLangVersion(ref String appGuid, ref uint language, ref String szVersion, ref String szProdName)
		{
			appGuid = m_appGuid;
			language = 1033;
			szVersion = "3.0";
			szProdName = "DMX";

			String szSubKey = "Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
			szSubKey += "\\" ;
			szSubKey += appGuid;

			RegistryKey UninstallKey = Registry.LocalMachine.OpenSubKey(szSubKey,false);
			if (UninstallKey != null)
			{
				try 
				{
					language = appLanguage;
					// The casts throw if a value is absent or not a DWORD; the catch then leaves
					// the version "3.0". For example, VersionMajor 3 and VersionMinor 5 give
					// "3.5".
					int majVer = (int)UninstallKey.GetValue("VersionMajor");
					int minVer = (int)UninstallKey.GetValue("VersionMinor");
					szVersion = Convert.ToString(majVer) + "." + Convert.ToString(minVer);
					// The as-cast yields null when DisplayName is not a string.
					szProdName = UninstallKey.GetValue("DisplayName") as String;
				}
				catch
				{}
			}
		}

		public void Start()
		{
			m_Mutex.WaitOne();
			String appGuid = "";
			String szProdName = "";
			String szVersion = "";
			uint uLanguage = 0;
			GetAppLangVersion(ref appGuid, ref uLanguage, ref szVersion, ref szProdName);
			m_Mutex.ReleaseMutex();
			
		}

		/// <summary>
		/// Returns the initial false after taking and releasing the mutex.
		/// </summary>
		public bool IsOnline()
		{
			bool bIsOnline = false;
			m_Mutex.WaitOne();
			m_Mutex.ReleaseMutex();
			return bIsOnline;
		}

		public bool IsUpdateAvailable()
		{
			bool bUpdateAvailable = false;
			m_Mutex.WaitOne();
			String appGuid = "";
			String szProdName = "";
			String szVersion = "";
			uint uLanguage = 0;
			GetAppLangVersion(ref appGuid, ref uLanguage, ref szVersion, ref szProdName);
			m_Mutex.ReleaseMutex();
			return bUpdateAvailable;
		}

		public void InvokeUpdate()
		{
			
			m_Mutex.WaitOne();
			string appGuid = "";
			string sProdName = "";
			string szVersion = "";
			uint uLanguage = 0;
		
			// The values read here stay in locals; the update call below uses a fixed product ID
			// and an empty locale, so SARWrapper derives the locale from the system language.
			GetAppLangVersion(ref appGuid, ref uLanguage, ref szVersion, ref sProdName);
			// The returned eUpdatesReturnCode is not examined.
			SARWrapper.InvokeUpdate("DMX3.5", "", false);
			m_Mutex.ReleaseMutex();
			
		}

		public void Register(String email, String firstName, String lastName, 
			String country, String countryid, String activationcode, 
			bool bCanApproach, String serialTLA)
		{
			m_Mutex.WaitOne();
			m_Mutex.ReleaseMutex();
		}
	
		public String GetServiceTag()
		{
			String serviceTag = null;

			m_Mutex.WaitOne();
			m_Mutex.ReleaseMutex();

			return serviceTag;
		}
		public void StartBackgroundRegistration()
		{
			m_Mutex.WaitOne();
			m_Mutex.ReleaseMutex();
		}
		public bool IsRegistered(ref String email, ref String firstName, ref String lastName,
			ref String country, ref String activationCode)
		{
			bool bRegistered = false;

			m_Mutex.WaitOne();
			
			m_Mutex.ReleaseMutex();
			return bRegistered;
		}

		/// <summary>
		/// IsRegistered takes and releases the mutex itself before this method takes it again, so
		/// the lock is not held across both steps; the result is IsRegistered's.
		/// </summary>
		public bool UpdateRegisterStatus()
		{
			bool bRegistered = false;

			String email ="";
			String firstName = "";
			String lastName = "";
			String country = "";
			String activationCode="";
			bRegistered = IsRegistered(ref email, ref firstName, ref lastName, ref country, ref activationCode);

			m_Mutex.WaitOne();

			m_Mutex.ReleaseMutex();
			return bRegistered;
		}
	
		public String GetRedirect()
		{
			String redirectURI = "" ;
			
			m_Mutex.WaitOne();
			m_Mutex.ReleaseMutex();
			
			return redirectURI ;
		}

		protected void CreateObjRef()
		{
			m_Mutex.WaitOne();
			m_Mutex.ReleaseMutex();
		}

		#region EventHandler
		private void OnNotify(EVENT_TYPE typeValue, String szString) 
		{
		}
		#endregion

		private void ThreadProc()
		{
		}
	}
}
