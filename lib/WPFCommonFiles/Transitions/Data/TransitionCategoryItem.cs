namespace WPFCommonFiles.Transitions.Data
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// A group of the transition menu with the transitions in it.
    /// </summary>
    public class TransitionCategoryItem
    {
        public TransitionCategory CategoryVal { get; set; }

        public string StringVal { get; set; }

        public ObservableCollection<TransitionKindItem> TransitionKindOptions { get; set; }
    }
}
