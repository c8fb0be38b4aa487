/*
 * Merges neighbouring quick properties in an editor list into one linked entry, and splits a
 * linked entry back into separate entries. It also flags which entries may be linked to the one
 * before them. The gate builds the merged or split quick properties, and the view-model creator
 * wraps them for the list. All three methods edit the passed ObservableCollection in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using InteropDependencies;
using InteropDependencies.QuickProperties;

namespace WPFPropertiesPanel.QuickProperties
{
	public class QuickPropertyLinkingService : IQuickPropertyLinkingService
	{
		private readonly IQuickPropertyViewModelCreator _quickPropertyViewModelCreator;
		private readonly IQuickProperties _quickPropertiesGate;


		public QuickPropertyLinkingService(IQuickPropertyViewModelCreator quickPropertyViewModelCreator, IQuickProperties quickPropertiesGate)
		{
			_quickPropertyViewModelCreator = quickPropertyViewModelCreator ?? throw new ArgumentNullException(nameof(quickPropertyViewModelCreator));
			_quickPropertiesGate = quickPropertiesGate ?? throw new ArgumentNullException(nameof(quickPropertiesGate));
		}

		public void LinkObjects(ObservableCollection<IQuickPropertyEditorQuickProperty> sourceCollection, IQuickPropertyEditorQuickProperty quickProperty)
		{
			// quickProperty must sit at index 1 or later. At 0, or when it is absent, the index
			// before it is negative and indexing throws. Example: linking B in [A, B, C] removes B
			// and A, merges A's ids followed by B's, and inserts the result at 0, giving [AB, C].
			var indexOfQuickPropertyBelowUs = sourceCollection.IndexOf(quickProperty);
			var indexOfQuickProperty = indexOfQuickPropertyBelowUs - 1;

			var quickPropertyBelowUs = sourceCollection[indexOfQuickProperty];

			//remove the two quick properties we are going to link
			sourceCollection.Remove(quickProperty);
			sourceCollection.Remove(quickPropertyBelowUs);

			var linkedObjectIds = quickPropertyBelowUs.LinkedObjectIds.ToList();
			linkedObjectIds.AddRange(quickProperty.LinkedObjectIds);

			var linkedQuickProperty = _quickPropertiesGate.CreateQuickPropertyBasedOnExistingQuickProperty(quickPropertyBelowUs,linkedObjectIds);
			var linkedEditorViewModel = _quickPropertyViewModelCreator.CreateEditorViewModel(linkedQuickProperty, linkedQuickProperty.LinkedObjectIds);
			sourceCollection.Insert(indexOfQuickProperty, linkedEditorViewModel);
		}

		public void UnlinkObjects(ObservableCollection<IQuickPropertyEditorQuickProperty> collectionToMoveUnlinkedPropertiesTo, IQuickPropertyEditorQuickProperty quickProperty)
		{
			// An entry with zero or one linked id has nothing to split, so the collection is left
			// unchanged.
			if (quickProperty.LinkedObjectIds.Count <= 1)
			{
				return;
			}

			var indexOfLink = collectionToMoveUnlinkedPropertiesTo.IndexOf(quickProperty);
			var indexOfUnlinkedProperties = indexOfLink + 1;

			var unlinkedProperties = _quickPropertiesGate.GetUnlinkedQuickPropertyObjects(quickProperty);

			foreach (var unlinkedProperty in unlinkedProperties)
			{
				var editorQuickProperty = _quickPropertyViewModelCreator.CreateEditorViewModel(unlinkedProperty, unlinkedProperty.LinkedObjectIds);
				collectionToMoveUnlinkedPropertiesTo.Insert(indexOfUnlinkedProperties, editorQuickProperty);
				indexOfUnlinkedProperties++;
			}

			// The inserts all go after the link, so its index is still valid when it is removed.
			// For example, [X, L, Y] with two unlinked parts becomes [X, L, U1, U2, Y], then [X,
			// U1, U2, Y].
			collectionToMoveUnlinkedPropertiesTo.RemoveAt(indexOfLink);
		}

		public void EvaluateLinkability(ObservableCollection<IQuickPropertyEditorQuickProperty> sourceCollection)
		{
			for (var quickPropertyIndex = 0; quickPropertyIndex < sourceCollection.Count; quickPropertyIndex++)
			{
				var quickProperty = sourceCollection[quickPropertyIndex];
				if (quickPropertyIndex == 0)
				{
					quickProperty.CanBeLinkedToQuickPropertyAbove = false;
				}
				else
				{
					var otherQuickProperty = sourceCollection[quickPropertyIndex - 1];
					// An entry is linkable only when it shares the runtime type of the entry
					// before it; the first entry never is.
					quickProperty.CanBeLinkedToQuickPropertyAbove = quickProperty.GetType() == otherQuickProperty.GetType();
				}
			}
		}
	}
}
