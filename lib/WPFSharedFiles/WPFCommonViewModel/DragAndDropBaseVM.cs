namespace WPFSharedFiles
{
    using WPFCommonViewModel.ViewModel;

    /// <summary>
    /// Base of a view model whose list the user reorders by dragging: MoveItems moves the item at
    /// one index to another.
    /// </summary>
    public abstract class DragAndDropBaseVM : ViewModelBase
    {
        public abstract void MoveItems(int nOldIndex, int nNewIndex);
    }
}
