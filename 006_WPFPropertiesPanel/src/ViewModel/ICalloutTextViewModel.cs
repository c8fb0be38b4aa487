/*
 * Updates callout text properties, and updates auto-rotate and resize settings from remix callout
 * data.
 */
using WPFCommonFiles;

namespace WPFPropertiesPanel.ViewModel
{
	public interface ICalloutTextViewModel
	{
		void UpdateTextProperties(TextUpdateEventArgs args);
		void UpdateAutoRotateAndResizeProperties(RemixCalloutEventArgs args);
	}
}
