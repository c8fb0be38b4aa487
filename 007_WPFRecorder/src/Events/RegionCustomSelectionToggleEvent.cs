/*
 * Prism pub-sub event whose subscribers receive a bool payload.
 */
using Prism.Events;
using System.Diagnostics.CodeAnalysis;

namespace WPFRecorder.Events
{
    [ExcludeFromCodeCoverage]
    public class RegionCustomSelectionToggleEvent : PubSubEvent<bool>
    {
    }
}
