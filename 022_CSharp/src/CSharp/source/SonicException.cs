using System;

namespace SimpleBurnEngineManaged
{
    [Serializable]
    unsafe public class SonicException : Exception
    {
        private global::SonicException* m_SonicException;
    }
}
