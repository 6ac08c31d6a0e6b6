/*
 * Carries one unmanaged PConfigFeatures pointer; nothing in this class sets or frees it.
 */
namespace AuthoringConfiguration {
    public class Configuration {
        public unsafe PConfigFeatures* pfa;
    }
}
