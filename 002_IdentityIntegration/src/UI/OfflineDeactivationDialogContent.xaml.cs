/*
 * Hosts the offline deactivation UI. It builds an OfflineDeactivationViewModel with a save-as
 * command, the caller's certificate provider and a deactivation confirmation, then shows it in a
 * modal ReusableDialog over the main window. The provider is handed over uncalled and runs only
 * after the user confirms. ShowDialog reports whether a certificate was produced, not how the
 * window closed.
 */
using IdentityIntegration.ViewModels;
using WPFCommonFiles.Extensibility.Dialogs;
using WPFCommonFiles.Wrappers;
using EditionConstantsCS;
using WPFElementsRes.Properties;
using System;
using System.IO;
using System.Windows;
using WPFSharedFiles.Dialogs;

namespace IdentityIntegration.UI
{
    public partial class OfflineDeactivationDialogContent : ReusableDialogContent
    {
        private readonly OfflineDeactivationViewModel _viewModel;

        public OfflineDeactivationDialogContent(Func<string> deactivationCertificateProvider)
        {
            InitializeComponent();
            var saveAsCommand = new SaveAsCommand(new SaveFileDialogWrapper(), File.WriteAllText, ShowDialog);
            _viewModel = new OfflineDeactivationViewModel(saveAsCommand, deactivationCertificateProvider, ShowConfirmationDialog);
            DataContext = _viewModel;
        }

        private void ShowDialog(string message, MessageBoxImage image)
        {
            var dialogWrapper = new WPFCommonFiles.CustomControls.ReusableDialogWrapper();
            dialogWrapper.ShowModal(string.Empty, message, image);
        }

        /// <summary>
        /// Returns the user's answer to the deactivate-or-cancel prompt; only a true answer lets
        /// the view model call the certificate provider.
        /// </summary>
        private bool ShowConfirmationDialog()
        {
            var message = string.Format(WPFElementsRes.Properties.Resources.IDS_License_Deactivation_Confirmation, EditionConstants.FullProductName);
            var header = string.Format(WPFElementsRes.Properties.Resources.IDS_License_Deactivate_Header, EditionConstants.FullProductName);
            var viewModel = new ConfirmationDialogViewModel(message, WPFElementsRes.Properties.Resources.IDS_License_Deactivate, WPFElementsRes.Properties.Resources.IDS_Cancel, header);
            var dialogWrapper = new WPFCommonFiles.CustomControls.ReusableDialogWrapper();
            return dialogWrapper.ShowModalConfirmationDialog(viewModel, Application.Current.MainWindow);
        }

        public bool ShowDialog()
        {
            Window dialog = new ReusableDialog(this)
            {
                Owner = Application.Current.MainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };

            // The window's own result is discarded. The return value reflects only whether the
            // view model holds a non-empty certificate, so closing the window after generating one
            // still yields true.
            dialog.ShowDialog();
            return _viewModel.HasGeneratedCertificate;
        }
    }
}
