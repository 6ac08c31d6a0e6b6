namespace SimpleBurnEngineManaged
{
    unsafe public class Styleset
    {
        private SimpleBurnEngine.Styleset * m_Styleset;

        public Styleset(SimpleBurnEngine.Styleset * styleset)
        {
            m_Styleset = styleset;
        }
    };
}
