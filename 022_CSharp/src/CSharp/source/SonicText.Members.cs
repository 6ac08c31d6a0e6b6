/*
 * Exposes an engine text's string and sets the engine-wide language, passing the Language value as
 * its number.
 */
namespace SimpleBurnEngineManaged
{
    public partial class SonicText
    {
        public string Text
        {
            get { return m_SonicText.Text; }
        }

        static public void SetLanguage(Language language, string sonicTextFolder)
        {
            global::SonicText.SetLanguage((int)language, sonicTextFolder);
        }
    };
}
