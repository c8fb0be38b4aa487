namespace WPFCommonFiles.Extensibility.Dialogs
{
    using System;
    using System.Windows;
    using WPFCommonFiles.Interfaces;

    /// <summary>
    /// Shows each message in the product's message box, through the dialog wrapper.
    /// </summary>
    public class DialogDisplayer : IDialogDisplayer
    {
        private readonly IReusableDialogWrapper _reusableDialogWrapper;

        public DialogDisplayer(IReusableDialogWrapper reusableDialogWrapper)
        {
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
        }

        public void DisplayMessageBox(string title, string message, MessageBoxImage image) => _reusableDialogWrapper.ShowModal(title, message, image);
    }
}
