/*
 * Holds fixed tables from theme resource tags to the localized labels shown for them, one table
 * per kind of resource. Each table is built once, on the first use of the class, so its labels
 * come from the resources as they read at that moment. The quick-property factory falls back to
 * the tag itself when a tag is absent here.
 */
namespace Theming
{
    using System.Collections.Generic;
    using WPFElementsRes.Properties;

    /// <summary>
    /// The labels that users see for the resource tags of a theme, by kind of resource.
    /// </summary>
    public static class ThemeTagToUserLabelProvider
    {
        /// <summary>
        /// Keys are matched exactly and case-sensitively by the default dictionary comparer, so
        /// "Fill" would not find "fill".
        /// </summary>
        public static IReadOnlyDictionary<string, string> ThemeColorResourceTagToUserLabels { get; } = new Dictionary<string, string>
        {
            { "font-color", Resources.IDS_Theme_FontColor },
            { "fill", Resources.IDS_Theme_Fill },
            { "outline", Resources.IDS_Theme_Outline }
        };

        public static IReadOnlyDictionary<string, string> ThemeFontResourceTagToUserLabels { get; } = new Dictionary<string, string>
        {
            { "font-family", Resources.IDS_Theme_Font }
        };

        public static IReadOnlyDictionary<string, string> ThemeLogoResourceTagToUserLabels { get; } = new Dictionary<string, string>
        {
            { "logo-1", Resources.IDS_Theme_Logo }
        };
    }
}
