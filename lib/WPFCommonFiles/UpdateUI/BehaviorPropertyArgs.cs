namespace WPFCommonFiles
{
    using System;
    using System.Collections.Generic;
    using InteropDependencies;

    /// <summary>
    /// The properties of one selected behavior, per phase.
    /// </summary>
    public class BehaviorPropertyArgs : EventArgs
    {
        public ObjectId BehaviorId { get; set; }

        public List<SubBehaviorPropertyArgs> SubBehaviorPropertiesList { get; set; }
    }
}
