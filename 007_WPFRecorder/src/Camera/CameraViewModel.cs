/*
 * Exposes the camera list and the current camera choice for binding, and keeps the recorder gate
 * and preview in step with that choice. Initialize fills the list from the gate and starts with no
 * camera selected, remembering the first device. Selecting publishes StopCameraPreviewEvent,
 * switches or stops the gate's camera engine, updates the selection, then publishes
 * ShowCameraPreviewEvent. The toggle command turns capture on or off by reselecting the remembered
 * device or selecting none.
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

namespace WPFRecorder.Camera
{
    public class CameraViewModel : ViewModelBase
    {
        private readonly IRecorderGate _recorderGate;
        /// <summary>
        /// Last non-null selection, seeded with the first device by Initialize; the toggle restores
        /// it when capture is turned back on.
        /// </summary>
        private CameraDeviceViewModel _previousSelectedCameraDevice;
        private CameraDeviceViewModel _selectedCameraDevice;
        private ObservableCollection<CameraDeviceViewModel> _CameraDevices = new ObservableCollection<CameraDeviceViewModel>();
        private ICommand _selectCameraDeviceCommand;
        private ICommand _toggleRecordCameraCommand;

        public CameraViewModel(IRecorderGate recorderGate, 
                               CameraPreviewController cameraPreviewController,
                               IEventAggregator eventAggregator)
        {
            _recorderGate = recorderGate ?? throw new ArgumentNullException(nameof(recorderGate));
            CameraPreviewController = cameraPreviewController ?? throw new ArgumentNullException(nameof(cameraPreviewController));
            EventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        }

        /// <summary>
        /// Must run before the commands are used, or the list is empty and no device is remembered.
        /// Ending with null leaves RecordCamera false, so camera capture starts off.
        /// </summary>
        public void Initialize()
        {
            LoadCameraDevices();

            if (CameraDevices.Any())
            {
                _previousSelectedCameraDevice = CameraDevices[0];
            }
            SelectedCameraDevice = null;
        }

        public ObservableCollection<CameraDeviceViewModel> CameraDevices => _CameraDevices;

        private void LoadCameraDevices()
        {
            var CameraDevices = _recorderGate.LoadCameraDevices();
            // The same collection instance is cleared and refilled, so bindings to CameraDevices
            // keep working.
            _CameraDevices.Clear();
            foreach (var device in CameraDevices)
            {
                _CameraDevices.Add(new CameraDeviceViewModel(device));
            }
        }

        public CameraPreviewController CameraPreviewController { get; }
        public IEventAggregator EventAggregator { get; }

        public bool RecordCamera => SelectedCameraDevice != null;

        public CameraDeviceViewModel SelectedCameraDevice
        {
            get => _selectedCameraDevice;
            // Flags every item by reference comparison, so none is flagged when value is null or
            // not in the list, then raises the change for RecordCamera, which derives from this
            // property.
            set
            {
                _selectedCameraDevice = value;
                foreach (var CameraDevice in CameraDevices)
                {
                    CameraDevice.IsSelected = (CameraDevice == _selectedCameraDevice);
                }
                OnPropertyChanged(nameof(RecordCamera));
            }
        }

        public ICommand SelectCameraDeviceCommand => _selectCameraDeviceCommand ??=
                        new RelayCommand<CameraDeviceViewModel>(SelectCameraDevice,
                                                                _ => true);

        private void SelectCameraDevice(CameraDeviceViewModel cameraDevice)
        {
            // Preview is stopped before the device changes and shown again after, and this happens
            // even when selecting none.
            EventAggregator.GetEvent<StopCameraPreviewEvent>().Publish();

            if (cameraDevice != null)
            {
                _recorderGate.ChangeCameraDeviceTo(cameraDevice.DisplayName);
            }
            else
            {
                _recorderGate.StopWebcamEngine();
            }

            // Only a non-null selection is remembered, so turning the camera off keeps the last
            // real device for the next toggle.
            if (SelectedCameraDevice != null)
            {
                _previousSelectedCameraDevice = SelectedCameraDevice;
            }

            SelectedCameraDevice = cameraDevice;

            EventAggregator.GetEvent<ShowCameraPreviewEvent>().Publish();
        }

        public ICommand ToggleRecordCameraCommand => _toggleRecordCameraCommand ??=
                       new RelayCommand(ToggleRecordCamera, () => CameraDevices.Any());

        /// <summary>
        /// Example: with device A selected, one toggle disables capture and selects null while A
        /// stays remembered; the next enables capture and reselects A. The command is enabled only
        /// while the list has devices.
        /// </summary>
        private void ToggleRecordCamera()
        {
            if (!RecordCamera)
            {
                _recorderGate.SetCaptureCamera(true);
                SelectCameraDevice(_previousSelectedCameraDevice);
            }
            else
            {
                _recorderGate.SetCaptureCamera(false);
                SelectCameraDevice(null);
            }
        }
    }
}
