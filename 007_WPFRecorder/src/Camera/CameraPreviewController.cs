/*
 * Forwards camera preview show and stop requests for a window handle to the recorder gate, and
 * does nothing when the handle is IntPtr.Zero. UpdateCameraPreview picks show or stop from the
 * visibility flag, so a caller can pass a visibility change straight through. The other two
 * methods each perform one fixed action.
 */
using System;
using WPFRecorderInteropTypes;

namespace WPFRecorder.Camera
{
    public class CameraPreviewController
    {
        private readonly IRecorderGate _recorderGate;

        public CameraPreviewController(IRecorderGate recorderGate)
        {
            _recorderGate = recorderGate ?? throw new ArgumentNullException(nameof(recorderGate));
        }

        public void UpdateCameraPreview(bool isVisible, IntPtr previewHWND)
        {
            if (previewHWND != IntPtr.Zero)
            {
                if (isVisible)
                {
                    _recorderGate.ShowCameraPreview(previewHWND);
                }
                else
                {
                    _recorderGate.StopCameraPreview(previewHWND);
                }
            }
        }

        public void StopCameraPreview(IntPtr previewHWND)
        {
            if (previewHWND != IntPtr.Zero)
            {
                _recorderGate.StopCameraPreview(previewHWND);
            }
        }

        public void ShowCameraPreview(IntPtr previewHWND)
        {
            if (previewHWND != IntPtr.Zero)
            {
                _recorderGate.ShowCameraPreview(previewHWND);
            }
        }
    }
}
