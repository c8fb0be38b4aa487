namespace WPFCommonFiles.Wrappers
{
    using Microsoft.Win32;

    /// <summary>
    /// Wraps the system open-file dialog. The settings apply to the dialog made by
    /// CreateFileDialog; ResetFileDialog drops it.
    /// </summary>
    public class OpenFileDialogWrapper : IOpenFileDialogWrapper
    {
        private OpenFileDialog _dialog;

        public bool Multiselect
        {
            get => _dialog.Multiselect;
            set => _dialog.Multiselect = value;
        }

        public string Filter
        {
            get => _dialog.Filter;
            set => _dialog.Filter = value;
        }

        public int FilterIndex
        {
            get => _dialog.FilterIndex;
            set => _dialog.FilterIndex = value;
        }

        public string FileName => _dialog?.FileName ?? string.Empty;

        public void CreateFileDialog() => _dialog = new OpenFileDialog();

        public bool ShowDialog() => _dialog.ShowDialog() == true;

        public void ResetFileDialog() => _dialog = null;
    }
}
