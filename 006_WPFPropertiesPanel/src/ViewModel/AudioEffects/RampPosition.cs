/*
 * Ramp placement choices Outside, Span and Inside, with values zero to two.
 */
namespace WPFPropertiesPanel.ViewModel.AudioEffects
{
	public enum RampPosition
	{
		Outside = 0,
		Span = 1,
		Inside = 2
	}
}
