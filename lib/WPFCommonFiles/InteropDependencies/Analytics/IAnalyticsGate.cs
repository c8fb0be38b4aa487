namespace InteropDependencies.Analytics
{
    /// <summary>
    /// The engine's analytics gate. Implemented by the editor and handed in; the behaviors view
    /// model takes it.
    /// </summary>
    public interface IAnalyticsGate
    {
    }
}
