namespace WPFCommonFiles.Extensibility.Dialogs
{
    using System.Windows;

    /// <summary>
    /// Shows a message to the user.
    /// </summary>
    public interface IDialogDisplayer
    {
        void DisplayMessageBox(string title, string message, MessageBoxImage image);
    }
}
