/*
 * Shows one image or video quick property: it keeps the file path and the logo's theme resources,
 * and when it is made it asks the properties panel for a thumbnail of the file. The panel answers
 * through its ThumbnailLoaded event. The handler takes the first answer that matches this
 * request's source and path, stores it in Thumbnail and unsubscribes.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows.Media;
    using InteropDependencies;
    using InteropDependencies.QuickProperties;
    using InteropDependencies.Thumbnail;
    using WPFCommonFiles.Interfaces;
    using WPFCommonFiles.QuickProperties;

    /// <summary>
    /// An image or video quick property in the editor: its file, with a thumbnail that the panel
    /// loads for it, and the theme resource of the logo.
    /// </summary>
    public class QuickPropertyEditorVisualMediaViewModel : BaseQuickPropertyEditorViewModel
    {
        /// <summary>
        /// Tags each request so the handler can pick its own answers out of all the thumbnails the
        /// shared panel raises.
        /// </summary>
        private const string ThumbnailRequestSource = "QuickPropertyEditor_VisualMediaThumbnail";
        /// <summary>
        /// Size asked of the panel for the thumbnail; the handler does not check the size it gets
        /// back.
        /// </summary>
        private const int ThumbnailWidth = 133;
        private const int ThumbnailHeight = 75;

        private readonly IPropertiesPanel _propertiesPanel;
        private ImageSource _thumbnail;

        public QuickPropertyEditorVisualMediaViewModel(IPropertiesPanel propertiesPanel, string label, ObservableCollection<ObjectId> linkedObjectIds, QuickPropertyType quickPropertyType,
            string filePath, QuickPropertyEditorThemeResourcesViewModel visualResources)
            : base(label, linkedObjectIds, quickPropertyType)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            FilePath = filePath;
            VisualResources = visualResources;
            // With a null or empty path nothing is requested or subscribed, and Thumbnail stays
            // null.
            if (!string.IsNullOrEmpty(filePath))
            {
                // Subscribing before the request means a thumbnail raised during the call itself
                // is still caught.
                _propertiesPanel.ThumbnailLoaded += PropertiesPanel_ThumbnailLoaded;
                _propertiesPanel.LoadThumbnailForFile(filePath, ThumbnailRequestSource, ThumbnailWidth, ThumbnailHeight);
            }
        }

        public string FilePath { get; }

        public QuickPropertyEditorThemeResourcesViewModel VisualResources { get; }

        public ImageSource Thumbnail
        {
            get => _thumbnail;
            private set => SetProperty(ref _thumbnail, value);
        }

        /// <summary>
        /// Takes the first thumbnail of its own request, then stops listening.
        /// </summary>
        private void PropertiesPanel_ThumbnailLoaded(object sender, ThumbnailLoadedEventArgs args)
        {
            // Matching uses only source and path, so another editor of this type waiting on the
            // same file would take the same answer.
            if (args.RequestSource != ThumbnailRequestSource || args.FilePath != FilePath)
            {
                return;
            }

            // Unsubscribing here stops later thumbnails of the same file from being taken, and
            // lets the panel's event drop its hold on this view model.
            _propertiesPanel.ThumbnailLoaded -= PropertiesPanel_ThumbnailLoaded;
            Thumbnail = args.Thumbnail;
        }
    }
}
