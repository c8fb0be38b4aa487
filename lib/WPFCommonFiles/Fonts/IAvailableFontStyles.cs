namespace WPFCommonFiles.Fonts
{
    using ObsaDex.ExtensibilityFramework.Product.DataTypes;

    /// <summary>
    /// The bold and italic style of the selected text: the menu item for a style, and applying a
    /// style to the selection. Implemented by the editor and handed in.
    /// </summary>
    public interface IAvailableFontStyles
    {
        FontStyleComboxItem GetFontStyle(bool isBold, bool isItalic);

        void SetFontStyle(TextFontStyle fontStyle);
    }
}
