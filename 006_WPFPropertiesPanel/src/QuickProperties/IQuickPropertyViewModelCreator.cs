/*
 * Turns interop quick properties into view models in two ways. One path makes panel view models
 * for the properties panel. The other makes editor view models, either in bulk from a list or one
 * at a time together with the object IDs linked to it.
 */
using System.Collections.Generic;

namespace WPFPropertiesPanel.QuickProperties
{
	public interface IQuickPropertyViewModelCreator
	{
		IEnumerable<BaseQuickPropertyViewModel> CreatePropertiesPanelViewModels(IEnumerable<InteropDependencies.QuickProperties.BaseQuickProperty> quickProperties);
		IEnumerable<InteropDependencies.QuickProperties.IQuickPropertyEditorQuickProperty> CreateEditorViewModels(IList<InteropDependencies.QuickProperties.BaseQuickProperty> quickProperties);

		InteropDependencies.QuickProperties.IQuickPropertyEditorQuickProperty CreateEditorViewModel(InteropDependencies.QuickProperties.BaseQuickProperty quickProperty, IEnumerable<InteropDependencies.ObjectId> linkedObjectIds);
	}
}
