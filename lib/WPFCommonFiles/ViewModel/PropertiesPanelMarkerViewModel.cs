namespace WPFCommonFiles.ViewModel
{
    using System.Windows.Media;
    using InteropDependencies;
    using WPFCommonFiles.Interfaces;
    using WPFCommonViewModel.ViewModel;

    /// <summary>
    /// A selected marker in the properties panel: its name, the marker and media it belongs to,
    /// its thumbnail once loaded, and whether its name has the focus.
    /// </summary>
    public class PropertiesPanelMarkerViewModel : ViewModelBase
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private string _markerName;
        private ObjectId _markerId;
        private ObjectId _mediaId;
        private long _markerIdentifier;
        private ImageSource _thumbnail;
        private bool _isMarkerNameFocused;

        public PropertiesPanelMarkerViewModel(IPropertiesPanel propertiesPanel, ObjectId markerId, ObjectId mediaId, string markerName, long markerIdentifier)
        {
            _propertiesPanel = propertiesPanel;
            _markerId = markerId;
            _mediaId = mediaId;
            _markerName = markerName;
            _markerIdentifier = markerIdentifier;
        }

        /// <summary>
        /// A name typed in the panel renames the marker in the editor; the name that the editor's
        /// update copies in is only shown.
        /// </summary>
        public string MarkerName
        {
            get => _markerName;
            set
            {
                if (SetProperty(ref _markerName, value) && !_propertiesPanel.IsUIUpdating())
                {
                    _propertiesPanel.SetMarkerName(_markerId, _mediaId, value);
                }
            }
        }

        public ObjectId MarkerId { get => _markerId; set => SetProperty(ref _markerId, value); }

        public ObjectId MediaId { get => _mediaId; set => SetProperty(ref _mediaId, value); }

        public long MarkerIdentifier { get => _markerIdentifier; set => SetProperty(ref _markerIdentifier, value); }

        public ImageSource Thumbnail { get => _thumbnail; set => SetProperty(ref _thumbnail, value); }

        public bool IsMarkerNameFocused { get => _isMarkerNameFocused; set => SetProperty(ref _isMarkerNameFocused, value); }
    }
}
