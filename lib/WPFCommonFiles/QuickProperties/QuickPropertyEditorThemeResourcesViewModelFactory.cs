namespace WPFCommonFiles.QuickProperties
{
    using System.Collections.Generic;

    /// <summary>
    /// Looks up the user's label of a resource tag and the theme resource that the object maps to it.
    /// </summary>
    public class QuickPropertyEditorThemeResourcesViewModelFactory : IQuickPropertyEditorThemeResourcesViewModelFactory
    {
        public QuickPropertyEditorThemeResourcesViewModel Create(IReadOnlyDictionary<string, string> tagToUserLabels, string resourceTag, IDictionary<string, string> themeMappings)
        {
            string label = null;
            string themeResource = null;
            tagToUserLabels?.TryGetValue(resourceTag, out label);
            themeMappings?.TryGetValue(resourceTag, out themeResource);
            return new QuickPropertyEditorThemeResourcesViewModel(label ?? resourceTag, themeResource);
        }
    }
}
