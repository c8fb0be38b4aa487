/*
 * Groups the report into typed sub-blocks for each feature area, plus per-property maps keyed by
 * PropertyType for plain int, double and string values, and lists that name which properties are
 * indeterminate or revertable. It has no logic: every member is a settable property that the
 * sender fills and the panel reads.
 */
namespace WPFCommonFiles
{
    using System;
    using System.Collections.Generic;
    using InteropDependencies.PropertiesPanel;

    /// <summary>
    /// The editor's report of the selection: every value the properties panel shows. A block is null when the report does not cover it.
    /// </summary>
    public class UpdateUIEventArgs : EventArgs
    {
        public AnnotationEventArgs AnnotationArgs { get; set; }

        public AudioEventArgs AudioArgs { get; set; }

        public BasicEventArgs BaseArgs { get; set; }

        public List<BehaviorPropertyArgs> BehaviorListArgs { get; set; }

        public CursorEffectEventArgs CursorArgs { get; set; }

        /// <summary>
        /// One of three PropertyType-keyed maps, split by value type into int, double and string.
        /// </summary>
        public Dictionary<PropertyType, double> DoubleProperties { get; set; }

        public EaseInOutEventArgs EaseInOutArgs { get; set; }

        public EditAllAnimationsArgs EditAllAnimationsArgs { get; set; }

        public VisualEffectEventArgs EffectArgs { get; set; }

        public EffectSelectionArgs EffectSelectionArgs { get; set; }

        /// <summary>
        /// Set independently of EffectSelectionArgs, so a reader checks the flag and the block
        /// separately.
        /// </summary>
        public bool EffectSelectionChanged { get; set; }

        public HotspotEventArgs HotspotArgs { get; set; }

        /// <summary>
        /// Names properties only, with no values; RevertableProperties has the same form.
        /// </summary>
        public List<PropertyType> IndeterminateProperties { get; set; }

        public Dictionary<PropertyType, int> IntProperties { get; set; }

        public bool IsEditingText { get; set; }

        public MarkerSelectionArgs MarkerSelectionArgs { get; set; }

        public MarkersEventArgs MarkersArgs { get; set; }

        public bool MediaSelectionChanged { get; set; }

        public PlaceholderMediaArgs PlaceholderMediaProperties { get; set; }

        public QuickPropertiesArgs QuickProperties { get; set; }

        public QuizEventArgs QuizArgs { get; set; }

        public QuizSelectionArgs QuizSelectionArgs { get; set; }

        public List<PropertyType> RevertableProperties { get; set; }

        public Dictionary<PropertyType, string> StringProperties { get; set; }

        public TransitionSelectionArgs TransitionSelectionArgs { get; set; }
    }
}
