/*
 * Wraps a confirmation view model as dialog content whose body is a wrapping text block of its
 * message.
 */
namespace WPFCommonFiles.Extensibility.Dialogs
{
    using System.Windows;
    using System.Windows.Controls;
    using WPFSharedFiles.Dialogs;

    /// <summary>
    /// Shows a ConfirmationDialogViewModel's message in a ReusableDialog.
    /// </summary>
    public class ConfirmationDialogContent : ReusableDialogContent
    {
        public ConfirmationDialogContent(ConfirmationDialogViewModel viewModel)
        {
            ViewModel = viewModel;
            // Text is set once, not bound, and MaxWidth 420 makes long messages wrap instead of
            // widening the dialog.
            Content = new TextBlock { Text = viewModel.Message, TextWrapping = TextWrapping.Wrap, MaxWidth = 420 };
        }
    }
}
