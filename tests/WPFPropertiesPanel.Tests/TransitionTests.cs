/*
 * Checks TransitionsViewModel over a stub ITransitionManager that holds a "fade" transition plus
 * one transition per TransitionCategory. Picking a kind sends its internal name to the host and
 * stores it on TimelineSelectionState. The option properties send calls only for a new definite
 * value, and the panel double records those calls as strings.
 */
namespace WPFPropertiesPanel.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Prism.Events;
    using WPFCommonFiles.Interfaces;
    using WPFCommonFiles.Transitions.Data;
    using WPFPropertiesPanel.SelectionLogic;
    using WPFPropertiesPanel.ViewModel.Annotations;
    using WPFPropertiesPanel.ViewModel.Transitions;
    using Xunit;

    public class TransitionTests
    {
        private readonly PanelDouble _host = new PanelDouble();
        private readonly TimelineSelectionState _selection;
        private readonly TransitionsViewModel _transitions;

        public TransitionTests()
        {
            _selection = new TimelineSelectionState(new CalloutSelectionStateViewModel(), _host.Panel, new EventAggregator());
            var manager = new Manager();
            // Together with the loop's entry, this gives Fades two kinds, shown as "Fade" and
            // "Fades".
            manager.Transitions.Add(new Transition { Name = "fade", DisplayName = "Fade", Category = TransitionCategory.Fades });
            // One transition in every category: each must have a shown name.
            foreach (TransitionCategory category in Enum.GetValues(typeof(TransitionCategory)))
            {
                // Internal names are "t" plus the category, such as "tFades".
                manager.Transitions.Add(new Transition { Name = "t" + category, DisplayName = category.ToString(), Category = category });
            }

            _transitions = new TransitionsViewModel(_host.Panel, _selection, manager);
        }

        [Fact]
        public void PickingAKindSendsItsNameToTheHostOnceThroughTheSelection()
        {
            var names = _transitions.TransitionCategoryOptions.Select(c => c.StringVal).ToList();
            // There is one option per category, each with a distinct shown name, listed in sorted
            // order.
            Assert.Equal(Enum.GetValues(typeof(TransitionCategory)).Length, names.Distinct().Count());
            Assert.Equal(names.OrderBy(n => n), names);
            var fades = _transitions.TransitionCategoryOptions.Single(c => c.CategoryVal == TransitionCategory.Fades);
            Assert.Equal(new[] { "Fade", "Fades" }, fades.TransitionKindOptions.Select(k => k.StringVal));

            fades.TransitionKindOptions[1].SetTransitionKindSelectedCommand.Execute(null);
            // Repeating the same pick sends no second call.
            fades.TransitionKindOptions[1].SetTransitionKindSelectedCommand.Execute(null);
            fades.TransitionKindOptions[0].SetTransitionKindSelectedCommand.Execute(null);

            Assert.Equal(new[] { "ChangeTransitionName tFades", "ChangeTransitionName fade" }, _host.Calls);
            // The selection stores the internal name, not the shown one.
            Assert.Equal("fade", _selection.TransitionName);
        }

        [Fact]
        public void OptionsAndCommandsReachTheHostAndAMixedOptionSendsNothing()
        {
            _transitions.UseTrimmedContent = true;
            // A repeated true sends only once, and null, the mixed value, sends nothing.
            _transitions.UseTrimmedContent = true;
            _transitions.UseTrimmedContent = null;
            _transitions.IsReversed = false;
            _transitions.IsReversed = null;
            // Setting IsBypassed sends no call by itself; the command sends one.
            _transitions.IsBypassed = true;
            _transitions.SetBypassAttributeValuesCommand.Execute(null);
            _transitions.RemoveTransitionsCommand.Execute(null);

            Assert.Equal(new[] { "ChangeTransitionStyle True", "ChangeTransitionReverseFlag False", "SetTransitionBypassAttributeValues False", "RemoveTransitions" }, _host.Calls);
        }

        /// <summary>
        /// A minimal manager: the public list lets the constructor add transitions, and the
        /// explicit implementation hands the same list to the view model.
        /// </summary>
        private class Manager : ITransitionManager
        {
            public List<Transition> Transitions { get; } = new List<Transition>();

            IEnumerable<Transition> ITransitionManager.Transitions => Transitions;
        }
    }
}
