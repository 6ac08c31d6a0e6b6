// Stand-in for Sonic's native burn engine (SimpleBurnEngine, the unmanaged C++ half of SimpleBurnEngineManaged.dll):
// engine start-up, its localized message text (SonicText), its error object (SonicException) and the module loader.
// Devices are folders: every sub-folder of the device folder is a drive (see Devices.cs).
using System;
using System.Collections.Generic;
using System.IO;

namespace SimpleBurnEngine
{
    public static class Engine
    {
        static bool s_Initialized;

        // Folder the engine is installed in (beside SimpleBurnEngineManaged.dll).
        public static string GetEngineFolder()
        {
            return Path.GetDirectoryName(typeof(Engine).Assembly.Location);
        }

        // Drives and portable players live here: SIMPLEBURNENGINE_DEVICES, else <engine folder>/Devices.
        public static string GetDeviceFolder()
        {
            string folder = Environment.GetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES");
            if (string.IsNullOrEmpty(folder))
                folder = Path.Combine(GetEngineFolder(), "Devices");
            return folder;
        }

        public static void InitializeEngine()
        {
            if (s_Initialized)
                return;
            Directory.CreateDirectory(GetDeviceFolder());
            s_Initialized = true;
        }

        // Reads a small "key=value" file; missing file gives null.
        internal static Dictionary<string, string> ReadSettings(string path)
        {
            if (!File.Exists(path))
                return null;
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in File.ReadAllLines(path))
            {
                string text = line.Trim();
                int eq = text.IndexOf('=');
                if (text.Length == 0 || text[0] == '#' || eq <= 0)
                    continue;
                values[text.Substring(0, eq).Trim()] = text.Substring(eq + 1).Trim();
            }
            return values;
        }

        internal static string Get(Dictionary<string, string> values, string key, string fallback)
        {
            string value;
            if (values != null && values.TryGetValue(key, out value) && value.Length > 0)
                return value;
            return fallback;
        }

        internal static void WriteSettings(string path, Dictionary<string, string> values)
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values)
                lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(path, lines.ToArray());
        }
    }
}

// Native module loader of the engine (nothing to load here).
public class WinLibLoader
{
}

// Native engine message: an id with its English text; SetLanguage picks <folder>\<language>.txt ("id=text" lines).
public class SonicText
{
    static Dictionary<string, string> s_Strings;

    public static void SetLanguage(int language, string folder)
    {
        s_Strings = null;
        if (folder == null)
            return;
        string[] names = { "CHS", "CHT", "DAN", "NLD", "ENU", "FIN", "FRA", "DEU", "ITA", "JPN", "KOR", "NOR", "PTG", "PTB", "ESP", "SVE", "THA" };
        if (language >= 0 && language < names.Length)
            s_Strings = SimpleBurnEngine.Engine.ReadSettings(Path.Combine(folder, names[language] + ".txt"));
    }

    public SonicText(string id, string text)
    {
        Id = id;
        m_Text = text;
    }

    public string Id { get; private set; }

    public string Text
    {
        get { return SimpleBurnEngine.Engine.Get(s_Strings, Id, m_Text); }
    }

    readonly string m_Text;
}

// Native engine error.
public class SonicException : Exception
{
    public SonicException(int code, SonicText text) : base(text.Text)
    {
        Code = code;
        SonicText = text;
    }

    public int Code { get; private set; }
    public SonicText SonicText { get; private set; }
}
