/*
 * Preset levels: Custom first at implicit value zero, then Low, Medium and High.
 */
namespace WPFPropertiesPanel.ViewModel.AudioEffects
{
	public enum VariationPresets
	{
		Custom,
		Low,
		Medium,
		High
	}
}
