namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// A host object that can tell whether it is ready to take edits.
    /// </summary>
    public interface IUncertain
    {
        bool IsReady { get; }
    }
}
