namespace WPFCommonFiles.Analytics
{
    /// <summary>
    /// Records editing events for the editor's analytics. Implemented by the editor and handed in;
    /// the quick-property view models carry it.
    /// </summary>
    public interface IEditingAnalyticsEventTracker
    {
    }
}
