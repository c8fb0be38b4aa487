/*
 * Opens the properties panel and picks its tab in response to timeline selection changes and
 * effect requests. It works through ISelectedTabManager for the tab and
 * IPropertiesPanelVisualState for the open state. Both change-view paths record a pick and then
 * let the tab manager recompute, so a pick that does not fit the current selection falls back to
 * the automatic tab.
 */
using System;
using InteropDependencies.Effects;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.SelectionLogic;

namespace WPFPropertiesPanel.ViewModel
{
    public class PropertiesPanelViewChanger : ViewModelBase, IPropertiesPanelViewChanger
    {
        private ITimelineSelectionState _timelineSelectionState;
        private IPropertiesPanelVisualState _propertiesPanelVisualState;
        private ISelectedTabManager _selectedTabManager;
        private bool _scrollToBottom;

        public PropertiesPanelViewChanger(ITimelineSelectionState timelineSelectionState, IPropertiesPanelVisualState propertiesPanelVisualState, ISelectedTabManager selectedTabManager)
        {
            _timelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanelVisualState = propertiesPanelVisualState ?? throw new ArgumentNullException(nameof(propertiesPanelVisualState));
            _selectedTabManager = selectedTabManager ?? throw new ArgumentNullException(nameof(selectedTabManager));
        }

        public bool ScrollToBottom
        {
            get { return _scrollToBottom; }
            set { SetProperty(ref _scrollToBottom, value); }
        }

        public void OpenPropertiesPanelOnSelectionChange(UpdateUIEventArgs updateUIArgs)
        {
            if (updateUIArgs == null)
            {
                return;
            }

            // A media selection change takes precedence, and an effect change in the same args is
            // then ignored.
            if (updateUIArgs.MediaSelectionChanged)
            {
                OpenPropertiesForMediaSelection();
            }
            else if (updateUIArgs.EffectSelectionChanged)
            {
                OpenPropertiesForEffectSelection();
            }
        }

        private void OpenPropertiesForMediaSelection()
        {
            if (_timelineSelectionState.Multiselect)
            {
                //Do not open props panel on multiselect
                return;
            }

            // Only quick-properties and placeholder media open the panel; other single selections
            // leave it as it is.
            if (_timelineSelectionState.MediaWithQuickPropertiesSelected)
            {
                OpenPropertiesToMediaTab(MediaTabType.QuickProperties);
            }
            else if (_timelineSelectionState.PlaceholderMediaSelected)
            {
                OpenPropertiesToMediaTab(MediaTabType.Placeholder);
            }
        }

        private void OpenPropertiesForEffectSelection()
        {
            // Only a selected cursor effect opens the panel, and the tab is left unchanged.
            if (_timelineSelectionState.EffectsSelected.ContainsKey(EffectType.Cursor))
            {
                _propertiesPanelVisualState.IsPanelOpen = true;
            }
        }

        private void OpenPropertiesToMediaTab(MediaTabType mediaTabType)
        {
            _propertiesPanelVisualState.IsPanelOpen = true;
            ChangeMediaView(mediaTabType);
        }

        /// <summary>
        /// The pick must be stored before SetSelectedTab reads it through GetCurrentTab.
        /// </summary>
        public void ChangeMediaView(MediaTabType mediaTabType)
        {
            _selectedTabManager.SetManuallySelectedTab(mediaTabType);
            _selectedTabManager.SetSelectedTab();
        }

        public void ChangeMediaViewForEffect(EffectType effectType)
        {
            // The effect type is reduced to its category, which SetManuallySelectedTabForEffect
            // maps to a tab.
            var effectCat = EffectTypeHelper.EffectCategoryFromType(effectType);

            _selectedTabManager.SetManuallySelectedTabForEffect(effectCat);
            _selectedTabManager.SetSelectedTab();

            // Requests scrolling to the bottom for every effect type except Theme and
            // RemixAnimation.
            ScrollToBottom = effectType != EffectType.Theme && effectType != EffectType.RemixAnimation;

        }
    }
}
