/*
 * Holds one camera name for binding plus an IsSelected flag; CameraViewModel sets that flag by
 * reference comparison, so at most one item in its list is marked.
 */
using WPFCommonViewModel.ViewModel;

namespace WPFRecorder.Camera
{
    public class CameraDeviceViewModel : ViewModelBase
    {
        private string _displayName;
        private bool _isSelected;

        public CameraDeviceViewModel(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName
        {
            get => _displayName;
            set => SetProperty(ref _displayName, value);
        }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }
    }
}
