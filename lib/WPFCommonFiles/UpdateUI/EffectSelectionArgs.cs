/*
 * Describes effects and behaviors twice: once for those selected and once for those on the
 * selected media. Each set comes as counts keyed by effect type and as a list, with flags for
 * several audio or visual effects and for unsupported ones. Behaviors are listed by object id,
 * effects by type.
 */
namespace WPFCommonFiles
{
    using System;
    using System.Collections.Generic;
    using InteropDependencies;
    using InteropDependencies.Effects;

    /// <summary>
    /// The effects and behaviors that are selected or that sit on the selected media, with counts per type.
    /// </summary>
    public class EffectSelectionArgs : EventArgs
    {
        /// <summary>
        /// The count dictionaries and lists are null until the sender sets them.
        /// </summary>
        public Dictionary<EffectType, int> BehaviorsOnSelectedMedia { get; set; }

        public Dictionary<EffectType, int> BehaviorsSelected { get; set; }

        public Dictionary<EffectType, int> EffectsOnSelectedMedia { get; set; }

        public Dictionary<EffectType, int> EffectsSelected { get; set; }

        public List<ObjectId> ListBehaviorsOnSelectedMedia { get; set; }

        public List<ObjectId> ListBehaviorsSelected { get; set; }

        public List<EffectType> ListEffectsOnSelectedMedia { get; set; }

        public List<EffectType> ListEffectsSelected { get; set; }

        public bool MultipleAudioEffectsOnSelectedMedia { get; set; }

        public bool MultipleAudioEffectsSelected { get; set; }

        public bool MultipleVisualEffectsOnSelectedMedia { get; set; }

        public bool MultipleVisualEffectsSelected { get; set; }

        public bool UnsupportedEffectOnSelectedMedia { get; set; }

        public bool UnsupportedEffectSelected { get; set; }
    }
}
