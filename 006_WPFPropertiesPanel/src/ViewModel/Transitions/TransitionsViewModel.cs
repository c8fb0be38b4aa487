/*
 * Builds the transition picker's categories and forwards transition settings to the properties
 * panel. The constructor groups the manager's transitions by category and labels each group with a
 * localized name. It sorts the groups by that name and gives each transition a command that writes
 * its name into the timeline selection state. The nullable flags forward only non-null values to
 * the panel, and the two commands call the panel to remove transitions or set bypass values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using WPFCommonControls.ViewModels;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Transitions.Data;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.ViewModel.Transitions
{
    public class TransitionsViewModel : ViewModelBase, ITransitionsViewModel
    {
        private readonly IPropertiesPanel _propertiesPanel;

        private bool? _useTrimmedContent;
        private bool? _isReversed;
        private bool _showUseTrimmedContentCheckBox;

        public TransitionsViewModel(
            IPropertiesPanel propertiesPanel,
            ITimelineSelectionState timelineSelectionState,
            ITransitionManager transitionManager
            )
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            // The selection state is not stored, but every transition's command captures it. It is
            // therefore checked here rather than failing later when a command runs.
            if (timelineSelectionState == null)
            {
                throw new ArgumentNullException(nameof(timelineSelectionState));
            }

            if (transitionManager == null)
            {
                throw new ArgumentNullException(nameof(transitionManager));
            }

            // partition transitions into categories
            var ordered = transitionManager.Transitions
                .GroupBy(
                    t => t.Category,
                    t => t,
                    (category, group) =>
                    {
                        // Every category present in the transitions needs an entry in
                        // _categoriesToString, or this lookup throws KeyNotFoundException. The
                        // query is deferred, so that happens when the ObservableCollection below
                        // enumerates it. Within a group, transitions keep their source order,
                        // since GroupBy preserves it.
                        return new TransitionCategoryItem
                        {
                            StringVal = _categoriesToString[category],
                            CategoryVal = category,
                            TransitionKindOptions = new ObservableCollection<TransitionKindItem>(
                                group.Select(t2 => new TransitionKindItem
                                {
                                    StringVal = t2.DisplayName,
                                    SetTransitionKindSelectedCommand = new RelayCommand((() => { timelineSelectionState.TransitionName = t2.Name; }))
                                }))
                        };
                    })
                .OrderBy(tgi => tgi.StringVal);

            // Groups are ordered by their localized label, so category order follows the UI
            // language.
            TransitionCategoryOptions = new ObservableCollection<TransitionCategoryItem>(ordered);
        }

        public ObservableCollection<TransitionCategoryItem> TransitionCategoryOptions { get; set; }

        public bool? UseTrimmedContent
        {
            get => _useTrimmedContent;
            set
            {
                // The field is set before the panel call and the notification comes after. A null
                // value is stored and announced but not sent to the panel.
                if (_useTrimmedContent == value) { return; }

                _useTrimmedContent = value;
                if (_useTrimmedContent.HasValue)
                {
                    _propertiesPanel.ChangeTransitionStyle(_useTrimmedContent.Value);
                }

                OnPropertyChanged(nameof(UseTrimmedContent));
            }
        }

        public bool? IsReversed
        {
            get => _isReversed;
            set
            {
                // SetProperty returns false for an unchanged value, so nothing is sent. Unlike
                // UseTrimmedContent, the change is announced before the panel call, and null is
                // again not forwarded.
                if (!SetProperty(ref _isReversed, value, nameof(IsReversed)))
                {
                    return;
                }

                if (_isReversed.HasValue)
                {
                    _propertiesPanel.ChangeTransitionReverseFlag(_isReversed.Value);
                }
            }
        }

        public bool ShowUseTrimmedContentCheckBox
        {
            get => _showUseTrimmedContentCheckBox;
            set => SetProperty(ref _showUseTrimmedContentCheckBox, value, nameof(ShowUseTrimmedContentCheckBox));
        }

        /// <summary>
        /// Created on first read and cached in its field, so bindings get the same command instance
        /// each time; it can always execute.
        /// </summary>
        public ICommand RemoveTransitionsCommand =>
            _removeTransitionsCommand ?? (_removeTransitionsCommand = new RelayCommand(
                () =>
                {
                    _propertiesPanel.RemoveTransitions();
                },
                () => true));

        /// <summary>
        /// Sends the opposite of the current IsBypassed and leaves IsBypassed unchanged. Example:
        /// IsBypassed true sends false.
        /// </summary>
        private void SetBypassAttributeValues() => _propertiesPanel.SetTransitionBypassAttributeValues(!IsBypassed);

        public ICommand SetBypassAttributeValuesCommand =>
            _setBypassAttributeValuesCommand ?? (_setBypassAttributeValuesCommand = new RelayCommand(
                SetBypassAttributeValues, () =>
                    true));

        private bool _isBypassed;

        public bool IsBypassed
        {
            get => _isBypassed;
            set => SetProperty(ref _isBypassed, value, nameof(IsBypassed));
        }

        private ICommand _removeTransitionsCommand;
        private ICommand _setBypassAttributeValuesCommand;

        /// <summary>
        /// Static, so it is filled before any instance constructor runs its grouping query. The
        /// labels are read from the resources once, at type initialization.
        /// </summary>
        private static readonly Dictionary<TransitionCategory, string> _categoriesToString = new Dictionary<TransitionCategory, string>
        {
            { TransitionCategory.Fades, Resources.IDS_Transition_Cat_Fades },
            { TransitionCategory.Movement, Resources.IDS_Transition_Cat_Movement },
            { TransitionCategory.Objects, Resources.IDS_Transition_Cat_Objects },
            { TransitionCategory.Stylized, Resources.IDS_Transition_Cat_Stylized },
            { TransitionCategory.Wipes, Resources.IDS_Transition_Cat_Wipes },
            { TransitionCategory.All, Resources.IDS_Transition_Cat_All },
            { TransitionCategory.Cat3D, Resources.IDS_Transition_Cat_3D },
            { TransitionCategory.Blurs, Resources.IDS_Transition_Cat_Blurs },
            { TransitionCategory.Divisions, Resources.IDS_Transition_Cat_Divisions },
            { TransitionCategory.Radial, Resources.IDS_Transition_Cat_Radial },
            { TransitionCategory.Solids, Resources.IDS_Transition_Cat_Solids },
            { TransitionCategory.Splits, Resources.IDS_Transition_Cat_Splits }
        };
    }
}
