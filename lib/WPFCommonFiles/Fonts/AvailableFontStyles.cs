/*
 * Builds a fixed list of font style menu items, each pairing a text style with its localized
 * label.
 */
namespace WPFCommonFiles.Fonts
{
    using System.Collections.Generic;
    using ObsaDex.ExtensibilityFramework.Product.DataTypes;
    using WPFElementsRes.Properties;

    /// <summary>
    /// The items of the font style menu, one per style.
    /// </summary>
    public static class AvailableFontStyles
    {
        /// <summary>
        /// Four items in menu order Regular, Bold, Italic, BoldItalic; labels are read when the
        /// class is first initialised, so a later change of UI language does not relabel them.
        /// </summary>
        public static IEnumerable<FontStyleComboxItem> AvailableFontStylesCollection { get; } = new List<FontStyleComboxItem>
        {
            new FontStyleComboxItem(TextFontStyle.Regular, Resources.IDS_FontStyle_Regular),
            new FontStyleComboxItem(TextFontStyle.Bold, Resources.IDS_FontStyle_Bold),
            new FontStyleComboxItem(TextFontStyle.Italic, Resources.IDS_FontStyle_Italic),
            new FontStyleComboxItem(TextFontStyle.BoldItalic, Resources.IDS_FontStyle_BoldItalic)
        };
    }
}
