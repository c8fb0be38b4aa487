namespace InteropDependencies.QuickProperties
{
    using System.Collections.Generic;
    using InteropDependencies;

    /// <summary>
    /// A quick property of template media as the editor reports it: its label and the template
    /// objects it stands for.
    /// </summary>
    public abstract class BaseQuickProperty
    {
        public string Label { get; set; }

        public IList<ObjectId> LinkedObjectIds { get; set; } = new List<ObjectId>();
    }
}
