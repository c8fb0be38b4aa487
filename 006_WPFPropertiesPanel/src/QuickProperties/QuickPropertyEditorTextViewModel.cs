/*
 * Carries a text quick property's text and colour, plus two theme resource view models, one for
 * the colour and one for the font, all set once at construction.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    using System.Collections.ObjectModel;
    using System.Windows.Media;
    using InteropDependencies;
    using InteropDependencies.QuickProperties;
    using WPFCommonFiles.QuickProperties;

    /// <summary>
    /// A text quick property in the editor: its text and colour, and the theme resources of its
    /// colour and font.
    /// </summary>
    public class QuickPropertyEditorTextViewModel : BaseQuickPropertyEditorViewModel
    {
        public QuickPropertyEditorTextViewModel(string label, ObservableCollection<ObjectId> linkedObjectIds, QuickPropertyType quickPropertyType, string text, Color textColor,
            QuickPropertyEditorThemeResourcesViewModel colorResources, QuickPropertyEditorThemeResourcesViewModel fontResources)
            : base(label, linkedObjectIds, quickPropertyType)
        {
            Text = text;
            TextColor = textColor;
            ColorResources = colorResources;
            FontResources = fontResources;
        }

        /// <summary>
        /// Read-only: nothing here changes the text after construction.
        /// </summary>
        public string Text { get; }

        public Color TextColor { get; }

        public QuickPropertyEditorThemeResourcesViewModel ColorResources { get; }

        public QuickPropertyEditorThemeResourcesViewModel FontResources { get; }
    }
}
