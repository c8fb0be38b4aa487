namespace WPFSharedFiles
{
    using System.Windows.Input;
    using WPFCommonViewModel.Command;
    using WPFCommonViewModel.ViewModel;

    /// <summary>
    /// Base of a view model whose list the user reorders by dragging: the view reports the index
    /// where a drag starts and the index where it is dropped, and a drop on another index moves
    /// the item there through MoveItems.
    /// </summary>
    public abstract class DragAndDropBaseVM : ViewModelBase
    {
        private int _dragSourceIndex = -1;

        protected DragAndDropBaseVM()
        {
            DragStartedCommand = new RelayCommand<int>(index => _dragSourceIndex = index);
            DropCommand = new RelayCommand<int>(Drop);
        }

        public ICommand DragStartedCommand { get; }

        public ICommand DropCommand { get; }

        public abstract void MoveItems(int nOldIndex, int nNewIndex);

        private void Drop(int targetIndex)
        {
            var sourceIndex = _dragSourceIndex;
            _dragSourceIndex = -1;
            if (sourceIndex >= 0 && sourceIndex != targetIndex)
            {
                MoveItems(sourceIndex, targetIndex);
            }
        }
    }
}
