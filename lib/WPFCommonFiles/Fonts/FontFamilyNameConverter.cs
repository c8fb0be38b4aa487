namespace WPFCommonFiles.Fonts
{
    using System.Globalization;
    using System.Linq;
    using System.Windows.Markup;
    using System.Windows.Media;

    /// <summary>
    /// Converts between a font family's name in the user's language, which the font menus show,
    /// and its English name, which the engine stores. A name without a translation stays as it is.
    /// </summary>
    public static class FontFamilyNameConverter
    {
        private static readonly XmlLanguage English = XmlLanguage.GetLanguage("en-us");

        public static string ToEnglishFontFamily(string uiFontFamily)
        {
            if (string.IsNullOrEmpty(uiFontFamily))
            {
                return uiFontFamily;
            }

            var names = new FontFamily(uiFontFamily).FamilyNames;
            if (names.TryGetValue(English, out var englishName))
            {
                return englishName;
            }

            var anyEnglish = names.FirstOrDefault(pair => pair.Key.IetfLanguageTag.StartsWith("en", System.StringComparison.OrdinalIgnoreCase));
            return anyEnglish.Value ?? uiFontFamily;
        }

        public static string ToUIFontFamily(string englishFontFamily)
        {
            if (string.IsNullOrEmpty(englishFontFamily))
            {
                return englishFontFamily;
            }

            var uiLanguage = XmlLanguage.GetLanguage(CultureInfo.CurrentUICulture.IetfLanguageTag);
            var names = new FontFamily(englishFontFamily).FamilyNames;
            return names.TryGetValue(uiLanguage, out var uiName) ? uiName : englishFontFamily;
        }
    }
}
