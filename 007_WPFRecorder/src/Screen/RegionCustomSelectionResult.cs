namespace WPFRecorder.Screen
{
    /// <summary>
    /// The screen region that a custom selection gave.
    /// </summary>
    public class RegionCustomSelectionResult
    {
    }
}
