namespace WPFCommonFiles
{
    using System;
    using System.Collections.Generic;
    using InteropDependencies.Effects;

    /// <summary>
    /// One phase of a behavior: its style name, attributes and parameters.
    /// </summary>
    public class SubBehaviorPropertyArgs : EventArgs
    {
        public bool IsRevertable { get; set; }

        public List<SubBehaviorAttributeArgs> SubBehaviorAttributesList { get; set; }

        public string SubBehaviorName { get; set; }

        public List<SubBehaviorParameterArgs> SubBehaviorParametersList { get; set; }

        public SubBehaviorType SubBehaviorType { get; set; }
    }
}
