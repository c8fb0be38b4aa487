namespace WPFCommonFiles.ProjectEditRate
{
    /// <summary>
    /// The project's frames per second. Implemented by the editor and handed in.
    /// </summary>
    public interface IProjectEditRateProvider
    {
        double EditRate { get; }
    }
}
