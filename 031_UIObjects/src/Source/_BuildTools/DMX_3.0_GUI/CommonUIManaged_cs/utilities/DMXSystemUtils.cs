using System.Globalization;
using ICSharpCode.SharpZipLib.Zip;

namespace CommonUIManaged.Utility
{
	/// <summary>Facts about the installed program the start and its helpers ask for.</summary>
	public class DMXSystemUtils
	{
		/// <summary>The three-letter (Windows) code of the language the program was installed in, e.g. ENU, JPN, DEU.</summary>
		public static string GetLocaleFromLanguageID()
		{
			return new CultureInfo(SettingArgu.BuildSetting_InstallLangID).ThreeLetterWindowsLanguageName;
		}

		/// <summary>The splash picture of the installed language from the main skin (Images/Splash.&lt;LANG&gt;.png, else Images/Splash.png), or null.</summary>
		public static System.Drawing.Image GetLocaleSplashImage()
		{
			string szSkin = SettingArgu.BuildSetting_InstallDir + @"\Skin\DMX.skn";
			if (!System.IO.File.Exists(szSkin))
				return null;
			ZipFile zip = new ZipFile(szSkin);
			try
			{
				ZipEntry entry = zip.GetEntry("Images/Splash." + GetLocaleFromLanguageID() + ".png");
				if (entry == null)
					entry = zip.GetEntry("Images/Splash.png");
				if (entry == null)
					return null;
				return System.Drawing.Image.FromStream(zip.GetDecompressedFile(entry));
			}
			finally
			{
				zip.Close();
			}
		}
	}
}
