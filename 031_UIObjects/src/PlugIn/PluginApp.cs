/*
 * Builds and runs the plug-in menu. The constructor creates the default categories from localized
 * strings, scans the plugins folder under the current directory for .dmx XML descriptors, and
 * turns each into a PlugInDll placed in the category it names. It then removes categories left
 * without plug-ins. Launching a plug-in depends on its kind: HTML targets open in a browser pane,
 * EXE targets run under a monitor thread while the UI keeps pumping events, and assemblies are
 * loaded on first use and driven through reflected Load and GetPaneXML calls. When the main target
 * is missing, DoFallback tries the fallback target instead.
 */
namespace CommonUIManaged.PlugIn {
    using System;
    using CommonUIManaged.Engine;
    using CommonUIManaged.Utility;
    using CommonUIManaged.UIObjects;
    using System.Drawing;
    using System.Xml;
    using System.Collections;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;

    public class PluginApp {
        protected   ArrayList               m_categories = null;
        protected   ArrayList               m_settings = null;
        protected   SettingItem             m_currentSetting = null;

        // Accessors
        public      ArrayList               Categories     { get { return m_categories; } }
        public      ArrayList               Settings       { get { return m_settings; } }

        public      SettingItem             CurrentSetting { get { return m_currentSetting; } set { m_currentSetting = value; } }
        public      PluginApp() {
                                                    m_categories = new ArrayList();
                                                    m_settings = new ArrayList();
                                }
        /// <summary>
        /// The order matters. Defaults must exist before the scan so descriptors can join them by
        /// name, and pruning must run last so it sees every plug-in the scan added.
        /// </summary>
        public      PluginApp(String[] args) {
                                                bool bFoundAPlugIn = false;
                                                m_categories = new ArrayList();
                                                m_settings = new ArrayList();
                                                foreach(String name in args) {
                                                }

                                                AddDefaultCategories();
                                                this.GetAvailablePlugs(ref bFoundAPlugIn);
                                                RemoveEmptyCategories();
                                }

        public virtual void LoadCategory(int iSelected) {
            // iSelected must be a valid index into Categories, and the entry must be a Category,
            // or an exception escapes. With exactly one plug-in the category launches it directly;
            // with none or several it shows CategoryMenu.xml under assembly ID 0.
            Category theCat = m_categories[iSelected] as Category;
            if(theCat.Plugins.Count == 1) {
                theCat.LoadPlugin(0);
                return;
            }
            D3DApp.theApp.SetActivePanePlugin("CategoryMenu.xml",0);
        }

        /// <summary>
        /// Used to check if the TWDK should diaply No DVD player alerts. Return false by default but Applications can change
        /// this.
        /// </summary>
        /// <returns></returns>
        public virtual bool bNoDVDPlayer() {
            return false;
        }

        /// <summary>
        /// Parses each .dmx file on its own. An exception from bad XML, or from a missing
        /// Plugin/File path, Plugin/Menu string or Plugin/Type name, skips only that file. bFound
        /// turns true once any descriptor has been read completely, and only then is a settings
        /// category appended.
        /// </summary>
        protected virtual void  GetAvailablePlugs(ref bool bFound) {
                                    bFound = false;
                                    // The folder is found from the process's current directory, so
                                    // the working directory decides which plug-ins are seen.
                                    DirectoryInfo dirInfo = new DirectoryInfo(Directory.GetCurrentDirectory()+"\\plugins");
                                    if(dirInfo.Exists) {
                                            foreach(FileInfo file in dirInfo.GetFiles("*.dmx")) {
                                                try {
                                                PlugInDll newPlugin = new PlugInDll();
                                                XmlDocument doc = new XmlDocument();
                                                doc.Load(file.DirectoryName+"\\"+file.Name);
                                                string PlugPath = "Plugin/File";
                                                XmlNode plugpath = doc.SelectSingleNode(PlugPath);
                                                XmlAttributeCollection plugPathAttributes = plugpath.Attributes;
                                                XmlNode path = plugPathAttributes.GetNamedItem("path");
                                                string strPath;
                                                newPlugin.Location = path.Value;
                                                // The kind comes from how the path ends. '.dll'
                                                // leaves both flags false, meaning an assembly;
                                                // '.exe' sets IsEXEFile; anything else, including
                                                // URLs, sets IsHTMLFile. The check is
                                                // case-sensitive, so 'APP.DLL' is treated as HTML.
                                                if(path.Value.EndsWith(".dll") == false) {
                                                    if(path.Value.EndsWith(".exe"))
                                                        newPlugin.IsEXEFile = true;
                                                    else
                                                        newPlugin.IsHTMLFile = true;
                                                }

                                                path = plugPathAttributes.GetNamedItem("relativePath");
                                                if(path != null) {
                                                    // Only the exact string 'true' makes the path
                                                    // relative: 'x\y.dll' becomes '<current
                                                    // dir>\x\y.dll'. Any other value, such as 'True',
                                                    // leaves the location as written.
                                                    if(path.Value.CompareTo("true") == 0)
                                                            {newPlugin.IsPathRelative = true; 
                                                            strPath = newPlugin.Location;
                                                            newPlugin.Location = Directory.GetCurrentDirectory();
                                                            newPlugin.Location += "\\"; newPlugin.Location += strPath;}
                                                    else
                                                        newPlugin.IsPathRelative = false;
                                                }

                                                path = plugPathAttributes.GetNamedItem("minimize");
                                                if(path != null) {
                                                    // Only 'false' or 'False' turns minimizing off; a
                                                    // missing attribute or any other value keeps the
                                                    // default true.
                                                    if(path.Value.CompareTo("false") == 0 ||
                                                        path.Value.CompareTo("False") == 0)
                                                        newPlugin.MinimizeOnLaunch = false;
                                                }

                                                PlugPath = "Plugin/Menu";
                                                plugpath = doc.SelectSingleNode(PlugPath);
                                                plugPathAttributes = plugpath.Attributes;
                                                // Plugin/Menu and Plugin/Type, each with its
                                                // attribute, are required: if either is missing, the
                                                // null reference throws and the descriptor is
                                                // skipped.
                                                path = plugPathAttributes.GetNamedItem("string");
                                                newPlugin.MenuItem = path.Value;

                                                PlugPath = "Plugin/Type";
                                                plugpath = doc.SelectSingleNode(PlugPath);
                                                plugPathAttributes = plugpath.Attributes;
                                                path = plugPathAttributes.GetNamedItem("name");
                                                newPlugin.Type = path.Value;

                                                PlugPath = "Plugin/Icon";
                                                plugpath = doc.SelectSingleNode(PlugPath);
                                                // Icon and Version are optional elements, but if one
                                                // is present without its attribute, the null
                                                // reference throws and the whole descriptor is
                                                // skipped.
                                                if(plugpath != null) {
                                                    path = plugpath.Attributes.GetNamedItem("path");
                                                    newPlugin.IconPath = path.Value;
                                                }

                                                PlugPath = "Plugin/Version";
                                                plugpath = doc.SelectSingleNode(PlugPath);
                                                if(plugpath != null) {
                                                    path = plugpath.Attributes.GetNamedItem("value");
                                                    newPlugin.Version = path.Value;
                                                }
                                                // Read Fallback URL (optional)
                                                PlugPath = "Plugin/Fallback";
                                                // A fallback path becomes absolute in the same way
                                                // as the main path when relativePath is exactly
                                                // 'true'. This scan sets neither IsFallbackHTMLFile
                                                // nor IsFallbackEXEFile, so DoFallback uses the
                                                // fallback only after one of those flags is set.
                                                plugpath = doc.SelectSingleNode(PlugPath);
                                                if(plugpath != null){
                                                    path = plugpath.Attributes.GetNamedItem("path");
                                                    if(path != null){
                                                        newPlugin.FallbackURL = path.Value;
                                                        path = plugpath.Attributes.GetNamedItem("relativePath");
                                                        if(path != null)
                                                            if(path.Value.CompareTo("true") == 0)
                                                                        {
                                                                        strPath = newPlugin.FallbackURL;
                                                                        newPlugin.FallbackURL = Directory.GetCurrentDirectory();
                                                                        newPlugin.FallbackURL += "\\"; newPlugin.FallbackURL += strPath;}
                                                                else
                                                                    newPlugin.IsPathRelative = false;
                                                    }
                                                }

                                                //Read Category defined in the DMX.
                                                Category catPresetCategory = null;
                                                // A plug-in is listed only if its descriptor names a
                                                // category. A descriptor without Plugin/Category
                                                // still counts toward bFound, but the plug-in is not
                                                // added anywhere. Names are matched exactly, case
                                                // included, against existing names, including the
                                                // localized default names.
                                                PlugPath = "Plugin/Category";
                                                plugpath = doc.SelectSingleNode(PlugPath);
                                                if(plugpath != null) {
                                                    path = plugpath.Attributes.GetNamedItem("name");
                                                    if(path != null) {
                                                        catPresetCategory = null;
                                                        // An unknown name creates a new category, appends
                                                        // it, and looks it up again to get the reference.
                                                        // The plug-in's icon becomes the category icon when
                                                        // the new category has no plug-ins yet, which the
                                                        // check tests before the plug-in is added below.
                                                        if(!this.MatchesNameExistingCategory(path.Value, out catPresetCategory)) {
                                                            //This Catefory doesn't exist so we are going to create it for the user.
                                                            Category tempCat = new Category(path.Value, false, false);
                                                            m_categories.Add(tempCat);
                                                            this.MatchesNameExistingCategory(path.Value, out catPresetCategory);
                                                            if(newPlugin.IconPath != null)
                                                                if(catPresetCategory.Plugins.Count == 0)
                                                                    catPresetCategory.IconPath = newPlugin.IconPath;
                                                        }
                                                    }

                                                    //If matched we are going to add the Plugin DMX to the category
                                                    if(catPresetCategory != null)
                                                        catPresetCategory.Plugins.Add(newPlugin);
                                                }
                                                bFound = true;
                                                }
                                                catch(Exception) {
                                                    // skip a descriptor that cannot be read
                                                }
                                            }
                                            string strName;
                                            Category category;
                                            // The settings category gets its name from the
                                            // 'category.settings' resource string and is appended
                                            // after every descriptor-created category, only when
                                            // at least one descriptor was read.
                                            if(bFound) {
                                                strName = ResourceManager.theResourceManager.GetString(0, "category.settings");
                                                category = new Category(strName, true, false);
                                                m_categories.Add(category);

                                                category = new Category("Test Area", false, true);
                                            }
                                        }
                                    return;
                                }
        /// <summary>
        /// The base does nothing; a derived application can override it to rebuild its category
        /// list.
        /// </summary>
        public virtual void RefreshCats() {
        }

        public virtual string GetDMXFileVersion(string strDMXFileName) {
            string strDLLFileVersion = null;
                            XmlDocument doc = new XmlDocument();
                            doc.Load(strDMXFileName);
                            string PlugPath = "Plugin/Version";
                            XmlNode plugpath = doc.SelectSingleNode(PlugPath);
                            if(plugpath != null){
                                XmlNode path = plugpath.Attributes.GetNamedItem("value");
                                strDLLFileVersion = path.Value;
                            }
            return strDLLFileVersion;
        }

        public virtual PlugInDll CreatePluginFromDMXFile(string strDMXFileName, string strPluginFileName, ref bool bAdded) {
            // The base create, update and find hooks do nothing: they report bAdded false and
            // return null, so callers get null unless a derived class overrides them.
            bAdded = false;
            PlugInDll newPlugin = null;
            return newPlugin;
        }

        public virtual PlugInDll UpdatePluginFromFileName(string strDMXFileName, string strPluginFileName, ref bool bAdded) {
            bAdded = false;
            PlugInDll newPlugin = null;
            return newPlugin;
        }

        public virtual PlugInDll FindPluginFromFileName(string strPluginFileName) {
            PlugInDll newPlugin = null;
            return newPlugin;
        }

        public virtual bool IsSecondVersionHigher(string strVersion, string strVersionComp) {
            // Returns true when strVersionComp is newer than strVersion, and false for equal
            // versions. A null or empty comparison version gives false; a null or empty first
            // version with a non-empty second gives true. Both are parsed as System.Version, so
            // '1.2.0' against '1.10.0' gives true because 2 < 10.
            bool bIsHigher = false;
            if(strVersionComp != null && strVersionComp != "")
                if(strVersion != null && strVersion != "") {
                    try {
                        if(new Version(strVersion) < new Version(strVersionComp))
                            bIsHigher = true;
                    }
                    catch(Exception) {
                        // If either string fails to parse as a Version, a culture-aware string
                        // comparison decides instead. '1.2.x' against '1.10.x' then gives false,
                        // because '2' sorts after '1'.
                        if(strVersion.CompareTo(strVersionComp) < 0)
                            bIsHigher = true;
                    }
                }
                else
                    bIsHigher = true;
            return bIsHigher;
        }

        /// <summary>
        /// Loads a plugin from the PlugIn DLL or whatever other route it needs
        /// to take.
        /// </summary>
        /// <param name="plugin">The PlugINDLL object that contains our DLL information.</param>
        /// <param name="szCommand">The Command we are wanting to use to call our .dll</param>
        public virtual void LoadPlugin(PlugInDll plugin, string szCommand) {
            // An exception from any branch, including the reflected calls, is shown in
            // ErrorMessageBox and not passed on to the caller.
            try {
                if(plugin.IsHTMLFile) {
                    bool bFileExists = true;
                    // Locations starting with 'http' are not checked on disk; any other location
                    // must exist as a file, or the fallback runs.
                    if(!plugin.Location.StartsWith("http")) {
                        bFileExists = File.Exists(plugin.Location);
                    }
                    if(bFileExists) {
                        UIObject uiObject = D3DApp.theApp.SetActivePane("Browser.xml");
                        BrowserPane browser = uiObject as BrowserPane;

                        string url = plugin.Location;
                        // If neither the pane returned by SetActivePane nor the current pane is a
                        // BrowserPane, the URL is not opened and no message is shown.
                        if((url != null) && (browser != null))
                            browser.BrowseTo(url);
                        //special case for first category... can't get ref before it has been created.
                        else if(browser == null && url != null) {
                            browser = D3DApp.theApp.CurrentPane as BrowserPane;
                            if(browser != null)
                                browser.BrowseTo(url);
                        }
                        browser = null;
                    }
                    else {
                        // Do a fallback
                        DoFallback   (plugin);
                    }
                }

                else if(plugin.IsEXEFile) {
                    if(File.Exists(plugin.Location)) {
                        // ProcessMonitor.Monitor runs for the executable at Location on a worker
                        // thread, while the calling thread loops on D3DApp.GoEvents until that
                        // thread ends. The method blocks meanwhile, but the UI keeps processing
                        // messages. The window is minimized only if MinimizeOnLaunch is set, and
                        // its earlier state is restored afterwards.
                        ProcessMonitor procMon = new ProcessMonitor(plugin.Location);
                        Thread monitor = new Thread(new ThreadStart(procMon.Monitor));
                        FormWindowState currState = D3DApp.theApp.WindowState;
                        if(plugin.MinimizeOnLaunch)
                            D3DApp.theApp.WindowState = FormWindowState.Minimized;
                        monitor.Start();
                        while(monitor.IsAlive)
                            D3DApp.GoEvents();
                        monitor.Abort();
                        if(plugin.MinimizeOnLaunch)
                            D3DApp.theApp.WindowState = currState;
                    }
                    else {
                        DoFallback(plugin);
                    }
                }
                else if(File.Exists(plugin.Location)) {
                    // The assembly is loaded on the first launch only. If loading fails,
                    // ObjectType stays null, the reflected call below throws, and the error box
                    // reports it. AssemblyID stays negative, so the next launch tries loading
                    // again.
                    if(plugin.AssemblyID < 0) // not yet loaded... lazzy loading
                        this.LoadPluginAssembly(plugin);

                    object        obj;
                    // Both reflected calls receive the same one-element array holding szCommand,
                    // and Load always runs before GetPaneXML on the plug-in's own instance.
                    object []     temp = new object[1];
                    temp[0] = szCommand;
                    // the object is not actually used below. It's here for visual aids and may be here for some
                    //future thing.
                    obj =  plugin.ObjectType.InvokeMember("Load", BindingFlags.InvokeMethod, null,
                                                                          plugin.InstancePtr, temp);

                    obj = plugin.ObjectType.InvokeMember("GetPaneXML", BindingFlags.InvokeMethod, null,
                                                                          plugin.InstancePtr, temp);

                    // A null layout name leaves the current pane unchanged; otherwise the layout
                    // is activated under the plug-in's AssemblyID.
                    if(obj != null) {
                        string strPaneFile = obj as string;
                        D3DApp.theApp.SetActivePanePlugin(strPaneFile, plugin.AssemblyID);
                    }
                    obj = null;
                    temp = null;
                }
                else {
                    DoFallback(plugin);
                }
            }
            catch(Exception e) {
                ErrorMessageBox.ShowError(e);
            }
        }

        /// <summary>
        /// This function is called if our url/path is invalid
        /// </summary>
        /// <param name="plugin"></param>
        protected virtual void DoFallback(PlugInDll plugin) {
            // A fallback URL needs no disk check but must be non-empty. A fallback EXE must exist
            // as a file; if it does not, nothing happens and no message is shown. With neither
            // fallback flag set, the call does nothing.
            try {
                if(plugin.IsFallbackHTMLFile) {
                    UIObject uiObject = D3DApp.theApp.SetActivePane("Browser.xml");
                    BrowserPane browser = uiObject as BrowserPane;
                    string url = plugin.FallbackURL;
                    if(url != null && url != "" && browser != null)
                        browser.BrowseTo(url);
                    else if(url != null && url != "" && browser == null) {
                        browser = D3DApp.theApp.CurrentPane as BrowserPane;
                        if(browser != null)
                            browser.BrowseTo(url);
                    }
                    browser = null;
                }
                else if(plugin.IsFallbackEXEFile) {
                    if(File.Exists(plugin.FallbackURL)) {
                        ProcessMonitor procMon = null;

                        procMon = new ProcessMonitor(plugin.FallbackURL);

                        // Runs the fallback executable with the same monitor-thread and
                        // event-pumping loop as LoadPlugin, minimizing and restoring the window
                        // under the same MinimizeOnLaunch rule.
                        Thread monitor = new Thread(new ThreadStart(procMon.Monitor));
                        FormWindowState currState = D3DApp.theApp.WindowState;
                        if(plugin.MinimizeOnLaunch)
                            D3DApp.theApp.WindowState = FormWindowState.Minimized;
                        monitor.Start();
                        while(monitor.IsAlive)
                            D3DApp.GoEvents();
                        monitor.Abort();
                        if(plugin.MinimizeOnLaunch)
                            D3DApp.theApp.WindowState = currState;
                    }
                }
            }
            catch(Exception e) {
                ErrorMessageBox.ShowError(e);
            }
        }

        /// <summary>
        /// Helper function for the Load function
        /// Check for matching Category ID's
        /// </summary>
        /// <param name="index">Unique plugin ID</param>
        /// <param name="match">category detected</param>
        /// <returns></returns>
        protected virtual bool MatchesIndexExistingCategory(int index, out Category match) {
            // Searches the categories in order by ID and returns the first match. When the list is
            // null or nothing matches, it returns false and leaves match null.
            bool bMatched = false;
            match = null;
            if(m_categories != null) {
                IEnumerator myEnumerator = m_categories.GetEnumerator();

                while(myEnumerator.MoveNext()) {
                    Category theCategory = myEnumerator.Current as Category;
                    if(theCategory.ID == index) {
                        // found it
                        bMatched = true;
                        match = theCategory;
                        break;
                    }
                }
            }
            return bMatched;
        }

        /// <summary>
        /// Helper function for the Load function
        /// Check for matching Category names
        /// </summary>
        /// <param name="name">Category name</param>
        /// <param name="match">category detected</param>
        /// <returns></returns>
        protected virtual bool MatchesNameExistingCategory(string name, out Category match) {
            // Compares names with culture-aware, case-sensitive CompareTo and returns the first
            // match, so a later category with a duplicate name is never found. Entries that are
            // not Category objects, and categories with a null name, are skipped.
            bool bMatched = false;
            match = null;
            if(m_categories != null) {
                IEnumerator myEnumerator = m_categories.GetEnumerator();

                while(myEnumerator.MoveNext()) {
                    Category theCategory = myEnumerator.Current as Category;
                    if(theCategory != null && theCategory.Name != null) {
                        if(theCategory.Name.CompareTo(name)==0) {
                            // found it
                            bMatched = true;
                            match = theCategory;
                            break;
                        }
                    }
                }
            }
            return bMatched;
        }

        /// <summary>
        /// Helper function for the Load function
        /// Check for matching Category IDs
        /// </summary>
        /// <param name="matchingCategoryID">Category ID to look for</param>
        /// <returns></returns>
        protected virtual bool MatchesNameExistingCategoryByLocationID(Category.CategoryID matchingCategoryID) {
            // Reports only whether some category has the given CatID; it does not return the
            // match.
            bool bMatched = false;
            if(m_categories != null) {
                IEnumerator myEnumerator = m_categories.GetEnumerator();

                while(myEnumerator.MoveNext()) {
                    Category theCategory = myEnumerator.Current as Category;
                    if(theCategory != null) {
                        if(theCategory.CatID == matchingCategoryID) {
                            // found it
                            bMatched = true;
                            break;
                        }
                    }
                }
            }
            return bMatched;
        }

        protected virtual void AddDefaultCategories() {
            // The names come from localized resources, so a descriptor must use the same localized
            // text to join a default category.
            string strMyDefault   = ResourceManager.theResourceManager.GetString(0, "category.default");
            string strMyMusic =  ResourceManager.theResourceManager.GetString(0, "category.myMusic");
            string strMyPics =  ResourceManager.theResourceManager.GetString(0, "category.myPictures");
            string strDVD = ResourceManager.theResourceManager.GetString(0, "category.DVD");
            string strTV = ResourceManager.theResourceManager.GetString(0, "category.myTV");

            Category defaultCat = new Category(strMyDefault, false, false);
            Category musicCat = new Category(strMyMusic, false, false);
            Category picCat = new Category(strMyPics, false, false);
            Category TVCat = new Category(strTV, false, false);
            Category DVDCat = new Category(strDVD, false, false);

            // The list order is default, music, pictures, DVD, TV, which differs from the creation
            // order above. This order, after pruning, sets the indexes LoadCategory receives.
            m_categories.Add(defaultCat);
            m_categories.Add(musicCat);
            m_categories.Add(picCat);
            m_categories.Add(DVDCat);
            m_categories.Add(TVCat);
        }

        protected virtual void RemoveEmptyCategories() {
            // Collects the categories first and removes them afterwards, because removing from an
            // ArrayList while enumerating it makes the enumerator throw.
            ArrayList removeList = new ArrayList();
            IEnumerator myEnumerator = m_categories.GetEnumerator();

            while(myEnumerator.MoveNext()) {
                Category cat = myEnumerator.Current as Category;
                // A category is kept if it has plug-ins or is a settings or test-area category; an
                // entry that is not a Category causes a null dereference here.
                if(cat.Plugins.Count == 0 && !(cat.IsSettings || cat.IsTestArea))
                    removeList.Add(cat);
            }

            myEnumerator = removeList.GetEnumerator();
            while(myEnumerator.MoveNext())
                m_categories.Remove(myEnumerator.Current);
        }

        /// <summary>
        /// Loads the assembly from Location and creates an instance of the descriptor's Type name.
        /// The load succeeds only if the instance derives from PlugInDll and its GetSkinFile
        /// returns non-null. That instance is separate from the descriptor and is the object that
        /// later receives the Load and GetPaneXML calls.
        /// </summary>
        protected virtual bool LoadPluginAssembly(PlugInDll newPlugin) {
            bool bSuccess = false;
            try {
                Assembly    lib;
                Type        classtype;
                object      ret;
                int         iUsageID = -1;
                //load
                lib = Assembly.LoadFrom(
                    newPlugin.Location
                    );

                //get instance of class
                classtype = lib.GetType(newPlugin.Type);
                PlugInDll obj = Activator.CreateInstance(classtype) as PlugInDll;
                if(obj != null) {
                    ret = classtype.InvokeMember("GetSkinFile", BindingFlags.InvokeMethod, null,
                                                                          obj, null);
                    if(ret != null) {
                        string skinFile = ret as string;
                        // Each location registers its skin once: an existing usage ID is reused,
                        // otherwise AddPluginSkin creates one from the returned skin file name.
                        iUsageID = ResourceManager.theResourceManager.FindPluginSkin(newPlugin.Location);
                        if(iUsageID < 0) {
                            iUsageID = ResourceManager.theResourceManager.AddPluginSkin(skinFile, newPlugin.Location);
                        }
                        bSuccess = true;
                        newPlugin.AssemblyPtr = lib;
                        newPlugin.ObjectType = classtype;
                        newPlugin.InstancePtr = obj;
                        // The usage ID is also pushed into the instance's AssemblyID property
                        // through reflection. If that call throws, the descriptor's AssemblyID
                        // stays -1 and false is returned after the error box.
                        object[] arg = { iUsageID };
                        classtype.InvokeMember("AssemblyID", BindingFlags.SetProperty
                                                                      , null,
                                                                      obj, arg);
                        newPlugin.AssemblyID = iUsageID;
                    }
                }
            }
            catch(Exception e) {
                ErrorMessageBox.ShowError(e);
            }
            return bSuccess;
        }
    }
}
