/*
 * Two file categories, Visual and Audio, with implicit values zero and one.
 */
namespace WPFPropertiesPanel.QuickProperties
{
	public enum FileCategories
	{
		Visual,
		Audio
	}
}
