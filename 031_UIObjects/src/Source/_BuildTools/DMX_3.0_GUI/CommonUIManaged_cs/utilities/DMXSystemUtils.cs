using System.Globalization;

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
	}
}
