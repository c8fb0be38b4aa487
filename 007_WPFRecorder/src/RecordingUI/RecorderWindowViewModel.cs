using Prism.Events;
using WPFRecorder.Camera;
using WPFRecorder.Microphone;
using WPFRecorderInteropTypes;

namespace WPFRecorder.RecordingUI
{
    /// <summary>
    /// The recording window's model: the camera and microphone choices over one recorder, loaded
    /// with the recorder's devices when it is made.
    /// </summary>
    public class RecorderWindowViewModel
    {
        public RecorderWindowViewModel(IRecorderGate recorderGate, IEventAggregator eventAggregator)
        {
            CameraViewModel = new CameraViewModel(recorderGate, new CameraPreviewController(recorderGate), eventAggregator);
            MicrophoneViewModel = new MicrophoneViewModel(recorderGate);
            CameraViewModel.Initialize();
            MicrophoneViewModel.Initialize();
        }

        public CameraViewModel CameraViewModel { get; }

        public MicrophoneViewModel MicrophoneViewModel { get; }
    }
}
