namespace WPFPropertiesPanel.ViewModel.Behaviors
{
    using System;
    using System.Collections.Generic;
    using WPFCommonFiles;

    /// <summary>
    /// Hands the behaviour section's view the engine's current properties of its behaviours.
    /// </summary>
    public class UpdateBehaviorPropertiesEventArgs : EventArgs
    {
        public UpdateBehaviorPropertiesEventArgs(List<BehaviorPropertyArgs> behaviorPropertyArgsList)
        {
            BehaviorPropertyArgsList = behaviorPropertyArgsList;
        }

        public List<BehaviorPropertyArgs> BehaviorPropertyArgsList { get; }
    }
}
