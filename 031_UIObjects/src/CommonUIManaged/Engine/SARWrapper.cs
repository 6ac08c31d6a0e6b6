/*
 * Static P/Invoke bridge to a native utility library for registration, activation, trial checks,
 * feature flags, update invocation and the user language. Each public method forwards to one or
 * two native exports, mostly with fixed product IDs, and maps integer results onto the enums. Most
 * wrappers catch every exception, including failures to load the library or entry point, and
 * return false or a default. InitRestrictedProcess and InvokeUpdate let such exceptions reach the
 * caller. Locales come from DMXSystemUtils.GetLocaleFromLanguageID, with "ESP" rewritten to "ESN"
 * and "enu" as the fallback.
 */
using System;
using System.Runtime.InteropServices ;
using System.Diagnostics ;
using CommonUIManaged.Utility;

namespace CommonUIManaged.Engine
{
    /// <summary>
    /// Summary description for SARWrapper.
    /// </summary>
    public sealed class SARWrapper
    {
        #region Members
        /// <summary>
        /// Explicit -1 and 0, then implicit 1 and 2; IsFeatureEnable counts only 1 and 2 as
        /// enabled.
        /// </summary>
        public enum eFeatureEnabledState : int
        {
            eFeatureNotFound = -1,
            eFeatureDisabled = 0,
            eFeatureEnabled,
            eFeatureHasActivation
        }

        //Enum of the different codes that can be returned from the update-invocation functions
        public enum eUpdatesReturnCode : int
        {
            eUpdate_NoError = 0,
            eUpdate_Error_Install,
            eUpdate_Error_Certificate,
            eUpdate_Error_Registry,
            eUpdate_Error_Update
        }

        /// <summary>
        /// CharSet.Auto marshals strings as Unicode on NT-based Windows, matching LPTStr, and a
        /// bool return is read as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("RoxUtils.dll", CharSet=CharSet.Auto)]
            private static extern bool W_IsActivated( [MarshalAs( UnmanagedType.LPTStr )] String strProductID ) ;

        [DllImport("RoxUtils.dll", CharSet=CharSet.Auto)]
            private static extern bool W_IsRegistered( [MarshalAs( UnmanagedType.LPTStr )] String strProductID ) ;

        [DllImport("RoxUtils.dll", CharSet=CharSet.Auto)]
            private static extern bool W_DoRegister( [MarshalAs( UnmanagedType.LPTStr )] String strProductID,
                                                      String locale,
                                                      IntPtr hWndParent,
                                                      bool bForce ) ;

        [DllImport("RoxUtils.dll", CharSet=CharSet.Auto)]
            private static extern bool W_IsTrailVersionCanRun( [MarshalAs( UnmanagedType.LPTStr )] String ComponentName,
                                                IntPtr hWndParent ) ;
        
        [DllImport("RoxUtils.dll", CharSet=CharSet.Auto)]
            private static extern bool W_ActivateDecoders() ;

        [DllImport("RoxUtils.dll", CharSet=CharSet.Auto)]
            private static extern bool W_InitRestrictedProcess( [MarshalAs( UnmanagedType.LPTStr )] String strProductID ) ;
        
        [DllImport("RoxUtils.dll", CharSet=CharSet.Auto)]
            private static extern int W_IsFeatureEnabled([MarshalAs( UnmanagedType.LPTStr )] String strFeatureName);

        [DllImport("RoxUtils.dll", CharSet=CharSet.Auto)]
            private static extern int W_InvokeUpdate([MarshalAs( UnmanagedType.LPTStr )] String strProductID,
                                                 [MarshalAs( UnmanagedType.LPTStr )] String strLocal, bool bRunningInBackground);	

        [DllImport("RoxUtils.dll", CharSet=CharSet.Auto)]
            private static extern int W_GetUserLanguage();
        #endregion

        #region Shell Public Functions
        /// <summary>
        /// Returns true when already registered; otherwise returns the result of a non-forced
        /// registration with an empty locale. Any exception gives false.
        /// </summary>
        public static bool Check_CP32_Registered( IntPtr hwndParent )
        {
            try
            {
                bool retVal = true;
                if( W_IsRegistered( "Cineplayer32" ) == false )
                    retVal = W_DoRegister( "Cineplayer32", "", hwndParent, false );//always to register CP32

                return retVal;
            }
            catch( System.Exception )
            {
            }

            return false;
        }

        public static bool Check_DMX_Registered( IntPtr hwndParent )
        {
            try
            {
                bool retVal = true;
                String strLocale = "enu";
                // A lookup failure keeps "enu"; the "ESP" check is case-sensitive.
                try
                {
                    strLocale = DMXSystemUtils.GetLocaleFromLanguageID();
                    if (strLocale.Equals("ESP"))
                        strLocale = "ESN";
                }
                catch( System.Exception )
                {
                }
                
                if( W_IsRegistered( "DMX3.5" ) == false )
                    retVal = W_DoRegister( "DMX3.5", strLocale, hwndParent, true );//always to register DMX

                return retVal;
            }
            catch( System.Exception )
            {
            }

            return false;
        }

        /// <summary>
        /// Any exception, such as a missing library, yields false.
        /// </summary>
        public static bool CanTrailRun( IntPtr hWndParent )
        {
            bool bret = false;
            try
            {
                bret = W_IsTrailVersionCanRun( "DMX3.5", hWndParent );
                   
            }
            catch( System.Exception )
            {
                bret = false;
            }
            return bret;
        }

        public static bool ActivateDecoders()
        {
            try
            {
                // Checks activation with an empty product ID and activates decoders only when that
                // check fails; exceptions are traced and give false.
                if( W_IsActivated( "" ) == false )
                    return W_ActivateDecoders();
                return true;
            }
            catch( System.Exception ex )
            {
                Trace.WriteLine( ex.Message );
            }

            return false;
        }

        /// <summary>
        /// No catch, so load or entry-point failures propagate.
        /// </summary>
        public static bool InitRestrictedProcess( String szCPID )
        {
            return W_InitRestrictedProcess( szCPID );
        }

        public static eUpdatesReturnCode InvokeUpdate(String strProductID, String strLocale, bool bRunningInBackground)
        {
            String strArg;
            // Only a null or empty locale triggers the lookup, so an "ESP" passed in is used
            // unchanged. For example, null with a lookup of "ESP" sends "ESN".
            if (strLocale == null || strLocale == string.Empty)
            {
                strArg = "enu";
                try
                {
                    strArg = DMXSystemUtils.GetLocaleFromLanguageID();
                    if (strArg.Equals("ESP"))
                        strArg = "ESN";
                }
                catch (System.Exception)
                {
                }
            }
            else
                strArg = strLocale;
            
            int ret = W_InvokeUpdate(strProductID, strArg, bRunningInBackground);
            return (eUpdatesReturnCode)ret;
        }

        public static bool IsFeatureEnable(String featureName)
        {
            bool bret=false;
            try
            {
                // A result of -1 or 0 gives false, as does any exception.
                eFeatureEnabledState feature = (eFeatureEnabledState)W_IsFeatureEnabled(featureName);
                bret= ((feature == eFeatureEnabledState.eFeatureEnabled) || ( feature == eFeatureEnabledState.eFeatureHasActivation ));
            }
            catch		
            {
            }
            return bret;
        }

        /// <summary>
        /// hwndParent is not passed on; only the registration query runs.
        /// </summary>
        public static bool IsRegister( IntPtr hwndParent )
        {
            bool bret = false;
            try
            {
                bret = W_IsRegistered( "DMX3.5" );
            }
            catch( System.Exception )
            {
            }
            return bret;
        }

        public static int GetUserLanguage()
        {
            // Stays 1033 if the native call throws.
            int lang = 1033;
            try
            {
                lang = W_GetUserLanguage();//get UI language
            }
            catch( System.Exception )
            {
            }
            return lang;
        }
        #endregion
    }
}
