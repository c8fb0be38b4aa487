/*
 * Decides which properties-panel tab is shown for the current timeline selection, and remembers a
 * tab the user picked so it stays while it still fits. A pick is recorded through the
 * SelectedTabIndex setter or the SetManuallySelected methods. GetCurrentTab checks that pick
 * against the selection flags in ITimelineSelectionState and the tab flags in AvailableTabsState,
 * and otherwise falls back to DefaultMediaTab's fixed priority. SetSelectedTab pushes the result
 * into SelectedTabIndex with the manual flag cleared, so an automatic change does not overwrite
 * the pick. SelectedTabChanged tells listeners which kind of change occurred.
 */
using System;
using InteropDependencies.Effects;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.SelectionLogic
{
    /// <summary>
    /// Takes the responsibility of managing which properties panel tab should be selected based on various inputs and available tabs.
    /// Responds to change the active tab when the selection changes.
    /// </summary>
    public class SelectedTabManager : ViewModelBase, ISelectedTabManager
    {
        private readonly ITimelineSelectionState _timelineSelectionState;

        public AvailableTabsState AvailableTabsState { get; }

        private int _selectedTabIndex;
        /// <summary>
        /// True whenever no automatic update is running, so any SelectedTabIndex change that
        /// arrives from outside SetSelectedTab counts as the user's choice.
        /// </summary>
        private bool _manuallySelectingTab = true; // defaulting to true so that selection of marker does not alter the manually selected tab
        /// <summary>
        /// The last tab chosen by the user or by an effect. It survives selection changes, so it
        /// can return once a later selection makes it valid again.
        /// </summary>
        private MediaTabType _manuallySelectedTab = MediaTabType.Default;
        public SelectedTabManager(ITimelineSelectionState timelineSelectionState, AvailableTabsState availableTabsState)
        {
            AvailableTabsState = availableTabsState ?? throw new ArgumentNullException(nameof(availableTabsState));
            _timelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
        }

        /// <summary>
        /// Returns the remembered tab only if the current selection and tab flags still allow it,
        /// and otherwise the automatic choice. Example: the remembered tab is Text and then only
        /// audio is selected. AnnotationSelected is false, so DefaultMediaTab yields AudioEffects.
        /// If a callout with ShowTextTab true is selected later, Text comes back, because the
        /// remembered value was kept.
        /// </summary>
        public MediaTabType GetCurrentTab()
        {
            switch (_manuallySelectedTab)
            {
                case MediaTabType.QuickProperties:
                    if (_timelineSelectionState.MediaWithQuickPropertiesSelected && !IsTabContainerAlreadyFull)
                        return _manuallySelectedTab;
                    break;

                case MediaTabType.Placeholder:
                    if (_timelineSelectionState.PlaceholderMediaSelected && !IsTabContainerAlreadyFull)
                        return _manuallySelectedTab;
                    break;

                case MediaTabType.Text:
                    if (_timelineSelectionState.AnnotationSelected && AvailableTabsState.ShowTextTab)
                        return _manuallySelectedTab;
                    break;
                case MediaTabType.Callout:
                    if (_timelineSelectionState.AnnotationSelected && AvailableTabsState.ShowAnnotationTab)
                        return _manuallySelectedTab;
                    break;
                case MediaTabType.VisualEffects:
                    if (_timelineSelectionState.AnnotationSelected || _timelineSelectionState.VisualMediaSelected)
                        return _manuallySelectedTab;
                    break;
                // Needs only the cursor-properties flag, not any selection flag.
                case MediaTabType.BasicCursor:
                    if (AvailableTabsState.ShowBasicCursorProperties)
                        return _manuallySelectedTab;
                    break;
                case MediaTabType.AudioEffects:
                    if (_timelineSelectionState.AudioMediaSelected)
                        return _manuallySelectedTab;
                    break;
                case MediaTabType.Behaviors:
                    if (_timelineSelectionState.VisualMediaSelected && AvailableTabsState.ShowBehaviorsTab)
                        return _manuallySelectedTab;
                    break;

                case MediaTabType.Default:
                default:
                    break;
            }

            return DefaultMediaTab();
        }

        /// <summary>
        /// Priority order for the automatic choice, where the first matching check wins.
        /// BasicCursor and Behaviors are never returned here, so they appear only through a
        /// remembered pick.
        /// </summary>
        private MediaTabType DefaultMediaTab()
        {
            if (_timelineSelectionState.MediaWithQuickPropertiesSelected && !IsTabContainerAlreadyFull)
                return MediaTabType.QuickProperties;

            if (_timelineSelectionState.PlaceholderMediaSelected && !IsTabContainerAlreadyFull)
                return MediaTabType.Placeholder;

            if (_timelineSelectionState.TextOnlyCalloutSelected)
                return MediaTabType.Text;

            if (_timelineSelectionState.AnnotationSelected)
                return MediaTabType.Callout;

            if (_timelineSelectionState.VisualMediaSelected)
                return MediaTabType.VisualEffects;

            if (_timelineSelectionState.AudioMediaSelected)
                return MediaTabType.AudioEffects;

            return MediaTabType.Default;
        }

        /// <summary>
        /// Maps an effect category to the tab that holds it. Unlisted categories reset the pick to
        /// Default, which lets GetCurrentTab fall back to the automatic choice.
        /// </summary>
        public void SetManuallySelectedTabForEffect(EffectCategory effectCat)
        {
            switch (effectCat)
            {
                case EffectCategory.Visual:
                case EffectCategory.VisualExtended:
                case EffectCategory.VisualScene:
                    _manuallySelectedTab = MediaTabType.VisualEffects;
                    break;
                case EffectCategory.Audio:
                case EffectCategory.AudioExtended:
                    _manuallySelectedTab = MediaTabType.AudioEffects;
                    break;
                case EffectCategory.Cursor:
                    _manuallySelectedTab = MediaTabType.BasicCursor;
                    break;
                case EffectCategory.Behaviors:
                    _manuallySelectedTab = MediaTabType.Behaviors;
                    break;
                default:
                    _manuallySelectedTab = MediaTabType.Default;
                    break;
            }
        }
        public void SetManuallySelectedTab(MediaTabType mediaTabType)
        {
            _manuallySelectedTab = mediaTabType;
        }
        /// <summary>
        /// Also restores the manual flag, so the next index change from the view counts as a user
        /// pick again.
        /// </summary>
        public void ResetManuallySelectedTab()
        {
            _manuallySelectedTab = MediaTabType.Default;
            _manuallySelectingTab = true;
        }

        /// <summary>
        /// True only when visual and audio media are both selected and all four optional tabs are
        /// shown. In that case QuickProperties and Placeholder are neither kept nor chosen.
        /// </summary>
        public bool IsTabContainerAlreadyFull
        {
            get
            {
                return _timelineSelectionState.VisualMediaSelected &&
                       _timelineSelectionState.AudioMediaSelected &&
                       AvailableTabsState.ShowTextTab && AvailableTabsState.ShowAnnotationTab && AvailableTabsState.ShowBasicCursorProperties && AvailableTabsState.ShowBehaviorsTab;
            }
        }

        public event EventHandler<SelectedTabChangedEventArgs> SelectedTabChanged;

        public int SelectedTabIndex
        {
            get { return _selectedTabIndex; }
            set
            {
                if (SetProperty(ref _selectedTabIndex, value))
                {
                    if (_manuallySelectingTab)
                    {
                        // The cast assumes the tab index equals the MediaTabType numeric value, so
                        // the order of tabs in the view has to match the enum.
                        SetManuallySelectedTab((MediaTabType)_selectedTabIndex);
                    }

                    // ManuallySelectingTab lets subscribers tell a user click from an automatic
                    // update.
                    SelectedTabChanged?.Invoke(this, new SelectedTabChangedEventArgs { SelectedTabIndex = value, ManuallySelectingTab = _manuallySelectingTab });
                    OnPropertyChanged(nameof(SelectedTabIndex));
                }
            }
        }

        /// <summary>
        /// Clearing the flag around the assignment keeps the computed tab from replacing the
        /// remembered pick. Setting it back to true afterwards lets changes from the view be
        /// recorded again.
        /// </summary>
        public void SetSelectedTab()
        {
            //This gets invoked when a user selects a new VALID media item in the timeline.
            _manuallySelectingTab = false;
            SelectedTabIndex = (int)GetCurrentTab();
            _manuallySelectingTab = true;
        }

        /// <summary>
        /// The tab flags are updated before SetSelectedTab runs, because GetCurrentTab and
        /// IsTabContainerAlreadyFull read them.
        /// </summary>
        public void UpdateSelectedTabs(BasicEventArgs args)
        {
            AvailableTabsState.ShowTextTab = args.HasCalloutText;
            AvailableTabsState.ShowAnnotationTab = args.ShowAnnotationTab;
            AvailableTabsState.ShowBasicCursorProperties = args.ShowBasicCursorProperties;
            AvailableTabsState.ShowBehaviorsTab = args.ShowBehaviorsTab;

            SetSelectedTab();
        }
    }
}
