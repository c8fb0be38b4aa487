namespace WPFPropertiesPanel.ViewModel.Behaviors
{
    using System;
    using InteropDependencies.Effects;

    /// <summary>
    /// Asks the behaviour section's view to rebuild the blocks of one tab (in, during or out).
    /// </summary>
    public class RefreshBehaviorsTabEventArgs : EventArgs
    {
        public RefreshBehaviorsTabEventArgs(SubBehaviorType subBehaviorType)
        {
            SubBehaviorType = subBehaviorType;
        }

        public SubBehaviorType SubBehaviorType { get; }
    }
}
