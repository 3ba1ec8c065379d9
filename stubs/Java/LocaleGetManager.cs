// Stand-in for the app's Java helper com.plugin.util.getlocale.LocaleGetManager, which reads the
// device's locale: here the current culture of this machine, which LANG sets.
using System.Globalization;

namespace com.plugin.util.getlocale
{
	public class LocaleGetManager
	{
		/// <summary>
		/// The language code, such as ja; empty when no language is set.
		/// </summary>
		public static string GetLanguage()
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			return culture.Name == string.Empty ? string.Empty : culture.TwoLetterISOLanguageName;
		}

		/// <summary>
		/// The country code, such as JP; empty when the culture names no country.
		/// </summary>
		public static string GetCountry()
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			return culture.Name == string.Empty || culture.IsNeutralCulture ? string.Empty : new RegionInfo(culture.Name).TwoLetterISORegionName;
		}
	}
}
