/*
 * Loads a localized XML string table and looks strings up by ID. The language ID comes from the
 * argument or, when that is empty, from a current-user registry value, defaulting to "1033". It is
 * mapped to a folder code and joined with the install directory read from the local-machine
 * registry. The XmlDocument is handed to an optional XmlDataProvider so XAML bindings read the
 * same instance that GetString searches. When the file cannot be loaded, the default language is
 * tried once more; if that also fails, the document stays empty and every lookup returns null.
 */
using System.Xml;
using Microsoft.Win32;
using System.Windows.Data;

namespace AVCStringLoader
{
    public class StringLoader
    {
        public StringLoader(XmlDataProvider xmlDP)
        {
            xmlDocument = new XmlDocument();
            // With no resolver, Load does not fetch external resources such as DTDs referenced by
            // the file.
            xmlDocument.XmlResolver = null;
            if (xmlDP != null)
            {
                // The provider gets the document before it is loaded, so both share the one
                // instance that Load fills.
                xmlDP.Document = xmlDocument;
            }
            LoadLocalXml();
        }

        /// <summary>
        /// Example: an install location of "X:\Dir" and ID "1031" give
        /// "X:\Dir\Assets\string\DEU\AssetManagerStrings.xml". When the install key is missing, the
        /// result is a relative path starting at "Assets\".
        /// </summary>
        private string GetLocalXmlName(string sLangID)
        {
            string SZLOCATION = sLangID;
            string SZPATH = "";
            // The registry is read only when no ID is passed. A missing key or an empty value
            // falls back to the default ID.
            if (SZLOCATION == null || SZLOCATION.Length == 0)
            {
                RegistryKey currentUserKey = Microsoft.Win32.Registry.CurrentUser;
                RegistryKey subkey = currentUserKey.OpenSubKey(m_strRegLocalPath);
                if (subkey != null)
                {
                    SZLOCATION = subkey.GetValue(m_strRegValueName, "").ToString();
                }

                //cannot found in reg, use default value
                if (SZLOCATION == null || SZLOCATION.Length == 0)
                {
                    SZLOCATION = m_DefaultLocalID;
                }
            }

            // Keys are decimal LCIDs as strings. Both "1033" and any unlisted ID select "en-US";
            // the other IDs select three-letter folder codes.
            switch (SZLOCATION)
            {
                case "1025":	 // Arabic (Saudi Arabia)
                    SZPATH = "ARA";
                    break;
                case "1026": 	 // Bulgarian
                    SZPATH = "BGR";
                    break;
                case "1027": 	 // Catalan
                    SZPATH = "CAT";
                    break;
                case "1028": 	 // Chinese (Taiwan)
                    SZPATH = "CHT";
                    break;
                case "1029": 	 // Czech
                    SZPATH = "CSY";
                    break;
                case "1030": 	 // Danish
                    SZPATH = "DAN";
                    break;
                case "1031": 	 // German (Germany)
                    SZPATH = "DEU";
                    break;
                case "1032": 	 // Greek
                    SZPATH = "ELL";
                    break;
                case "1033": 	 // English (United States)
                    SZPATH = "en-US";
                    break;
                case "1034": 	 // Spanish (Spain)
                    SZPATH = "ESP";
                    break;
                case "1035": 	 // Finnish
                    SZPATH = "FIN";
                    break;
                case "1036": 	 // French (France)
                    SZPATH = "FRA";
                    break;
                case "1037": 	 // Hebrew
                    SZPATH = "HEB";
                    break;
                case "1038": 	 // Hungarian
                    SZPATH = "HUN";
                    break;
                case "1039": 	 // Icelandic
                    SZPATH = "ISL";
                    break;
                case "1040": 	 // Italian (Italy)
                    SZPATH = "ITA";
                    break;
                case "1041": 	 // Japanese
                    SZPATH = "JPN";
                    break;
                case "1042": 	 // Korean
                    SZPATH = "KOR";
                    break;
                case "1043": 	 // Dutch (Netherlands)
                    SZPATH = "NLD";
                    break;
                case "1044": 	 // Norwegian (Bokmal)
                    SZPATH = "NOR";
                    break;
                case "1045": 	 // Polish
                    SZPATH = "PLK";
                    break;
                case "1046": 	 // Portuguese (Brazil)
                    SZPATH = "PTB";
                    break;
                case "1048": 	 // Romanian - Romania	
                    SZPATH = "ROM";
                    break;
                case "1049": 	 // Russian
                    SZPATH = "RUS";
                    break;
                case "1050": 	 // Croatian
                    SZPATH = "HRV";
                    break;
                case "1051": 	 // Slovak
                    SZPATH = "SKY";
                    break;
                case "1052": 	 // Albanian
                    SZPATH = "SQI";
                    break;
                case "1053": 	 // Swedish
                    SZPATH = "SVE";
                    break;
                case "1054": 	 // Thai
                    SZPATH = "THA";
                    break;
                case "1055": 	 // Turkish
                    SZPATH = "TRK";
                    break;
                case "1056": 	 // Urdu
                    SZPATH = "URD";
                    break;
                case "1081": 	 // Hindi
                    SZPATH = "HIN";
                    break;
                case "2052": 				// Chinese (PR China)
                    SZPATH = "CHS";
                    break;
                case "2055": // Germen(Switzerland)
                    SZPATH = "DES";
                    break;
                case "2057":
                    SZPATH = "ENG";
                    break;
                case "2058":
                    SZPATH = "ESM";
                    break;
                case "2060":
                    SZPATH = "FRB";
                    break;
                case "2064": // Italian(Switzerland)
                    SZPATH = "ITS";
                    break;
                case "2067":
                    SZPATH = "NLB";
                    break;
                case "2068":
                    SZPATH = "NON";
                    break;
                case "2070": //Portuguese (Portugal)
                    SZPATH = "PTG";
                    break;
                case "2077": //Swedish(Finland)
                    SZPATH = "SVF";
                    break;
                case "3076":     // Chinese (Hongkong S.A.R.)
                    SZPATH = "ZHH";
                    break;
                case "3082": //Spanish (Mordern Sort)
                    SZPATH = "ESN";
                    break;
                default:
                    SZPATH = "en-US";
                    break;
            }

            RegistryKey PathKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_AVGADGET_KEY);
            var szpath = PathKey != null ? PathKey.GetValue(REG_INSTALL_LOCATION, "").ToString() : "";
            // A backslash is added only when the value is not empty and lacks one, so an empty
            // install location leaves the path relative.
            if (szpath.Length > 0 && szpath.Substring(szpath.Length - 1, 1) != "\\")
            {
                szpath = szpath + "\\";
            }

            string XmlPath = szpath + m_strLocaleXMLPath + SZPATH + m_strLocaleXMLName;

            return XmlPath;
        }


        /// <summary>
        /// Any exception from the first Load triggers the retry with the default ID. If the
        /// registry already held that ID, the retry loads the same path, and a second failure is
        /// swallowed.
        /// </summary>
        private void LoadLocalXml()
        {
            //Get local XML path in the registry
            string strLocalXmlName = GetLocalXmlName("");

            try
            {
                //Load from the local path
                xmlDocument.Load(strLocalXmlName);
            }
            catch
            {
                strLocalXmlName = GetLocalXmlName(m_DefaultLocalID);

                try
                {
                    //fall back to the default language
                    xmlDocument.Load(strLocalXmlName);

                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// "root/string" is evaluated from the document node, so only string elements that are
        /// direct children of the root element named root are searched. The ID attribute must match
        /// exactly, a null ID is matched as the empty string, and the first match wins. An empty
        /// document yields no nodes and returns null.
        /// </summary>
        public string GetString(string ID)
        {
            XmlNodeList nodes = xmlDocument.SelectNodes(m_xmlroot + "string");
            if (nodes == null)
            {
                return null;
            }
            foreach (XmlNode node in nodes)
            {
                XmlAttribute attr = node.Attributes != null ? node.Attributes["ID"] : null;
                if (attr != null && attr.Value == (ID ?? ""))
                {
                    return node.InnerText;
                }
            }
            return null;
        }

        /// <summary>
        /// Filled once by LoadLocalXml during construction and shared with the XmlDataProvider.
        /// </summary>
        XmlDocument xmlDocument;

        const string m_xmlroot = "root/";
        const string m_DefaultLocalID = "1033";
        const string m_strLocaleXMLPath = "Assets\\string\\";
        const string m_strLocaleXMLName = "\\AssetManagerStrings.xml";
        const string m_strRegLocalPath = "Software\\Valletra\\AVCGadget\\InstalledLangID";
        const string m_strRegValueName = "LanguageID";
        const string REG_AVGADGET_KEY = "SOFTWARE\\Valletra\\AVCGadget";
        const string REG_INSTALL_LOCATION = "Install Location";
    }
}
