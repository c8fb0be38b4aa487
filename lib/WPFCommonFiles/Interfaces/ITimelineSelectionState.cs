/*
 * Holds the timeline selection as settable flags for each kind of selected item (annotation, audio
 * or visual media, transition, marker, multiselect). Effect and behavior counts are kept in
 * dictionaries keyed by EffectType. The three Update methods take selection arguments for effects,
 * behaviors and quizzes.
 */
namespace WPFCommonFiles.Interfaces
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using InteropDependencies.Effects;
    using WPFCommonFiles.Transitions.Data;
    using WPFCommonFiles.ViewModel;

    /// <summary>
    /// What is selected on the timeline, which decides the panel's tabs and sections.
    /// </summary>
    public interface ITimelineSelectionState
    {
        bool AnnotationSelected { get; set; }

        bool AudioMediaSelected { get; set; }

        bool VisualMediaSelected { get; set; }

        bool UnsupportedMediaSelected { get; set; }

        bool PlaceholderMediaSelected { get; set; }

        bool MediaWithQuickPropertiesSelected { get; set; }

        bool Multiselect { get; set; }

        /// <summary>
        /// Unlike the selection flags around it, this flag is get-only, so the implementer works it
        /// out and callers cannot set it.
        /// </summary>
        bool TextOnlyCalloutSelected { get; }

        bool ShowAllEffectsOnMedia { get; set; }

        /// <summary>
        /// The count dictionaries are get-only, so callers change their entries and never replace
        /// the dictionary itself.
        /// </summary>
        Dictionary<EffectType, int> EffectsSelected { get; }

        Dictionary<EffectType, int> EffectsSelectedTotal { get; }

        Dictionary<EffectType, int> BehaviorsSelectedTotal { get; }

        string TransitionName { get; set; }

        Transition Transition { get; set; }

        bool TransitionSelected { get; set; }

        bool MarkerSelected { get; set; }

        ObservableCollection<PropertiesPanelMarkerViewModel> SelectedMarkers { get; }

        void UpdateEffectSelectionProperties(EffectSelectionArgs args);

        void UpdateBehaviorSelectionProperties(EffectSelectionArgs args);

        void UpdateQuizSelectionProperties(QuizSelectionArgs args);
    }
}
