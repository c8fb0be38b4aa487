namespace WPFCommonFiles
{
    using System;
    using InteropDependencies.Effects;

    /// <summary>
    /// A built-in attribute value of a behavior phase.
    /// </summary>
    public class SubBehaviorAttributeArgs : EventArgs
    {
        public BehaviorAttributeType BehaviorAttributeType { get; set; }

        public bool IsRevertable { get; set; }

        public double Value { get; set; }
    }
}
