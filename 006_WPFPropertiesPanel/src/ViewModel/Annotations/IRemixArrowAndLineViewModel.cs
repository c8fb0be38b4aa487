/*
 * Refreshes the remix line section from remix line event data.
 */
using WPFCommonFiles;

namespace WPFPropertiesPanel.ViewModel.Annotations
{
	public interface IRemixArrowAndLineViewModel
	{
		void UpdateRemixLineSectionProperties(RemixLineEventArgs args);
	}
}
