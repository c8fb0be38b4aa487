namespace WPFCommonFiles.QuickProperties
{
    using System.Collections.Generic;

    /// <summary>
    /// Makes the theme-resource view of a quick-property editor row for one resource tag.
    /// </summary>
    public interface IQuickPropertyEditorThemeResourcesViewModelFactory
    {
        QuickPropertyEditorThemeResourcesViewModel Create(IReadOnlyDictionary<string, string> tagToUserLabels, string resourceTag, IDictionary<string, string> themeMappings);
    }
}
