/*
 * Describes one plug-in read from a .dmx descriptor, and is also the base class that plug-in
 * assemblies derive from. Descriptor values are stored in settable properties: target location,
 * menu text, type name, icon path, version, fallback target and launch flags. The assembly, type,
 * instance and ID fields are filled when the host loads the assembly. The host then calls the
 * virtual GetSkinFile, Load and GetPaneXML on the loaded instance by reflection, so a derived
 * class overrides them to supply its skin, startup work and layout.
 */
namespace CommonUIManaged.PlugIn {
    using System;
    using CommonUIManaged.Engine;
    using System.Collections;
    using System.Drawing;
    using System.Reflection;

    public class PlugInDll {

        protected   string                  m_strCompany;
        protected   string                  m_strObjLocation;
        protected   string                  m_strMenuItem;
        protected   string                  m_strType;
        protected   string                  m_iconPath;
        /// <summary>
        /// When both the HTML and EXE flags are false, the host treats Location as an assembly to
        /// load by reflection.
        /// </summary>
        protected   bool                    m_bHTML;
        protected   bool                    m_bEXE;
        protected   object                  m_skin;
        protected   DirectUITexture         m_icon;
        protected   string                  m_strFileName;
        protected   string                  m_strVersion;

        /// <summary>
        /// The fallback target is used only when the main target cannot be found. Whether it opens
        /// in the browser or runs as a process depends on the fallback HTML and EXE flags; with
        /// neither flag set, nothing happens.
        /// </summary>
        protected  string                   m_strFallbackURL = null;
        protected   bool                    m_bPathRelative = false;
        /// <summary>
        /// Defaults to true, so the host window is minimized while an EXE target runs unless the
        /// descriptor sets minimize to false.
        /// </summary>
        protected   bool                    m_bMinimizeOnLaunch = true;
        protected   bool                    m_bFallbackHTML = false;
        protected   bool                    m_bFallbackEXE = false;
        protected   bool                    m_bFallbackPathRelative = false;

        protected   Assembly                m_AssemblyPtr = null;
        protected   Type                    m_typePtr = null;
        protected   object                  m_objectPtr = null;
        /// <summary>
        /// -1 means the assembly has not been loaded. The host checks for a negative value to load
        /// lazily, and after loading it stores the skin usage ID here.
        /// </summary>
        protected   int                     m_assemblyID = -1;
        protected   LocationKey             m_locationKey = null;

        /// <summary>
        /// m_bMinimizeOnLaunch keeps its true initializer; the string and object fields stay null.
        /// </summary>
        public              PlugInDll() { m_bHTML = false; m_bPathRelative = false; m_bEXE = false; }

        // Accessors
        public         string Company     { get { return m_strCompany;    }   set { m_strCompany = value; } }
        public         string Location  { get { return m_strObjLocation;  }   set { m_strObjLocation = value; } }
        public         string MenuItem    { get { return m_strMenuItem;   }   set { m_strMenuItem = value; } }
        public         string Type        { get { return m_strType;   }   set { m_strType = value; } }
        public         string IconPath    { get { return m_iconPath; }     set { m_iconPath = value; }  }
        public         int AssemblyID     { get { return m_assemblyID;   }set { m_assemblyID = value; } }
        public         DirectUITexture Icon   { 
                                         // Loads the texture from IconPath on first read and
                                         // caches it. Any exception is swallowed; if it happens
                                         // before the texture is assigned, the getter returns null
                                         // and the next read tries again.
                                         get {  if(m_icon == null && m_iconPath != null) {
                                             try {
                                                 Bitmap texIcon;
                                                     texIcon = (Image.FromFile(m_iconPath)) as Bitmap;
                                                     // The texture name is the icon path with
                                                     // 'PathDefined_' in front, for example
                                                     // 'PathDefined_icons\a.png'.
                                                     m_icon = new DirectUITexture("PathDefined_"+m_iconPath,texIcon);
                                                     texIcon.Dispose();
                                               }
                                                catch
                                                {}
                                             }
                                             return m_icon;
                                         }
        }
        public         bool IsHTMLFile  { get { return m_bHTML;   }         set { m_bHTML = value; } }
        public         bool IsEXEFile    { get { return m_bEXE;    }         set { m_bEXE = value;  }  }
        public         bool IsFallbackHTMLFile  { get { return m_bFallbackHTML;   }         set { m_bFallbackHTML = value; } }
        public         bool IsFallbackEXEFile    { get { return m_bFallbackEXE;    }         set { m_bFallbackEXE = value;  }  }
        public         object Skin      { get {return m_skin;}              set { m_skin = value;} }
        public         bool IsPathRelative      { get {return m_bPathRelative;}              set { m_bPathRelative = value;} }
        public         Assembly AssemblyPtr      { get {return m_AssemblyPtr;}              set { m_AssemblyPtr = value;} }
        public         Type ObjectType      { get {return m_typePtr;}              set { m_typePtr = value;} }
        public         object InstancePtr      { get {return m_objectPtr;}              set { m_objectPtr = value;} }
        public         string FallbackURL      {get {return m_strFallbackURL;} set{m_strFallbackURL = value;}}
        public         LocationKey LocationKey      {get {return m_locationKey;} set{m_locationKey = value;}}
        public         bool MinimizeOnLaunch      {get {return m_bMinimizeOnLaunch;} set{m_bMinimizeOnLaunch = value;}}


        public         string          FileName    { get { return m_strFileName;   }               set { m_strFileName     = value; } }
        public         string          Version    { get { return m_strVersion;   }               set { m_strVersion     = value; } }
        /// <summary>
        /// The skin file name the host registers with the resource manager when it first loads the
        /// assembly; a null result makes the host treat the load as failed.
        /// </summary>
        public virtual string GetSkinFile() {
                                                    string skinFile;
                                                    skinFile = "file.skn";
                                                    return skinFile;
                                }
            /// <summary>
            /// GetPaneXML Gets the Pane for the plugin to manage the UI.
            /// szCommand string passed from the 'FeatureArgument' attribute.
            /// </summary>
            /// <param name="szCommand"></param>
            /// <returns></returns>
        public virtual string  GetPaneXML(string szCommand){
                                string      strXMLPath = "layout.xml";
                                return      strXMLPath;
                                }
        
        /// <summary>
        /// The host calls this with the same command string just before GetPaneXML; the base does
        /// nothing.
        /// </summary>
        public virtual void Load(string szCommand)           {}

        /// <summary>
        /// The base reports no settings categories by setting the out parameter to null.
        /// </summary>
        public virtual void GetSettingsObjects(out ArrayList settingCategories) {
            settingCategories = null;
        }
    }
}
