/*
 * Exposes the audio device list and the current microphone choice for binding, and passes each
 * choice to the recorder gate. Unlike the camera model, Initialize selects the first device, so
 * microphone recording starts on whenever devices exist. Selecting none sends the NO_MICROPHONE
 * constant to the gate instead of a device's data. The toggle command turns capture off by
 * selecting none and back on by reselecting the last non-null device.
 */
using Prism.Events;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFRecorder.Events;
using WPFRecorderInteropTypes;

namespace WPFRecorder.Microphone
{
    public class MicrophoneViewModel : ViewModelBase
    {
        /// <summary>
        /// Passed to ChangeAudioDeviceTo in place of device data when no microphone is selected.
        /// </summary>
        private const string NO_MICROPHONE = "NO_MIC:-1";

        private readonly IRecorderGate _recorderGate;

        public MicrophoneViewModel(IRecorderGate recorderGate)
        {
            _recorderGate = recorderGate ?? throw new ArgumentNullException(nameof(recorderGate));
        }

        private MicrophoneDeviceViewModel _previousSelectedAudioDevice;
        private MicrophoneDeviceViewModel _selectedAudioDevice;
        private ObservableCollection<MicrophoneDeviceViewModel> _audioDevices = new ObservableCollection<MicrophoneDeviceViewModel>();
        private ICommand _selectAudioDeviceCommand;
        private ICommand _toggleMicrophoneCommand;

        /// <summary>
        /// No ChangeAudioDeviceTo call is made here; the gate hears of a device only through
        /// SelectAudioDevice.
        /// </summary>
        public void Initialize()
        {
            LoadAudioDevices();

            if (AudioDevices.Any())
            {
                _previousSelectedAudioDevice = AudioDevices[0];
                SelectedAudioDevice = AudioDevices[0];
            }
        }

        public bool RecordMicrophoneAudio => SelectedAudioDevice != null;

        public MicrophoneDeviceViewModel SelectedAudioDevice
        {
            get => _selectedAudioDevice;
            // Flags only the item that is the same object as value, then raises the change for
            // RecordMicrophoneAudio.
            set
            {
                _selectedAudioDevice = value;
                foreach (var audioDevice in AudioDevices)
                {
                    audioDevice.IsSelected = (audioDevice == _selectedAudioDevice);
                }
                OnPropertyChanged(nameof(RecordMicrophoneAudio));
            }
        }

        public ObservableCollection<MicrophoneDeviceViewModel> AudioDevices
        {
            get => _audioDevices;
        }

        private void LoadAudioDevices()
        {
            var audioDevices = _recorderGate.LoadAudioDevices();
            AudioDevices.Clear();
            foreach (var device in audioDevices)
            {
                AudioDevices.Add(new MicrophoneDeviceViewModel(device.Item1, device.Item2));
            }
        }

        public ICommand SelectAudioDeviceCommand =>
            _selectAudioDeviceCommand ??= new RelayCommand<MicrophoneDeviceViewModel>(SelectAudioDevice,
                                                                                      _ => true);

        /// <summary>
        /// Here the selection updates before the gate call, the reverse of the camera model's
        /// order. The previous device is remembered only when the current one is non-null.
        /// </summary>
        private void SelectAudioDevice(MicrophoneDeviceViewModel selectedAudioDevice)
        {
            if (SelectedAudioDevice != null)
            {
                _previousSelectedAudioDevice = SelectedAudioDevice;
            }

            SelectedAudioDevice = selectedAudioDevice;

            if (selectedAudioDevice != null)
            {
                _recorderGate.ChangeAudioDeviceTo(selectedAudioDevice.DeviceData);
            }
            else
            {
                _recorderGate.ChangeAudioDeviceTo(NO_MICROPHONE);
            }
        }

        public ICommand ToggleRecordMicrophoneCommand => _toggleMicrophoneCommand ??= 
            new RelayCommand(ToggleMicrophone,
                            () => AudioDevices.Any());

        /// <summary>
        /// The command is enabled only while devices exist, and Initialize then remembers the first
        /// one, so turning capture on reselects a real device rather than null.
        /// </summary>
        private void ToggleMicrophone()
        {
            if (!RecordMicrophoneAudio)
            {
                _recorderGate.SetCaptureMicrophone(true);
                SelectAudioDevice(_previousSelectedAudioDevice);
            }
            else
            {
                _recorderGate.SetCaptureMicrophone(false);
                SelectAudioDevice(null);
            }
        }
    }
}
