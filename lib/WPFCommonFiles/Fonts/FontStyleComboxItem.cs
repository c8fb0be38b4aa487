/*
 * Pairs a text style with the label the font style menu shows for it.
 */
namespace WPFCommonFiles.Fonts
{
    using ObsaDex.ExtensibilityFramework.Product.DataTypes;

    /// <summary>
    /// An item of the font style menu.
    /// </summary>
    public class FontStyleComboxItem
    {
        public FontStyleComboxItem(TextFontStyle fontStyle, string displayName)
        {
            textFontStyle = fontStyle;
            StringVal = displayName;
        }

        public TextFontStyle textFontStyle { get; }

        public string StringVal { get; }

        /// <summary>
        /// Returning the label lets a menu without an item template show the item's text.
        /// </summary>
        public override string ToString() => StringVal;
    }
}
