using System.Runtime.InteropServices;

namespace AVCSettings64
{
    /// <summary>
    /// COM clients bind to this GUID, so changing it breaks every client registered against the old
    /// value.
    /// </summary>
    [Guid("998552F1-4734-4c45-8E36-08991C4753CC")]
    
    // If you are going to use the Interface it is recommended you use
    // ComInterfaceType.InterfaceIsIDispatch.
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    
    public interface IAVCSettingsProfile
    {
        // Return a list of the availible video profiles(by name)
        string GetVideoTypeList();

        // Return the Profiles Frame Rate and Resolution
        string GetVideoProfileFrameRate(string strVideoType);
        string GetVideoProfileResolution(string strVideoType);

        // Return the video profileID
        string GetVideoProfileName(string strVideoType, string strdFrameRateRate, string strVideoResolution);

        // Return a list of the supported AudioProfiles(by name)
        string GetAudioTypeList();

        // Return the Audioprofiles parameters
        string GetAudioProfileBitRate(string strAudioType);
        string GetAudioProfileSample(string strAudioType);
        string GetAudioProfileStereo(string strAudioType);

        // Return the Audio profileID
        string GetAudioProfileName(string strAudioType, long lBitRateRate, long lAudioSample, bool bStereo);
 
        // Return the Video profile by id

        string GetVideoTypebyID(string strProfileID);
        /// <summary>
        /// Frame rate and resolution come back as strings, the same form GetVideoProfileName takes.
        /// </summary>
        string GetVideoFrameRatebyID(string strProfileID);
        string GetVideoResolutionbyID(string strProfileID);


        // Return the Audio profile by id

        string GetAudioTypebyID(string strProfileID);
        /// <summary>
        /// Unlike the by-name getters above, which return strings, these return a 64-bit long and a
        /// bool, matching the parameter types of GetAudioProfileName.
        /// </summary>
        long GetAudioBitRatebyID(string strProfileID);
        long GetAudioSamplebyID(string strProfileID);
        bool GetAudioStereobyID(string strProfileID);


        // Is default NTSC (True) or PAL (False)
        bool IsDefaultNTSC();

 
    }
}
