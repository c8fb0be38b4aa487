namespace WPFPropertiesPanel.QuickProperties
{
    using System;
    using InteropDependencies.Thumbnail;
    using WPFCommonFiles.Analytics;
    using WPFCommonViewModel.ViewModel;

    /// <summary>
    /// One quick property in the panel: its place among the quick properties (the index that the
    /// gate takes) and its label.
    /// </summary>
    public abstract class BaseQuickPropertyViewModel : ViewModelBase
    {
        private string _label;

        protected BaseQuickPropertyViewModel(int index, string label, IEditingAnalyticsEventTracker editingAnalyticsEventTracker)
        {
            Index = index;
            _label = label;
        }

        public int Index { get; }

        public string Label
        {
            get => _label;
            set => SetProperty(ref _label, value);
        }

        /// <summary>
        /// Takes the values of a view model of the same kind, made for the same quick property.
        /// </summary>
        public abstract void CopyProperties(BaseQuickPropertyViewModel vm);

        /// <summary>
        /// A loaded thumbnail, offered to every quick property; only those that show one use it.
        /// </summary>
        public virtual void ThumbnailLoaded(ThumbnailLoadedEventArgs args)
        {
        }

        /// <summary>
        /// Runs after a merge or repopulate; only those with pending requests (thumbnails) act.
        /// </summary>
        public virtual void PerformUpdates()
        {
        }

        /// <summary>
        /// Runs the copy, then tells the view that every property may have changed, since a copy
        /// also sets fields that raise no notification.
        /// </summary>
        protected void CopyPropertiesWithUIUpdating(Action copyAction)
        {
            copyAction();
            OnPropertyChanged(string.Empty);
        }

        protected virtual void CopyBaseProperties(BaseQuickPropertyViewModel vm)
        {
            Label = vm.Label;
        }
    }
}
