namespace WPFPropertiesPanel.QuickProperties
{
    using System.Linq;
    using InteropDependencies.QuickProperties;
    using ObsaDex.ExtensibilityFramework.Composition;
    using SharedManagedTypes.SupportedFileExtensions;
    using WPFCommonFiles.Analytics;
    using WPFCommonFiles.Wrappers;

    /// <summary>
    /// A quick property that holds a media file: its path and whether the file is to be imported
    /// (no file yet), missing, or online (available).
    /// </summary>
    public abstract class BaseMediaQuickPropertyViewModel : BaseQuickPropertyViewModel
    {
        private string _filePath;
        private bool _online;

        protected BaseMediaQuickPropertyViewModel(int index, string label, string filePath, bool online, IEditingAnalyticsEventTracker editingAnalyticsEventTracker)
            : base(index, label, editingAnalyticsEventTracker)
        {
            _filePath = filePath;
            _online = online;
        }

        public string FilePath => _filePath;

        public QuickPropertyMediaViewStates CurrentMediaState =>
            string.IsNullOrEmpty(_filePath) ? QuickPropertyMediaViewStates.ImportMedia
            : _online ? QuickPropertyMediaViewStates.OnlineMedia
            : QuickPropertyMediaViewStates.MissingMedia;

        /// <summary>
        /// Runs inside CopyPropertiesWithUIUpdating, which tells the view of every change.
        /// </summary>
        protected override void CopyBaseProperties(BaseQuickPropertyViewModel vm)
        {
            base.CopyBaseProperties(vm);
            var mediaVm = (BaseMediaQuickPropertyViewModel)vm;
            _online = mediaVm._online;
            _filePath = mediaVm._filePath;
        }

        /// <summary>
        /// Offers the files of the given categories in the open-file dialog and replaces this
        /// property's media with the chosen file.
        /// </summary>
        protected void ReplaceMediaWithChosenFile(IOpenFileDialogWrapper openFileDialogWrapper, IQuickProperties quickPropertiesGate, SupportedFileExtensionFilterBuilder.DefaultSupportedFileCategories categories)
        {
            string filter = new SupportedFileExtensionFilterBuilder(new SupportedFileExtensionChecker(FeatureProvider.Instance)).BuildFileExtensionFilter(categories, Enumerable.Empty<string>());
            openFileDialogWrapper.CreateFileDialog();
            openFileDialogWrapper.Multiselect = false;
            openFileDialogWrapper.Filter = filter;
            openFileDialogWrapper.FilterIndex = 0;

            if (openFileDialogWrapper.ShowDialog())
            {
                quickPropertiesGate.ReplaceQuickPropertiesMedia(Index, openFileDialogWrapper.FileName);
            }
            // The dialog is reset whether or not the user confirmed, so the shared wrapper starts
            // clean the next time it is used.
            openFileDialogWrapper.ResetFileDialog();
        }
    }
}
