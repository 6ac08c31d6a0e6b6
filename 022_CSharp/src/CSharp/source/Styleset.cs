/*
 * Wraps an engine styleset handle passed to the constructor and keeps it in a private field.
 */
namespace SimpleBurnEngineManaged
{
    unsafe public partial class Styleset
    {
        private SimpleBurnEngine.Styleset m_Styleset;

        public Styleset(SimpleBurnEngine.Styleset styleset)
        {
            m_Styleset = styleset;
        }
    };
}
