namespace WPFPropertiesPanel.QuickProperties
{
    using System.Collections.ObjectModel;
    using System.Windows.Media;
    using InteropDependencies;
    using InteropDependencies.QuickProperties;
    using WPFCommonFiles.QuickProperties;

    /// <summary>
    /// An arrow quick property in the editor: its colour and the theme resource of the colour.
    /// </summary>
    public class QuickPropertyEditorArrowViewModel : BaseQuickPropertyEditorViewModel
    {
        public QuickPropertyEditorArrowViewModel(string label, ObservableCollection<ObjectId> linkedObjectIds, QuickPropertyType quickPropertyType, Color color,
            QuickPropertyEditorThemeResourcesViewModel colorResources)
            : base(label, linkedObjectIds, quickPropertyType)
        {
            Color = color;
            ColorResources = colorResources;
        }

        public Color Color { get; }

        public QuickPropertyEditorThemeResourcesViewModel ColorResources { get; }
    }
}
