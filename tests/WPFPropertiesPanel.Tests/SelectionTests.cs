/*
 * Checks how the selection picks the panel tab and when it opens the panel. SelectionState is
 * shared by SelectedTabManager, which chooses the tab in UpdateSelectedTabs, and by
 * PropertiesPanelViewChanger, which opens PropertiesPanelVisualStateViewModel and changes tabs for
 * effects. Each SelectedTabChanged is logged as the tab name, with " by user" added for a manual
 * pick, so tests can tell automatic changes from user ones.
 */
namespace WPFPropertiesPanel.Tests
{
    using System.Collections.Generic;
    using InteropDependencies.Effects;
    using Prism.Events;
    using WPFCommonFiles;
    using WPFCommonFiles.DataTypes;
    using WPFCommonFiles.Events;
    using WPFPropertiesPanel.SelectionLogic;
    using WPFPropertiesPanel.ViewModel;
    using Xunit;

    public class SelectionTests
    {
        /// <summary>
        /// One instance read by both the tab manager and the view changer, so a flag set here
        /// reaches both.
        /// </summary>
        private readonly SelectionState _selection = new SelectionState();
        private readonly EventAggregator _events = new EventAggregator();
        private readonly SelectedTabManager _tabs;
        private readonly PropertiesPanelVisualStateViewModel _panel;
        private readonly PropertiesPanelViewChanger _changer;
        private readonly List<string> _changes = new List<string>();

        public SelectionTests()
        {
            _tabs = new SelectedTabManager(_selection, new AvailableTabsState());
            _panel = new PropertiesPanelVisualStateViewModel(_events);
            _changer = new PropertiesPanelViewChanger(_selection, _panel, _tabs);
            // Casting the index to MediaTabType makes the log hold the tab's name, such as
            // "Behaviors by user".
            _tabs.SelectedTabChanged += (s, e) => _changes.Add((MediaTabType)e.SelectedTabIndex + (e.ManuallySelectingTab ? " by user" : ""));
        }

        private MediaTabType Tab => (MediaTabType)_tabs.SelectedTabIndex;

        /// <summary>
        /// Every flag defaults to false, so a call describes the whole selection and clears any
        /// kind it omits; the last four parameters become optional tabs in the update arguments.
        /// </summary>
        private void Select(bool visual = false, bool audio = false, bool annotation = false, bool textOnly = false, bool quick = false,
            bool placeholder = false, bool textTab = false, bool calloutTab = false, bool cursorTab = false, bool behaviorsTab = false)
        {
            _selection.VisualMediaSelected = visual;
            _selection.AudioMediaSelected = audio;
            _selection.AnnotationSelected = annotation;
            _selection.TextOnlyCalloutSelected = textOnly;
            _selection.MediaWithQuickPropertiesSelected = quick;
            _selection.PlaceholderMediaSelected = placeholder;
            // Called after all flags are set, so the tab is chosen from the complete selection.
            _tabs.UpdateSelectedTabs(new BasicEventArgs
            {
                HasCalloutText = textTab, ShowAnnotationTab = calloutTab, ShowBasicCursorProperties = cursorTab, ShowBehaviorsTab = behaviorsTab
            });
        }

        [Fact]
        public void ASelectionOpensThePanelOnTheTabItNeeds()
        {
            _selection.MediaWithQuickPropertiesSelected = true;
            _selection.Multiselect = true;
            _changer.OpenPropertiesPanelOnSelectionChange(new UpdateUIEventArgs { MediaSelectionChanged = true });
            // A multiselection does not open the panel, even with quick-properties media.
            Assert.False(_panel.IsPanelOpen);

            _selection.Multiselect = false;
            _changer.OpenPropertiesPanelOnSelectionChange(new UpdateUIEventArgs { MediaSelectionChanged = true, EffectSelectionChanged = true });
            // A single selection opens the panel on its QuickProperties tab.
            Assert.True(_panel.IsPanelOpen);
            Assert.Equal(MediaTabType.QuickProperties, Tab);

            _selection.MediaWithQuickPropertiesSelected = false;
            _selection.PlaceholderMediaSelected = true;
            // Closes the panel, so the next selection change has to open it again.
            _panel.TogglePropertiesCommand.Execute(null);
            Assert.False(_panel.IsPanelOpen);
            _changer.OpenPropertiesPanelOnSelectionChange(new UpdateUIEventArgs { MediaSelectionChanged = true });
            Assert.True(_panel.IsPanelOpen);
            // With the quick flag cleared, the placeholder tab is chosen.
            Assert.Equal(MediaTabType.Placeholder, Tab);
            // Only the two automatic changes are logged, and neither counts as a user pick.
            Assert.Equal(new[] { "QuickProperties", "Placeholder" }, _changes);
        }

        [Fact]
        public void OnlyACursorEffectOrAMarkerNameFocusOpensAClosedPanel()
        {
            _selection.EffectsSelected[EffectType.DropShadow] = 1;
            _changer.OpenPropertiesPanelOnSelectionChange(new UpdateUIEventArgs { EffectSelectionChanged = true });
            // A DropShadow effect and null arguments both leave the closed panel shut.
            _changer.OpenPropertiesPanelOnSelectionChange(null);
            Assert.False(_panel.IsPanelOpen);

            _selection.EffectsSelected[EffectType.Cursor] = 1;
            _changer.OpenPropertiesPanelOnSelectionChange(new UpdateUIEventArgs { EffectSelectionChanged = true });
            // A selected Cursor effect opens the panel without changing the tab.
            Assert.True(_panel.IsPanelOpen);
            Assert.Empty(_changes);

            _panel.IsPanelOpen = false;
            _events.GetEvent<FocusOnMarkerNameEvent>().Publish();
            // Publishing the marker-name focus event reopens the panel through the aggregator the
            // panel was given.
            Assert.True(_panel.IsPanelOpen);
        }

        [Fact]
        public void WithoutAChoiceTheSelectionPicksTheTabInPriorityOrder()
        {
            // Each following call drops the highest flag, tracing the order QuickProperties,
            // Placeholder, Text, Callout, VisualEffects, AudioEffects, Default.
            Select(visual: true, audio: true, annotation: true, textOnly: true, quick: true, placeholder: true);
            Assert.Equal(MediaTabType.QuickProperties, Tab);
            Select(visual: true, audio: true, annotation: true, textOnly: true, placeholder: true);
            Assert.Equal(MediaTabType.Placeholder, Tab);
            Select(visual: true, audio: true, annotation: true, textOnly: true);
            Assert.Equal(MediaTabType.Text, Tab);
            Select(visual: true, audio: true, annotation: true);
            Assert.Equal(MediaTabType.Callout, Tab);
            Select(visual: true, audio: true);
            Assert.Equal(MediaTabType.VisualEffects, Tab);
            Select(audio: true);
            Assert.Equal(MediaTabType.AudioEffects, Tab);
            Select();
            Assert.Equal(MediaTabType.Default, Tab);

            // With visual and audio media and every optional tab shown, there is no room for the
            // quick-properties or placeholder tab.
            Select(visual: true, audio: true, quick: true, placeholder: true, textTab: true, calloutTab: true, cursorTab: true, behaviorsTab: true);
            // All optional tabs plus visual and audio media fill the container, so the choice
            // falls back to VisualEffects.
            Assert.True(_tabs.IsTabContainerAlreadyFull);
            Assert.Equal(MediaTabType.VisualEffects, Tab);
            // None of these changes counts as a user pick.
            Assert.DoesNotContain(_changes, c => c.EndsWith("by user"));
        }

        [Fact]
        public void TheUsersTabWinsWhileTheSelectionAllowsIt()
        {
            Select(visual: true, behaviorsTab: true);
            // Setting the index directly counts as a manual pick; _changes[0] is the change made
            // by Select.
            _tabs.SelectedTabIndex = (int)MediaTabType.Behaviors;
            Assert.Equal("Behaviors by user", _changes[1]);

            Select(visual: true, audio: true, behaviorsTab: true);
            // The user's tab is kept while the selection still offers it.
            Assert.Equal(MediaTabType.Behaviors, Tab);
            Select(audio: true);
            // Without the behaviours tab, the priority order takes over again.
            Assert.Equal(MediaTabType.AudioEffects, Tab);
            Select(visual: true);
            Assert.Equal(MediaTabType.VisualEffects, Tab);
            Select(visual: true, behaviorsTab: true);
            // Once the tab is offered again, the remembered pick returns.
            Assert.Equal(MediaTabType.Behaviors, Tab);

            // Forgets the user's pick, so the same selection now gets VisualEffects.
            _tabs.ResetManuallySelectedTab();
            Select(visual: true, behaviorsTab: true);
            Assert.Equal(MediaTabType.VisualEffects, Tab);
        }

        [Fact]
        public void PickingAnEffectShowsTheTabOfItsCategory()
        {
            Select(visual: true, audio: true, cursorTab: true);
            // A cursor effect goes to the BasicCursor tab and asks for a scroll to the bottom.
            _changer.ChangeMediaViewForEffect(EffectType.CursorHighlight);
            Assert.Equal(MediaTabType.BasicCursor, Tab);
            Assert.True(_changer.ScrollToBottom);

            _changer.ChangeMediaViewForEffect(EffectType.AudioCompression);
            Assert.Equal(MediaTabType.AudioEffects, Tab);

            _changer.ChangeMediaViewForEffect(EffectType.Theme);
            Assert.Equal(MediaTabType.VisualEffects, Tab);
            // A Theme goes to VisualEffects and clears the scroll request.
            Assert.False(_changer.ScrollToBottom);

            _changer.ChangeMediaView(MediaTabType.Text);
            // Text is not among the shown tabs, so this request changes nothing; AudioEffects is
            // shown, so the next request does.
            Assert.Equal(MediaTabType.VisualEffects, Tab);
            _changer.ChangeMediaView(MediaTabType.AudioEffects);
            Assert.Equal(MediaTabType.AudioEffects, Tab);
        }
    }
}
