/*
 * Answers the session's bit-rate question from the application-wide all-bit-rates flag.
 */
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using SimpleBurnEngineManaged;

namespace CDRip
{
    class CopyFromCDConfigurationImpl : CopyFromCDConfiguration
    {
        public bool IsAllAudioBitRatesModeEnabled()
        {
            return D3DApp.theApp.IsAllAudioBitRatesModeEnabled;
        }

    }
}
