/*
 * Name and note for placeholder media, with a flag for multiple selection.
 */
namespace WPFPropertiesPanel.PlaceholderMedia
{
	public interface IPlaceholderMediaPropertiesViewModel
	{
		bool MultipleSelected { get; set; }

		string Name { get; set; }

		string Note { get; set; }
	}
}
