/*
 * Links a quick property with entries of a source collection, and unlinks one while moving the
 * unlinked properties into a given collection. It can also reassess which entries of a collection
 * can be linked. Every collection is observable, so bound views can see the changes.
 */
using InteropDependencies.QuickProperties;
using System.Collections.ObjectModel;

namespace WPFPropertiesPanel.QuickProperties
{
	public interface IQuickPropertyLinkingService
	{
		void LinkObjects(ObservableCollection<IQuickPropertyEditorQuickProperty> sourceCollection, IQuickPropertyEditorQuickProperty quickProperty);
		void UnlinkObjects(ObservableCollection<IQuickPropertyEditorQuickProperty> collectionToMoveUnlinkedPropertiesTo, IQuickPropertyEditorQuickProperty quickProperty);
		void EvaluateLinkability(ObservableCollection<IQuickPropertyEditorQuickProperty> sourceCollection);
	}
}
