/*
 * Checks BehaviorsViewModel and its sections against a panel that maps behaviour ids 1 and 3 to
 * one type and id 2 to another. Tests cover how sections group behaviours and prefer timeline
 * selections, and how host updates and bypass state reach each section. They also cover how
 * control blocks turn value edits, reverts and style picks into behaviour writes for every id in
 * the section, mostly bracketed as one edit. FadeSection, Block and Selection build the shared
 * inputs, and Calls holds the host calls the tests compare.
 */
namespace WPFPropertiesPanel.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using InteropDependencies;
    using InteropDependencies.Effects;
    using WPFCommonFiles;
    using WPFPropertiesPanel.ViewModel.Behaviors;
    using Xunit;

    public class BehaviorTests : EffectViewModelTests
    {
        // Two behaviour types (values outside the enum), so that the sections' grouping by type shows.
        private const EffectType Fade = (EffectType)101;
        private const EffectType Pulse = (EffectType)102;

        /// <summary>
        /// Ids 1 and 3 share Fade, so they end up in one section and id 2 in another.
        /// </summary>
        private readonly Dictionary<long, EffectType> _types = new Dictionary<long, EffectType> { [1] = Fade, [2] = Pulse, [3] = Fade };
        private readonly BehaviorsViewModel _behaviors;

        public BehaviorTests()
        {
            // The editor's panel answers each behaviour id's type.
            _panel.Answer = (name, args) => name == "EffectTypeFromId" ? (object)_types[((ObjectId)args[0]).Value] : null;
            _behaviors = new BehaviorsViewModel(_panel.Panel, _modifier, _host, _host, _host, _setters, _selection, _host);
        }

        /// <summary>
        /// Each section as its behaviour ids joined by commas, for example "1,3" for the Fade
        /// section.
        /// </summary>
        private IEnumerable<string> Sections => _behaviors.BehaviorSections.Select(s => string.Join(",", s.BehaviorIdList));

        [Fact]
        public void SectionsGroupTheBehavioursOfOneTypeAndPreferThoseSelectedOnTheTimeline()
        {
            _panel.Returns["IsAllEffectsOfTypeBypassed"] = true;
            _behaviors.PopulateBehaviorSections(Selection(new long[0], 1, 2, 3));
            // With nothing selected on the timeline, all three media behaviours are shown, and the
            // Fade section holding 1 and 3 comes first.
            Assert.Equal(new[] { "1,3", "2" }, Sections);
            Assert.All(_behaviors.BehaviorSections, s => Assert.True(s.BypassableEffectViewModel.IsBypassed));

            var sections = _behaviors.BehaviorSections;
            _behaviors.PopulateBehaviorSections(Selection(new long[0], 1, 2, 3));
            // Populating again with the same selection keeps the same collection instance instead
            // of building a new one.
            Assert.Same(sections, _behaviors.BehaviorSections);

            _behaviors.PopulateBehaviorSections(Selection(new long[] { 2 }, 1, 2, 3));
            // Once behaviour 2 is selected on the timeline, only its section remains.
            Assert.Equal(new[] { "2" }, Sections);
        }

        [Fact]
        public void AHostUpdateReachesEachSectionWithOnlyItsOwnBehaviours()
        {
            _behaviors.PopulateBehaviorSections(Selection(new long[0], 1, 2, 3));
            var received = new List<string>();
            foreach (var section in _behaviors.BehaviorSections)
            {
                section.UpdatePropertiesEvent += (s, e) => received.Add(string.Join(",", e.BehaviorPropertyArgsList.Select(a => a.BehaviorId)));
            }

            _panel.Returns["IsAllEffectsOfTypeBypassed"] = true;
            // The ids arrive as 3, 2, 1, yet each section hears only its own ids, in the order 1,
            // 3 for Fade; the bypass state is also refreshed from the panel.
            _behaviors.UpdateBehaviorProperties(new[] { 3L, 2, 1 }.Select(id => new BehaviorPropertyArgs { BehaviorId = new ObjectId(id) }).ToList());
            Assert.Equal(new[] { "1,3", "2" }, received);
            Assert.All(_behaviors.BehaviorSections, s => Assert.True(s.BypassableEffectViewModel.IsBypassed));
        }

        [Fact]
        public void ABlockEditReachesEveryBehaviourOfItsSectionInHostUnitsAsOneEditButAHostRefreshWritesNothing()
        {
            var section = FadeSection();
            var offset = Block(section, SubBehaviorType.In, BehaviorAttributeType.RandomOffset);
            // Angle units make this block convert degrees to radians before writing.
            var rotation = new BehaviorControlBlockViewModel(SubBehaviorType.Out, "rotation", section, "Rotation", -360, 360, false, true, false,
                section.HistoryFreezer, section.ProjectEditRateProvider, section.GetPropertySetterProvider) { ParameterUnitType = ParameterUnitType.Angle };

            // Offset 0.5 reaches the host as attribute Offset with value 15, written for both
            // behaviours 1 and 3 inside one Behavior edit.
            offset.Value = 0.5;
            rotation.Value = 90;
            // 90 degrees is about 1.5708 radians, formatted with the invariant culture to match
            // the call text.
            var radians = Convert.ToString(90 * Math.PI / 180, CultureInfo.InvariantCulture);
            Assert.Equal(new[]
            {
                "StartControlEdit Behavior",
                $"ChangeBehaviorAttributeValue 1 {SubBehaviorType.In} {BehaviorAttributeType.Offset} 15",
                $"ChangeBehaviorAttributeValue 3 {SubBehaviorType.In} {BehaviorAttributeType.Offset} 15",
                "EndControlEdit Behavior False",
                "StartControlEdit Behavior",
                $"ChangeBehaviorDoublePropertyValue 1 {SubBehaviorType.Out} rotation {radians} Full",
                $"ChangeBehaviorDoublePropertyValue 3 {SubBehaviorType.Out} rotation {radians} Full",
                "EndControlEdit Behavior False"
            }, Calls);

            Calls.Clear();
            // While the section is updating from the host, a value change is kept locally and
            // nothing is written.
            section.IsUpdating = true;
            offset.Value = 1.5;
            Assert.Equal(1.5, offset.Value);
            Assert.Empty(Calls);
        }

        [Fact]
        public void RevertsSendTheHostsDefaultsBackAndASectionRevertIsOneEdit()
        {
            var section = FadeSection();
            var darkness = Block(section, SubBehaviorType.Out, BehaviorAttributeType.DurationInPercent);
            section.OutTabControlBlocks.Add(darkness);

            // With a default of -2.0 the revert writes nothing, as the empty Calls shows.
            _panel.Returns["GetDefaultBehaviorAttributeValue"] = -2.0;
            darkness.RevertValue();
            Assert.Empty(Calls);

            _panel.Returns["GetDefaultBehaviorAttributeValue"] = 90.0;
            _panel.Returns["GetDefaultSubBehaviorName"] = "fade";
            section.RevertCommand.Execute(null);
            // The section revert resets each tab's sub-behaviour to the default name and writes
            // the darkness default of 90 for both ids, all inside one TextInput edit. Distinct
            // drops repeated identical calls before the comparison.
            var write = $"ChangeBehaviorAttributeValue {{0}} {SubBehaviorType.Out} {BehaviorAttributeType.Darkness} 90";
            var expected = new[] { SubBehaviorType.In, SubBehaviorType.Center, SubBehaviorType.Out }
                .SelectMany(type => new[] { 1, 3 }.Select(id => $"ChangeSubBehavior {id} {type} fade"))
                .Concat(new[] { string.Format(write, 1), string.Format(write, 3) });
            Assert.Equal(new[] { "StartControlEdit TextInput" }.Concat(expected).Concat(new[] { "EndControlEdit TextInput False" }), Calls.Distinct());
        }

        [Fact]
        public void AStyleFromTheEditorsLibraryIsOfferedAndPickingItChangesEveryBehaviourOfTheSectionAsOneEdit()
        {
            var section = FadeSection();
            var style = Block(section, SubBehaviorType.In, BehaviorAttributeType.TypeStyle);
            _panel.Returns["GetBehaviorLibrary"] = new[] { "none", "fade" };

            style.PopulateStyleComboBox();
            // Library entries are shown capitalised, so "fade" appears as Fade.
            Assert.Equal(new[] { "None", "Fade" }, style.FirstTierItems.Select(i => i.DisplayName));

            // Picking Fade writes that sub-behaviour to ids 1 and 3 in one Behavior edit.
            style.FirstTierItems[1].FirstTierItemSelectedCommand.Execute(null);
            Assert.Equal(new[]
            {
                "StartControlEdit Behavior",
                $"ChangeSubBehavior 1 {SubBehaviorType.In} fade",
                $"ChangeSubBehavior 3 {SubBehaviorType.In} fade",
                "EndControlEdit Behavior False"
            }, Calls);
        }

        /// <summary>
        /// Leaves the Fade section (ids 1 and 3) first and clears any calls that populating left
        /// behind.
        /// </summary>
        private BehaviorSectionViewModel FadeSection()
        {
            _behaviors.PopulateBehaviorSections(Selection(new long[0], 1, 2, 3));
            Calls.Clear();
            return _behaviors.BehaviorSections[0];
        }

        // Built as the section's view builds its rows.
        private static BehaviorControlBlockViewModel Block(BehaviorSectionViewModel section, SubBehaviorType type, BehaviorAttributeType attribute) =>
            new BehaviorControlBlockViewModel(type, attribute, section, attribute.ToString(), 0, 100, false, true, false,
                section.HistoryFreezer, section.ProjectEditRateProvider, section.GetPropertySetterProvider);

        /// <summary>
        /// The first list is the timeline selection, and the rest are the behaviours on the
        /// selected media.
        /// </summary>
        private static EffectSelectionArgs Selection(long[] selected, params long[] onMedia) => new EffectSelectionArgs
        {
            ListBehaviorsSelected = selected.Select(id => new ObjectId(id)).ToList(),
            ListBehaviorsOnSelectedMedia = onMedia.Select(id => new ObjectId(id)).ToList()
        };
    }
}
