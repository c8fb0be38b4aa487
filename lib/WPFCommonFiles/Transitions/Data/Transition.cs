namespace WPFCommonFiles.Transitions.Data
{
    /// <summary>
    /// A transition of the editor's library: its engine name, shown name and group.
    /// </summary>
    public class Transition
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }

        public TransitionCategory Category { get; set; }
    }
}
