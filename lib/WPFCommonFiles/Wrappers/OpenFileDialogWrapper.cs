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
            get => Dialog.Multiselect;
            set => Dialog.Multiselect = value;
        }

        public string Filter
        {
            get => Dialog.Filter;
            set => Dialog.Filter = value;
        }

        public int FilterIndex
        {
            get => Dialog.FilterIndex;
            set => Dialog.FilterIndex = value;
        }

        public string FileName => _dialog?.FileName ?? string.Empty;

        private OpenFileDialog Dialog => _dialog ?? (_dialog = new OpenFileDialog());

        public void CreateFileDialog() => _dialog = new OpenFileDialog { CheckFileExists = true };

        public bool ShowDialog() => Dialog.ShowDialog() == true;

        public void ResetFileDialog() => _dialog = null;
    }
}
