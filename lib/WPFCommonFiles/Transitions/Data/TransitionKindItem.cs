namespace WPFCommonFiles.Transitions.Data
{
    using System.Windows.Input;

    /// <summary>
    /// A transition of the transition menu and the command that picks it.
    /// </summary>
    public class TransitionKindItem
    {
        public string StringVal { get; set; }

        public ICommand SetTransitionKindSelectedCommand { get; set; }
    }
}
