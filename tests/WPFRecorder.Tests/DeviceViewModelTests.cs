/*
 * Checks that the microphone and camera view models mirror device choices and capture toggles into
 * a shared RecorderGate. The camera test also records the order of stop and show preview events on
 * a Prism EventAggregator. It drives a CameraPreviewController on the same gate so that preview
 * handles can be read back from it.
 */
namespace WPFRecorder.Tests
{
    using System.Collections.Generic;
    using Prism.Events;
    using RecorderEngine;
    using WPFRecorder.Camera;
    using WPFRecorder.Events;
    using WPFRecorder.Microphone;
    using Xunit;

    public class DeviceViewModelTests
    {
        [Fact]
        public void MicrophoneChoiceAndToggleDriveTheRecorder()
        {
            var gate = new RecorderGate();
            var microphone = new MicrophoneViewModel(gate);
            microphone.Initialize();
            Assert.True(microphone.RecordMicrophoneAudio);
            Assert.True(microphone.AudioDevices[0].IsSelected);

            // Commands take the device entry itself as their parameter, and selecting it must
            // clear IsSelected on the old entry and push the new device's identifier string to the
            // gate.
            microphone.SelectAudioDeviceCommand.Execute(microphone.AudioDevices[1]);
            Assert.Equal("MIC:1", gate.AudioDevice);
            Assert.False(microphone.AudioDevices[0].IsSelected);
            Assert.True(microphone.AudioDevices[1].IsSelected);

            microphone.ToggleRecordMicrophoneCommand.Execute(null);
            Assert.False(microphone.RecordMicrophoneAudio);
            Assert.False(gate.CaptureMicrophone);
            // With capture off, the gate is expected to hold a separate no-microphone identifier
            // rather than keep the last device.
            Assert.Equal("NO_MIC:-1", gate.AudioDevice);

            // Turning it on again restores the last microphone used.
            microphone.ToggleRecordMicrophoneCommand.Execute(null);
            Assert.True(gate.CaptureMicrophone);
            Assert.Equal("MIC:1", gate.AudioDevice);
            Assert.Same(microphone.AudioDevices[1], microphone.SelectedAudioDevice);
        }

        [Fact]
        public void CameraChoiceAndToggleDriveTheRecorderAndThePreview()
        {
            var gate = new RecorderGate();
            var events = new EventAggregator();
            var published = new List<string>();
            events.GetEvent<StopCameraPreviewEvent>().Subscribe(() => published.Add("stop"));
            events.GetEvent<ShowCameraPreviewEvent>().Subscribe(() => published.Add("show"));
            var preview = new CameraPreviewController(gate);
            var camera = new CameraViewModel(gate, preview, events);
            camera.Initialize();
            Assert.False(camera.RecordCamera);
            Assert.Equal(2, camera.CameraDevices.Count);

            camera.ToggleRecordCameraCommand.Execute(null);
            Assert.True(gate.CaptureCamera);
            Assert.Equal("Camera 1", gate.CameraDevice);
            Assert.True(camera.CameraDevices[0].IsSelected);
            // Enabling the camera is expected to stop any preview before showing the new one,
            // hence the stop-then-show order.
            Assert.Equal(new[] { "stop", "show" }, published);

            camera.SelectCameraDeviceCommand.Execute(camera.CameraDevices[1]);
            Assert.Equal("Camera 2", gate.CameraDevice);
            preview.UpdateCameraPreview(true, (System.IntPtr)7);
            Assert.Equal((System.IntPtr)7, gate.PreviewWindow);
            preview.StopCameraPreview(System.IntPtr.Zero);
            // A stop request with a zero handle is expected to leave the gate's preview window as
            // it was.
            Assert.Equal((System.IntPtr)7, gate.PreviewWindow);

            camera.ToggleRecordCameraCommand.Execute(null);
            Assert.False(camera.RecordCamera);
            Assert.False(gate.CaptureCamera);
            Assert.False(gate.WebcamEngineRunning);

            camera.ToggleRecordCameraCommand.Execute(null);
            Assert.Equal("Camera 2", gate.CameraDevice);
            // Eight pins the total number of preview events across the four commands without
            // fixing how they split between them.
            Assert.Equal(8, published.Count);
        }
    }
}
