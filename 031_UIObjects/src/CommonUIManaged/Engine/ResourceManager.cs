using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Xml;
using CommonUIManaged.Utility;

namespace CommonUIManaged.Engine
{
	/// <summary>
	/// The skins of the program: the main skin is assembly 0, each plug-in's skin gets the next number.
	/// Strings, textures, colors and fonts are asked by assembly number (or the plug-in's Assembly) and
	/// fall back to the main skin.
	/// </summary>
	public class ResourceManager
	{
		public const int LANGUAGE_NEUTRAL = 0;

		private static ResourceManager s_resourceManager;
		private readonly ArrayList m_skins = new ArrayList();
		private readonly Hashtable m_pluginLocations = new Hashtable();
		private readonly string m_language;
		private ResizeEngine m_resizeEngine;

		public static ResourceManager theResourceManager { get { return s_resourceManager; } }

		public ResourceManager(string szSkinPath, string szLanguage)
		{
			m_language = szLanguage;
			SkinEngine main = new SkinEngine(szSkinPath, null, 0, System.Reflection.Assembly.GetEntryAssembly(), szLanguage);
			m_skins.Add(main);

			// the art size of the skin: the root's width/height in Skin.xml
			Rectangle art = Rectangle.Empty;
			if (main.SkinDocument != null && main.SkinDocument.DocumentElement != null)
			{
				XmlNode w = main.SkinDocument.DocumentElement.Attributes.GetNamedItem("width");
				XmlNode h = main.SkinDocument.DocumentElement.Attributes.GetNamedItem("height");
				if (w != null && h != null)
					art = new Rectangle(0, 0, XmlConvert.ToInt32(w.Value), XmlConvert.ToInt32(h.Value));
			}
			m_resizeEngine = new ResizeEngine(art);
			m_resizeEngine.BasisRect = art;
			s_resourceManager = this;
		}

		public SkinEngine this[int iAssembly]
		{
			get
			{
				if (iAssembly < 0 || iAssembly >= m_skins.Count)
					return (SkinEngine)m_skins[0];
				return (SkinEngine)m_skins[iAssembly];
			}
		}

		public string Language { get { return m_language; } }
		public ResizeEngine ResizeEngine { get { return m_resizeEngine; } }

		#region Plug-in skins
		/// <summary>Opens a plug-in's skin (beside the plug-in's DLL when the path is relative); returns its assembly number.</summary>
		public int AddPluginSkin(string szSkinFile, string szLocation)
		{
			string path = szSkinFile;
			if (!Path.IsPathRooted(path) && !File.Exists(path))
				path = Path.Combine(Path.GetDirectoryName(szLocation), szSkinFile);
			System.Reflection.Assembly asm = null;
			try
			{
				asm = System.Reflection.Assembly.LoadFrom(szLocation);
			}
			catch
			{
			}
			int id = m_skins.Count;
			m_skins.Add(new SkinEngine(path, this[0], id, asm, m_language));
			m_pluginLocations[szLocation.ToLower()] = id;
			return id;
		}

		/// <summary>The assembly number of the plug-in at that location, or -1.</summary>
		public int FindPluginSkin(string szLocation)
		{
			object id = m_pluginLocations[szLocation.ToLower()];
			return id != null ? (int)id : -1;
		}

		private int AssemblyID(System.Reflection.Assembly asm)
		{
			for (int i = m_skins.Count - 1; i > 0; i--)
			{
				if (((SkinEngine)m_skins[i]).Assembly == asm)
					return i;
			}
			return 0;
		}
		#endregion

		#region Strings
		public string GetString(int iAssembly, string szKey)
		{
			return this[iAssembly].GetString(szKey);
		}

		public string GetString(System.Reflection.Assembly asm, string szKey)
		{
			return GetString(AssemblyID(asm), szKey);
		}

		public string GetString(string szKey)
		{
			return GetString(0, szKey);
		}

		/// <summary>Where a string comes from: UICommonString is the program's own skin (assembly 0).</summary>
		public enum StringSource
		{
			UICommonString = 0
		}

		public string GetString(StringSource source, string szKey)
		{
			return GetString((int)source, szKey);
		}

		/// <summary>The letters a number key of the remote types in turn (string remote.chars.&lt;key&gt;), or null.</summary>
		public string GetRemoteChars(int iAssembly, string szKey)
		{
			string s = GetString(iAssembly, "remote.chars." + szKey);
			return s == "" ? null : s;
		}
		#endregion

		#region Images, colors, fonts
		public DirectUITexture GetTexture(int iAssembly, string szName)
		{
			SkinEngine skin = this[iAssembly];
			DirectUITexture texture = null;
			while (skin != null && texture == null)
			{
				texture = skin.Image[szName];
				if (texture != null)
					texture.SetAssembly(skin.AssemblyID);
				skin = skin.ParentSkin;
			}
			return texture;
		}

		public System.Drawing.Bitmap GetBitmappedImage(int iAssembly, string szName)
		{
			SkinEngine skin = this[iAssembly];
			System.Drawing.Bitmap bmp = null;
			while (skin != null && bmp == null)
			{
				bmp = skin.Image.NativeImage(szName);
				skin = skin.ParentSkin;
			}
			return bmp;
		}

		public void ReleaseImage(int iAssembly, string szName)
		{
			this[iAssembly].Image.Release(szName);
		}

		public void ReleaseImageRange(int iAssembly, string szPrefix)
		{
			this[iAssembly].Image.ReleaseRange(szPrefix);
		}

		public Color GetColor(int iAssembly, string szName)
		{
			SkinEngine skin = this[iAssembly];
			while (skin.ParentSkin != null && skin.SkinDocument != null && skin.SkinDocument.DocumentElement.SelectSingleNode("Colors/" + szName) == null)
				skin = skin.ParentSkin;
			return skin.Color[szName];
		}

		public Font GetFont(int iAssembly, string szName)
		{
			SkinEngine skin = this[iAssembly];
			Font font = null;
			while (skin != null && font == null)
			{
				font = skin.Font[szName];
				skin = skin.ParentSkin;
			}
			return font;
		}
		#endregion

		/// <summary>The key codes the remote buttons reach an HTML page with (BrowserPane.HandleChar, DMXState.OnRemoteEvent).</summary>
		public enum ButtonChar : uint
		{
			DMX_BACK = System.Windows.Forms.Keys.Back, DMX_SPACE = System.Windows.Forms.Keys.Space, DMX_PLAY = System.Windows.Forms.Keys.MediaPlayPause, DMX_STOP = System.Windows.Forms.Keys.MediaStop, DMX_PAUSE = System.Windows.Forms.Keys.Pause,
			DMX_SKIP = System.Windows.Forms.Keys.MediaNextTrack, DMX_RESTART = System.Windows.Forms.Keys.MediaPreviousTrack, DMX_VOLUMEUP = System.Windows.Forms.Keys.VolumeUp,
			DMX_VOLUMEDOWN = System.Windows.Forms.Keys.VolumeDown, DMX_MUTE = System.Windows.Forms.Keys.VolumeMute, DMX_CHANNELUP = System.Windows.Forms.Keys.PageUp, DMX_CHANNELDOWN = System.Windows.Forms.Keys.PageDown
		}
	}

	/// <summary>The string tables by name: Beacon is the program's own skin (ResourceManager.StringSource.UICommonString).</summary>
	public static class StringTable
	{
		public const int Beacon = (int)ResourceManager.StringSource.UICommonString;
	}
}
