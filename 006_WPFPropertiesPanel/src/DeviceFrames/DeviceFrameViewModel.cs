/*
 * Holds the bindable state for one device frame: its display name, the .mp4 path it was loaded
 * from, the command that applies it and two flags. Every setter goes through the base class's
 * SetProperty.
 */
using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.DeviceFrames
{
    public class DeviceFrameViewModel : ViewModelBase
    {
        private string _name;
        private string _source;
        private ICommand _setDeviceFrameCommand;
        private bool _isDefaultDeviceFrame;
        private bool _isRemovable;

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public string Source
        {
            get => _source;
            set => SetProperty(ref _source, value);
        }

        public ICommand SetDeviceFrameCommand
        {
            get => _setDeviceFrameCommand;
            set => SetProperty(ref _setDeviceFrameCommand, value);
        }

        /// <summary>
        /// Set by DeviceFramePopulator when the file was found in the default device frame folder.
        /// </summary>
        public bool IsDefaultDeviceFrame
        {
            get => _isDefaultDeviceFrame;
            set => SetProperty(ref _isDefaultDeviceFrame, value);
        }

        /// <summary>
        /// Copied into RemovableDeviceFrame, where false makes the display name use the in-use
        /// format.
        /// </summary>
        public bool IsRemovable
        {
            get => _isRemovable;
            set => SetProperty(ref _isRemovable, value);
        }
    }
}
