namespace WPFCommonFiles.Fonts
{
    using System;
    using System.Collections.Generic;
    using WPFCommonControls.ViewModels;

    /// <summary>
    /// Builds a font menu: the given theme fonts followed by the installed fonts, each item handing
    /// itself to the given action when picked. Implemented by the editor and handed in.
    /// </summary>
    public interface IFontFamilyCollectionExtender
    {
        IEnumerable<FontFamilyMenuItemViewModel> GetAvailableFontFamilyMenuItemCollection(IEnumerable<string> themeFontFamilies, Action<FontFamilyMenuItemViewModel> selectAction);
    }
}
