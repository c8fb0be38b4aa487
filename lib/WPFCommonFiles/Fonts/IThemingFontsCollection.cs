namespace WPFCommonFiles.Fonts
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The fonts of the project's theme, which font menus list first. Implemented by the editor and handed in.
    /// </summary>
    public interface IThemingFontsCollection
    {
        IEnumerable<string> SubCollection { get; }

        event EventHandler CollectionChanged;
    }
}
