/*
 * Declares clip speed data: a speed value and two frame counts held as long.
 */
namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public interface IClipSpeedViewModel
    {
        double ClipSpeedValue { get; set; }
        long ClipSpeedOriginalDurationFrames { get; set; }
        long MediaDurationFrames { get; set; }
    }
}
