namespace WPFCommonFiles.Interfaces
{
    using System.Collections.Generic;
    using WPFCommonFiles.Transitions.Data;

    /// <summary>
    /// The transitions the editor offers. Implemented by the editor and handed in.
    /// </summary>
    public interface ITransitionManager
    {
        IEnumerable<Transition> Transitions { get; }
    }
}
