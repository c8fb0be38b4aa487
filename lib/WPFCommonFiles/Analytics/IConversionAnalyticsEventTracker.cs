namespace WPFCommonFiles.Analytics
{
    /// <summary>
    /// Records the trial-to-purchase events, handed in by the editor.
    /// </summary>
    public interface IConversionAnalyticsEventTracker
    {
        void UserLoginOccurred();

        void EnteredAValidKey();
    }
}
