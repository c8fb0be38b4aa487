/*
 * Holds the file of an audio quick property in the editor and derives the name to show.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    using System.Collections.ObjectModel;
    using System.IO;
    using InteropDependencies;
    using InteropDependencies.QuickProperties;

    /// <summary>
    /// An audio quick property in the editor: its file.
    /// </summary>
    public class QuickPropertyEditorAudioMediaViewModel : BaseQuickPropertyEditorViewModel
    {
        public QuickPropertyEditorAudioMediaViewModel(string label, ObservableCollection<ObjectId> linkedObjectIds, QuickPropertyType quickPropertyType, string filePath)
            : base(label, linkedObjectIds, quickPropertyType)
        {
            FilePath = filePath;
        }

        public string FilePath { get; }

        /// <summary>
        /// Empty when no file is set; otherwise only the last part of the path, so a path ending in
        /// \Music\intro.wav gives intro.wav.
        /// </summary>
        public string FileName => string.IsNullOrEmpty(FilePath) ? string.Empty : Path.GetFileName(FilePath);
    }
}
