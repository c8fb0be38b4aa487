/*
 * Texts and visibility flags are change-notifying properties, and there are three commands; a
 * button press runs an overridable handler, which by default calls Close, and Close raises
 * CloseRequested for the hosting window to act on. Subclasses change the behaviour by overriding
 * the handlers or PrimaryButtonCanClick.
 */
namespace WPFSharedFiles.Dialogs
{
    using System;
    using System.Windows.Input;
    using WPFCommonViewModel.Command;
    using WPFCommonViewModel.ViewModel;

    /// <summary>
    /// View model of a ReusableDialog: header and up to three buttons. The primary button closes
    /// the dialog with true, the secondary and the third with false; the primary is enabled while
    /// PrimaryButtonCanClick is true.
    /// </summary>
    public class ReusableDialogViewModel : ViewModelBase
    {
        private string _headerText;
        private string _primaryButtonText;
        private string _secondaryButtonText;
        private string _thirdButtonText;
        private bool _showThirdActionButton;
        /// <summary>
        /// The secondary button and the window's close button start shown; the third button starts
        /// hidden and must be switched on.
        /// </summary>
        private bool _showSecondaryActionButton = true;
        private bool _showWindowCloseButton = true;

        public ReusableDialogViewModel()
        {
            // The method group binds virtually, so CanExecute calls a subclass's override of
            // PrimaryButtonCanClick; the enabled state is rechecked when WPF's CommandManager
            // suggests a requery, not when the override's inputs change.
            PrimaryButtonCommand = new RelayCommand(PrimaryButtonHandler, PrimaryButtonCanClick);
            SecondaryButtonCommand = new RelayCommand(SecondaryButtonHandler);
            ThirdButtonCommand = new RelayCommand(ThirdButtonHandler);
        }

        /// <summary>
        /// Raised with the dialog result when a button asks the dialog to close.
        /// </summary>
        public event EventHandler<bool> CloseRequested;

        public ICommand PrimaryButtonCommand { get; }

        public ICommand SecondaryButtonCommand { get; }

        public ICommand ThirdButtonCommand { get; }

        public string HeaderText
        {
            get => _headerText;
            set => SetProperty(ref _headerText, value);
        }

        public string PrimaryButtonText
        {
            get => _primaryButtonText;
            set => SetProperty(ref _primaryButtonText, value);
        }

        public string SecondaryButtonText
        {
            get => _secondaryButtonText;
            set => SetProperty(ref _secondaryButtonText, value);
        }

        public string ThirdButtonText
        {
            get => _thirdButtonText;
            set => SetProperty(ref _thirdButtonText, value);
        }

        /// <summary>
        /// A plain auto-property, unlike its neighbours: changing it raises no PropertyChanged, so
        /// a bound view keeps the value it read when it bound.
        /// </summary>
        public bool ShowCheckbox { get; set; }

        public bool ShowThirdActionButton
        {
            get => _showThirdActionButton;
            set => SetProperty(ref _showThirdActionButton, value);
        }

        public bool ShowSecondaryActionButton
        {
            get => _showSecondaryActionButton;
            set => SetProperty(ref _showSecondaryActionButton, value);
        }

        public bool ShowWindowCloseButton
        {
            get => _showWindowCloseButton;
            set => SetProperty(ref _showWindowCloseButton, value);
        }

        protected virtual bool PrimaryButtonCanClick() => true;

        protected virtual void PrimaryButtonHandler() => Close(true);

        protected virtual void SecondaryButtonHandler() => Close(false);

        protected virtual void ThirdButtonHandler() => Close(false);

        /// <summary>
        /// With no CloseRequested subscriber the call does nothing, for example when the view model
        /// is used outside a ReusableDialog.
        /// </summary>
        protected void Close(bool result) => CloseRequested?.Invoke(this, result);
    }
}
