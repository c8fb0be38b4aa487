/*
 * Updates the header title from event data and a multi-selection flag.
 */
using WPFCommonFiles;

namespace WPFPropertiesPanel.ViewModel
{
	public interface IHeaderTitleViewModel
	{
		void UpdateHeaderTitle(BasicEventArgs args, bool multiSelect);
	}
}
