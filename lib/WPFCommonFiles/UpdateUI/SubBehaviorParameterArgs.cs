namespace WPFCommonFiles
{
    using System;

    /// <summary>
    /// A named parameter value of a behavior phase.
    /// </summary>
    public class SubBehaviorParameterArgs : EventArgs
    {
        public double CurrentValue { get; set; }

        public bool IsRevertable { get; set; }

        public string Name { get; set; }
    }
}
