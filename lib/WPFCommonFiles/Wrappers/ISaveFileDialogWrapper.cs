namespace WPFCommonFiles.Wrappers
{
    /// <summary>
    /// A save-file dialog: create it, set its filter, show it, then read the chosen file.
    /// </summary>
    public interface ISaveFileDialogWrapper
    {
        void CreateFileDialog();

        string Filter { set; }

        bool ShowDialog();

        string FileName { get; }
    }
}
