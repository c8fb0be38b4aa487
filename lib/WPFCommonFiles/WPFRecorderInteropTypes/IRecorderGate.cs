namespace WPFRecorderInteropTypes
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The recorder's capture engine as the recording window drives it: devices, capture switches,
    /// the camera preview and where the recording is written.
    /// </summary>
    public interface IRecorderGate
    {
        /// <summary>
        /// The camera names; a name also identifies its camera.
        /// </summary>
        IEnumerable<string> LoadCameraDevices();

        void ChangeCameraDeviceTo(string cameraName);

        void StopWebcamEngine();

        void SetCaptureCamera(bool capture);

        void ShowCameraPreview(IntPtr previewWindow);

        void StopCameraPreview(IntPtr previewWindow);

        /// <summary>
        /// The microphones as (display name, device data) pairs.
        /// </summary>
        IEnumerable<Tuple<string, string>> LoadAudioDevices();

        void ChangeAudioDeviceTo(string deviceData);

        void SetCaptureMicrophone(bool capture);

        void setOutputPath(string outputPath);

        void setTRECFileName(string fileName);
    }
}
