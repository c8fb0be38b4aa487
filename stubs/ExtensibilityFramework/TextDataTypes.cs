// Stand-in for the editor plug-in framework's text data types that the properties panel uses.
namespace ObsaDex.ExtensibilityFramework.Product.DataTypes
{
    /// <summary>
    /// Bold and italic of a text run.
    /// </summary>
    public enum TextFontStyle
    {
        Regular,
        Bold,
        Italic,
        BoldItalic
    }

    /// <summary>
    /// The horizontal alignment of text.
    /// </summary>
    public enum FontHorizontalAlignment
    {
        Left,
        Center,
        Right
    }

    /// <summary>
    /// The vertical alignment of text.
    /// </summary>
    public enum FontVerticalAlignment
    {
        Top,
        Center,
        Bottom
    }
}
