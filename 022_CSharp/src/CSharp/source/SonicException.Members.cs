/*
 * Wraps an engine exception, reusing its message and keeping the original object.
 */
namespace SimpleBurnEngineManaged
{
    public partial class SonicException
    {
        internal SonicException(global::SonicException sonicException) : base(sonicException.Message, sonicException)
        {
            m_SonicException = sonicException;
        }
    }
}
