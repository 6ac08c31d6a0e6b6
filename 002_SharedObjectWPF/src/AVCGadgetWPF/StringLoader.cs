/*
 * Loads one localized string table from an XML file and answers lookups by ID. The constructor can
 * hand its XmlDocument to a WPF XmlDataProvider, so bindings read the same document, and then
 * loads it. The file is chosen from a language ID stored under HKEY_LOCAL_MACHINE, mapped to a
 * folder name beside the calling assembly. If loading fails, it retries with the default ID, and
 * GetString then queries the string elements under root by their ID attribute.
 */
using System;
using System.Windows.Data;
using System.Xml;

namespace AVCGadgetWPF
{
    public class StringLoader
    {
        /// <summary>
        /// XPath prefix under which every string element is looked up.
        /// </summary>
        const string m_xmlroot = "root/";
        const string m_DefaultLocalID = "1033";  // English

        /// <summary>
        /// These parts are joined as &lt;assembly
        /// dir&gt;\Assets\string\&lt;name&gt;\AssetManagerStrings.xml.
        /// </summary>
        const string m_strLocaleXMLPath = @"Assets\string\";
        const string m_strLocaleXMLName = @"\AssetManagerStrings.xml";

        /// <summary>
        /// Registry key under HKEY_LOCAL_MACHINE, and the value name holding the installed language
        /// ID as a string.
        /// </summary>
        const string m_strRegLocalPath = @"Software\valletra\AVCGadget\Resources\Installed Language";
        const string m_strRegValueName = "LanguageID";

        XmlDocument xmlDocument;

        /// <summary>
        /// The document object is given to the provider before it is loaded, so the provider sees
        /// the loaded content afterwards.
        /// </summary>
        public StringLoader(XmlDataProvider xmlDP)
        {
            xmlDocument = new XmlDocument();
            if (xmlDP != null)
            {
                xmlDP.Document = xmlDocument;
            }

            LoadLocalXml();
        }

        /// <summary>
        /// A null or empty ID reads the registry value and falls back to the default when the key
        /// or value is absent or empty. The ID then selects a folder name, and any unlisted ID also
        /// gets en-US. For example, "1036" gives
        /// &lt;dir&gt;\Assets\string\FRA\AssetManagerStrings.xml.
        /// </summary>
        private string GetLocalXmlName(string sLangID)
        {
            //if the language ID is empty, get default language ID from registry
            string strLanguageID = sLangID;

            string name = "";

            if ((strLanguageID == null) || (strLanguageID.Length == 0))
            {
                Microsoft.Win32.RegistryKey key;

                key = Microsoft.Win32.Registry.LocalMachine;
                key = key.OpenSubKey(m_strRegLocalPath);

                if (key != null)
                {
                    // The value must be stored as a string, because the cast throws for other
                    // registry types. This first lookup runs outside the try block in
                    // LoadLocalXml, so such an exception leaves the constructor.
                    strLanguageID = (string)key.GetValue(m_strRegValueName);
                }
                    
                //if the language ID is still empty, default context is English
                if ((strLanguageID == null) || (strLanguageID.Length == 0))
                {
                    strLanguageID = m_DefaultLocalID;
                }
            }

            switch (strLanguageID)
            {
                case "1025":
                    name = "ARA";
                    break;
                case "1026":
                    name = "BGR";
                    break;
                case "1027":
                    name = "CAT";
                    break;
                case "1028":
                    name = "CHT";
                    break;
                case "1029":
                    name = "CSY";
                    break;
                case "1030":
                    name = "DAN";
                    break;
                case "1031":
                    name = "DEU";
                    break;
                case "1032":
                    name = "ELL";
                    break;
                case m_DefaultLocalID:
                    name = "en-US";
                    break;
                case "1034":
                    name = "ESP";
                    break;
                case "1035":
                    name = "FIN";
                    break;
                case "1036":
                    name = "FRA";
                    break;
                case "1037":
                    name = "HEB";
                    break;
                case "1038":
                    name = "HUN";
                    break;
                case "1039":
                    name = "ISL";
                    break;
                case "1040":
                    name = "ITA";
                    break;
                case "1041":
                    name = "JPN";
                    break;
                case "1042":
                    name = "KOR";
                    break;
                case "1043":
                    name = "NLD";
                    break;
                case "1044":
                    name = "NOR";
                    break;
                case "1045":
                    name = "PLK";
                    break;
                case "1046":
                    name = "PTB";
                    break;
                case "1048":
                    name = "ROM";
                    break;
                case "1049":
                    name = "RUS";
                    break;
                case "1050":
                    name = "HRV";
                    break;
                case "1051":
                    name = "SKY";
                    break;
                case "1052":
                    name = "SQI";
                    break;
                case "1053":
                    name = "SVE";
                    break;
                case "1054":
                    name = "THA";
                    break;
                case "1055":
                    name = "TRK";
                    break;
                case "1056":
                    name = "URD";
                    break;
                case "1081":
                    name = "HIN";
                    break;
                case "2052":
                    name = "CHS";
                    break;
                case "2055":
                    name = "DES";
                    break;
                case "2057":
                    name = "ENG";
                    break;
                case "2058":
                    name = "ESM";
                    break;
                case "2060":
                    name = "FRB";
                    break;
                case "2064":
                    name = "ITS";
                    break;
                case "2067":
                    name = "NLB";
                    break;
                case "2068":
                    name = "NON";
                    break;
                case "2070":
                    name = "PTG";
                    break;
                case "2077":
                    name = "SVF";
                    break;
                case "3076":
                    name = "ZHH";
                    break;
                case "3082":
                    name = "ESN";
                    break;
                default:
                    name = "en-US";
                    break;
            }

            // The file is located relative to the calling assembly's location, and a path with no
            // backslash throws.
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetCallingAssembly();
            string path = assembly.Location;
            int lastindex = path.LastIndexOf('\\');
            if (lastindex < 0)
            {
                throw new System.Exception("error path");
            }
            string localXmlName = path.Substring(0, lastindex + 1) + m_strLocaleXMLPath + name + m_strLocaleXMLName;


            return localXmlName;
        }

        /// <summary>
        /// The first attempt uses the registry language. Any load failure retries with the default
        /// ID, and a second failure is ignored, so the constructor still completes.
        /// </summary>
        private void LoadLocalXml()
        {
            string localXmlName = GetLocalXmlName("");

            try
            {
                xmlDocument.Load(localXmlName);
            }
            catch
            {
                localXmlName = GetLocalXmlName(m_DefaultLocalID);
                try
                {
                    xmlDocument.Load(localXmlName);
                }
                catch
                {
                }
            }           
            
        }

        public string GetString(string ID)
        {
            XmlNode n = xmlDocument.SelectSingleNode(m_xmlroot + @"string[@ID='" + ID + @"']");
            if (n == null)
            {
                return null;
            }

            return n.InnerText;
        }

    }
}
