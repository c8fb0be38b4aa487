/*
 * Hosts the offline activation UI. The constructor wires an OfflineActivationViewModel to a
 * save-as command and a cancel-confirmation callback, and ShowDialog wraps this content in a modal
 * ReusableDialog over the main window. The view model starts with the certificate request, and the
 * certificate the user pastes back is read from it after the window closes.
 */
using IdentityIntegration.ViewModels;
using WPFCommonFiles.Extensibility.Dialogs;
using WPFCommonFiles.Wrappers;
using WPFElementsRes.Properties;
using System.IO;
using System.Windows;
using WPFSharedFiles.Dialogs;

namespace IdentityIntegration.UI
{
    public partial class OfflineActivationDialogContent : ReusableDialogContent
    {
        private readonly OfflineActivationViewModel _viewModel;

        public OfflineActivationDialogContent(string activationCertificateRequest)
        {
            InitializeComponent();
            // Saving goes through a file dialog and then File.WriteAllText. A failed write is
            // reported through ShowDialog(string, MessageBoxImage) as an untitled modal message.
            var saveAsCommand = new SaveAsCommand(new SaveFileDialogWrapper(), File.WriteAllText, ShowDialog);
            _viewModel = new OfflineActivationViewModel(saveAsCommand, ShowConfirmationDialog)
            {
                ActivationCertificateRequest = activationCertificateRequest
            };
            DataContext = _viewModel;
        }

        private void ShowDialog(string message, MessageBoxImage image)
        {
            var dialogWrapper = new WPFCommonFiles.CustomControls.ReusableDialogWrapper();
            dialogWrapper.ShowModal(string.Empty, message, image);
        }

        /// <summary>
        /// Asks whether to abandon offline activation; the view model exits only when this returns
        /// false.
        /// </summary>
        private bool ShowConfirmationDialog()
        {
            var message = string.Format(WPFElementsRes.Properties.Resources.IDS_License_Offline_Activation_Cancel_Confirmation, EditionConstantsCS.EditionConstants.ProductBaseName);
            var header = EditionConstantsCS.EditionConstants.CompanyAndProductBaseName;
            var viewModel = new ConfirmationDialogViewModel(message, WPFElementsRes.Properties.Resources.IDS_Continue, WPFElementsRes.Properties.Resources.IDS_Exit, header);
            var dialogWrapper = new WPFCommonFiles.CustomControls.ReusableDialogWrapper();
            return dialogWrapper.ShowModalConfirmationDialog(viewModel, Application.Current.MainWindow);
        }

        public OfflineActivationDialogResult ShowDialog()
        {
            Window dialog = new ReusableDialog(this)
            {
                Owner = Application.Current.MainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterScreen

            };

            // A window closed without a result (null) counts as false. The pasted certificate is
            // returned either way, and ActivateOffline acts on it only when the flag is true.
            return new OfflineActivationDialogResult(dialog.ShowDialog() ?? false, _viewModel.LicenseCertificateFromWeb);
        }
    }
}
