/*
 * Carries a callout's fill and outline colours, a flag for whether each is present, and the theme
 * resources of each, all fixed at construction for the editor list to show.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    using System.Collections.ObjectModel;
    using System.Windows.Media;
    using InteropDependencies;
    using InteropDependencies.QuickProperties;
    using WPFCommonFiles.QuickProperties;

    /// <summary>
    /// A callout quick property in the editor: its fill and outline, and their theme resources.
    /// </summary>
    public class QuickPropertyEditorCalloutViewModel : BaseQuickPropertyEditorViewModel
    {
        public QuickPropertyEditorCalloutViewModel(string label, ObservableCollection<ObjectId> linkedObjectIds, QuickPropertyType quickPropertyType, Color fillColor, Color outlineColor,
            bool hasFill, bool hasOutline, QuickPropertyEditorThemeResourcesViewModel fillResources, QuickPropertyEditorThemeResourcesViewModel outlineResources)
            : base(label, linkedObjectIds, quickPropertyType)
        {
            FillColor = fillColor;
            OutlineColor = outlineColor;
            // The colours are stored whatever the flags say; nothing here ties HasFill or
            // HasOutline to FillColor or OutlineColor.
            HasFill = hasFill;
            HasOutline = hasOutline;
            FillResources = fillResources;
            OutlineResources = outlineResources;
        }

        public Color FillColor { get; }

        public Color OutlineColor { get; }

        public bool HasFill { get; }

        public bool HasOutline { get; }

        public QuickPropertyEditorThemeResourcesViewModel FillResources { get; }

        public QuickPropertyEditorThemeResourcesViewModel OutlineResources { get; }
    }
}
