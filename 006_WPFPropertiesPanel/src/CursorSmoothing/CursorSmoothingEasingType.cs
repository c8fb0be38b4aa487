/*
 * Easing curve choices for cursor smoothing, with fixed integer values zero through six.
 */
namespace WPFPropertiesPanel.CursorSmoothing
{
	public enum CursorSmoothingEasingType
	{
		Linear = 0,
		EaseInQuad = 1,
		EaseOutQuad = 2,
		EaseInOutQuad = 3,
		EaseInCubic = 4,
		EaseOutCubic = 5,
		EaseInOutCubic = 6
	}
}
