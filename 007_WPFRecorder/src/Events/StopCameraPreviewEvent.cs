/*
 * Payload-less Prism event that CameraViewModel publishes before changing camera.
 */
using Prism.Events;
using System.Diagnostics.CodeAnalysis;

namespace WPFRecorder.Events
{
    [ExcludeFromCodeCoverage]
    public class StopCameraPreviewEvent : PubSubEvent
    {
    }
}
