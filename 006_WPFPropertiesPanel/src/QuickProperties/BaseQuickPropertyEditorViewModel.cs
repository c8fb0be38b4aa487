namespace WPFPropertiesPanel.QuickProperties
{
    using System.Collections.ObjectModel;
    using InteropDependencies;
    using InteropDependencies.QuickProperties;
    using WPFCommonViewModel.ViewModel;

    /// <summary>
    /// One quick property in the quick property editor: its label, kind, the template objects it
    /// stands for, and whether it can be linked to the one above it.
    /// </summary>
    public abstract class BaseQuickPropertyEditorViewModel : ViewModelBase, IQuickPropertyEditorQuickProperty
    {
        private bool _canBeLinkedToQuickPropertyAbove;

        protected BaseQuickPropertyEditorViewModel(string label, ObservableCollection<ObjectId> linkedObjectIds, QuickPropertyType quickPropertyType)
        {
            Label = label;
            LinkedObjectIds = linkedObjectIds ?? new ObservableCollection<ObjectId>();
            QuickPropertyType = quickPropertyType;
        }

        public string Label { get; }

        public QuickPropertyType QuickPropertyType { get; }

        public ObservableCollection<ObjectId> LinkedObjectIds { get; }

        /// <summary>
        /// An item that stands for several objects can be split again.
        /// </summary>
        public bool IsLinked => LinkedObjectIds.Count > 1;

        public bool CanBeLinkedToQuickPropertyAbove
        {
            get => _canBeLinkedToQuickPropertyAbove;
            set => SetProperty(ref _canBeLinkedToQuickPropertyAbove, value);
        }
    }
}
