/*
 * Builds quick property view models into an existing observable collection from a sequence of
 * interop quick properties.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace WPFPropertiesPanel.QuickProperties
{
	public interface IQuickPropertyViewModelResolver
	{
		void BuildQuickPropertyViewModels(
			ObservableCollection<BaseQuickPropertyViewModel> existingQuickPropertyViewModels,
			IEnumerable<InteropDependencies.QuickProperties.BaseQuickProperty> quickProperties
			);
	}
}
