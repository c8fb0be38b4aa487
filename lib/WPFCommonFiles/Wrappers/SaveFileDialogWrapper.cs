namespace WPFCommonFiles.Wrappers
{
    using Microsoft.Win32;

    /// <summary>
    /// The system save-file dialog; ShowDialog is true when the user chose a file.
    /// </summary>
    public class SaveFileDialogWrapper : ISaveFileDialogWrapper
    {
        private SaveFileDialog _dialog;

        public void CreateFileDialog()
        {
            _dialog = new SaveFileDialog { AddExtension = true, OverwritePrompt = true };
        }

        public string Filter
        {
            set => _dialog.Filter = value;
        }

        public bool ShowDialog() => _dialog.ShowDialog() == true;

        public string FileName => _dialog.FileName;
    }
}
