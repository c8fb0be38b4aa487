/*
 * Refreshes the remix callout section from callout event data.
 */
using WPFCommonFiles;

namespace WPFPropertiesPanel.ViewModel.Annotations
{
	public interface IRemixCalloutViewModel
	{
		void UpdateRemixCalloutSectionProperties(RemixCalloutEventArgs args);
	}
}
