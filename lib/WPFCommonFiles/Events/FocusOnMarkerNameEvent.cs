namespace WPFCommonFiles.Events
{
    using Prism.Events;

    /// <summary>
    /// Published when the name of the selected marker should take keyboard focus.
    /// </summary>
    public class FocusOnMarkerNameEvent : PubSubEvent
    {
    }
}
