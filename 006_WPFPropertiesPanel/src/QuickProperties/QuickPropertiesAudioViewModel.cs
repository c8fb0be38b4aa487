/*
 * Builds the commands of an audio quick property: removing its audio, replacing it through an
 * audio-only file dialog, and replacing it with a given file name. Each command sends the
 * property's Index to the quick properties gate, which makes the change; this view model keeps no
 * edit itself. CopyProperties takes label, path and online state from another view model and then
 * notifies the view of all properties.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    using System;
    using System.Diagnostics;
    using System.Windows.Input;
    using InteropDependencies.QuickProperties;
    using SharedManagedTypes.SupportedFileExtensions;
    using WPFCommonFiles.Analytics;
    using WPFCommonFiles.Wrappers;
    using WPFCommonViewModel.Command;

    /// <summary>
    /// View model for an audio quick property: it shows the file and lets the user remove or
    /// replace the audio.
    /// </summary>
    [DebuggerDisplay("QuickPropertiesAudioViewModel Label: {Label}; Audio filepath: {FilePath}")]
    public class QuickPropertiesAudioViewModel : BaseMediaQuickPropertyViewModel
    {
        private readonly IQuickProperties _quickPropertiesGate;
        private readonly IOpenFileDialogWrapper _openFileDialogWrapper;

        /// <summary>
        /// Each command is made on first read and then reused, so a binding always gets the same
        /// instance.
        /// </summary>
        private ICommand _removeAudioCommand;
        private ICommand _replaceAudioCommand;
        private ICommand _replaceAudioWithFileCommand;

        public QuickPropertiesAudioViewModel(IOpenFileDialogWrapper openFileDialogWrapper, IQuickProperties quickPropertiesGate, int index, string label, string filePath, bool online, IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker)
            : base(index, label, filePath, online, editingAnalyticsEventTrackerTracker)
        {
            _quickPropertiesGate = quickPropertiesGate ?? throw new ArgumentNullException(nameof(quickPropertiesGate));
            _openFileDialogWrapper = openFileDialogWrapper ?? throw new ArgumentNullException(nameof(openFileDialogWrapper));
        }

        public ICommand RemoveAudioCommand => _removeAudioCommand ?? (_removeAudioCommand = new RelayCommand(() => _quickPropertiesGate.RemoveQuickPropertiesMedia(Index)));

        public ICommand ReplaceAudioCommand => _replaceAudioCommand ?? (_replaceAudioCommand = new RelayCommand(ReplaceAudio));

        /// <summary>
        /// The command parameter is the new file name, passed to the gate as given.
        /// </summary>
        public ICommand ReplaceAudioWithFileCommand => _replaceAudioWithFileCommand ?? (_replaceAudioWithFileCommand = new RelayCommand<string>(fileName => _quickPropertiesGate.ReplaceQuickPropertiesMedia(Index, fileName)));

        /// <summary>
        /// Only the base copy is needed, as this class adds no state of its own.
        /// </summary>
        public override void CopyProperties(BaseQuickPropertyViewModel vm) => CopyPropertiesWithUIUpdating(() => CopyBaseProperties(vm));

        /// <summary>
        /// The dialog offers audio files only.
        /// </summary>
        private void ReplaceAudio() => ReplaceMediaWithChosenFile(_openFileDialogWrapper, _quickPropertiesGate, SupportedFileExtensionFilterBuilder.DefaultSupportedFileCategories.Audio);
    }
}
