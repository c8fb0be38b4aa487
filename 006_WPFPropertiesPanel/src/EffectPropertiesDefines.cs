/*
 * Default ease-in and ease-out values, both zero, shared across effects.
 */
namespace WPFPropertiesPanel
{
	public static class EffectPropertiesDefines
	{
		public const double EaseInDefault = 0;
		public const double EaseOutDefault = 0;
	}
}
