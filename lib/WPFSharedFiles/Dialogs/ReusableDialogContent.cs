namespace WPFSharedFiles.Dialogs
{
    using System.Windows.Controls;

    /// <summary>
    /// The body of a ReusableDialog. Its view model is its DataContext, set either way.
    /// </summary>
    public class ReusableDialogContent : UserControl
    {
        public ReusableDialogViewModel ViewModel
        {
            get => DataContext as ReusableDialogViewModel;
            set => DataContext = value;
        }
    }
}
