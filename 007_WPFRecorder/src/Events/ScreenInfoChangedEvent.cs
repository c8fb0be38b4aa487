/*
 * Prism pub-sub event with no payload; subscribers only learn it fired.
 */
using Prism.Events;
using System.Diagnostics.CodeAnalysis;

namespace WPFRecorder.Events
{
    [ExcludeFromCodeCoverage]
    public class ScreenInfoChangedEvent : PubSubEvent
    {
    }
}
