/*
 * Default factory: each call builds a new reader-backed session whose configuration reads the
 * application's bit-rate flag.
 */
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using SimpleBurnEngineManaged;

namespace CDRip
{
    class CopyFromCDSessionFactoryImpl : CopyFromCDSessionFactory
    {
        public CopyFromCDSession  CreateCopyFromCDSession()
        {
            return new DMXCopyFromCDSession(new CopyFromCDConfigurationImpl());
        }
    }
}
