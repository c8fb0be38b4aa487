namespace WPFCommonFiles.Wrappers
{
    /// <summary>
    /// An open-file dialog that is made, set up, shown and then reset.
    /// </summary>
    public interface IOpenFileDialogWrapper
    {
        bool Multiselect { get; set; }

        string Filter { get; set; }

        int FilterIndex { get; set; }

        string FileName { get; }

        void CreateFileDialog();

        bool ShowDialog();

        void ResetFileDialog();
    }
}
