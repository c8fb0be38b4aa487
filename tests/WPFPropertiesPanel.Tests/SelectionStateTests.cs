/*
 * Checks TimelineSelectionState, which turns media, effect, behaviour, transition, marker and quiz
 * selections into the flags the panel view binds to. It also checks the marker and quiz row view
 * models, which send edits to the host. Each test gets a fresh state wired to the panel double and
 * a real Prism EventAggregator, and the constructor records every PropertyChanged name in _raised
 * so tests can check what was announced. Host traffic is checked as the strings the double
 * collects in Calls, and its IsUIUpdating entry separates values copied in by the panel from edits
 * that must be sent. Counts and Effects build the selection arguments the update methods take.
 */
namespace WPFPropertiesPanel.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using InteropDependencies;
    using InteropDependencies.Effects;
    using Prism.Events;
    using WPFCommonFiles;
    using WPFCommonFiles.DataTypes;
    using WPFCommonFiles.Effects;
    using WPFCommonFiles.Events;
    using WPFCommonFiles.Helpers;
    using WPFCommonFiles.ViewModel;
    using WPFPropertiesPanel.Interfaces;
    using WPFPropertiesPanel.SelectionLogic;
    using WPFPropertiesPanel.ViewModel;
    using WPFPropertiesPanel.ViewModel.Annotations;
    using Xunit;

    public class SelectionStateTests
    {
        /// <summary>
        /// Stands in for the host panel: the tests set entries in Returns by member name, pass
        /// Panel to each view model and compare the recorded Calls strings.
        /// </summary>
        private readonly PanelDouble _host = new PanelDouble();
        /// <summary>
        /// A real aggregator, so the marker-focus test can publish FocusOnMarkerNameEvent and the
        /// state given this aggregator can react to it.
        /// </summary>
        private readonly EventAggregator _events = new EventAggregator();
        private readonly TimelineSelectionState _state;
        /// <summary>
        /// Property names in the order they were raised; tests clear it right before the step whose
        /// announcements they check, so earlier updates can't satisfy the assertion.
        /// </summary>
        private readonly List<string> _raised = new List<string>();

        public SelectionStateTests()
        {
            // xUnit constructs the class once per test, so every test starts from an unselected
            // state and an empty _raised.
            _state = new TimelineSelectionState(new CalloutSelectionStateViewModel(), _host.Panel, _events);
            _state.PropertyChanged += (s, e) => _raised.Add(e.PropertyName);
        }

        /// <summary>
        /// Builds a type-to-count map; with no arguments it is empty, which the tests use as no
        /// selection, and a repeated type makes ToDictionary throw.
        /// </summary>
        private static Dictionary<EffectType, int> Counts(params (EffectType Type, int Count)[] counts) => counts.ToDictionary(c => c.Type, c => c.Count);

        /// <summary>
        /// Fills the effect and the behaviour fields from the same two maps, so one argument object
        /// can go to either update method; a null map becomes empty. For example
        /// Effects(Counts((EffectType.Glow, 1))) means one Glow selected and nothing on the media.
        /// </summary>
        private static EffectSelectionArgs Effects(Dictionary<EffectType, int> selected = null, Dictionary<EffectType, int> onMedia = null) => new EffectSelectionArgs
        {
            EffectsSelected = selected ?? Counts(), EffectsOnSelectedMedia = onMedia ?? Counts(),
            BehaviorsSelected = selected ?? Counts(), BehaviorsOnSelectedMedia = onMedia ?? Counts()
        };

        [Fact]
        public void NothingIsSelectedOnlyWhileEveryKindOfSelectionIsClear()
        {
            // Setters for the five kinds the state counts as media.
            var media = new Action<bool>[]
            {
                v => _state.AnnotationSelected = v, v => _state.AudioMediaSelected = v, v => _state.VisualMediaSelected = v,
                v => _state.UnsupportedMediaSelected = v, v => _state.PlaceholderMediaSelected = v
            };
            // Setters for selections that are not media; passing false clears each one with empty
            // counts or zero quizzes.
            var others = new Action<bool>[]
            {
                v => _state.UpdateEffectSelectionProperties(Effects(v ? Counts((EffectType.Glow, 1)) : null)),
                v => _state.UpdateBehaviorSelectionProperties(Effects(v ? Counts((EffectType.Behavior, 1)) : null)),
                v => _state.TransitionSelected = v, v => _state.MarkerSelected = v,
                v => _state.UpdateQuizSelectionProperties(new QuizSelectionArgs { NumQuizzesSelected = v ? 1 : 0 })
            };

            Assert.True(_state.NothingSelected);
            // Each kind is set alone and cleared again before the next, so NothingSelected is
            // tested against one kind at a time.
            foreach (var select in media.Concat(others))
            {
                _raised.Clear();
                select(true);
                Assert.False(_state.NothingSelected);
                // Contains compares delegate references, so MediaSelected must be true for the
                // five media setters and false for effects, behaviours, transitions, markers and
                // quizzes.
                Assert.Equal(media.Contains(select), _state.MediaSelected);
                // The view only re-reads NothingSelected if it is announced, so every kind of
                // selection must raise it.
                Assert.Contains(nameof(_state.NothingSelected), _raised);
                select(false);
                Assert.True(_state.NothingSelected);
            }
        }

        [Fact]
        public void AnEffectSectionShowsWhenSelectedOrWhenShowAllIsOnAndTheMediaHasIt()
        {
            // One Shadow is selected, while Glow, NoiseRemoval and ClickHighlight are only on the
            // selected media; the assertions below show that Shadow drives the drop-shadow section
            // and ClickHighlight the left-click-rings section.
            var args = Effects(Counts((EffectType.Shadow, 1)), Counts((EffectType.Glow, 1), (EffectType.NoiseRemoval, 1), (EffectType.ClickHighlight, 1)));
            args.MultipleAudioEffectsSelected = true;
            args.MultipleVisualEffectsOnSelectedMedia = true;
            args.UnsupportedEffectOnSelectedMedia = true;
            _state.UpdateEffectSelectionProperties(args);
            // Every section's flag is re-read by the view after a selection update.
            var sections = typeof(TimelineSelectionState).GetProperties().Select(p => p.Name).Where(n => n.StartsWith("Show") && n.EndsWith("Properties"));
            // sections is a deferred query over every Show…Properties property, so an empty Except
            // means each of them was raised.
            Assert.Empty(sections.Except(_raised));

            Assert.True(_state.ShowDropShadowProperties && _state.ShowMultipleAudioEffectsText);
            // With ShowAllEffectsOnMedia off, effects that are only present on the media stay
            // hidden.
            Assert.False(_state.ShowGlowProperties || _state.ShowNoiseRemovalProperties || _state.ShowLeftClickRingsProperties);
            // The on-media flags for multiple visual effects and unsupported effects are hidden
            // the same way, while the selected multiple-audio flag shows.
            Assert.False(_state.ShowMultipleVisualEffectsText || _state.ShowUnsupportedEffectProperties);
            // Selected effects with no selected behaviour show the effects panel alone.
            Assert.True(_state.ShowEffectsPanel);
            Assert.False(_state.ShowBehaviorsPanel);

            _raised.Clear();
            // The switch adds the on-media sections to the selected ones; ColorTint and
            // RightClickRings, which are neither selected nor on the media, stay hidden.
            _state.ShowAllEffectsOnMedia = true;
            Assert.True(_state.ShowGlowProperties && _state.ShowNoiseRemovalProperties && _state.ShowLeftClickRingsProperties);
            Assert.True(_state.ShowMultipleVisualEffectsText && _state.ShowUnsupportedEffectProperties);
            Assert.False(_state.ShowColorTintProperties || _state.ShowRightClickRingsProperties);
            // Every section's flag is re-read by the view when the switch flips.
            Assert.Empty(sections.Except(_raised));

            // A selected behaviour takes the panel from the effects.
            _raised.Clear();
            _state.UpdateBehaviorSelectionProperties(Effects(Counts((EffectType.Behavior, 1))));
            Assert.True(_state.ShowBehaviorsPanel);
            Assert.False(_state.ShowEffectsPanel);
            // Both panel flags change, so both must be announced.
            Assert.Contains(nameof(_state.ShowEffectsPanel), _raised);
            Assert.Contains(nameof(_state.ShowBehaviorsPanel), _raised);
        }

        [Fact]
        public void EffectTotalsAddTheSelectedAndOnMediaCountsOfEachTypeAndDropStaleOnes()
        {
            // Every effect type outside the behaviour category; each has a zero total before any
            // update.
            var nonBehaviors = Enum.GetValues(typeof(EffectType)).Cast<EffectType>().Where(t => EffectTypeHelper.EffectCategoryFromType(t) != EffectCategory.Behavior);
            Assert.All(nonBehaviors, t => Assert.Equal(0, _state.EffectsSelectedTotal[t]));
            Assert.Equal(0, _state.NumberOfUnsupportedEffectsSelected);

            // Shadow 1 selected plus DropShadow 2 on the media land in one DropShadow total of 3.
            // Unsupported counts Theme 1 + RemixAnimation 1 + InvalidEffect 2 = 4, while Theme
            // still keeps its own total of 1.
            _state.UpdateEffectSelectionProperties(Effects(Counts((EffectType.Shadow, 1), (EffectType.Theme, 1)),
                Counts((EffectType.DropShadow, 2), (EffectType.RemixAnimation, 1), (EffectType.InvalidEffect, 2))));
            Assert.Equal(3, _state.EffectsSelectedTotal[EffectType.DropShadow]);
            Assert.Equal(1, _state.EffectsSelectedTotal[EffectType.Theme]);
            Assert.Equal(0, _state.EffectsSelectedTotal[EffectType.Glow]);
            // Themes, templates and types the panel does not know count as unsupported.
            Assert.Equal(4, _state.NumberOfUnsupportedEffectsSelected);

            // Behaviour totals take behaviour types only, and leave the effect totals alone.
            _state.UpdateBehaviorSelectionProperties(Effects(Counts((EffectType.Glow, 1), (EffectType.Behavior, 1)), Counts((EffectType.Behavior, 2))));
            // 1 selected plus 2 on the media gives 3; the Glow passed in is not a behaviour, so it
            // gets no key.
            Assert.Equal(3, _state.BehaviorsSelectedTotal[EffectType.Behavior]);
            Assert.DoesNotContain(EffectType.Glow, _state.BehaviorsSelectedTotal.Keys);
            // Effects() also put Glow in EffectsSelected, yet the behaviour update leaves the
            // effect total at 0.
            Assert.Equal(0, _state.EffectsSelectedTotal[EffectType.Glow]);

            // An empty update zeroes the earlier totals instead of keeping stale counts.
            _state.UpdateEffectSelectionProperties(Effects());
            Assert.Equal(0, _state.EffectsSelectedTotal[EffectType.DropShadow]);
            Assert.Equal(0, _state.NumberOfUnsupportedEffectsSelected);
        }

        /// <summary>
        /// Each row gives the blocked flag and the quiz count, then the expected blocked, single
        /// and multiple flags. A blocked single quiz shows only blocked, three quizzes show
        /// multiple, and zero shows none.
        /// </summary>
        [Theory]
        [InlineData(false, 1, false, true, false)]
        [InlineData(true, 1, true, false, false)]
        [InlineData(false, 3, false, false, true)]
        [InlineData(false, 0, false, false, false)]
        public void AQuizSelectionIsBlockedSingleOrMultiple(bool blocked, int quizzes, bool showBlocked, bool showSingle, bool showMultiple)
        {
            // Starts from a blocked two-quiz selection, so each row must overwrite every flag the
            // earlier update set.
            _state.UpdateQuizSelectionProperties(new QuizSelectionArgs { IsSelectedQuizBlocked = true, NumQuizzesSelected = 2 });
            _state.UpdateQuizSelectionProperties(new QuizSelectionArgs { IsSelectedQuizBlocked = blocked, NumQuizzesSelected = quizzes });
            Assert.Equal(new[] { showBlocked, showSingle, showMultiple }, new[] { _state.BlockedQuizSelected, _state.SingleQuizSelected, _state.MultipleQuizzesSelected });
            // No quizzes and nothing else selected leaves NothingSelected true; any quiz clears
            // it.
            Assert.Equal(quizzes == 0, _state.NothingSelected);
        }

        [Fact]
        public void FocusingTheMarkerNameFocusesItOnlyWhenExactlyOneMarkerIsSelected()
        {
            // Two marker rows, ids 1 and 2, that share the second ObjectId 9.
            var first = new PropertiesPanelMarkerViewModel(_host.Panel, new ObjectId(1), new ObjectId(9), "Intro", 1);
            var second = new PropertiesPanelMarkerViewModel(_host.Panel, new ObjectId(2), new ObjectId(9), "Outro", 2);
            _state.SelectedMarkers = new ObservableCollection<PropertiesPanelMarkerViewModel> { first, second };
            _events.GetEvent<FocusOnMarkerNameEvent>().Publish();
            // With two markers selected, the focus request is ignored.
            Assert.False(first.IsMarkerNameFocused || second.IsMarkerNameFocused);

            // Removing from the same collection, without assigning a new one, must be enough for
            // the next request to see a single marker.
            _state.SelectedMarkers.Remove(first);
            _events.GetEvent<FocusOnMarkerNameEvent>().Publish();
            Assert.True(second.IsMarkerNameFocused);
            Assert.False(first.IsMarkerNameFocused);
        }

        [Fact]
        public void ATypedMarkerNameRenamesTheMarkerAndANameCopiedInIsNotSentBack()
        {
            var marker = new PropertiesPanelMarkerViewModel(_host.Panel, new ObjectId(1), new ObjectId(9), "Intro", 1);

            // The editor's update reuses the row for another marker, name first, as the panel
            // view model copies it in.
            _host.Returns["IsUIUpdating"] = true;
            // Neither the copied name nor the new id sends anything while IsUIUpdating is true.
            marker.MarkerName = "Outro";
            marker.MarkerId = new ObjectId(2);
            Assert.Empty(_host.Calls);

            _host.Returns["IsUIUpdating"] = false;
            marker.MarkerName = "Credits";
            // The rename is sent with the id that was set last, 2, and the second id 9, so the
            // call reads the row's ids at the moment it is sent.
            Assert.Equal(new[] { "SetMarkerName 2 9 Credits" }, _host.Calls);
        }

        [Fact]
        public void QuizQuestionAndAnswerEditsReachTheEditorWithTheirIndexesAndValuesCopiedInDoNot()
        {
            // Values the double returns during setup; while IsUIUpdating is true, none of the
            // values set below may reach the host.
            _host.Returns["GetMaxAnswers"] = 5;
            _host.Returns["IsUIUpdating"] = true;
            var question = new QuizQuestion(_host.Panel, PanelDouble.Fake<IQuizInfoProvider>(), 1)
            {
                SelectedQuestionType = QuestionType.MultipleChoice, QuestionText = "Sky?", DisplayFeedback = true,
                CorrectFeedback = "Right", IncorrectFeedback = "Wrong", IsQuestionTrue = true
            };
            question.QuestionAnswers.Add(new QuestionAnswers(_host.Panel, question, 0) { AnswerText = "Red", IsCorrect = true });
            question.QuestionAnswers.Add(new QuestionAnswers(_host.Panel, question, 1) { AnswerText = "Blue" });
            // Appends the add row after the two answers; the test uses it as index 2.
            question.EnsureAddAnswerItem();
            Assert.Empty(_host.Calls);

            _host.Returns["IsUIUpdating"] = false;
            // With IsUIUpdating false, each change sends one call carrying the question index 1.
            question.SelectedQuestionType = QuestionType.TrueFalse;
            question.QuestionText = "Blue sky?";
            question.IsQuestionTrue = false;
            question.DisplayFeedback = false;
            question.CorrectFeedback = "Yes";
            question.IncorrectFeedback = "No";
            // Answer calls carry the question index first, then the answer index 1.
            question.QuestionAnswers[1].AnswerText = "Azure";
            question.QuestionAnswers[1].IsCorrect = true;

            // The trailing row's tick waits for its text, which adds the answer.
            question.QuestionAnswers[2].IsCorrect = true;
            // Setting the trailing row's text sends a single AddQuizAnswer with that text and the
            // earlier tick, and no SetQuizAnswerCorrect for index 2.
            question.QuestionAnswers[2].AnswerText = "Cyan";
            // The calls arrive in the order of the edits, and the setup values produce none.
            Assert.Equal(new[]
            {
                "SetQuizQuestionType 1 TrueFalse", "SetQuizQuestionText 1 Blue sky?", "SetQuizQuestionIsTrue 1 False",
                "SetQuizQuestionDisplayFeedback 1 False", "SetQuizQuestionCorrectFeedback 1 Yes", "SetQuizQuestionIncorrectFeedback 1 No",
                "SetQuizAnswerText 1 1 Azure", "SetQuizAnswerCorrect 1 1 True", "AddQuizAnswer 1 Cyan True"
            }, _host.Calls);
        }
    }
}
