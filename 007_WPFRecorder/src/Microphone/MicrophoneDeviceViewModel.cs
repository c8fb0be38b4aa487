using WPFCommonViewModel.ViewModel;

namespace WPFRecorder.Microphone
{
    /// <summary>
    /// One microphone in the list: the name shown and the data that identifies it to the recorder.
    /// </summary>
    public class MicrophoneDeviceViewModel : ViewModelBase
    {
        private string _displayName;
        private bool _isSelected;

        public MicrophoneDeviceViewModel(string displayName, string deviceData)
        {
            DisplayName = displayName;
            DeviceData = deviceData;
        }

        public string DisplayName
        {
            get => _displayName;
            set => SetProperty(ref _displayName, value);
        }

        public string DeviceData { get; }

        /// <summary>
        /// Set only by the owning view model, which clears it on every other device.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }
    }
}
