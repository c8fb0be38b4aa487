// Stand-in for the recorder's native capture engine behind IRecorderGate, which is not part of
// this code: fixed camera and microphone lists; it records nothing and only remembers the chosen
// devices, the capture switches, the preview window and where the recording is to be written.
namespace RecorderEngine
{
    using System;
    using System.Collections.Generic;
    using WPFRecorderInteropTypes;

    public class RecorderGate : IRecorderGate
    {
        public static readonly string[] Cameras = { "Camera 1", "Camera 2" };

        public static readonly Tuple<string, string>[] Microphones =
        {
            Tuple.Create("Microphone 1", "MIC:0"),
            Tuple.Create("Microphone 2", "MIC:1"),
        };

        public string CameraDevice { get; private set; }

        public bool WebcamEngineRunning { get; private set; }

        public bool CaptureCamera { get; private set; }

        public IntPtr PreviewWindow { get; private set; }

        public string AudioDevice { get; private set; }

        public bool CaptureMicrophone { get; private set; }

        public string OutputPath { get; private set; }

        public string TrecFileName { get; private set; }

        public IEnumerable<string> LoadCameraDevices() => Cameras;

        public void ChangeCameraDeviceTo(string cameraName)
        {
            CameraDevice = cameraName;
            WebcamEngineRunning = true;
        }

        public void StopWebcamEngine()
        {
            WebcamEngineRunning = false;
            PreviewWindow = IntPtr.Zero;
        }

        public void SetCaptureCamera(bool capture) => CaptureCamera = capture;

        /// <summary>
        /// Only a running webcam engine has a preview to show.
        /// </summary>
        public void ShowCameraPreview(IntPtr previewWindow) => PreviewWindow = WebcamEngineRunning ? previewWindow : IntPtr.Zero;

        public void StopCameraPreview(IntPtr previewWindow)
        {
            if (PreviewWindow == previewWindow)
            {
                PreviewWindow = IntPtr.Zero;
            }
        }

        public IEnumerable<Tuple<string, string>> LoadAudioDevices() => Microphones;

        public void ChangeAudioDeviceTo(string deviceData) => AudioDevice = deviceData;

        public void SetCaptureMicrophone(bool capture) => CaptureMicrophone = capture;

        public void setOutputPath(string outputPath) => OutputPath = outputPath;

        public void setTRECFileName(string fileName) => TrecFileName = fileName;
    }
}
