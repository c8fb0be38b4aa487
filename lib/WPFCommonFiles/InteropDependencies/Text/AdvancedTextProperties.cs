/*
 * A mutable bag of text formatting (font name, size, colour, style, decoration and alignment) that
 * Copy can duplicate.
 */
namespace InteropDependencies.Text
{
    using System.Windows.Media;
    using ObsaDex.ExtensibilityFramework.Product.DataTypes;

    /// <summary>
    /// The formatting of a text quick property.
    /// </summary>
    public class AdvancedTextProperties
    {
        public string FontName { get; set; }

        public Color Color { get; set; }

        public TextFontStyle FontStyle { get; set; }

        public int FontSize { get; set; }

        public bool Underline { get; set; }

        public bool Strikethrough { get; set; }

        public FontHorizontalAlignment HAlign { get; set; }

        public FontVerticalAlignment VAlign { get; set; }

        /// <summary>
        /// A shallow member-wise copy. String and value-type members are in effect independent of
        /// the original, but any reference-type member would be shared with it.
        /// </summary>
        public AdvancedTextProperties Copy() => (AdvancedTextProperties)MemberwiseClone();
    }
}
