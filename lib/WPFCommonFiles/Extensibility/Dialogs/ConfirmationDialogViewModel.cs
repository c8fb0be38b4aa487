namespace WPFCommonFiles.Extensibility.Dialogs
{
    using WPFSharedFiles.Dialogs;

    /// <summary>
    /// A question with an affirmative (primary) and a negative (secondary) answer.
    /// </summary>
    public class ConfirmationDialogViewModel : ReusableDialogViewModel
    {
        public ConfirmationDialogViewModel(string message, string affirmativeButtonText, string negativeButtonText, string headerText)
        {
            Message = message;
            PrimaryButtonText = affirmativeButtonText;
            SecondaryButtonText = negativeButtonText;
            HeaderText = headerText;
        }

        public string Message { get; }
    }
}
