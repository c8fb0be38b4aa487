/*
 * Refreshes the remix shape section from shape event data.
 */
using WPFCommonFiles;

namespace WPFPropertiesPanel.ViewModel.Annotations
{
	public interface IRemixShapeViewModel
	{
		void UpdateRemixShapeSectionProperties(RemixShapeEventArgs args);
	}
}
