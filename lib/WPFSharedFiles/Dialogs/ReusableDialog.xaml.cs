namespace WPFSharedFiles.Dialogs
{
    using System.Windows;

    /// <summary>
    /// A modal window around a ReusableDialogContent, with the buttons of its view model. A button
    /// that closes the dialog sets the dialog result.
    /// </summary>
    public partial class ReusableDialog : Window
    {
        private readonly ReusableDialogViewModel _viewModel;

        public ReusableDialog(ReusableDialogContent content)
        {
            InitializeComponent();
            _viewModel = content.ViewModel;
            DataContext = _viewModel;
            ContentHost.Content = content;
            if (_viewModel != null)
            {
                WindowStyle = _viewModel.ShowWindowCloseButton ? WindowStyle.SingleBorderWindow : WindowStyle.None;
                _viewModel.CloseRequested += OnCloseRequested;
                Closed += (sender, e) => _viewModel.CloseRequested -= OnCloseRequested;
            }
        }

        /// <summary>
        /// Shows the content over the main window and returns true when the primary button closed it.
        /// </summary>
        public static bool ShowModal(ReusableDialogContent content) => ShowModal(content, Application.Current?.MainWindow, false);

        /// <summary>
        /// Shows the content over the owner, when it is visible, and returns true when the primary button closed it.
        /// </summary>
        public static bool ShowModal(ReusableDialogContent content, Window owner, bool showInTaskbar)
        {
            var dialog = new ReusableDialog(content) { ShowInTaskbar = showInTaskbar };
            if (owner != null && owner.IsVisible)
            {
                dialog.Owner = owner;
            }

            return dialog.ShowDialog() == true;
        }

        private void OnCloseRequested(object sender, bool result)
        {
            DialogResult = result;
        }
    }
}
