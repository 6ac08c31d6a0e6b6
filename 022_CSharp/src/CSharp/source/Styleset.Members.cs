/*
 * Presents engine stylesets, each with a name and a list of style names that the engine calls
 * themes. Gives burners one place to list stylesets and to apply a style with engine errors
 * converted.
 */
using System.Collections.Generic;

namespace SimpleBurnEngineManaged
{
    public partial class Styleset
    {
        public string Name
        {
            get { return m_Styleset.GetName(); }
        }

        /// <summary>
        /// Style names here are the engine's theme names.
        /// </summary>
        public string[] GetStyleList()
        {
            return m_Styleset.GetThemes().ToArray();
        }

        static internal Styleset[] GetStylesets(SimpleBurnEngine.ASDiscBurner burner)
        {
            List<SimpleBurnEngine.Styleset> stylesets = burner.GetStylesets();
            Styleset[] result = new Styleset[stylesets.Count];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = new Styleset(stylesets[i]);
            }
            return result;
        }

        /// <summary>
        /// Callers pass the styleset name as styleName and the style name as themeName.
        /// </summary>
        static internal void SetStyle(SimpleBurnEngine.ASDiscBurner burner, string styleName, string themeName)
        {
            try
            {
                burner.SetStyle(styleName, themeName);
            }
            catch (global::SonicException e)
            {
                throw new SonicException(e);
            }
        }
    };
}
