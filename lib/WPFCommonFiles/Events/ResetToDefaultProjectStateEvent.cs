namespace WPFCommonFiles.Events
{
    using Prism.Events;

    /// <summary>
    /// Published when the editor resets to a new, empty project.
    /// </summary>
    public class ResetToDefaultProjectStateEvent : PubSubEvent
    {
    }
}
