/*
 * Prism pub-sub event whose subscribers receive a Rect payload.
 */
using Prism.Events;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace WPFRecorder.Events
{
    [ExcludeFromCodeCoverage]
    public class MoveSelectionWindowEvent : PubSubEvent<Rect>
    {
    }
}
