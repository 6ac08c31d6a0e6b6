/*
 * Declares a class whose only member is a private WinLibLoader field.
 */
namespace SimpleBurnEngineManaged
{
    unsafe public class LibLoader
    {
        private WinLibLoader m_WinLibLoader;
    }
};
