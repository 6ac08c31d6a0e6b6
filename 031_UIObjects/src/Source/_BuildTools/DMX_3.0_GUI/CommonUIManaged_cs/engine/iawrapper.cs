using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using IAManagerLib;
using CommonUIManaged.Utility;

namespace CommonUIManaged.Engine
{
	/// <summary>
	/// Wraps the COM ManagerClass. CoreInit creates and configures it, Dispose releases it, and
	/// SetEnhancedDrive recreates it after a release.
	/// </summary>
	public class IAManagerWrapper
	{
		#region Private members
		private IAManagerLib.ManagerClass m_iaManager = null;
		private string m_strDrive = null; // save the drive letter when use it
		#endregion

		#region Constructor
		public IAManagerWrapper()
		{
			CoreInit();
		}
		#endregion

		#region Dispose
		/// <summary>
		/// After this call the field is null, so SetEnhancedDrive builds a fresh manager through
		/// CoreInit.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			Marshal.ReleaseComObject(m_iaManager);
			m_iaManager = null;
		}
		#endregion

		#region Public members
		public void SetEnhancedDrive(string szLocalDrive)
		{
			// The manager may be null after Dispose or after a failed CoreInit, so it is rebuilt
			// before use.
			if (m_iaManager == null)  CoreInit();
			m_strDrive = szLocalDrive;
			m_iaManager.SetEnhancedDrive(szLocalDrive);
		}

		public bool IsComponentInstallRequired(ref string strInstPath, ref string strInstCmd)
		{			
			string iapath  = ""; 
			int rcode = 1;

			string _stringbuffer1;
			string _stringbuffer2;
			
			try
			{
				// A manager created here skips the CoreInit registration. Only in this case is the
				// stored drive passed as the path; otherwise the path stays empty.
				if (m_iaManager == null) 
				{
					m_iaManager = new ManagerClass(); 
					iapath = m_strDrive;
				}
				rcode = m_iaManager.isComponentInstallRequired(iapath, out _stringbuffer1, out _stringbuffer2); 

				// A zero return with a blank install path is turned into failure, so true always
				// comes with a non-blank path. On failure the ref arguments keep their incoming
				// values.
				if (rcode == 0)
				{
					if (_stringbuffer1 != null && _stringbuffer1.Trim().Length> 0)
					{
						strInstPath = _stringbuffer1;							
						strInstCmd = _stringbuffer2.Trim();
					}
					else
						rcode = 1;
				}
			}
			catch (Exception exc)
			{
				// Exceptions are logged and swallowed, and the result follows rcode as last set,
				// which starts at 1.
				Trace.WriteLine(exc.Message);
				
			}
			return (rcode == 0);				
		}

		public string EnhancedURL(ref int nHeight, ref int nWidth)
		{
			string strURL = null;
			try
			{
				// Any COM failure is swallowed and null is returned.
				m_iaManager.GetEnhancedURL(out strURL, out nHeight, out nWidth);
			}
			catch
			{}

			return(strURL);
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Configures the manager only when it is null. Registration comes before the name and
		/// system parameters. On failure the field is reset to null so a later call retries, and
		/// the exception is rethrown to the caller.
		/// </summary>
		protected void CoreInit()
		{
			if (m_iaManager == null)
			{
				try
				{
					m_iaManager = new ManagerClass(); 

					//inform the IA of our GUID, Key
					string szGUID = "{6B549C48-6A3C-4EAB-8340-11B698238B6A}";
					m_iaManager.RegisterWithManager( szGUID, "HKEY_LOCAL_MACHINE\\" + SettingArgu.RegistryLocalMachinePath);

					//inform the IA of our our name and version
					string szOurName = ResourceManager.theResourceManager.GetString(0, "application.name") ;
					szOurName = szOurName + " " + SettingArgu.DMX_Version; ;
					m_iaManager.SetIAPlayerName( szOurName);
					m_iaManager.SetDefaultIAPlayerName( szOurName);
							
					//inform the IA of our GUI version
					string sInit = "05";
					m_iaManager.SetSystemsParameters(SystemsParameters.SYSTEMSPARAMETER_SYSTEM_TYPE, sInit);

					//inform the IA that we are in English
					sInit = "01";
					m_iaManager.SetSystemsParameters(SystemsParameters.SYSTEMSPARAMETER_LANGUAGE, sInit);

					//inform the IA that the player will always have a WinNTSP6
					sInit = "00";
					m_iaManager.SetSystemsParameters(SystemsParameters.SYSTEMSPARAMETER_WINNT_SP_SUPPORT, sInit);

					//inform the IA of our Graphics Area size
					sInit = "0000";
					m_iaManager.SetSystemsParameters(SystemsParameters.SYSTEMSPARAMETER_GRAPHICS_AREA_XSIZE, sInit);

					sInit = "0000";
					m_iaManager.SetSystemsParameters(SystemsParameters.SYSTEMSPARAMETER_GRAPHICS_AREA_YSIZE, sInit);

					//inform the IA about banner display
					sInit = "00";
					m_iaManager.SetSystemsParameters(SystemsParameters.SYSTEMSPARAMETER_ALLOW_BANNER_DISPLAY, sInit);
				
					//inform the IA of the current drive (if applicable)
					sInit = "00";
					m_iaManager.SetSystemsParameters(SystemsParameters.SYSTEMSPARAMETER_CURRENT_DRIVE, sInit);

					//inform the IA if we are running in Graphics Mode (not Fullscreen nor Playlist Mode)
					sInit = "00";
					m_iaManager.SetSystemsParameters(SystemsParameters.SYSTEMSPARAMETER_ALLOW_GRAPHICS_MODE, sInit);

					//inform the IA if we are in Fullscreen mode
					sInit = "00";
					m_iaManager.SetSystemsParameters(SystemsParameters.SYSTEMSPARAMETER_ALLOW_FULLSCREEN, sInit);
				}
				catch (Exception e)
				{					
					Console.WriteLine(e.Message);
					m_iaManager = null;
					throw;
				}
			}
		}
		#endregion
	}//public class IAManagerWrapper
}//namespace CommonUIManaged.Engine
