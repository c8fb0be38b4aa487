namespace WPFCommonFiles.Analytics
{
    /// <summary>
    /// Records project events for the editor's analytics. Implemented by the editor and handed in.
    /// </summary>
    public interface IProjectAnalyticsEventTracker
    {
        void NewPreset();
    }
}
