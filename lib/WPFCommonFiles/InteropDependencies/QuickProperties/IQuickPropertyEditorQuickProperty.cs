namespace InteropDependencies.QuickProperties
{
    using System.Collections.ObjectModel;
    using InteropDependencies;

    /// <summary>
    /// A row of the quick-property editor: the template objects it stands for, and whether it may
    /// be linked to the row above.
    /// </summary>
    public interface IQuickPropertyEditorQuickProperty
    {
        ObservableCollection<ObjectId> LinkedObjectIds { get; }

        bool CanBeLinkedToQuickPropertyAbove { get; set; }
    }
}
