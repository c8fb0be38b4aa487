/*
 * Builds and refreshes the behavior sections that the properties panel shows for the current
 * selection. PopulateBehaviorSections takes the behavior ids selected in the UI, or every behavior
 * on the selected media when none is selected, and sorts them into sections. Each id joins any
 * section that claims it as representative; otherwise it gets a new section. The finished list
 * replaces BehaviorSections in one assignment. The id list used is remembered so that a repeated
 * selection skips the rebuild. UpdateBehaviorProperties later routes incoming property values to
 * the sections built by that last populate call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies;
using InteropDependencies.Analytics;
using InteropDependencies.Effects;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.Behaviors
{
    public class BehaviorsViewModel : ViewModelBase, IBehaviorsViewModel
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IEffectModifier _effectModifier;
        private readonly IHistoryFreezer _historyFreezer;
        private readonly IProjectEditRateProvider _projectEditRateProvider;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        private readonly ITimelineSelectionState _timelineSelectionState;
        private readonly IPresetableEffectViewModel _presetableEffectViewModel;

        /// <summary>
        /// Id list behind the current BehaviorSections, compared with the next selection so that an
        /// unchanged selection keeps the existing section view models.
        /// </summary>
        private List<ObjectId> _prevBehaviorIdList = new List<ObjectId>();
        private List<BehaviorSectionViewModel> _BehaviorSections = new List<BehaviorSectionViewModel>();


        public BehaviorsViewModel(IPropertiesPanel propertiesPanel,
            IEffectModifier effectModifier,
            IAnalyticsGate analyticsGate,
            IHistoryFreezer historyFreezer,
            IProjectEditRateProvider projectEditRateProvider,
            IGetPropertySetterProvider getPropertySetterProvider,
            ITimelineSelectionState timelineSelectionState,
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _effectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            _historyFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            _projectEditRateProvider = projectEditRateProvider ?? throw new ArgumentNullException(nameof(projectEditRateProvider));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            _timelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _presetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
        }


        public void PopulateBehaviorSections(EffectSelectionArgs args)
        {
            var newBehaviorCollection = new List<BehaviorSectionViewModel>();

            var selectedInUi = args.ListBehaviorsSelected;
            var allFound = args.ListBehaviorsOnSelectedMedia;
            // Prefers the UI selection and falls back to all behaviors on the media, e.g. an empty
            // UI selection with ids A and B on the media gives A, B.
            var finalList = (selectedInUi.Any()) ? selectedInUi : allFound;
            // With nothing to show, returns before touching BehaviorSections or
            // _prevBehaviorIdList, so the previous sections stay on screen.
            if (!finalList.Any())
            {
                return;
            }

            // Skips the rebuild when the ids match the last build, so existing sections and their
            // expander and bypass state are kept.
            if (ListContentComparer.IsSameList(finalList, _prevBehaviorIdList))
            {
                return;
            }

            foreach (ObjectId objectId in finalList)
            {
                bool foundSection = false;
                // The loop does not stop at the first match, so an id is added to every existing
                // section that claims it. A new section is created only when none of them does.
                foreach (BehaviorSectionViewModel section in newBehaviorCollection)
                {
                    if (section.SectionIsRepresentativeForId(objectId))
                    {
                        section.BehaviorIdList.Add(objectId);
                        foundSection = true;
                    }
                }

                if (!foundSection)
                {
                    var newSection = new BehaviorSectionViewModel(_propertiesPanel,
                        _effectModifier,
                        objectId,
                        _historyFreezer,
                        _projectEditRateProvider,
                        _getPropertySetterProvider,
                        _timelineSelectionState.BehaviorsSelectedTotal,
                        new BypassableEffectViewModel(_propertiesPanel, _propertiesPanel.EffectTypeFromId(objectId)),
                        new PropertiesExpander(),
                        _presetableEffectViewModel
                    );
                    // Syncs the bypass state as soon as the section exists, so a new section
                    // starts out showing the current bypass status.
                    newSection.BypassableEffectViewModel.UpdateIsBypassed();

                    newBehaviorCollection.Add(newSection);
                }
            }
            // Assigned only after every section is built, so the property-change notification from
            // the setter publishes the complete list at once.
            BehaviorSections = newBehaviorCollection;
            // Keeps the same list object that came in through args, to compare against on the next
            // populate call.
            _prevBehaviorIdList = finalList;
        }

        /// <summary>
        /// Sends each section only the arguments whose BehaviorId is one of that section's ids,
        /// then refreshes its bypass state. A null or empty list does nothing.
        /// </summary>
        public void UpdateBehaviorProperties(List<BehaviorPropertyArgs> args)
        {
            if (args == null || !args.Any())
            {
                return;
            }

            // A section with no matching arguments still gets UpdateProperties with an empty list
            // and a bypass refresh. Matches are collected in the order of the section's ids, then
            // the order of args.
            foreach (var section in BehaviorSections)
            {
                var newListOfArgs = new List<BehaviorPropertyArgs>();
                foreach (ObjectId thisId in section.BehaviorIdList)
                {
                    foreach (BehaviorPropertyArgs thisArgs in args)
                    {
                        if (thisArgs.BehaviorId == thisId)
                        {
                            newListOfArgs.Add(thisArgs);
                        }
                    }
                }
                section.UpdateProperties(newListOfArgs);
                section.BypassableEffectViewModel.UpdateIsBypassed();
            }
        }

        /// <summary>
        /// The setter always raises a change notification, even when the same list is assigned
        /// again.
        /// </summary>
        public List<BehaviorSectionViewModel> BehaviorSections
        {
            get => _BehaviorSections;
            set
            {
                _BehaviorSections = value;
                OnPropertyChanged(nameof(BehaviorSections));
            }
        }
    }
}
