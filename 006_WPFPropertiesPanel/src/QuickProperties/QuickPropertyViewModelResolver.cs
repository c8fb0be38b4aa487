using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using InteropDependencies;

namespace WPFPropertiesPanel.QuickProperties
{
    /// <summary>
    /// Keeps the panel's view model collection in step with the current quick properties, reusing
    /// existing items where the shape allows.
    /// </summary>
    public class QuickPropertyViewModelResolver : IQuickPropertyViewModelResolver
    {
        private readonly IQuickPropertyViewModelCreator _quickPropertyViewModelCreator;

        public QuickPropertyViewModelResolver(IQuickPropertyViewModelCreator quickPropertyViewModelCreator)
        {
            _quickPropertyViewModelCreator = quickPropertyViewModelCreator ?? throw new ArgumentNullException(nameof(quickPropertyViewModelCreator));
        }

        public void BuildQuickPropertyViewModels(ObservableCollection<BaseQuickPropertyViewModel> existingQuickPropertyViewModels, IEnumerable<InteropDependencies.QuickProperties.BaseQuickProperty> quickProperties)
        {
            IEnumerable<BaseQuickPropertyViewModel> newQuickPropertyViewModels = _quickPropertyViewModelCreator.CreatePropertiesPanelViewModels(quickProperties);

            // A full rebuild happens when the count or any type differs. Otherwise existing items
            // are updated in place, which keeps per-item state such as loaded thumbnails.
            if (ShouldRepopulateViewModels(existingQuickPropertyViewModels, newQuickPropertyViewModels))
            {
                RepopulateViewModels(existingQuickPropertyViewModels, newQuickPropertyViewModels);
            }
            else
            {
                MergeWithExistingViewModels(existingQuickPropertyViewModels, newQuickPropertyViewModels.ToList());
            }
        }

        /// <summary>
        /// Merges the new ViewModels into the existing ones position by position. If the type of a new ViewModel differs
        /// from the existing one, the existing ViewModel is replaced; otherwise the new properties are copied into it.
        /// Afterwards <see cref="BaseQuickPropertyViewModel.PerformUpdates"/> is called on each ViewModel,
        /// allowing it to issue any update requests which may be pending.
        /// </summary>
        private static void MergeWithExistingViewModels(ObservableCollection<BaseQuickPropertyViewModel> existingPropertyViewModels, List<BaseQuickPropertyViewModel> newPropertyViewModels)
        {
            for (int i = 0; i < existingPropertyViewModels.Count; ++i)
            {
                // This check only fails if the indices and positions disagree, because the
                // repopulate check already confirmed that the types match by index.
                if (newPropertyViewModels[i].GetType() != existingPropertyViewModels[i].GetType())
                {
                    existingPropertyViewModels[i] = newPropertyViewModels[i];
                }
                else
                {
                    existingPropertyViewModels[i].CopyProperties(newPropertyViewModels[i]);
                }

                // Called after copying, so each item sees its new file path before deciding
                // whether to request a thumbnail.
                existingPropertyViewModels[i].PerformUpdates();
            }
        }

        /// <summary>
        /// Replaces the existing ViewModels with the new ones and calls <see cref="BaseQuickPropertyViewModel.PerformUpdates"/>
        /// on each new ViewModel, allowing it to issue any update requests which may be pending.
        /// </summary>
        private void RepopulateViewModels(ObservableCollection<BaseQuickPropertyViewModel> existingQuickPropertyViewModels, IEnumerable<BaseQuickPropertyViewModel> newQuickPropertyViewModels)
        {
            existingQuickPropertyViewModels.Clear();

            foreach (var newQuickPropertyViewModel in newQuickPropertyViewModels)
            {
                existingQuickPropertyViewModels.Add(newQuickPropertyViewModel);
                newQuickPropertyViewModel.PerformUpdates();
            }
        }

        private bool ShouldRepopulateViewModels(IEnumerable<BaseQuickPropertyViewModel> existingQuickPropertyViewModels, IEnumerable<BaseQuickPropertyViewModel> newQuickPropertyViewModels)
        {
            // Both sequences are enumerated more than once here, which is fine for the lists the
            // creator returns.
            if (existingQuickPropertyViewModels.Count() != newQuickPropertyViewModels.Count())
            {
                return true;
            }

            foreach (var existingQuickProperty in existingQuickPropertyViewModels)
            {
                // First throws if no new item has this index. With equal counts and consecutive
                // indices from the creator, a match always exists.
                var newQuickProperty = newQuickPropertyViewModels.First(nqp => nqp.Index == existingQuickProperty.Index);
                if (existingQuickProperty.GetType() != newQuickProperty.GetType())
                {
                    return true;
                }
            }

            return false;
        }
    }
}
