/*
 * Serializable exception type that keeps a private reference to the global-namespace
 * SonicException.
 */
using System;

namespace SimpleBurnEngineManaged
{
    [Serializable]
    unsafe public partial class SonicException : Exception
    {
        private global::SonicException m_SonicException;
    }
}
