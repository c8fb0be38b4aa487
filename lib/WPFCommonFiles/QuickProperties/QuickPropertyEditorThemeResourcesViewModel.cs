namespace WPFCommonFiles.QuickProperties
{
    /// <summary>
    /// A theme resource tag of a quick-property editor row: the label users see, and the theme
    /// resource the object is mapped to (null when it is not mapped).
    /// </summary>
    public class QuickPropertyEditorThemeResourcesViewModel
    {
        public QuickPropertyEditorThemeResourcesViewModel(string label, string themeResource)
        {
            Label = label;
            ThemeResource = themeResource;
        }

        public string Label { get; }

        public string ThemeResource { get; }

        public bool IsMappedToTheme => ThemeResource != null;
    }
}
